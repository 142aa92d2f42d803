/*
 * Match status bit flags written in hex, one bit each from 0x1 to 0x8000. All sixteen flags fit in
 * the low 16 bits.
 */
using System;

namespace RALVIDOR.Base.Enums
{
    [Flags]
    public enum PLC_MATCH_STATUS_Type
    {
        None = 0,
        RefReady = 1,
        ScoreReady = 2,
        FieldCleanup = 4,
        ArenaClear = 8,
        /// <summary>
        /// 0x10 is 16, continuing the doubling after ArenaClear (8). As an example, RefReady |
        /// ScoreReady gives 3.
        /// </summary>
        RefDone = 0x10,
        RefUnderReview = 0x20,
        BlueFouls = 0x40,
        BlueFoulsTech = 0x80,
        RedFouls = 0x100,
        RedFoulsTech = 0x200,
        Blue1CardNew = 0x400,
        Blue2CardNew = 0x800,
        Blue3CardNew = 0x1000,
        Red1CardNew = 0x2000,
        Red2CardNew = 0x4000,
        Red3CardNew = 0x8000
    }
}
