/*
 * Autonomous-period values for a PLC: each robot's run status, switch and scale ownership time
 * split into seconds and milliseconds, and the switch-at-zero state. Every property can be read
 * and written.
 */
using RALVIDOR.GameSpecific.S2018.Enums;

namespace RALVIDOR.GameSpecific.S2018.Interfaces
{
    public interface IAutoPLC
    {
        RobotAutoType AutoRun_Robot1 { get; set; }
        RobotAutoType AutoRun_Robot2 { get; set; }
        RobotAutoType AutoRun_Robot3 { get; set; }
        int SwitchOwnership_Sec { get; set; }
        int SwitchOwnership_ms { get; set; }
        int ScaleOwnership_Sec { get; set; }
        int ScaleOwnership_ms { get; set; }
        SwitchAutoType SwitchOwnershipAtZero { get; set; }
    }
}
