/*
 * Starting hab level of a robot; Unknown is -1, None 0.
 */
namespace RALVIDOR.GameSpecific.S2019.Enums
{
    public enum RobotPreMatchLevelType : sbyte
    {
        Unknown = -1,
        None = 0,
        HabLevel1 = 1,
        HabLevel2 = 2
    }
}
