using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Enums;

namespace RALVIDOR.GameSpecific.Module.Match.Interfaces
{
    /// <summary>
    /// Per-alliance score contract on top of IAllianceGenericScoreCalculator. Inputs are settable:
    /// auto line and end game entry per robot, and cargo per period. Points and bonus flags are
    /// get-only, so implementations derive them from those inputs. Cargo is exposed both as
    /// HubCargoCounts and as separate lower and upper ints per period, and both forms describe the
    /// same counts.
    /// </summary>
    public interface IAllianceScoreCalculator : IAllianceGenericScoreCalculator
    {
        /// <summary>
        /// Denotes Taxi only for the robot

        /// </summary>
        RobotAutoLineType Robot1AutoLine { get; set; }

        /// <summary>
        /// Denotes Taxi only for the robot
        /// </summary>
        RobotAutoLineType Robot2AutoLine { get; set; }

        /// <summary>
        /// Denotes Taxi only for the robot
        /// </summary>
        RobotAutoLineType Robot3AutoLine { get; set; }

        /// <summary>
        /// Holds total cargo for this alliance's upper and lower goals during auto
        /// </summary>
        HubCargoCounts AutoCargoCounts { get; set; }

        /// <summary>
        /// Number of cargo in the alliance's lower goal
        /// </summary>
        int Auto_Cargo_Lower { get; set; }

        /// <summary>
        /// Number of cargo in the alliance's upper goal
        /// </summary>
        int Auto_Cargo_Upper { get; set; }

        /// <summary>
        /// Denotes hanger level for the robot at end of the match
        /// </summary>
        RobotEndGameType Robot1EndGameEntry { get; set; }

        /// <summary>
        /// Denotes hanger level for the robot at end of the match
        /// </summary>
        RobotEndGameType Robot2EndGameEntry { get; set; }

        /// <summary>
        /// Denotes hanger level for the robot at end of the match
        /// </summary>
        RobotEndGameType Robot3EndGameEntry { get; set; }

        /// <summary>
        /// Holds total cargo for this alliance's upper and lower goals during teleop
        /// </summary>
        HubCargoCounts TeleopCargoCounts { get; set; }

        /// <summary>
        /// Number of cargo in the alliance's lower goal
        /// </summary>
        int Teleop_Cargo_Lower { get; set; }

        /// <summary>
        /// Number of cargo in the alliance's upper goal
        /// </summary>
        int Teleop_Cargo_Upper { get; set; }

        /// <summary>
        /// Holds total cargo for this alliance's upper and lower goals during match
        /// </summary>
        HubCargoCounts MatchTotalCargoCounts { get; set; }

        /// <summary>
        /// Total scoring points for Taxi during Autonomous
        /// </summary>
        int AutoTaxiPoints { get; }

        /// <summary>
        /// Total scoring points for Cargo during Autonomous
        /// </summary>
        int AutoCargoPoints { get; }

        /// <summary>
        /// Did the alliance achieve the required number for the autonomous bonus
        /// </summary>
        bool AutoCargoAchieved { get; }

        /// <summary>
        /// Total scoring points for Cargo during Teleop
        /// </summary>
        int TeleopCargoPoints { get; }

        /// <summary>
        /// Total scoring points for hangar during Teleop
        /// </summary>
        int TeleopEndgamePoints { get; }

        /// <summary>
        /// Did the alliance achieve the required number for ranking point Cargo bonus
        /// </summary>
        bool CargoBonusRankingPointAchieved { get; }

        /// <summary>
        /// Did the alliance achieve the required number for ranking point hangar bonus
        /// </summary>
        bool HangarBonusRankingPointAchieved { get; }
    }
}
