/*
 * Bit flags for game-specific PLC I/O status that combine with bitwise OR. Bit 0x0004 has no
 * member, so ScaleSwitchIo is 0x0008.
 */
using System;

namespace RALVIDOR.GameSpecific.S2018.Enums
{
    [Flags]
    public enum PLC_IO_STATUS_Type_GameSpecific
    {
        None = 0x0000,
        VaultBlueIo = 0x0001,
        VaultRedIo = 0x0002,
        ScaleSwitchIo = 0x0008,
        ResetArenaResult = 0x0010
    }
}
