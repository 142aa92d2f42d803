/*
 * Flag bits for game-specific PLC I/O status; 0x4 is not assigned, and AirshipBlue with BoilerRed
 * gives 0x11.
 */
using System;
using RALVIDOR.GameSpecific.S2017.Enums;

namespace RALVIDOR.GameSpecific.S2017.Enums
{
    [System.Flags]
    public enum PLC_IO_STATUS_Type_GameSpecific
    {
        None = 0x0,
        AirshipBlue = 0x1,
        AirshipRed = 0x2,
        BoilerBlue = 0x8,
        BoilerRed = 0x10
    }
}
