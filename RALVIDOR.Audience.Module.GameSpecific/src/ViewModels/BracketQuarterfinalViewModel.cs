/*
 * Shows a playoff bracket in which quarterfinal alliances carry win badges. Every slot starts as a
 * placeholder iAlliance whose name is a round tag (F, SF or QF). Setting Bracket builds an
 * iAlliance for each alliance in the quarterfinal and semifinal lists and stores it in the slot
 * picked by its color and series position. The acronym setters then rename only slots that still
 * hold their tag. TournamentStyle and WinTrophyData are read while Bracket is being set, so they
 * must be assigned before it; changing them later rebuilds nothing, and Bracket never fills the
 * two final slots here.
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
    public class BracketQuarterfinalViewModel : BindableBase
    {
        /// <summary>
        /// These tags are the exact names the acronym setters compare against, so changing a tag
        /// here means changing the matching check as well. No setter looks for QF, so an unfilled
        /// quarterfinal slot keeps showing QF.
        /// </summary>
        iAlliance fred1 = new iAlliance("F");
        iAlliance fblue1 = new iAlliance("F");

        iAlliance sred1 = new iAlliance("SF");
        iAlliance sred2 = new iAlliance("SF");
        iAlliance sblue1 = new iAlliance("SF");
        iAlliance sblue2 = new iAlliance("SF");

        iAlliance qred1 = new iAlliance("QF");
        iAlliance qred2 = new iAlliance("QF");
        iAlliance qred3 = new iAlliance("QF");
        iAlliance qred4 = new iAlliance("QF");
        iAlliance qblue1 = new iAlliance("QF");
        iAlliance qblue2 = new iAlliance("QF");
        iAlliance qblue3 = new iAlliance("QF");
        iAlliance qblue4 = new iAlliance("QF");

        private string eventDescription;
        public string EventDescription
        {
            get { return eventDescription; }
            set { SetProperty(ref eventDescription, value); }
        }

        /// <summary>
        /// Defaults to Standard, which makes iAlliance show the bare alliance number; the value is
        /// read only when Bracket builds alliances.
        /// </summary>
        AudienceTournamentStyleType tournamentStyle = AudienceTournamentStyleType.Standard;
        public AudienceTournamentStyleType TournamentStyle
        {
            get { return tournamentStyle; }
            set { SetProperty(ref tournamentStyle, value); }
        }

        /// <summary>
        /// Write-only: it rebuilds slots from the bracket but keeps no reference to it. Slots that
        /// the new bracket does not cover keep whatever they held before, and if two alliances
        /// resolve to the same color and position, the later one in the list wins.
        /// </summary>
        public AudienceBracket Bracket
        {
            set
            {
                // With a null bracket or a null quarterfinal list, every slot is left unchanged,
                // the semifinal ones included.
                if (value == null || value.AlliancesInQF == null)
                    return;

                foreach (int qfA in value.AlliancesInQF)
                {
                    // The sublevel is always QuarterFinal, so the color and position come from
                    // the first quarterfinal series. Item2 is expected to be 1 to 4; any other
                    // position is silently ignored by the branches below.
                    Tuple<AllianceType, int> colorSeries = RALVIDORStaticValues.WLTGame_GetColorSeriesForAllianceInSublevel(PlayoffSublevel.QuarterFinal, qfA);

                    int allianceWins = 0;

                    // WinTrophyData holds (alliance number, wins) pairs. FirstOrDefault on a list
                    // of value tuples yields (0, 0) when nothing matches, so an unlisted alliance
                    // gets 0 wins and no badge, and with duplicate entries only the first counts.
                    // Example: [(3, 1), (5, 2)] gives alliance 3 the win image, alliance 5 the
                    // checkmark and alliance 7 nothing.
                    if (WinTrophyData != null)
                        allianceWins = WinTrophyData.Where(a => a.Item1 == qfA).FirstOrDefault().Item2;

                    // Only quarterfinal alliances receive a win count in this view model;
                    // semifinal ones below take the default of 0 and never show a badge.
                    iAlliance MyAlliance = new iAlliance(value.Alliances.Where(a => a.AllianceNumber == qfA).FirstOrDefault(), TournamentStyle, allianceWins);

                    // An alliance whose color is neither red nor blue is skipped, and no slot
                    // changes for it.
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

                // Semifinal placement maps only positions 1 and 2 of each color; the alliance data
                // is looked up in the same Alliances collection as above.
                foreach (int sfA in value.AlliancesInSF)
                {
                    Tuple<AllianceType, int> colorSeries = RALVIDORStaticValues.WLTGame_GetColorSeriesForAllianceInSublevel(PlayoffSublevel.SemiFinal, sfA);

                    iAlliance MyAlliance = new iAlliance(value.Alliances.Where(a => a.AllianceNumber == sfA).FirstOrDefault(), TournamentStyle);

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
            }
        }

        /// <summary>
        /// A plain auto-property with no change notification. It is consulted only inside the
        /// Bracket setter, so it has to be set first for badges to appear.
        /// </summary>
        public List<(int, int)> WinTrophyData { get; set; }

        /// <summary>
        /// Each slot property swaps the whole iAlliance through SetProperty, which notifies only
        /// when a different instance is assigned. iAlliance raises no change events of its own, so
        /// editing fields of the current instance would not refresh a binding; replace the instance
        /// instead.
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
        /// Bindable display strings kept apart from the slots; setting them renames no placeholder,
        /// which only the acronym setters do.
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
        /// Renames only slots whose name is still exactly SF, so alliances already placed by
        /// Bracket are kept. After a first call, the renamed slots no longer match SF, so a second
        /// call with different text changes nothing. A later Bracket assignment still overwrites
        /// any slot it covers.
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
        /// Same rule for the two final slots, keyed on the F tag. Bracket never fills them here, so
        /// the first call renames both unless they were assigned directly.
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

        public void PrepareToActivate()
        {
        }

        /// <summary>
        /// A display record for one slot, holding its name, team list and badge. Each view model
        /// nests its own copy, so the two iAlliance types are distinct and can't be assigned across
        /// view models.
        /// </summary>
        public class iAlliance
        {
            /// <summary>
            /// WPF pack URIs to image resources in other assemblies. As instance field
            /// initializers, they run before any constructor body, which lets the bracket
            /// constructor read them. TrophyImage takes a copy, so changing a field afterwards does
            /// not alter a badge that has already been built.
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
            /// Builds a placeholder or acronym slot: a name only, with no teams and the badge
            /// hidden.
            /// </summary>
            public iAlliance(string AllianceNameParam)
            {
                AllianceName = AllianceNameParam;
                AllianceTeams = "";
                TrophyImage = "";
                ShowTrophy = Visibility.Hidden;
            }
            
            /// <summary>
            /// Builds a slot from bracket data, with the name depending on style. Custom indexes
            /// the shared CustomAudienceAllianceIDs table by alliance number. Championship uses
            /// AllianceNameShortUC. Any other style, Standard included, shows the number as text.
            /// </summary>
            public iAlliance(AudienceAlliance a, AudienceTournamentStyleType tournamentStyleParam, int AllianceWins=0)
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
                
                // Team numbers are joined with hyphens, and each missing part is dropped; the
                // alternate is also dropped when it is 0. Example: captain 1234, first round 5678,
                // second round 91 and alternate 0 give 1234-5678-91. Each hyphen belongs to the
                // number after it, so a missing captain makes the text start with one, as in
                // -5678-91.
                string captainTeams = a.CaptainTeamNumber.HasValue ? a.CaptainTeamNumber.Value.ToString() : "";
                string firstRoundTeams = a.FirstRoundTeamNumber.HasValue ? "-" + a.FirstRoundTeamNumber.Value.ToString() : "";
                string secondRoundTeams = a.SecondRoundTeamNumber.HasValue ? "-" + a.SecondRoundTeamNumber.Value.ToString() : "";
                string tiebreakerTeams = (a.AlternateTeamNumber.HasValue && a.AlternateTeamNumber.Value != 0) ? "-" + a.AlternateTeamNumber.Value.ToString() : "";

                AllianceTeams = captainTeams + firstRoundTeams + secondRoundTeams + tiebreakerTeams;

                // Badge rule: 0 wins hides the badge, exactly 1 shows the win image, and any other
                // count (2 or more, or a negative) shows the checkmark.
                switch (AllianceWins)
                {
                    case 0:
                        TrophyImage = "";
                        // Hidden rather than Collapsed, so the badge area still takes its layout
                        // space.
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
