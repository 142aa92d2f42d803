using System;
using System.Linq;

namespace RALVIDOR.Base.Enums
{
    /// <summary>
    /// Backed by a byte; bit 0x01 is never named here.
    /// </summary>
    [Flags]
    public enum RobotStatusType : Byte
    {
        /// <summary>
        /// A clear auto bit means teleop, so teleop has no flag of its own.
        /// </summary>
        BIT_MASK_AUTO = 0x02,                     // 1 = Autonomous; 0 = Teleop
        /// <summary>
        /// A clear enabled bit means disabled.
        /// </summary>
        BIT_MASK_ENABLED = 0x04,                     // 1 = Enabled; 0 = Disabled
        BIT_MASK_RIO_PING = 0x08,                     // 1 = Ping from cRIO received recently
        BIT_MASK_RADIO_PING = 0x10,                     // 1 = Ping from Radio received recently
        BIT_MASK_ROBOT_COMMS_ACTIVE = 0x20,                     // 1 = Driver Station has communicated with robot
        BIT_MASK_ROBOT_BROWNOUT = 0x40,                     // 1 = Robot Brownout reported since last DS packet
        /// <summary>
        /// The named bits run from 0x02 to 0x80; all of them together give 0xFE.
        /// </summary>
        BIT_MASK_ESTOP = 0x80,                     // 1 = An EStop diagnostic has been sent; 0 = No EStop

    }
}
