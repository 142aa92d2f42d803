using RALVIDOR.GameSpecific.S2017.Enums;

namespace RALVIDOR.GameSpecific.S2017.Interfaces
{
    /// <summary>
    /// Defines access to the PLC for Auto points.
    /// </summary>
    public interface IAutoPLC
    {
        /// <summary>
        /// Unknown means the robot's auto result is not yet set.
        /// </summary>
        RobotAutoType Robot1Auto { get; set; }
        RobotAutoType Robot2Auto { get; set; }
        RobotAutoType Robot3Auto { get; set; }
        /// <summary>
        /// Auto fuel counts are kept apart from the teleop counts in ITeleopPLC.
        /// </summary>
        short FuelLow { get; set; }
        short FuelHigh { get; set; }
    }
}
