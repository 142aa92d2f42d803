/*
 * Per-alliance PLC state for phase completion and for each robot's starting level, hab line
 * crossing and endgame climb. Each property shares its name with a ScoringElementChangeType flag;
 * HabLine_Robot2, for example, pairs with bit 7.
 */
using System;
using System.ServiceModel;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2019.Enums;

namespace RALVIDOR.GameSpecific.S2019.Interfaces
{
    public interface IAlliancePLC
    {
        Boolean Scoring_PreMatchComplete { get; set; }
        Boolean Scoring_SandstormComplete { get; set; }
        Boolean Scoring_TeleopComplete { get; set; }

        RobotPreMatchLevelType PreMatchLevel_Robot1 { get; set; }
        RobotPreMatchLevelType PreMatchLevel_Robot2 { get; set; }
        RobotPreMatchLevelType PreMatchLevel_Robot3 { get; set; }

        RobotHabLineType HabLine_Robot1 { get; set; }
        RobotHabLineType HabLine_Robot2 { get; set; }
        RobotHabLineType HabLine_Robot3 { get; set; }

        EndGameType EndGame_Robot1 { get; set; }
        EndGameType EndGame_Robot2 { get; set; }
        EndGameType EndGame_Robot3 { get; set; }
    }
}
