/*
 * Whether a robot crossed the hab line, and when; Unknown is -1.
 */
namespace RALVIDOR.GameSpecific.S2019.Enums
{
    public enum RobotHabLineType : sbyte
    {
        Unknown = -1,
        None = 0,
        CrossedHabLineInTeleop = 1,
        CrossedHabLineInSandstorm = 2
    }
}
