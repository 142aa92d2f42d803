/*
 * Signed byte so Unknown can be -1; default(RobotAutoType) is None, not Unknown.
 */
namespace RALVIDOR.GameSpecific.S2017.Enums
{
    public enum RobotAutoType : sbyte
    {
        Unknown = -1,
        None,
        Mobility
    }
}
