/*
 * Four named values numbered 0 to 3, with RRR as the default zero.
 */
namespace RALVIDOR.GameSpecific.S2018.Enums
{
    public enum GameSpecificDataType
    {
        RRR = 0,
        LLL = 1,
        RLR = 2,
        LRL = 3
    }
}
