/*
 * Sets the real-time scoring layout, with Description text for display. Values start at 1, so zero
 * matches no member.
 */
using System.ComponentModel;

namespace RALVIDOR.Base.Enums
{
    public enum RealTimeScoringDisplayType
    {
        [Description("[Default] Full Width")]
        FullWidth = 1,

        [Description("[Web] Center Third")]
        CenterThird = 2
    }
}
