/*
 * Coordinates a match's scoring. It resolves one alliance calculator per side from an Autofac
 * lifetime scope and passes this object to each, so they can read the review flags and each
 * other's fouls. It holds the match-level state flags and cargo thresholds. It builds a MatchScore
 * snapshot on demand by copying every input and derived value from both calculators. It validates
 * both alliances together and returns their combined error messages. Disposing it disposes the
 * lifetime scope the calculators came from.
 */
using Autofac;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Enums;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;

namespace RALVIDOR.GameSpecific.Module.Match.Services
{
    public class GameScoringService : IGameScoreCalculator
    {
        private readonly ILogger logger;
        /// <summary>
        /// Resolved once in the constructor and never replaced, so the calculator properties return
        /// the same instances for the life of the service.
        /// </summary>
        private readonly IAllianceScoreCalculator blueAlliance;
        private readonly IAllianceScoreCalculator redAlliance;
        /// <summary>
        /// Lifetime scope the calculators were resolved from. It is set to null on dispose, so a
        /// second Dispose does nothing.
        /// </summary>
        private  ILifetimeScope context;


        public GameScoringService(ILifetimeScope contextParam,
            ILogger<GameScoringService> loggerParam)
        {
            logger = loggerParam;
            context = contextParam;

            // TypedParameter matches constructor parameters by type and supplies the alliance and
            // this instance as the IGameScoreCalculator. Blue is resolved before Red, but the
            // alliance constructor only stores the reference. A calculator reaches the other only
            // later, when a property such as FoulPoints is read.
            blueAlliance = context.Resolve<IAllianceScoreCalculator>(new TypedParameter(typeof(AllianceType), AllianceType.Blue), new TypedParameter(typeof(IGameScoreCalculator), this));
            redAlliance = context.Resolve<IAllianceScoreCalculator>(new TypedParameter(typeof(AllianceType), AllianceType.Red), new TypedParameter(typeof(IGameScoreCalculator), this));
            RawCargoCounts_Auto = new HubCargoCounts();
            RawCargoCounts_Teleop = new HubCargoCounts();
            Miscounts = new HubCargoCounts();
        }

        /// <summary>
        /// Scores are ready pending review
        /// </summary>
        public bool InReview { get; set; }

        /// <summary>
        /// Scores are ready for review
        /// </summary>
        public bool ScoreReady { get; set; }

        /// <summary>
        /// Referee feels good and lets the rest of the world know
        /// </summary>
        public bool RefDone { get; set; }

        /// <summary>
        /// Threshold for receiving Cargo Bonus - Long Path
        /// </summary>
        public int CargoBonusLongThreshold { get; set; }

        /// <summary>
        /// Threshold for receiving Auto Cargo
        /// </summary>
        public int CargoAutoThreshold { get; set; }

        /// <summary>
        /// Threshold for receiving Cargo Bonus - Short Path
        /// </summary>
        public int CargoBonusShortThreshold { get; set; }

        /// <summary>
        /// Cargo counts for Auto
        /// </summary>
        public HubCargoCounts RawCargoCounts_Auto { get; set; }

        /// <summary>
        /// Cargo counts for Teleop
        /// </summary>
        public HubCargoCounts RawCargoCounts_Teleop { get; set; }

        /// <summary>
        /// Manual adjustment counts to account for game announced miscounts
        /// </summary>
        public HubCargoCounts Miscounts { get; set; }

        /// <summary>
        /// Match score object specific to game scoring system
        /// NOTE: The field has been initialized at creation of AllianceScoreCalculator objects
        ///       and a reset should have been initiated prior to the start of match
        /// </summary>
        public S2022.MatchScore MatchScoreObject
        {
            get
            {
                // Builds a new snapshot on every read and re-evaluates every derived alliance
                // value, which includes several tournament-level lookups per alliance. The
                // thresholds copied here are this service's properties, not the settings values
                // the alliances use for their flags.
                return new MatchScore()
                {
                    CargoBonusLongThreshold = CargoBonusLongThreshold,
                    CargoAutoThreshold = CargoAutoThreshold,
                    CargoBonusShortThreshold = CargoBonusShortThreshold,
                    BlueAllianceScore = GetAllianceScore(BlueAllianceScoreCalculator),
                    RedAllianceScore = GetAllianceScore(RedAllianceScoreCalculator),
                };
            }
        }

