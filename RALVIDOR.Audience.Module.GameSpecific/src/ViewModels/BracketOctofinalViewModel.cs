/*
 * Holds sixteen bindable octofinal slots, eight per color, and fills them from an AudienceBracket.
 * Setting Bracket walks the octofinal alliance numbers and builds a display iAlliance for each
 * from the bracket's alliance list, using the current TournamentStyle. Each one is placed by the
 * color and slot that RALVIDORStaticValues gives for the OctoFinal sublevel. Each assignment goes
 * through SetProperty, so bound views refresh slot by slot. TournamentStyle therefore needs to be
 * set before Bracket.
 */
using RALVIDOR.Audience.Module.GameSpecific;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.DataService.GameSpecific;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.Infrastructure;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using System.Linq;
using System.Windows;

namespace RALVIDOR.Audience.Module.GameSpecific.ViewModels
{
    public class BracketOctofinalViewModel : BindableBase
    {
        public string EventDescription
        {
            get { return eventDescription; }
            set { SetProperty(ref eventDescription, value); }
        }

        /// <summary>
        /// Defaults to Standard, which names alliances by their number.
        /// </summary>
        AudienceTournamentStyleType tournamentStyle = AudienceTournamentStyleType.Standard;
        public AudienceTournamentStyleType TournamentStyle
        {
            get { return tournamentStyle; }
            set { SetProperty(ref tournamentStyle, value); }
        }

