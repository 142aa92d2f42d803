/*
 * Selects team lights, from Off (0) through each station to All (7).
 */
namespace RALVIDOR.Base.Enums
{
    public enum TeamLightsType
    {
        Off,
        Blue1,
        Blue2,
        Blue3,
        Red1,
        Red2,
        Red3,
        All
    }
}
