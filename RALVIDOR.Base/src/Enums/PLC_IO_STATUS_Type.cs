/*
 * Bit flags for PLC IO status, one power of two each from 1 to 1024, so a value can hold any mix.
 * For example, BlueSCC | RedSCC is 3.
 */
using System;

namespace RALVIDOR.Base.Enums
{
    [Flags]
    public enum PLC_IO_STATUS_Type
    {
        None = 0,
        BlueSCC = 1,
        RedSCC = 2,
        SCCSwitchType = 4,
        ArenaStack = 8,
        PLCHeartbeat = 16,
        RefCommHR = 32,
        RefCommBS = 64,
        RefCommBF = 128,
        RefCommRS = 256,
        RefCommRF = 512,
        ResetArenaResult = 1024
    }
}
