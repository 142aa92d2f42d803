/*
 * Shows a playoff bracket in which semifinal alliances carry win badges and the final pair is
 * filled from the bracket too. Slots start as placeholder iAlliance objects: quarterfinal ones
 * with an empty name, semifinal and final ones tagged SF and F. Setting Bracket walks the
 * quarterfinal, semifinal and final lists in that order. For each alliance it builds an iAlliance
 * from the current TournamentStyle (and, for semifinalists, WinTrophyData) and stores it in the
 * slot picked by color and series position. The acronym setters then rename only slots still
 * carrying their tag, filling the rounds that have no alliances yet.
 */
using RALVIDOR.Base;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using Prism.Ioc;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace RALVIDOR.Audience.Module.GameSpecific.ViewModels
{
    public class BracketSemiFinalViewModel : BindableBase
    {
        /// <summary>
        /// SF and F are the exact names the acronym setters look for, so a tag edited here without
        /// editing those checks would stop acronyms from appearing.
        /// </summary>
        iAlliance fred1 = new iAlliance("F");
        iAlliance fblue1 = new iAlliance("F");

        iAlliance sred1 = new iAlliance("SF");
        iAlliance sred2 = new iAlliance("SF");
        iAlliance sblue1 = new iAlliance("SF");
        iAlliance sblue2 = new iAlliance("SF");

        /// <summary>
        /// Quarterfinal placeholders have an empty name rather than a tag, so unfilled quarterfinal
        /// slots show nothing, and no setter ever looks for them.
        /// </summary>
        iAlliance qred1 = new iAlliance("");
        iAlliance qred2 = new iAlliance("");
        iAlliance qred3 = new iAlliance("");
        iAlliance qred4 = new iAlliance("");
        iAlliance qblue1 = new iAlliance("");
        iAlliance qblue2 = new iAlliance("");
        iAlliance qblue3 = new iAlliance("");
        iAlliance qblue4 = new iAlliance("");

        private string eventDescription;
        public string EventDescription
        {
            get { return eventDescription; }
            set { SetProperty(ref eventDescription, value); }
        }

        /// <summary>
        /// Read each time Bracket builds alliances. Set it first, since changing it afterwards
        /// leaves existing slots with names from the old style.
        /// </summary>
        AudienceTournamentStyleType tournamentStyle = AudienceTournamentStyleType.Standard;
        public AudienceTournamentStyleType TournamentStyle
        {
            get { return tournamentStyle; }
            set { SetProperty(ref tournamentStyle, value); }
        }

        /// <summary>
        /// Write-only and not stored. Slots that the new bracket does not cover keep their previous
        /// contents, so a bracket with fewer alliances leaves older entries in place.
        /// </summary>
        public AudienceBracket Bracket
        {
            set
            {
                // Nothing is changed when the bracket or its quarterfinal list is null.
                if (value == null || value.AlliancesInQF == null)
                    return;

                // Quarterfinal alliances get no win count here, so their badges stay hidden. Each
                // color maps positions 1 to 4; any other position is skipped, and a later alliance
                // with the same color and position replaces an earlier one.
                foreach (int qfA in value.AlliancesInQF)
                {
                    Tuple<AllianceType, int> colorSeries = RALVIDORStaticValues.WLTGame_GetColorSeriesForAllianceInSublevel(PlayoffSublevel.QuarterFinal, qfA);

                    iAlliance MyAlliance = new iAlliance(value.Alliances.Where(a => a.AllianceNumber == qfA).FirstOrDefault(), TournamentStyle);

                    if (colorSeries.Item1 == AllianceType.Red)
                    {
                        if (colorSeries.Item2 == 1)
                        {
                            QRed1 = MyAlliance;
                        }
                        else if (colorSeries.Item2 == 2)
                        {
                            QRed2 = MyAlliance;
                        }
                        else if (colorSeries.Item2 == 3)
                        {
                            QRed3 = MyAlliance;
                        }
                        else if (colorSeries.Item2 == 4)
                        {
                            QRed4 = MyAlliance;
                        }
                    }
                    else if (colorSeries.Item1 == AllianceType.Blue)
                    {
                        if (colorSeries.Item2 == 1)
                        {
                            QBlue1 = MyAlliance;
                        }
                        else if (colorSeries.Item2 == 2)
                        {
                            QBlue2 = MyAlliance;
                        }
                        else if (colorSeries.Item2 == 3)
                        {
                            QBlue3 = MyAlliance;
                        }
                        else if (colorSeries.Item2 == 4)
                        {
                            QBlue4 = MyAlliance;
                        }
                    }
                }

                foreach (int sfA in value.AlliancesInSF)
                {
                    Tuple<AllianceType, int> colorSeries = RALVIDORStaticValues.WLTGame_GetColorSeriesForAllianceInSublevel(PlayoffSublevel.SemiFinal, sfA);

                    // Wins apply to semifinalists in this view model. A null list leaves the count
                    // at 0, and a missing entry comes back as the default tuple (0, 0), so the
                    // badge stays hidden either way. Example: with [(2, 1), (6, 3)], alliance 2
                    // shows the win image, alliance 6 the checkmark, and any other alliance no
                    // badge.
                    int allianceWins = 0;

                    if (WinTrophyData != null)
                        allianceWins = WinTrophyData.Where(a => a.Item1 == sfA).FirstOrDefault().Item2;

                    iAlliance MyAlliance = new iAlliance(value.Alliances.Where(a => a.AllianceNumber == sfA).FirstOrDefault(), TournamentStyle, allianceWins);

                    if (colorSeries.Item1 == AllianceType.Red)
                    {
                        if (colorSeries.Item2 == 1)
                        {
                            SRed1 = MyAlliance;
                        }
                        else if (colorSeries.Item2 == 2)
                        {
                            SRed2 = MyAlliance;
                        }
                    }
                    else if (colorSeries.Item1 == AllianceType.Blue)
                    {
                        if (colorSeries.Item2 == 1)
                        {
                            SBlue1 = MyAlliance;
                        }
                        else if (colorSeries.Item2 == 2)
                        {
                            SBlue2 = MyAlliance;
                        }
                    }
                }

                // Final slots depend only on color, because each color has a single final slot;
                // the series number is not read. If two alliances resolve to the same color, the
                // later one stays, and a color other than red or blue is dropped.
                foreach (int fA in value.AlliancesInF)
                {
                    Tuple<AllianceType, int> colorSeries = RALVIDORStaticValues.WLTGame_GetColorSeriesForAllianceInSublevel(PlayoffSublevel.Final, fA);

                    iAlliance MyAlliance = new iAlliance(value.Alliances.Where(a => a.AllianceNumber == fA).FirstOrDefault(), TournamentStyle);

                    if (colorSeries.Item1 == AllianceType.Red)
                        FRed1 = MyAlliance;
                    else if (colorSeries.Item1 == AllianceType.Blue)
                        FBlue1 = MyAlliance;
                }
            }
        }

        /// <summary>
        /// Assigning a different iAlliance instance raises PropertyChanged for this slot. iAlliance
        /// has no change events of its own, so a slot is refreshed by replacing its instance, not
        /// by editing its fields.
        /// </summary>
        public iAlliance FRed1
        {
            get { return fred1; }
            set { SetProperty(ref fred1, value); }
        }

        public iAlliance FBlue1
        {
            get { return fblue1; }
            set { SetProperty(ref fblue1, value); }
        }

        public iAlliance SRed1
        {
            get { return sred1; }
            set { SetProperty(ref sred1, value); }
        }

        public iAlliance SRed2
        {
            get { return sred2; }
            set { SetProperty(ref sred2, value); }
        }

        public iAlliance SBlue1
        {
            get { return sblue1; }
            set { SetProperty(ref sblue1, value); }
        }

        public iAlliance SBlue2
        {
            get { return sblue2; }
            set { SetProperty(ref sblue2, value); }
        }

        public iAlliance QRed1
        {
            get { return qred1; }
            set { SetProperty(ref qred1, value); }
        }

        public iAlliance QRed2
        {
            get { return qred2; }
            set { SetProperty(ref qred2, value); }
        }

        public iAlliance QRed3
        {
            get { return qred3; }
            set { SetProperty(ref qred3, value); }
        }

        public iAlliance QRed4
        {
            get { return qred4; }
            set { SetProperty(ref qred4, value); }
        }

        public iAlliance QBlue1
        {
            get { return qblue1; }
            set { SetProperty(ref qblue1, value); }
        }

        public iAlliance QBlue2
        {
            get { return qblue2; }
            set { SetProperty(ref qblue2, value); }
        }

        public iAlliance QBlue3
        {
            get { return qblue3; }
            set { SetProperty(ref qblue3, value); }
        }

        public iAlliance QBlue4
        {
            get { return qblue4; }
            set { SetProperty(ref qblue4, value); }
        }

        /// <summary>
        /// Bindable display text, independent of slot names; setting it renames no placeholder.
        /// </summary>
        private string quarterfinalString;
        public string QuarterfinalString
        {
            get { return quarterfinalString; }
            set { SetProperty(ref quarterfinalString, value); }
        }

        private string semifinalString;
        public string SemifinalString
        {
            get { return semifinalString; }
            set { SetProperty(ref semifinalString, value); }
        }

        private string finalString;
        public string FinalString
        {
            get { return finalString; }
            set { SetProperty(ref finalString, value); }
        }

        /// <summary>
        /// Gives the acronym text to semifinal slots that Bracket left on the SF tag, leaving real
        /// alliances alone. Once renamed, a slot no longer matches SF, so later calls skip it,
        /// while a later Bracket assignment still overwrites any slot it fills.
        /// </summary>
        public string SemiFinalAcronymString
        {
            set
            {
                if (SRed1.AllianceName == "SF")
                    SRed1 = new iAlliance(value);
                if (SRed2.AllianceName == "SF")
                    SRed2 = new iAlliance(value);
                if (SBlue1.AllianceName == "SF")
                    SBlue1 = new iAlliance(value);
                if (SBlue2.AllianceName == "SF")
                    SBlue2 = new iAlliance(value);
            }
        }

        /// <summary>
        /// Same rule for the final pair, which Bracket here can fill from AlliancesInF. With no
        /// final alliances in the bracket, both sides take the acronym; with only a red one placed,
        /// only FBlue1 does.
        /// </summary>
        public string FinalAcronymString
        {
            set
            {
                if (FRed1.AllianceName == "F")
                    FRed1 = new iAlliance(value);
                if (FBlue1.AllianceName == "F")
                    FBlue1 = new iAlliance(value);
            }
        }

        /// <summary>
        /// Pairs of (alliance number, wins), read only while Bracket is being set. Assigning the
        /// list afterwards leaves the badges as they were until Bracket is set again.
        /// </summary>
        public List<(int, int)> WinTrophyData { get; set; }

        public void PrepareToActivate()
        {
        }

        /// <summary>
        /// A nested display record for one slot. Although its members match the quarterfinal view
        /// model's iAlliance, it is a separate type, and instances of one can't be used as the
        /// other.
        /// </summary>
        public class iAlliance
        {
            /// <summary>
            /// WPF pack URIs to image resources in other assemblies. Field initializers run before
            /// the constructor body, so the bracket constructor can copy one into TrophyImage;
            /// editing the field later leaves that copy unchanged.
            /// </summary>
            public string winImage = "pack://application:,,,/RALVIDOR.GameSpecific.S2022;component/Images/Badges/Win.png";
            public string checkImage = "pack://application:,,,/RALVIDOR.Infrastructure;component/Images/CheckmarkAlt.png";
            
            public iAlliance()
            {
                AllianceName = "";
                AllianceTeams = "";
                TrophyImage = "";
                ShowTrophy = Visibility.Hidden;
            }

            /// <summary>
            /// Placeholder or acronym slot: a name only, with teams empty and the badge hidden.
            /// </summary>
            public iAlliance(string AllianceNameParam)
            {
                AllianceName = AllianceNameParam;
                AllianceTeams = "";
                TrophyImage = "";
                ShowTrophy = Visibility.Hidden;
            }
            
            /// <summary>
            /// Builds a slot from bracket data. The name follows the style: Custom indexes the
            /// shared CustomAudienceAllianceIDs table by alliance number, Championship uses
            /// AllianceNameShortUC, and every other style uses the alliance number as text.
            /// </summary>
            public iAlliance(AudienceAlliance a, AudienceTournamentStyleType tournamentStyleParam, int AllianceWins = 0)
            {
                if (tournamentStyleParam == AudienceTournamentStyleType.Custom)
                {
                    AllianceName = AudienceTournamentStyleCustomInfo.CustomAudienceAllianceIDs[a.AllianceNumber];
                }
                else if (tournamentStyleParam == AudienceTournamentStyleType.Championship)
                {
                    AllianceName = a.AllianceNameShortUC;
                }
                else
                {
                    AllianceName = a.AllianceNumber.ToString();
                }

                // Each present team number is appended after a hyphen, and the captain comes first
                // without one. The alternate counts only when it has a value other than 0.
                // Example: captain 12, first round 345, no second round and alternate 6789 give
                // 12-345-6789; with the alternate at 0, the result is 12-345.
                string captainTeams = a.CaptainTeamNumber.HasValue ? a.CaptainTeamNumber.Value.ToString() : "";
                string firstRoundTeams = a.FirstRoundTeamNumber.HasValue ? "-" + a.FirstRoundTeamNumber.Value.ToString() : "";
                string secondRoundTeams = a.SecondRoundTeamNumber.HasValue ? "-" + a.SecondRoundTeamNumber.Value.ToString() : "";
                string tiebreakerTeams = (a.AlternateTeamNumber.HasValue && a.AlternateTeamNumber.Value != 0) ? "-" + a.AlternateTeamNumber.Value.ToString() : "";

                AllianceTeams = captainTeams + firstRoundTeams + secondRoundTeams + tiebreakerTeams;

                // Badge rule: 0 wins hides the badge, exactly 1 shows the win image, and every
                // other count (2 or more, or a negative) shows the checkmark.
                switch (AllianceWins)
                {
                    case 0:
                        TrophyImage = "";
                        // Hidden keeps the badge's layout space, unlike Collapsed.
                        ShowTrophy = Visibility.Hidden;
                        break;
                    case 1:
                        TrophyImage = winImage;
                        ShowTrophy = Visibility.Visible;
                        break;
                    default:
                        TrophyImage = checkImage;
                        ShowTrophy = Visibility.Visible;
                        break;
                }
            }

            public string AllianceName { get; set; }

            public string AllianceTeams { get; set; }

            public string TrophyImage { get; set; }

            public Visibility ShowTrophy { get; set; }
        }
    }
}