        /// <summary>
        /// Copies one calculator's inputs and computed values into the AllianceScore shape,
        /// regrouping the per-robot properties into three RobotType objects.
        /// </summary>
        private static AllianceScore GetAllianceScore(IAllianceScoreCalculator calculatorParam)
        {
            AllianceScore.RobotType r1 = new AllianceScore.RobotType()
            {
                AutoLine = calculatorParam.Robot1AutoLine,
                EndgameEntry = calculatorParam.Robot1EndGameEntry,
            };

            AllianceScore.RobotType r2 = new AllianceScore.RobotType()
            {
                AutoLine = calculatorParam.Robot2AutoLine,
                EndgameEntry = calculatorParam.Robot2EndGameEntry,
            };

            AllianceScore.RobotType r3 = new AllianceScore.RobotType()
            {
                AutoLine = calculatorParam.Robot3AutoLine,
                EndgameEntry = calculatorParam.Robot3EndGameEntry,
            };

            // This method passes along the calculator's own HubCargoCounts objects rather than
            // building new ones.
            HubCargoCounts autoCargo = calculatorParam.AutoCargoCounts;
            HubCargoCounts teleopCargo = calculatorParam.TeleopCargoCounts;

            // TotalPoints is the value the calculator last stored in CalculateTotalPoints; it is
            // not recomputed here.
            return new AllianceScore()
            {
                Robot1 = r1,
                Robot2 = r2,
                Robot3 = r3,
                
                AutoCargo = autoCargo,
                TeleopCargo = teleopCargo,

                Auto_Cargo_Lower_Total = calculatorParam.Auto_Cargo_Lower,
                Auto_Cargo_Upper_Total = calculatorParam.Auto_Cargo_Upper,

                Teleop_Cargo_Lower_Total = calculatorParam.Teleop_Cargo_Lower,
                Teleop_Cargo_Upper_Total = calculatorParam.Teleop_Cargo_Upper,

                AutoPoints = calculatorParam.AutoPoints,
                AutoTaxiPoints = calculatorParam.AutoTaxiPoints,
                AutoCargoPoints = calculatorParam.AutoCargoPoints,
                AutoCargoAchieved = calculatorParam.AutoCargoAchieved,

                TeleopPoints = calculatorParam.TeleopPoints,
                TeleopCargoPoints = calculatorParam.TeleopCargoPoints,
                EndgamePoints = calculatorParam.TeleopEndgamePoints,

                HangarBonusRankingPointAchieved = calculatorParam.HangarBonusRankingPointAchieved,
                CargoBonusRankingPointAchieved = calculatorParam.CargoBonusRankingPointAchieved,

                FoulCount = calculatorParam.FoulCount,
                TechFoulCount = calculatorParam.TechFoulCount,
                FoulPoints = calculatorParam.FoulPoints,

                AdjustPoints = calculatorParam.AdjustPoints,
                TotalPoints = calculatorParam.TotalPoints,
            };
        }

