/*
 * Bit flags with one bit per blue and red station, combined with |. All six stations set give 63,
 * and None gives 0.
 */
using System;

namespace RALVIDOR.Base.Enums
{
    [Flags]
    public enum PLC_CONNECTION_STATUS_Type
    {
        None = 0,
        BlueStation1 = 1,
        BlueStation2 = 2,
        BlueStation3 = 4,
        RedStation1 = 8,
        RedStation2 = 16,
        RedStation3 = 32
    }
}
