using System;

namespace RALVIDOR.GameSpecific.S2021.Enums
{
    // Types of the stored 2021 score entries and hub messages. No code of the tree names a member
    // of these; the values come from stored scores and the PLC and are shown with ToString().

    public enum RobotAutoLineType
    {
    }

    public enum RobotEndGameType
    {
    }

    public enum IsLevelType
    {
    }

    public enum IsLevelOverrideType
    {
    }

    [Flags]
    public enum ScoringElementChangeType : long
    {
    }

    [Flags]
    public enum PLC_IO_STATUS_Type_GameSpecific
    {
    }
}
