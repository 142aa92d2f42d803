using System.ComponentModel;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2022;

namespace RALVIDOR.GameSpecific.Module.Match.Interfaces
{
    /// <summary>
    /// Score grid state for one alliance. Unlike IAllianceScoreCalculator, points and bonus flags
    /// here are settable, so they are stored values pushed in, not derived on read. PropertyChanged
    /// lets bound views refresh when any of them is set.
    /// </summary>
    public interface IAllianceScoringViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Denotes whether score grid for this alliance is editable
        /// </summary>
        bool ScoreIsEditable { get; set; }

        /// <summary>
        /// Is this being viewed during a Review in Q&F
        /// </summary>
        bool InReview { get; set; }

        /// <summary>
        /// Value indicating whether scoring for this alliance was edited before committed during Q&F
        /// </summary>
        bool AllianceScoreEditedBeforeCommit { get; set; }

        /// <summary>
        /// Type of Alliance
        /// </summary>
        AllianceType Alliance { get; set; }

        /// <summary>
        /// Denotes whether acc board is connected for this alliance
        /// </summary>
        bool HubAccOnline { get; set; }

        /// <summary>
        /// Denotes whether red hub near mini scc is online for this alliance
        /// </summary>
        bool HubRedNearMiniSccOnline { get; set; }

        /// <summary>
        /// Dentoes whether blue hub mini far scc is online for this alliance
        /// </summary>
        bool HubBlueFarMiniSccOnline { get; set; }

        /// <summary>
        /// Denotes whether link board IO is connected for this alliance
        /// </summary>
        bool LinkIoStatus { get; set; }

        /// <summary>
        /// Denotes whether upper hub has sensor error for this alliance
        /// </summary>
        bool HubUpperErrors { get; set; }

        /// <summary>
        /// Denotes whether lower hub has sensor error for this alliance
        /// </summary>
        bool HubLowerErrors { get; set; }

        /// <summary>
        /// error status
        /// </summary>
        bool HubErrorStatus { get; set; }

        /// <summary>
        /// last error status
        /// </summary>
        string HubErrorStatusMessage { get; set; }

        /// <summary>
        /// One robot view model per station. The three are get-only and stay fixed for this view
        /// model's lifetime.
        /// </summary>
        IRobotScoringViewModel RobotScoring1 { get; }

        IRobotScoringViewModel RobotScoring2 { get; }

        IRobotScoringViewModel RobotScoring3 { get; }

        /// <summary>
        /// Auto and teleop goal entries are kept in separate view models, distinguished by their
        /// Type.
        /// </summary>
        IGoalScoringViewModel GoalScoring_Auto { get; }

        IGoalScoringViewModel GoalScoring_Teleop { get; }

        /// <summary>
        /// Handles updating component values based on other component values.
        /// </summary>
        void CalculateCargoCountTotals();

        /// <summary>
        /// Holds total cargo for upper and lower hubs
        /// </summary>
        int AutoCargoCountTotal { get; set; }

        /// <summary>
        /// Teleop counterpart of AutoCargoCountTotal.
        /// </summary>
        int TeleopCargoCountTotal { get; set; }

        /// <summary>
        /// Denotes cargo in a hub
        /// </summary>
        HubCargoCounts HubCargoCounts { get; set; }

        /// <summary>
        /// Denotes cargo in the lower scoring area for the alliance's auto-side
        /// </summary>
        int CargoLowerNear { get; set; }

        /// <summary>
        /// Denotes cargo in the lower scoring area for the alliance's opponent-side
        /// </summary>
        int CargoLowerFar { get; set; }

        /// <summary>
        /// Denotes cargo in the lower scoring area for blue side
        /// </summary>
        int CargoLowerBlue { get; set; }

        /// <summary>
        /// Denotes cargo in the lower scoring area for red side
        /// </summary>
        int CargoLowerRed { get; set; }

        /// <summary>
        /// Denotes cargo in the lower total
        /// </summary>
        int CargoLowerTotal { get; set; }

        /// <summary>
        /// Denotes cargo in the upper scoring area for the alliance's auto-side
        /// </summary>
        int CargoUpperNear { get; set; }

        /// <summary>
        /// Denotes cargo in the upper scoring area for the alliance's opponent-side
        /// </summary>
        int CargoUpperFar { get; set; }

        /// <summary>
        /// Denotes cargo in the upper scoring area for blue side
        /// </summary>
        int CargoUpperBlue { get; set; }

        /// <summary>
        /// Denotes cargo in the upper scoring area for red side
        /// </summary>
        int CargoUpperRed { get; set; }

        /// <summary>
        /// Denotes cargo in the upper total count
        /// </summary>
        int CargoUpperTotal { get; set; }

        /// <summary>
        /// Denotes whether to show the cargo bonus progress for ranking points
        /// </summary>
        bool ShowCargoBonusProgress { get; set; }

        /// <summary>
        /// Denotes whether alliance achieved the threshold for autonomous bonus
        /// </summary>
        bool AutoCargoAchieved { get; set; }

        /// <summary>
        /// Message indicating whether alliance achieved the threshold for autonomous bonus
        /// </summary>
        string AutoCargoAchievedMessage { get; }

        /// <summary>
        /// Denotes whether alliance achieved the Long threshold to earn the ranking point
        /// </summary>
        int CargoBonusLongThreshold { get; set; }

        /// <summary>
        /// Denotes whether alliance achieved the threshold for autonomous cargo bonus
        /// </summary>
        int AutoCargoThreshold { get; set; }

        /// <summary>
        /// Denotes cargo's bonus short threshold depending on match state
        /// </summary>
        int CargoBonusShortThreshold { get; set; }

        /// <summary>
        /// Denotes alliance's bonus threshold depending on match state
        /// </summary>
        int CargoBonusThreshold { get; set; }

        /// <summary>
        /// Foul counts are inputs. The resulting points are held separately in FoulPoints.
        /// </summary>
        int FoulCount { get; set; }

        /// <summary>
        /// Counted apart from FoulCount.
        /// </summary>
        int TechFoulCount { get; set; }

        /// <summary>
        /// Returns this alliance's values to defaults before a new match is defined.
        /// </summary>
        void Reset();

        /// <summary>
        /// Denotes the total auto points for this alliance
        /// </summary>
        int AutoPoints { get; set; }

        /// <summary>
        /// Denotes the total points for auto taxi for this alliance
        /// </summary>
        int AutoTaxiPoints { get; set; }

        /// <summary>
        /// Denotes the total points for auto cargo for this alliance
        /// </summary>
        int AutoCargoPoints { get; set; }

        /// <summary>
        /// Denotes the total teleop points for this alliance
        /// </summary>
        int TeleopPoints { get; set; }

        /// <summary>
        /// Denotes the total points for cargo for this alliance
        /// </summary>
        int TeleopCargoPoints { get; set; }

        /// <summary>
        /// Denotes the total points for hangar for this alliance
        /// </summary>
        int TeleopHangarPoints { get; set; }

        /// <summary>
        /// Denotes whether this alliance achieved the threshold for getting the cargo bonus ranking point
        /// </summary>
        bool CargoBonusRankingPointAchieved { get; set; }

        /// <summary>
        /// Denotes whether this alliance achieved the threshold for getting the hangar bonus ranking point
        /// </summary>
        bool HangarBonusRankingPointAchieved { get; set; }

        /// <summary>
        /// Denotes the total points for the foul for this alliance
        /// </summary>
        int FoulPoints { get; set; }

        /// <summary>
        /// Denotes the total points for the adjustment for this alliance
        /// </summary>
        int AdjustPoints { get; set; }
    }
}
