/*
 * Bit flags naming which switch or scale properties changed. Each element has seven bits in the
 * same order, so the right switch's flags are the left's shifted left by 7 and the scale's are
 * shifted by 14. For example, SwitchLeft_Force 0x8 becomes SwitchRight_Force 0x400 and Scale_Force
 * 0x20000.
 */
using System;

namespace RALVIDOR.GameSpecific.S2018.Enums
{
    [Flags]
    public enum ScaleSwitchElementChangeType
    {
        None = 0x000000,

        SwitchLeft_NearColor = 0x00000001,
        SwitchLeft_FarColor = 0x00000002,
        SwitchLeft_Ownership = 0x00000004,
        SwitchLeft_Force = 0x00000008,
        SwitchLeft_Boost = 0x00000010,
        SwitchLeft_BalancedSec = 0x00000020,
        SwitchLeft_BalancedMs = 0x00000040,

        SwitchRight_NearColor = 0x00000080,
        SwitchRight_FarColor = 0x00000100,
        SwitchRight_Ownership = 0x00000200,
        SwitchRight_Force = 0x00000400,
        SwitchRight_Boost = 0x00000800,
        SwitchRight_BalancedSec = 0x00001000,
        SwitchRight_BalancedMs = 0x00002000,

        Scale_NearColor = 0x00004000,
        Scale_FarColor = 0x00008000,
        Scale_Ownership = 0x00010000,
        Scale_Force = 0x00020000,
        Scale_Boost = 0x00040000,
        Scale_BalancedSec = 0x00080000,
        Scale_BalancedMs = 0x00100000
    }
}
