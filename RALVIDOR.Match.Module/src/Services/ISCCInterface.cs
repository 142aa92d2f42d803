/*
 * Lists the PLC command kinds and a contract that keeps PLCCommand objects in a first-in,
 * first-out Queue, with a write call and an execute call that returns an int.
 */
using System.Collections.Generic;


namespace RALVIDOR.Match.Module.Services
{
    /// <summary>
    /// Fifteen members with implicit values from 0 to 14, PLCCommand first and ResetCommand last.
    /// </summary>
    public enum PLCCommandType
    {
        PLCCommand,
        ArenaLightCommand,
        MatchStatusCommand,
        SoundCommand,
        ReadInputs,
        StationLightCommand,
        MatchResetCommand,
        MatchLightCommand,
        SpareSCCECommand,
        StationFaultCommand,
        RobotFaultCommand,
        MatchRunningCommand,
        MatchPauseCommand,
        FieldResetCommand,
        ResetCommand
    };
    
    public interface ISCCInterface
    {
        bool WriteCommand(PLCCommand command);

        Queue<PLCCommand> CommandQueue
        {
            get;
            set;
        }

        int ExecuteCommand();

    }
}
