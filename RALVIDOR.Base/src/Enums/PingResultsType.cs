/*
 * Sixteen single-bit ping failure flags that combine with bitwise OR into one value.
 */
using System;

namespace RALVIDOR.Base.Enums
{
    [Flags]
    public enum PingResultsType
    {
        Failure01 = 1<<0,
        Failure02 = 1<<1,
        Failure03 = 1<<2,
        Failure04 = 1<<3,
        Failure05 = 1<<4,
        Failure06 = 1<<5,
        Failure07 = 1<<6,
        Failure08 = 1<<7,
        Failure09 = 1<<8,
        Failure10 = 1<<9,
        Failure11 = 1<<10,
        Failure12 = 1<<11,
        Failure13 = 1<<12,
        Failure14 = 1<<13,
        Failure15 = 1<<14,
        /// <summary>
        /// The highest flag is 1&lt;&lt;15 = 32768, so all sixteen flags fit in the low 16 bits.
        /// </summary>
        Failure16 = 1<<15
    }
}
