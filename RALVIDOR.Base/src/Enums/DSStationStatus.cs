/*
 * Stored as a byte and marked serializable, so each status fits in one byte, with Good as 0.
 */
using System;

namespace RALVIDOR.Base.Enums
{
    [Serializable()]
    public enum DSStationStatus : byte
    {
        Good = 0,
        Bad = 1,
        Waiting = 2
    }
}