        /// <summary>
        /// Runs every check and collects all messages instead of stopping at the first failure. For
        /// example, an unselected Robot 2 auto line plus a lower auto total of -1 gives two
        /// messages and a false result.
        /// </summary>
        private bool ScoringIsValid_SingleAlliance(IAllianceScoreCalculator allianceScore, AllianceType alliance, out List<string> errorParams,
            int s2022_CargoBonusLongThreshold, int s2022_CargoAutoThreshold, int s2022_CargoBonusShortThreshold)
        {
            // An out parameter must be assigned on every path, so it is set here and replaced by
            // the full list at the end.
            errorParams = null;
            List<string> errors = new List<string>();

            bool ret = true;

            // Robot Initiation Line Checks
            if (allianceScore.Robot1AutoLine == RobotAutoLineType.Null)
            {
                ret = false;
                errors.Add($"{alliance} Alliance: Robot 1 requires an initiation line selection.");
            }
            if (allianceScore.Robot2AutoLine == RobotAutoLineType.Null)
            {
                ret = false;
                errors.Add($"{alliance} Alliance: Robot 2 requires an initiation line selection.");
            }
            if (allianceScore.Robot3AutoLine == RobotAutoLineType.Null)
            {
                ret = false;
                errors.Add($"{alliance} Alliance: Robot 3 requires an initiation line selection.");
            }
            // Robot Endgame Checks
            if (allianceScore.Robot1EndGameEntry == RobotEndGameType.Null)
            {
                ret = false;
                errors.Add($"{alliance} Alliance: Robot 1 requires an endgame selection.");
            }
            if (allianceScore.Robot2EndGameEntry == RobotEndGameType.Null)
            {
                ret = false;
                errors.Add($"{alliance} Alliance: Robot 2 requires an endgame selection.");
            }
            if (allianceScore.Robot3EndGameEntry == RobotEndGameType.Null)
            {
                ret = false;
                errors.Add($"{alliance} Alliance: Robot 3 requires an endgame selection.");
            }

            // Each chute (Near, Far, Blue, Red) of both hub levels must be non-negative. Any
            // number of negative values in a period produces one combined message.
            if ((allianceScore.AutoCargoCounts.Lower.Near < 0) || (allianceScore.AutoCargoCounts.Lower.Far < 0) || (allianceScore.AutoCargoCounts.Lower.Blue < 0) || (allianceScore.AutoCargoCounts.Lower.Red < 0)
                || (allianceScore.AutoCargoCounts.Upper.Near < 0) || (allianceScore.AutoCargoCounts.Upper.Far < 0) || (allianceScore.AutoCargoCounts.Upper.Blue < 0) || (allianceScore.AutoCargoCounts.Upper.Red < 0))
            {
                ret = false;
                errors.Add($"{alliance} Alliance: Auto Cargo chute values must be non-negative numbers");
            }

            if ((allianceScore.TeleopCargoCounts.Lower.Near < 0) || (allianceScore.TeleopCargoCounts.Lower.Far < 0) || (allianceScore.TeleopCargoCounts.Lower.Blue < 0) || (allianceScore.TeleopCargoCounts.Lower.Red < 0)
                 || (allianceScore.TeleopCargoCounts.Upper.Near < 0) || (allianceScore.TeleopCargoCounts.Upper.Far < 0) || (allianceScore.TeleopCargoCounts.Upper.Blue < 0) || (allianceScore.TeleopCargoCounts.Upper.Red < 0))
            {
                ret = false;
                errors.Add($"{alliance} Alliance: Teleop Cargo chute values must be non-negative numbers");
            }

            // The referee-entered totals that drive points are checked separately from the
            // per-chute counts above.
            if (allianceScore.Auto_Cargo_Lower < 0 || allianceScore.Auto_Cargo_Upper < 0)
            {
                ret = false;
                errors.Add($"{alliance} Alliance: Auto Cargo must be non-negative numbers");
            }

            if (allianceScore.Teleop_Cargo_Lower < 0 || allianceScore.Teleop_Cargo_Upper < 0)
            {
                ret = false;
                errors.Add($"{alliance} Alliance: Teleop Cargo must be non-negative numbers");
            }
            // Re-checks the achieved flags against the thresholds passed in. Those come from this
            // service's properties, while the alliance sets its flags from the settings
            // thresholds.
            if (allianceScore.AutoCargoAchieved)
                {
                if ((allianceScore.Auto_Cargo_Lower + allianceScore.Auto_Cargo_Upper) < s2022_CargoAutoThreshold)
                    {
                    ret = false;
                    errors.Add($"{alliance} Alliance: Auto Cargo must be greater than {s2022_CargoAutoThreshold} in order to achieve Auto Cargo");
                    }
                }
            if (allianceScore.CargoBonusRankingPointAchieved)
            {
                if (allianceScore.AutoCargoAchieved)
                {
                    // The comparison here uses the alliance's auto plus teleop cargo points.
                    if ((allianceScore.AutoCargoPoints + allianceScore.TeleopCargoPoints) < s2022_CargoBonusShortThreshold)
                    {
                    ret = false;
                    errors.Add($"{alliance} Alliance: Total Cargo must be greater than {s2022_CargoBonusShortThreshold} in order to receive Cargo Bonus");
                    }
                }
                else
                {
                    if ((allianceScore.AutoCargoPoints + allianceScore.TeleopCargoPoints) < s2022_CargoBonusLongThreshold)
                    {
                    ret = false;
                    errors.Add($"{alliance} Alliance: Total Cargo must be greater than {s2022_CargoBonusLongThreshold} in order to receive Cargo Bonus");
                    }
                }
            }

            errorParams = errors;
            return ret;
        }

        /// <summary>
        /// Both alliances are always validated, because both calls run before their results are
        /// combined. errorParams lists Blue's messages before Red's and is an empty array when no
        /// check fails.
        /// </summary>
        public bool ScoringIsValid(out string[] errorParams, IAllianceScoringViewModel blueAllianceScoringViewModel, IAllianceScoringViewModel redAllianceScoringViewModel, bool manualScoreEnabled)
        {
            errorParams = null;

            // Check Blue Score
            List<string> blueErrorList = new List<string>();
            bool blueScoreIsValid = ScoringIsValid_SingleAlliance(BlueAllianceScoreCalculator, AllianceType.Blue, out blueErrorList,
                CargoBonusLongThreshold,
                CargoAutoThreshold,
                CargoBonusShortThreshold);

            // Check Red Score
            List<string> redErrorList = new List<string>();
            bool redScoreIsValid = ScoringIsValid_SingleAlliance(RedAllianceScoreCalculator, AllianceType.Red, out redErrorList,
                CargoBonusLongThreshold,
                CargoAutoThreshold,
                CargoBonusShortThreshold);

            List<string> errorList = new List<string>();
            errorList.AddRange(blueErrorList);
            errorList.AddRange(redErrorList);

            bool ret = true;
            errorParams = errorList.ToArray();

            return blueScoreIsValid && redScoreIsValid && ret;
        }

        public IAllianceScoreCalculator BlueAllianceScoreCalculator => blueAlliance;

        public IAllianceScoreCalculator RedAllianceScoreCalculator => redAlliance;

        #region IDisposable Support
        /// <summary>
        /// Explicit disposal releases the scope and suppresses finalization. The finalizer passes
        /// false, so it never touches the scope.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~GameScoringService()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {

            // Disposing an Autofac lifetime scope also disposes the disposable components it
            // tracks, and both alliance calculators were resolved from this scope.
            if (disposing)
            {
                if (context != null)
                {
                    context.Dispose();
                    context = null;
                }

            }
        }
        #endregion
    }
}
