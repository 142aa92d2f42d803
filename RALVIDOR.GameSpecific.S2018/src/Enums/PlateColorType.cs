/*
 * Plate color in a signed byte. The default value 0 is not a named member.
 */
using System;

namespace RALVIDOR.GameSpecific.S2018.Enums
{
    public enum PlateColorType : SByte
    {
        Unknown = -1,
        Blue = 1,
        Red = 2
    }
}
