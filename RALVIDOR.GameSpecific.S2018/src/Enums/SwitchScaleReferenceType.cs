/*
 * Names one of the two switches or the scale, in a signed byte with None at zero.
 */
using System;

namespace RALVIDOR.GameSpecific.S2018.Enums
{
    public enum SwitchScaleReferenceType : SByte
    {
        None = 0,
        LeftSwitch = 1,
        RightSwitch = 2,
        Scale = 3
    }
}
