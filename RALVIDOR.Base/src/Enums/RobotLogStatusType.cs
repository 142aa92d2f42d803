using System;

namespace RALVIDOR.Base.Enums
{
    /// <summary>
    /// Backed by a byte; each flag is one of its eight bits.
    /// </summary>
    [Flags]
    public enum RobotLogStatusType : Byte
    {
        /// <summary>
        /// Robot mode flags occupy the low three bits and driver station mode flags the next three.
        /// </summary>
        ROBOT_DISABLE = 0x01,    // The robot is in disabled mode
        ROBOT_AUTO = 0x02,    // The robot is in autonomous mode
        ROBOT_TELE = 0x04,    // The robot is in teleop mode
        DS_DISABLE = 0x08,    // The driver station is in disabled mode
        DS_AUTO = 0x10,    // The driver station is in autonomous mode
        DS_TELE = 0x20,    // The driver station is in teleop mode
        /// <summary>
        /// Watchdog and brownout use the top two bits; all flags set gives 0xFF.
        /// </summary>
        WATCHDOG = 0x40,    // The robot watchdog has expired (Robot Mode is disabled)
        BROWNOUT = 0x80     // The robot has experienced a brownout since the last DS packet
    }
}
