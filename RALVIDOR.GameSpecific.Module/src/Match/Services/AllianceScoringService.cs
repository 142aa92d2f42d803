/*
 * Computes one alliance's match score from referee inputs: each robot's taxi and endgame
 * selections, lower and upper hub cargo totals for auto and teleop, foul counts and a manual
 * adjustment. Points and ranking-point flags are not stored. They are recomputed on every read
 * from these inputs, the point constants at the end of the class, the settings thresholds and the
 * current tournament level. The exception is TotalPoints, which is stored only when
 * CalculateTotalPoints runs. A shared IGameScoreCalculator supplies the review state and the
 * opposing alliance's foul counts. SendScoreChangedData pushes a snapshot to the hub client, and
 * Reset clears the inputs between matches.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Enums;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using Microsoft.Extensions.Logging;
using System;

namespace RALVIDOR.GameSpecific.Module.Match.Services
{
    /// <summary>
    /// There is one instance per alliance. The game scoring service resolves both and passes itself
    /// in, so members here can reach the other alliance's calculator through gameScoreCalculator.
    /// </summary>
    public class AllianceScoringService : IAllianceScoreCalculator, IAllianceGenericScoreCalculator
    {
        private readonly ILogger logger;
        /// <summary>
        /// Receives score snapshots; which of its four methods is called depends on the alliance
        /// and on whether the game is in review.
        /// </summary>
        private IGameSpecificHubClient hubClient;
        /// <summary>
        /// Factory that returns the system data service for a field type and address. It is invoked
        /// again on every tournament-level check rather than cached.
        /// </summary>
        private readonly Func<FieldTypes, Uri, ISystemBaseDataService> systemDataService;
        private Uri primaryFieldUri;
        /// <summary>
        /// Source of the default and override thresholds behind the auto cargo and cargo bonus
        /// flags, and of the field type passed to the factory.
        /// </summary>
        private readonly ISettingsDataService settingsService;
        /// <summary>
        /// Parent game calculator. It provides InReview and ScoreReady, which gate endgame points
        /// and pick the hub channel, and it gives access to the opposing alliance's foul counts.
        /// </summary>
        private readonly IGameScoreCalculator gameScoreCalculator;

        public AllianceScoringService(AllianceType allianceParam,
            IGameScoreCalculator gameScoreCalculatorParam,
            Func<FieldTypes, Uri, ISystemBaseDataService> systemDataServiceParam,
            ISettingsWithNotifyDataService settingsServiceParam,
            IGameSpecificHubClient hubClientParam,
            ILogger<AllianceScoringService> loggerParam)
        {
            logger = loggerParam;
            hubClient = hubClientParam;
            systemDataService = systemDataServiceParam;
            settingsService = settingsServiceParam;
            gameScoreCalculator = gameScoreCalculatorParam;
            Alliance = allianceParam;

            // Build the address of the primary field
            primaryFieldUri = new Uri("http://" + settingsService.PrimaryFieldConnectionString);
            // The three count objects are created here so that Reset and the game service's
            // validation can dereference them straight away.
            AutoCargoCounts = new HubCargoCounts();
            TeleopCargoCounts = new HubCargoCounts();
            MatchTotalCargoCounts = new HubCargoCounts();
            HubClientConnected();
        }

        private void HubClientClosed(Exception obj)
        {
        }

        private void HubClientConnected()
        {
        }

        /// <summary>
        /// Alliance associated with this instance of a scoring service
        /// </summary>
        public AllianceType Alliance { get; private set; }

        // This method should be called by the Game Scoring Service, not the Alliance Scoring Server
        public void CalculateTotalPoints()
        {
            // Sums the derived components at the moment of the call. TotalPoints keeps this value
            // until the next call or Reset, so it does not follow input changes made after the
            // last call.
            int total = 0;
            total += AutoPoints;
            total += TeleopPoints;
            total += FoulPoints;
            total += AdjustPoints;

            // AdjustPoints may be negative, so the sum is clamped at zero. For example, 4 teleop
            // points with an adjustment of -10 gives -6, which is stored as 0.
            TotalPoints = (total > 0) ? total : 0;
        }

        public void SendScoreChangedData()
        {
            // Every field except TotalPoints is recomputed here; the total sent is whatever
            // CalculateTotalPoints last stored.
            var data = new ScoreChangedData()
            {
                AutoPoints = AutoPoints,
                AutoTaxiPoints = AutoTaxiPoints,
                AutoCargoPoints = AutoCargoPoints,
                TeleopPoints = TeleopPoints,
                TeleopCargoPoints = TeleopCargoPoints,
                EndgamePoints = TeleopEndgamePoints,

                AutoCargoAchieved = AutoCargoAchieved,
                CargoBonusRankingPointAchieved = CargoBonusRankingPointAchieved,
                HangarBonusRankingPointAchieved = HangarBonusRankingPointAchieved,
                AdjustPoints = AdjustPoints,
                FoulPoints = FoulPoints,
                TotalPoints = TotalPoints
            };

            // While the game is in review the snapshot goes to the alliance's review channel,
            // otherwise to its live score channel.
            if (gameScoreCalculator.InReview)
            {
                // An alliance value other than Red or Blue matches no case, and nothing is sent.
                switch (Alliance)
                {
                    case AllianceType.Red:
                        hubClient.RedScoreReviewChanged(data);
                        break;
                    case AllianceType.Blue:
                        hubClient.BlueScoreReviewChanged(data);
                        break;
                }
            }
            else
            {
                switch (Alliance)
                {
                    case AllianceType.Red:
                        hubClient.RedScoreChanged(data);
                        break;
                    case AllianceType.Blue:
                        hubClient.BlueScoreChanged(data);
                        break;
                }
            }
        }

        /// <summary>
        /// Reset all the member varaibles
        /// </summary>
        public void Reset()
        {
            // Selections return to Null, which the game service's validation reports as missing
            // until they are entered again.
            Robot1AutoLine = RobotAutoLineType.Null;
            Robot2AutoLine = RobotAutoLineType.Null;
            Robot3AutoLine = RobotAutoLineType.Null;

            Robot1EndGameEntry = RobotEndGameType.Null;
            Robot2EndGameEntry = RobotEndGameType.Null;
            Robot3EndGameEntry = RobotEndGameType.Null;

            // Clearing the four referee totals brings cargo points and the cargo flags back to
            // zero or false.
            Auto_Cargo_Lower = 0;
            Auto_Cargo_Upper = 0;
            Teleop_Cargo_Upper = 0;
            Teleop_Cargo_Lower = 0;

            // The match total is null-checked because its setter is public and can be given null.
            // The auto and teleop counts are dereferenced without a check.
            MatchTotalCargoCounts?.Reset();
            AutoCargoCounts.Reset();
            TeleopCargoCounts.Reset();

            // The opposing alliance's FoulPoints is read from these counts, so clearing them here
            // also lowers the opponent's foul points.
            FoulCount = 0;
            TechFoulCount = 0;

            AdjustPoints = 0;
            // TotalPoints is zeroed directly because it is stored. The other point values follow
            // from the cleared inputs, except FoulPoints, which depends on the opponent.
            TotalPoints = 0;
        }

        /// <summary>
        /// Robot 1 - Selection of Auto line None, Taxied...stayed Left, Middle or Right
        /// </summary>
        public RobotAutoLineType Robot1AutoLine { get; set; }

        /// <summary>
        /// Robot 2 - Selection of Auto line None, Taxied...stayed Left, Middle or Right
        /// </summary>
        public RobotAutoLineType Robot2AutoLine { get; set; }

        /// <summary>
        /// Robot 3 - Selection of Auto line None, Taxied...stayed Left, Middle or Right
        /// </summary>
        public RobotAutoLineType Robot3AutoLine { get; set; }

        /// <summary>
        /// Hub Cargo Counts for Auto
        /// </summary>
        public HubCargoCounts AutoCargoCounts { get; set; }

        /// <summary>
        /// Individual lower hub input for Auto
        /// </summary>
        public int Auto_Cargo_Lower { get; set; }

        /// <summary>
        /// Individual upper hub input for Auto
        /// </summary>
        public int Auto_Cargo_Upper { get; set; }

        /// <summary>
        /// Hub Cargo Counts for Teleop
        /// </summary>
        public HubCargoCounts TeleopCargoCounts { get; set; }

        /// <summary>
        /// Individual lower hub input for Teleop
        /// </summary>
        public int Teleop_Cargo_Lower { get; set; }

        /// <summary>
        /// Individual upper hub input for Teleop
        /// </summary>
        public int Teleop_Cargo_Upper { get; set; }

        /// <summary>
        /// Hub Cargo Counts for the entire Match
        /// </summary>
        public HubCargoCounts MatchTotalCargoCounts { get; set; }

        /// <summary>
        /// Robot 1 - Selection of End Game rung
        /// </summary>
        public RobotEndGameType Robot1EndGameEntry { get; set; }

        /// <summary>
        /// Robot 2 - Selection of End Game rung
        /// </summary>
        public RobotEndGameType Robot2EndGameEntry { get; set; }

        /// <summary>
        /// Robot 3 - Selection of End Game rung
        /// </summary>
        public RobotEndGameType Robot3EndGameEntry { get; set; }

        /// <summary>
        /// Minor Foul (Each foul awards opponent 4 points)
        /// </summary>
        public int FoulCount { get; set; }

        /// <summary>
        /// Major (Tech) Foul (Each Tech Foul awards opponent 8 points)
        /// </summary>
        public int TechFoulCount { get; set; }

        /// <summary>
        /// Manual Adjustment points to add or take away from final score
        /// </summary>
        public int AdjustPoints { get; set; }

        /// <summary>
        /// Total points scored in this match
        /// </summary>
        public int TotalPoints { get; private set; }

        /// <summary>
        /// Points for the fouls
        /// </summary>
        public int FoulPoints
        {
            get
            {
                int pointVal = 0;

                // Points are awarded for the fouls committed by the opposing alliance
                switch (Alliance)
                {
                    case AllianceType.Blue:
                        // Blue's foul points come from Red's counts and Red's from Blue's. For
                        // example, Red with 2 fouls and 1 tech foul gives Blue 2*4 + 1*8 = 16. Any
                        // other alliance value gives 0.
                        pointVal = (gameScoreCalculator.RedAllianceScoreCalculator.FoulCount * FOUL_POINTS) + (gameScoreCalculator.RedAllianceScoreCalculator.TechFoulCount * TECHFOUL_POINTS);
                        break;
                    case AllianceType.Red:
                        pointVal = (gameScoreCalculator.BlueAllianceScoreCalculator.FoulCount * FOUL_POINTS) + (gameScoreCalculator.BlueAllianceScoreCalculator.TechFoulCount * TECHFOUL_POINTS);
                        break;
                }

                return pointVal;
            }
        }

        /// <summary>
        /// Points for Auto (cargo and taxi)
        /// </summary>
        public int AutoPoints => 0
                                + AutoCargoPoints
                                + AutoTaxiPoints
                                ;

        /// <summary>
        /// Adds AUTO_TAXI for each robot whose auto line is Taxi. Any other selection, including
        /// Null, adds nothing, so two taxiing robots give 4.
        /// </summary>
        public int AutoTaxiPoints
        {
            get
            {
                int lAutoTaxiPoints = 0;

                // Each robot that taxied earns the taxi bonus
                if (Robot1AutoLine == RobotAutoLineType.Taxi)
                {
                    lAutoTaxiPoints += AUTO_TAXI;
                }
                if (Robot2AutoLine == RobotAutoLineType.Taxi)
                {
                    lAutoTaxiPoints += AUTO_TAXI;
                }
                if (Robot3AutoLine == RobotAutoLineType.Taxi)
                {
                    lAutoTaxiPoints += AUTO_TAXI;
                }

                return lAutoTaxiPoints;
            }
        }

        public int AutoCargoPoints
        {
            get
            {
                // Weights the referee-entered totals, not the per-chute HubCargoCounts. For
                // example, 3 lower and 2 upper give 3*2 + 2*4 = 14.
                return 0 + (AUTO_CARGO_LOWER * Auto_Cargo_Lower + AUTO_CARGO_UPPER * Auto_Cargo_Upper);
            }
        }

        /// <summary>
        /// Auto cargo threshold has been met
        /// </summary>
        public bool AutoCargoAchieved
        {
            get
            {
                // Only Qualification scores include the auto cargo threshold
                if (systemDataService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveTournamentLevel != TournamentLevel.Qualification) { return false; }

                // A null override falls back to the default threshold. The sum is a count of cargo
                // pieces, not points. For example, 2 lower plus 3 upper against a threshold of 4
                // gives 5 >= 4, so the flag is true.
                return (Auto_Cargo_Lower + Auto_Cargo_Upper) >= (settingsService.OverrideThresholdCargoAuto ?? settingsService.DefaultThreshold_CargoAuto);
            }
        }

        /// <summary>
        /// Points for Teleop
        /// </summary>
        public int TeleopPoints => 0
                                + TeleopCargoPoints
                                + TeleopEndgamePoints
                                ;
        public int TeleopCargoPoints
        {
            get
            {
                // For example, 10 lower and 5 upper give 10*1 + 5*2 = 20.
                return (TELEOP_CARGO_LOWER * Teleop_Cargo_Lower + TELEOP_CARGO_UPPER * Teleop_Cargo_Upper);
            }
        }

        public int TeleopEndgamePoints
        {
            get
            {
                int lTeleopBoostPoints = 0;

                // Endgame points stay 0 until the game calculator is in review or score-ready.
                // Until then, TeleopPoints, TotalPoints and the hangar flag leave climbs out.
                if (gameScoreCalculator.InReview || gameScoreCalculator.ScoreReady)
                {
                    // Each robot adds its rung value, and None, Null or any unlisted selection
                    // adds 0. For example, high (10) + mid (6) + nothing = 16.
                    switch (Robot1EndGameEntry)
                    {
                        case RobotEndGameType.LowRung:
                            lTeleopBoostPoints += ENDGAME_RUNG_LOW;
                            break;
                        case RobotEndGameType.MidRung:
                            lTeleopBoostPoints += ENDGAME_RUNG_MID;
                            break;
                        case RobotEndGameType.HighRung:
                            lTeleopBoostPoints += ENDGAME_RUNG_HIGH;
                            break;
                        case RobotEndGameType.Traversal:
                            lTeleopBoostPoints += ENDGAME_RUNG_TRAVERSAL;
                            break;
                    }

                    switch (Robot2EndGameEntry)
                    {
                        case RobotEndGameType.LowRung:
                            lTeleopBoostPoints += ENDGAME_RUNG_LOW;
                            break;
                        case RobotEndGameType.MidRung:
                            lTeleopBoostPoints += ENDGAME_RUNG_MID;
                            break;
                        case RobotEndGameType.HighRung:
                            lTeleopBoostPoints += ENDGAME_RUNG_HIGH;
                            break;
                        case RobotEndGameType.Traversal:
                            lTeleopBoostPoints += ENDGAME_RUNG_TRAVERSAL;
                            break;
                    }

                    switch (Robot3EndGameEntry)
                    {
                        case RobotEndGameType.LowRung:
                            lTeleopBoostPoints += ENDGAME_RUNG_LOW;
                            break;
                        case RobotEndGameType.MidRung:
                            lTeleopBoostPoints += ENDGAME_RUNG_MID;
                            break;
                        case RobotEndGameType.HighRung:
                            lTeleopBoostPoints += ENDGAME_RUNG_HIGH;
                            break;
                        case RobotEndGameType.Traversal:
                            lTeleopBoostPoints += ENDGAME_RUNG_TRAVERSAL;
                            break;
                    }
                }

                return lTeleopBoostPoints;
            }
        }

        /// <summary>
        /// Alliance Hangar Bonus Ranking point achieved
        /// </summary>
        public bool HangarBonusRankingPointAchieved
        {
            get
            {
                bool achieved = false;

                // Only Qualification scores include the hangar bonus
                if (systemDataService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveTournamentLevel != TournamentLevel.Qualification) { return achieved; }

                // The threshold is compared with endgame points, so this can only become true once
                // endgame points are counted. A high plus a mid rung, 10 + 6 = 16, meets it
                // exactly.
                if(TeleopEndgamePoints >= RP_HANGAR_BONUS_THRESHOLD)
                {
                    achieved = true;
                }

                return achieved;
            }
        }

        /// <summary>
        /// Alliance Cargo Ranking point achieved
        /// </summary>
        public bool CargoBonusRankingPointAchieved
        {
            get
            {
                // Only Qualification scores include the cargo bonus
                if (systemDataService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveTournamentLevel != TournamentLevel.Qualification) { return false; }

                // Counts pieces across the four referee totals, not points.
                int totalCargoCount = Auto_Cargo_Lower + Auto_Cargo_Upper + Teleop_Cargo_Lower + Teleop_Cargo_Upper;
                // Meeting the auto cargo threshold switches to the short threshold, otherwise the
                // long one applies; in both cases a set override wins over the default.
                // AutoCargoAchieved makes its own tournament-level lookup.
                if (AutoCargoAchieved)
                {
                    return totalCargoCount >= (settingsService.OverrideThresholdCargoBonusShort ?? settingsService.DefaultThreshold_CargoBonus_Short);
                }
                else
                {
                    return totalCargoCount >= (settingsService.OverrideThresholdCargoBonusLong ?? settingsService.DefaultThreshold_CargoBonus_Long);
                }
            }
        }

        #region ScoreCalcConstants

        /// <summary>
        /// Points awarded per scoring action; the getters above multiply the entered counts or
        /// selections by these values.
        /// </summary>
        private static readonly int AUTO_TAXI = 2;
        private static readonly int AUTO_CARGO_LOWER = 2;
        private static readonly int AUTO_CARGO_UPPER = 4;

        private static readonly int TELEOP_CARGO_LOWER = 1;
        private static readonly int TELEOP_CARGO_UPPER = 2;

        private static readonly int ENDGAME_RUNG_LOW = 4;
        private static readonly int ENDGAME_RUNG_MID = 6;
        private static readonly int ENDGAME_RUNG_HIGH = 10;
        private static readonly int ENDGAME_RUNG_TRAVERSAL = 15;

        /// <summary>
        /// Compared with the alliance's endgame points, not with a number of robots.
        /// </summary>
        private static readonly int RP_HANGAR_BONUS_THRESHOLD = 16;

        private static readonly int FOUL_POINTS = 4;
        private static readonly int TECHFOUL_POINTS = 8;

        #endregion
    }
}
