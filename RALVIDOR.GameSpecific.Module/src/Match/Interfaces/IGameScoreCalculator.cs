using RALVIDOR.GameSpecific.S2022;

namespace RALVIDOR.GameSpecific.Module.Match.Interfaces
{
    /// <summary>
    /// Interface defining rules for game score calculator
    /// </summary>
    /// <remarks>This is separate from IGameGenericScoreCalculator so we could separate this into separate projects so both SIXbot and DriverStation can leverage the same interface, but a different implementation.</remarks>
    public interface IGameScoreCalculator
    {
        /// <summary>
        /// Denotes whether this is happening during a Review in Q&F
        /// </summary>
        bool InReview { get; set; }

        /// <summary>
        /// Denotes whether score is ready to be displayed - such as defer showing auto points until telop points are captured
        /// </summary>
        bool ScoreReady { get; set; }

        /// <summary>
        /// Referee has signed off on scoring for both alliance's and match data is ready to commit to stats/Tba/API
        /// </summary>
        bool RefDone { get; set; }

        /// <summary>
        /// Determines if the score can be committed
        /// </summary>
        /// <param name="errorParams">Parameters used to build the error message.</param>
        /// <param name="blueAllianceScoringViewModel">Blue alliance's view model.  Comes from Viewmodels directly(not socket data) so updates occur quicker than TCP updates and for efficiency.</param>
        /// <param name="redAllianceScoringViewModel">Red alliance's view model.  Comes from Viewmodels directly(not socket data) so updates occur quicker than TCP updates and for efficiency.</param>
        /// <param name="manualScoringEnabled">flag determining level of validation done</param>
        /// <returns>True if the score is ready to commit</returns>
        bool ScoringIsValid(out string[] errorParams, IAllianceScoringViewModel blueAllianceScoringViewModel, IAllianceScoringViewModel redAllianceScoringViewModel, bool manualScoringEnabled);

        /// <summary>
        /// This determines the score from the Blue Alliance based on values in the GameScoreCalculator
        /// </summary>
        IAllianceScoreCalculator BlueAllianceScoreCalculator { get; }

        /// <summary>
        /// This determines the score from the Red Alliance based on values in the GameScoreCalculator
        /// </summary>
        IAllianceScoreCalculator RedAllianceScoreCalculator { get; }

        /// <summary>
        /// Cargo Count Threshold for Long range Cargo Bonus ranking point
        /// </summary>
        /// <remarks>Num for cargo count for hubs that needs to be reached to get it</remarks>
        int CargoBonusLongThreshold { get; set; }

        /// <summary>
        /// Cargo Count Threshold for Auto bonus
        /// </summary>
        /// <remarks>Num for cargo count for hubs that needs to be reached to get it</remarks>
        int CargoAutoThreshold { get; set; }

        /// <summary>
        /// Cargo Count Threshold for short Cargo Bonus ranking point
        /// </summary>
        /// <remarks>Num for cargo count for hubs that needs to be reached to get it</remarks>
        int CargoBonusShortThreshold { get; set; }

        /// <summary>
        /// Autonomous cargo counts held at game level, apart from the AutoCargoCounts on each
        /// alliance calculator.
        /// </summary>
        HubCargoCounts RawCargoCounts_Auto { get; set; }

        /// <summary>
        /// Teleop counterpart of RawCargoCounts_Auto.
        /// </summary>
        HubCargoCounts RawCargoCounts_Teleop { get; set; }

        /// <summary>
        /// Held in the same HubCargoCounts type as the raw counts.
        /// </summary>
        HubCargoCounts Miscounts { get; set; }

        /// <summary>
        /// <see cref="MatchScore"/> Object
        /// </summary>
        MatchScore MatchScoreObject { get; }
    }
}
