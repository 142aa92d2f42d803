/*
 * Picks which side red appears on. RedOnLeft (1) is described as the default, and zero names no
 * member.
 */
using System.ComponentModel;

namespace RALVIDOR.Base.Enums
{
    public enum RealTimeScoringHorizontalFlipSelectorType
    {
        [Description("[Default] Red on Left")]
        RedOnLeft = 1,

        [Description("[Flipped] Red on Right")]
        RedOnRight = 2
    }
}