        /// <summary>
        /// Write-only. A null bracket or a null octofinal list returns with no change, and slots
        /// that no alliance maps to keep whatever they held before.
        /// </summary>
        public AudienceBracket Bracket
        {
            set
            {
                if (value == null || value.AlliancesInOF == null) return;
                foreach (var qfA in value.AlliancesInOF)
                {
                    // Item1 is the color and Item2 a 1-based slot. For example, (Red, 5) lands in
                    // ORed5, and slots outside 1 to 8 or any other color are skipped.
                    var z = RALVIDORStaticValues.WLTGame_GetColorSeriesForAllianceInSublevel(PlayoffSublevel.OctoFinal, qfA);
                    var af = new iAlliance(value.Alliances.FirstOrDefault(a => a.AllianceNumber == qfA), TournamentStyle);
                    // With only a default branch, every style places alliances identically; the
                    // style affects only the name inside af.
                    switch (TournamentStyle)
                    {
                        default:
                            if (z.Item1 == AllianceType.Red)
                                switch (z.Item2)
                                {
                                    case 1: ORed1 = af; break;
                                    case 2: ORed2 = af; break;
                                    case 3: ORed3 = af; break;
                                    case 4: ORed4 = af; break;
                                    case 5: ORed5 = af; break;
                                    case 6: ORed6 = af; break;
                                    case 7: ORed7 = af; break;
                                    case 8: ORed8 = af; break;
                                }
                            else if (z.Item1 == AllianceType.Blue)
                                switch (z.Item2)
                                {
                                    case 1: OBlue1 = af; break;
                                    case 2: OBlue2 = af; break;
                                    case 3: OBlue3 = af; break;
                                    case 4: OBlue4 = af; break;
                                    case 5: OBlue5 = af; break;
                                    case 6: OBlue6 = af; break;
                                    case 7: OBlue7 = af; break;
                                    case 8: OBlue8 = af; break;
                                }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Each setter notifies through SetProperty, and iAlliance keeps reference equality, so any
        /// new instance counts as a change and refreshes that slot's binding.
        /// </summary>
        public iAlliance ORed1 { get { return ored1; } set { SetProperty(ref ored1, value); } }
        public iAlliance ORed2 { get { return ored2; } set { SetProperty(ref ored2, value); } }
        public iAlliance ORed3 { get { return ored3; } set { SetProperty(ref ored3, value); } }
        public iAlliance ORed4 { get { return ored4; } set { SetProperty(ref ored4, value); } }
        public iAlliance ORed5 { get { return ored5; } set { SetProperty(ref ored5, value); } }
        public iAlliance ORed6 { get { return ored6; } set { SetProperty(ref ored6, value); } }
        public iAlliance ORed7 { get { return ored7; } set { SetProperty(ref ored7, value); } }
        public iAlliance ORed8 { get { return ored8; } set { SetProperty(ref ored8, value); } }
        public iAlliance OBlue1 { get { return oblue1; } set { SetProperty(ref oblue1, value); } }
        public iAlliance OBlue2 { get { return oblue2; } set { SetProperty(ref oblue2, value); } }
        public iAlliance OBlue3 { get { return oblue3; } set { SetProperty(ref oblue3, value); } }
        public iAlliance OBlue4 { get { return oblue4; } set { SetProperty(ref oblue4, value); } }
        public iAlliance OBlue5 { get { return oblue5; } set { SetProperty(ref oblue5, value); } }
        public iAlliance OBlue6 { get { return oblue6; } set { SetProperty(ref oblue6, value); } }
        public iAlliance OBlue7 { get { return oblue7; } set { SetProperty(ref oblue7, value); } }
        public iAlliance OBlue8 { get { return oblue8; } set { SetProperty(ref oblue8, value); } }

        /// <summary>
        /// A lighter display record than the one the final bracket uses: it has a name and
        /// dash-joined teams but no badge. Its properties raise no change events, so updates reach
        /// the view only by replacing the whole instance through a slot property.
        /// </summary>
        public class iAlliance
        {
            public iAlliance()
            {
                AllianceName = "";
                AllianceTeams = "";
            }
            public iAlliance(string AllianceNameParam)
            {
                AllianceName = AllianceNameParam;
                AllianceTeams = "";
            }
            /// <summary>
            /// The name source depends on the style: Custom uses a lookup by alliance number,
            /// Championship uses AllianceNameShortUC, and every other style uses the number.
            /// </summary>
            public iAlliance(AudienceAlliance a, AudienceTournamentStyleType tournamentStyleParam)
            {
                if (tournamentStyleParam == AudienceTournamentStyleType.Custom) AllianceName = AudienceTournamentStyleCustomInfo.CustomAudienceAllianceIDs[a.AllianceNumber];
                else if (tournamentStyleParam == AudienceTournamentStyleType.Championship) AllianceName = a.AllianceNameShortUC;
                else AllianceName = a.AllianceNumber.ToString();
                // Missing picks are left out along with their dash, and an alternate of 0 counts
                // as missing. Captain 101, first pick 202, second pick 303 and alternate 0 give
                // "101-202-303".
                var TeamName1 = a.CaptainTeamNumber.HasValue ? a.CaptainTeamNumber.Value.ToString() : "";
                var TeamName2 = a.FirstRoundTeamNumber.HasValue ? "-" + a.FirstRoundTeamNumber.Value.ToString() : "";
                var TeamName3 = a.SecondRoundTeamNumber.HasValue ? "-" + a.SecondRoundTeamNumber.Value.ToString() : "";
                var TeamName4 = (a.AlternateTeamNumber.HasValue && a.AlternateTeamNumber.Value != 0) ? "-" + a.AlternateTeamNumber.Value.ToString() : "";
                AllianceTeams = TeamName1 + TeamName2 + TeamName3 + TeamName4;
            }

            public string AllianceName { get; set; }
            public string AllianceTeams { get; set; }
        }

		string eventDescription;

        /// <summary>
        /// Unlike the final bracket's placeholders, these slot fields start null, so bound views
        /// see no alliance until Bracket fills a slot. There is no acronym setter to label empty
        /// slots here.
        /// </summary>
        iAlliance ored1;
        iAlliance ored2;
        iAlliance ored3;
        iAlliance ored4;
        iAlliance ored5;
        iAlliance ored6;
        iAlliance ored7;
        iAlliance ored8;
        iAlliance oblue1;
        iAlliance oblue2;
        iAlliance oblue3;
        iAlliance oblue4;
        iAlliance oblue5;
        iAlliance oblue6;
        iAlliance oblue7;
        iAlliance oblue8;

        /// <summary>
        /// Empty body, so calling it changes no state.
        /// </summary>
        public void PrepareToActivate()
        {
        }
    }
}
