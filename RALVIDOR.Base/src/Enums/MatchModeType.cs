/*
 * Has two match modes: Test (0), which is the default, and Play (1).
 */
namespace RALVIDOR.Base.Enums
{
    public enum MatchModeType
    {
        Test,
        Play
    }
}
