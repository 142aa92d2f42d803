/*
 * Seven lighting test patterns; AllOff is the default zero value.
 */
namespace RALVIDOR.Base.Enums
{
    public enum LightingTestPatternType
    {
        AllOff,
        PatternOne,
        PatternTwo,
        PatternThree,
        PatternFour,
        PatternFive,
        PatternSix
    }
}
