/*
 * Lists the team sign modes with implicit values 0 to 4. Off (0) is the default.
 */
namespace RALVIDOR.Base.Enums
{
    public enum TeamSignModeType
    {
        Off,
        Match,
        Test,
        Awards,
        Detect
    }
}
