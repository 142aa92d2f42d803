/*
 * Holds the state an audience scoreboard display binds to, and raises a change notification
 * through SetProperty whenever one of its bindable values changes. Callers push match data in
 * through write-only setters. TeamDataQual and TeamDataPlayoff switch the layout between
 * qualification and playoff and fill the six team slots. TeamDataPlayoff also turns alliance
 * numbers into display IDs, using the Alliances list and TournamentStyle, so both must be assigned
 * before it. The score and scoring-element setters turn incoming data into totals, ranking point
 * indicators and per-alliance ball summaries, and MatchTime keeps a formatted clock string in
 * step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using RALVIDOR.Audience.Module.GameSpecific.ViewModels;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.DataService.GameSpecific;
using RALVIDOR.Common.Contract;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.Base.Enums;

namespace RALVIDOR.Audience.Module.GameSpecific.ViewModels
{
    /// <summary>
    /// Bindable view model; every setter that goes through SetProperty notifies the view only when
    /// the stored value actually changes.
    /// </summary>
    public class RTSContainerViewModel : BindableBase
    {
        private string _MatchUnderReviewString;
        public string MatchUnderReviewString
        {
            get => _MatchUnderReviewString;
            set => SetProperty(ref _MatchUnderReviewString, value);
        }

        private string _TimeoutInProgressString;
        public string TimeoutInProgressString
        {
            get => _TimeoutInProgressString;
            set => SetProperty(ref _TimeoutInProgressString, value);
        }

        /// <summary>
        /// ShowRedWin and ShowBlueWin are separate flags, and nothing in this class sets or clears
        /// either one.
        /// </summary>
        private bool _showRedWin;

        public bool ShowRedWin
        {
            get => _showRedWin;
            set => SetProperty(ref _showRedWin, value);
        }

        private bool _showBlueWin;

        public bool ShowBlueWin
        {
            get => _showBlueWin;
            set => SetProperty(ref _showBlueWin, value);
        }
        /// <summary>
        /// Lookup list for alliance numbers in playoff matches; TeamDataPlayoff throws if it is
        /// still null.
        /// </summary>
        public List<AudienceAlliance> Alliances { get; set; }
        /// <summary>
        /// Write-only input for a qualification match; every assignment rebuilds all six team slots
        /// from RegularTeams, using each team's qualification card status.
        /// </summary>
        public AudienceBaseData TeamDataQual
        {
            set
            {
                // The layout switches to qualification before the null check, so assigning null
                // still hides the alliance banner and playoff elements while the team slots keep
                // their previous values.
                AllianceBannerVisibility = Visibility.Hidden;
                PlayoffVisibility = Visibility.Hidden;
                QualVisibility = Visibility.Visible;

                if (value == null || value.RegularTeams == null)
                {
                    return;
                }

                // Each slot is matched by alliance colour and station; the same entry is looked up
                // twice, once for the team number and once for the card status.
                BlueTeam1 = new iTeamData(
                    value.RegularTeams.FirstOrDefault(a => a.Alliance == AllianceType.Blue && a.Station == StationType.Station1).TeamNumber,
                    value.RegularTeams.FirstOrDefault(a => a.Alliance == AllianceType.Blue && a.Station == StationType.Station1).QualCardCarryStatus
                );
                BlueTeam2 = new iTeamData(
                    value.RegularTeams.FirstOrDefault(a => a.Alliance == AllianceType.Blue && a.Station == StationType.Station2).TeamNumber,
                    value.RegularTeams.FirstOrDefault(a => a.Alliance == AllianceType.Blue && a.Station == StationType.Station2).QualCardCarryStatus
                );
                BlueTeam3 = new iTeamData(
                    value.RegularTeams.FirstOrDefault(a => a.Alliance == AllianceType.Blue && a.Station == StationType.Station3).TeamNumber,
                    value.RegularTeams.FirstOrDefault(a => a.Alliance == AllianceType.Blue && a.Station == StationType.Station3).QualCardCarryStatus
                );

                RedTeam1 = new iTeamData(
                    value.RegularTeams.FirstOrDefault(a => a.Alliance == AllianceType.Red && a.Station == StationType.Station1).TeamNumber,
                    value.RegularTeams.FirstOrDefault(a => a.Alliance == AllianceType.Red && a.Station == StationType.Station1).QualCardCarryStatus
                );
                RedTeam2 = new iTeamData(
                    value.RegularTeams.FirstOrDefault(a => a.Alliance == AllianceType.Red && a.Station == StationType.Station2).TeamNumber,
                    value.RegularTeams.FirstOrDefault(a => a.Alliance == AllianceType.Red && a.Station == StationType.Station2).QualCardCarryStatus
                );
                RedTeam3 = new iTeamData(
                    value.RegularTeams.FirstOrDefault(a => a.Alliance == AllianceType.Red && a.Station == StationType.Station3).TeamNumber,
                    value.RegularTeams.FirstOrDefault(a => a.Alliance == AllianceType.Red && a.Station == StationType.Station3).QualCardCarryStatus
                );
            }
        }

        /// <summary>
        /// Write-only input for a playoff match; it resolves a display ID for each alliance and
        /// then rebuilds the six team slots from PlayoffTeams.
        /// </summary>
        public AudienceBaseData TeamDataPlayoff
        {
            set
            {
                // This check runs before any visibility changes, so a call that throws leaves the
                // layout as it was.
                if (this.Alliances == null)
                {
                    throw new InvalidOperationException("Alliances must be set before setting Playoff Team Data!");
                }
                
                AllianceBannerVisibility = Visibility.Visible;
                PlayoffVisibility = Visibility.Visible;
                QualVisibility = Visibility.Hidden;

                // With null data the layout is still switched to playoff, but the alliance IDs and
                // team slots keep their earlier values.
                if (value == null || value.PlayoffTeams == null)
                {
                    return;
                }

                // Each side's alliance number is read from its Station2 entry and matched against
                // Alliances. For example, if blue Station2 carries AllianceNumber 3, Alliances has
                // an entry numbered 3 and the style is Standard, BlueAllianceID becomes "3".
                var blueAllianceNumber = value.PlayoffTeams.FirstOrDefault(a => a.Alliance == AllianceType.Blue && a.Station == StationType.Station2).AllianceNumber;
                var blueAlliance = Alliances.FirstOrDefault(a => a.AllianceNumber == blueAllianceNumber);
                if (blueAlliance == null)
                {
                    // A number with no matching entry in Alliances shows as "--", whatever the
                    // tournament style.
                    BlueAllianceID = "--";
                }
                else if (this.TournamentStyle == AudienceTournamentStyleType.Championship)
                {
                    // Championship style shows the alliance's short upper-case name in place of
                    // its number.
                    BlueAllianceID = blueAlliance.AllianceNameShortUC;
                }
                else if (this.TournamentStyle == AudienceTournamentStyleType.Custom)
                {
                    // In Custom style, each side shows the entry of the custom ID list for its
                    // found alliance number.
                    BlueAllianceID =
                                AudienceTournamentStyleCustomInfo.CustomAudienceAllianceIDs[
                                    blueAlliance.AllianceNumber];
                }
                else
                {
                    // Standard style, and any style not handled above, shows the alliance number
                    // as plain text.
                    BlueAllianceID = blueAlliance.AllianceNumber.ToString();
                }

                // The red side is resolved the same way as blue, from its own Station2 entry.
                var redAllianceNumber = value.PlayoffTeams.FirstOrDefault(a => a.Alliance == AllianceType.Red && a.Station == StationType.Station2).AllianceNumber;
                var redAlliance = Alliances.FirstOrDefault(a => a.AllianceNumber == redAllianceNumber);
                if (redAlliance == null)
                {
                    RedAllianceID = "--";
                }else if (this.TournamentStyle == AudienceTournamentStyleType.Championship)
                {
                    RedAllianceID = redAlliance.AllianceNameShortUC;
                }else if (this.TournamentStyle == AudienceTournamentStyleType.Custom)
                {
                    RedAllianceID =
                                AudienceTournamentStyleCustomInfo.CustomAudienceAllianceIDs[
                                    redAlliance.AllianceNumber];
                }
                else
                {
                    RedAllianceID = redAlliance.AllianceNumber.ToString();
                }

                // Playoff slots carry AllianceCardCarryStatus, while the qualification setter uses
                // QualCardCarryStatus.
                BlueTeam1 = new iTeamData(
                    value.PlayoffTeams.FirstOrDefault(a => a.Alliance == AllianceType.Blue && a.Station == StationType.Station1).TeamNumber,
                    value.PlayoffTeams.FirstOrDefault(a => a.Alliance == AllianceType.Blue && a.Station == StationType.Station1).AllianceCardCarryStatus
                );
                BlueTeam2 = new iTeamData(
                    value.PlayoffTeams.FirstOrDefault(a => a.Alliance == AllianceType.Blue && a.Station == StationType.Station2).TeamNumber,
                    value.PlayoffTeams.FirstOrDefault(a => a.Alliance == AllianceType.Blue && a.Station == StationType.Station2).AllianceCardCarryStatus
                );
                BlueTeam3 = new iTeamData(
                    value.PlayoffTeams.FirstOrDefault(a => a.Alliance == AllianceType.Blue && a.Station == StationType.Station3).TeamNumber,
                    value.PlayoffTeams.FirstOrDefault(a => a.Alliance == AllianceType.Blue && a.Station == StationType.Station3).AllianceCardCarryStatus
                );

                RedTeam1 = new iTeamData(
                    value.PlayoffTeams.FirstOrDefault(a => a.Alliance == AllianceType.Red && a.Station == StationType.Station1).TeamNumber,
                    value.PlayoffTeams.FirstOrDefault(a => a.Alliance == AllianceType.Red && a.Station == StationType.Station1).AllianceCardCarryStatus
                );
                RedTeam2 = new iTeamData(
                    value.PlayoffTeams.FirstOrDefault(a => a.Alliance == AllianceType.Red && a.Station == StationType.Station2).TeamNumber,
                    value.PlayoffTeams.FirstOrDefault(a => a.Alliance == AllianceType.Red && a.Station == StationType.Station2).AllianceCardCarryStatus
                );
                RedTeam3 = new iTeamData(
                    value.PlayoffTeams.FirstOrDefault(a => a.Alliance == AllianceType.Red && a.Station == StationType.Station3).TeamNumber,
                    value.PlayoffTeams.FirstOrDefault(a => a.Alliance == AllianceType.Red && a.Station == StationType.Station3).AllianceCardCarryStatus
                );
            }
        }

        private string blueAllianceID;

        public string BlueAllianceID
        {
            get => blueAllianceID;
            set => SetProperty(ref blueAllianceID, value);
        }

        private string redAllianceID;

        public string RedAllianceID
        {
            get => redAllianceID;
            set => SetProperty(ref redAllianceID, value);
        }

        private Visibility allianceBannerVisibility;

        public Visibility AllianceBannerVisibility
        {
            get => allianceBannerVisibility;
            set => SetProperty(ref allianceBannerVisibility, value);
        }

        private Visibility playoffVisibility;

        public Visibility PlayoffVisibility
        {
            get => playoffVisibility;
            set => SetProperty(ref playoffVisibility, value);
        }

        private Visibility qualVisibility;

        public Visibility QualVisibility
        {
            get => qualVisibility;
            set => SetProperty(ref qualVisibility, value);
        }

        private iTeamData blueTeam1;

        public iTeamData BlueTeam1
        {
            get => blueTeam1;
            set => SetProperty(ref blueTeam1, value);
        }

        private iTeamData blueTeam2;

        public iTeamData BlueTeam2
        {
            get => blueTeam2;
            set => SetProperty(ref blueTeam2, value);
        }

        private iTeamData blueTeam3;

        public iTeamData BlueTeam3
        {
            get => blueTeam3;
            set => SetProperty(ref blueTeam3, value);
        }

        private iTeamData redTeam1;

        public iTeamData RedTeam1
        {
            get => redTeam1;
            set => SetProperty(ref redTeam1, value);
        }

        private iTeamData redTeam2;

        public iTeamData RedTeam2
        {
            get => redTeam2;
            set => SetProperty(ref redTeam2, value);
        }

        private iTeamData redTeam3;

        public iTeamData RedTeam3
        {
            get => redTeam3;
            set => SetProperty(ref redTeam3, value);
        }

        /// <summary>
        /// Match clock in whole seconds.
        /// </summary>
        private ushort matchTime;

        public ushort MatchTime
        {
            get => matchTime;
            set
            {
                SetProperty(ref matchTime, value);
                // The formatted string is recomputed on every assignment, with minutes unpadded
                // and seconds padded to two digits: 135 becomes "2:15", 5 becomes "0:05" and 600
                // becomes "10:00".
                MatchTimeFormatted = (value / 60).ToString("D") + ":" + (value % 60).ToString("D2");
            }
        }

        private string matchTimeFormatted;

        public string MatchTimeFormatted
        {
            get => matchTimeFormatted;
            set { SetProperty(ref matchTimeFormatted, value); }
        }

        private Visibility refUnderReviewVisibility;

        public Visibility RefUnderReviewVisibility
        {
            get => refUnderReviewVisibility;
            set
            {
                SetProperty(ref refUnderReviewVisibility, value);
            }
        }

        /// <summary>
        /// Write-only input. Null resets the total to 0 and hides the ranking point indicator;
        /// otherwise the indicator shows only when CargoBonusRankingPointAchieved is true.
        /// </summary>
        public ScoreChangedData BlueScores
        {
            set
            {
                if (value == null)
                {
                    BlueTotalScore = 0;
                    BlueRPVisibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    BlueTotalScore = value.TotalPoints;
                    BlueRPVisibility = value.CargoBonusRankingPointAchieved ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                }
            }
        }
        /// <summary>
        /// Mirrors BlueScores for the red alliance.
        /// </summary>
        public ScoreChangedData RedScores
        {
            set
            {
                if (value == null)
                {
                    RedTotalScore = 0;
                    RedRPVisibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    RedTotalScore = value.TotalPoints;
                    RedRPVisibility = value.CargoBonusRankingPointAchieved ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                }
            }
        }
        /// <summary>
        /// Write-only input that builds a new fieldElement summary for red. When
        /// Auto_Cargo_Achieved is true the bonus shows in Yellow against "/ 18"; otherwise it shows
        /// in White against "/ 20".
        /// </summary>
        public ScoringElementChangedData RedScoringElements
        {
            set
            {
                var cargoBonusColor = value.Auto_Cargo_Achieved ? "Yellow" : "White";
                var cargoBonusString = value.Auto_Cargo_Achieved ? "/ 18" : "/ 20";

                // The upper figure adds the auto and teleop high counts to the auto and teleop
                // Total_High counts. For example, 2 + 5 plus 1 + 0 gives UpperBallCount 8. The
                // lower figure is built the same way, and TotalBallCount is the sum of all eight
                // inputs.
                var upperBallCount = value.Auto_Balls_High + value.Teleop_Balls_High;
                var upperBallCountTotal = value.Auto_Balls_Total_High + value.Teleop_Balls_Total_High;
                var lowerBallCount = value.Auto_Balls_Low + value.Teleop_Balls_Low;
                var lowerBallCountTotal = value.Auto_Balls_Total_Low + value.Teleop_Balls_Total_Low;
                var ballCountTotal = upperBallCount + lowerBallCount + upperBallCountTotal + lowerBallCountTotal;

                // The summary is replaced as a whole instead of being updated field by field, so
                // bindings to RedGameSpecifics see one change per assignment.
                RedGameSpecifics = new fieldElement(cargoBonusColor, cargoBonusString, upperBallCount + upperBallCountTotal, lowerBallCount + lowerBallCountTotal, ballCountTotal);
            }
        }

        /// <summary>
        /// Same computation as RedScoringElements, written to BlueGameSpecifics.
        /// </summary>
        public ScoringElementChangedData BlueScoringElements
        {
            set
            {
                var cargoBonusColor = value.Auto_Cargo_Achieved ? "Yellow" : "White";
                var cargoBonusString = value.Auto_Cargo_Achieved ? "/ 18" : "/ 20";

                var upperBallCount = value.Auto_Balls_High + value.Teleop_Balls_High;
                var upperBallCountTotal = value.Auto_Balls_Total_High + value.Teleop_Balls_Total_High;
                var lowerBallCount = value.Auto_Balls_Low + value.Teleop_Balls_Low;
                var lowerBallCountTotal = value.Auto_Balls_Total_Low + value.Teleop_Balls_Total_Low;
                var ballCountTotal = upperBallCount + lowerBallCount + upperBallCountTotal + lowerBallCountTotal;
                this.BlueGameSpecifics = new fieldElement(cargoBonusColor, cargoBonusString, upperBallCount + upperBallCountTotal, lowerBallCount + lowerBallCountTotal, ballCountTotal);
            }
        }

        private fieldElement _redGameSpecifics;
        public fieldElement RedGameSpecifics
        {
            get => _redGameSpecifics;
            set => SetProperty(ref _redGameSpecifics, value);
        }

        private fieldElement _blueGameSpecifics;
        public fieldElement BlueGameSpecifics
        {
            get => _blueGameSpecifics;
            set => SetProperty(ref _blueGameSpecifics, value);
        }

        /// <summary>
        /// Ranking point indicators start hidden, until a score assignment shows them.
        /// </summary>
        private Visibility redRPVisibility = Visibility.Hidden;
        public Visibility RedRPVisibility
        {
            get => redRPVisibility;
            set
            {
                SetProperty(ref redRPVisibility, value);
            }
        }

        private Visibility blueRPVisibility = Visibility.Hidden;
        public Visibility BlueRPVisibility
        {
            get => blueRPVisibility;
            set
            {
                SetProperty(ref blueRPVisibility, value);
            }
        }

        /// <summary>
        /// Totals start at 0, the same value a null score assignment resets them to.
        /// </summary>
        private int redTotalPoints = 0;
        public int RedTotalScore
        {
            get => redTotalPoints;
            set
            {
                SetProperty(ref redTotalPoints, value);
            }
        }

        private int blueTotalPoints = 0;
        public int BlueTotalScore
        {
            get => blueTotalPoints;
            set
            {
                SetProperty(ref blueTotalPoints, value);
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification; it starts at WaitingForMatchStart and
        /// this class never changes it.
        /// </summary>
        public MatchStateType MatchState { get; set; } = MatchStateType.WaitingForMatchStart;

        /// <summary>
        /// The colours and image paths are public fields, not properties, so changing them raises
        /// no notification.
        /// </summary>
        public string FIRSTBlue = "#0066b3";
        public string FIRSTRed = "#ed1c24";
        public string FIRSTGray = "#d3d3d3";
        /// <summary>
        /// Pack URIs that point at images embedded in the RALVIDOR.GameSpecific.S2022 assembly.
        /// </summary>
        public string LockSymbol = "pack://application:,,,/RALVIDOR.GameSpecific.S2022;component/Images/StageIcons/ResistanceSymbol_white.png";
        public string UnlockSymbol = "pack://application:,,,/RALVIDOR.GameSpecific.S2022;component/Images/StageIcons/BB8ThumbsUp_scaled_50w.png";
        private Visibility timeoutVisibility;

        public Visibility TimeoutVisibility
        {
            get => timeoutVisibility;
            set => SetProperty(ref timeoutVisibility, value);
        }

        /// <summary>
        /// The style is read inside TeamDataPlayoff when IDs are resolved, so changing it later
        /// does not update IDs already shown until playoff data is assigned again.
        /// </summary>
        private AudienceTournamentStyleType tournamentStyle = AudienceTournamentStyleType.Standard;

        public AudienceTournamentStyleType TournamentStyle
        {
            get => tournamentStyle;
            // Every assignment sets the bubble size to 65 and the font size to 18, whichever style
            // is chosen, which replaces the defaults of 40 and 24.
            set
            {
                SetProperty(ref tournamentStyle, value);
                AllianceBubbleSize = 65;
                AllianceFontSize = 18;
            }
        }

        /// <summary>
        /// The default of 40 lasts only until TournamentStyle is first assigned.
        /// </summary>
        private int allianceBubbleSize = 40;

        public int AllianceBubbleSize
        {
            get => allianceBubbleSize;
            set => SetProperty(ref allianceBubbleSize, value);
        }

        /// <summary>
        /// The default of 24 lasts only until TournamentStyle is first assigned.
        /// </summary>
        private int allianceFontSize = 24;

        public int AllianceFontSize
        {
            get => allianceFontSize;
            set => SetProperty(ref allianceFontSize, value);
        }
        public GameSpecificCapacity StageDetails { get; set; }
        public void PrepareToActivate()
        {

        }
        /// <summary>
        /// Bindable pair of team number and card status for one station slot. The team data setters
        /// replace whole instances, so the view is notified through the slot property, not through
        /// these inner setters.
        /// </summary>
        public class iTeamData : BindableBase
        {
            /// <summary>
            /// Backing field for TeamNumber.
            /// </summary>
            private int _teamMember;
            private CardStatusType _cardStatus;

            /// <summary>
            /// Assigns through the properties, so SetProperty runs, but there are no listeners on a
            /// newly built instance yet.
            /// </summary>
            public iTeamData(int TeamNumberParam, CardStatusType cardStatusParam)
            {
                TeamNumber = TeamNumberParam;
                CardStatus = cardStatusParam;
            }

            public int TeamNumber
            {
                get => _teamMember;
                set => SetProperty(ref _teamMember, value);
            }
            public CardStatusType CardStatus
            {
                get => _cardStatus;
                set => SetProperty(ref _cardStatus, value);
            }
        }
        /// <summary>
        /// Bindable per-alliance summary built by the scoring-element setters: the colour and
        /// denominator text for the cargo bonus, plus upper, lower and total ball counts.
        /// </summary>
        public class fieldElement : BindableBase
        {
            private string _cargoBonusColor;
            private string _cargoBonusString;
            private int _upperBallCount;
            private int _lowerBallCount;
            private int _totalBallCount;
            public string CargoBonusColor
            {
                get { return _cargoBonusColor; }
                set { SetProperty(ref _cargoBonusColor, value); }
            }
            public string CargoBonusString
            {
                get { return _cargoBonusString; }
                set { SetProperty(ref _cargoBonusString, value); }
            }
            public int UpperBallCount
            {
                get { return _upperBallCount; }
                set { SetProperty(ref _upperBallCount, value); }
            }
            public int LowerBallCount
            {
                get { return _lowerBallCount; }
                set { SetProperty(ref _lowerBallCount, value); }
            }
            public int TotalBallCount
            {
                get { return _totalBallCount; }
                set { SetProperty(ref _totalBallCount, value); }
            }

            /// <summary>
            /// Arguments map one to one onto the properties; the scoring-element setters pass the
            /// combined upper and lower figures and the grand total.
            /// </summary>
            public fieldElement(string CargoBonusColorParam, string CargoBonusStringParam, int UpperBallCountParam, int LowerBallCountParam, int TotalBallCountParam)
            {
                CargoBonusColor = CargoBonusColorParam;
                CargoBonusString = CargoBonusStringParam;
                UpperBallCount = UpperBallCountParam;
                LowerBallCount = LowerBallCountParam;
                TotalBallCount = TotalBallCountParam;
            }
        }
    }
}
