/*
 * Endgame result for one robot in a signed byte, where -1 is Unknown and 0 is None.
 */
using System;

namespace RALVIDOR.GameSpecific.S2018.Enums
{
    public enum EndGameType : SByte
    {
        Unknown = -1,
        None = 0,
        Parking = 1,
        Climbing = 2,
        Levitate = 3
    }
}
