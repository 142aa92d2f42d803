/*
 * Bit flags naming which scoring fields changed. Each bit matches by name one property of
 * ScoringElementChangedData, apart from its mask field.
 */
using System;

namespace RALVIDOR.GameSpecific.S2018.Enums
{
    [Flags]
    public enum ScoringElementChangeType : long
    {
        None = 0x000000,

        /// <summary>
        /// Bits combine by OR, so a change to the autonomous runs of robots 1 and 3 is
        /// Auto_AutoRun_Robot1 | Auto_AutoRun_Robot3 = 0x5.
        /// </summary>
        Auto_AutoRun_Robot1 = 0x000001,
        Auto_AutoRun_Robot2 = 0x000002,
        Auto_AutoRun_Robot3 = 0x000004,

        Auto_SwitchOwnership_Sec = 0x000008,
        Auto_SwitchOwnership_ms = 0x000010,
        /// <summary>
        /// Although written with five hex digits, 0x00020 is just 0x20, the bit after
        /// Auto_SwitchOwnership_ms.
        /// </summary>
        Auto_ScaleOwnership_Sec = 0x00020,
        Auto_ScaleOwnership_ms = 0x000040,

        Auto_SwitchOwnershipAtZero = 0x000080,

        Vault_Boost_TotalCubes = 0x000100,
        Vault_Boost_Played = 0x000200,
        Vault_Boost_PlayedCubes = 0x000400,
        Vault_Boost_Fault = 0x000800,
        Vault_Boost_Queue = 0x001000,

        Vault_Force_TotalCubes = 0x002000,
        Vault_Force_Played = 0x004000,
        Vault_Force_PlayedCubes = 0x008000,
        Vault_Force_Fault = 0x010000,
        Vault_Force_Queue = 0x020000,

        Vault_Levitate_TotalCubes = 0x040000,
        Vault_Levitate_Played = 0x080000,
        Vault_Levitate_PlayedCubes = 0x100000,
        Vault_Levitate_Fault = 0x200000,

        Teleop_SwitchOwnership_Sec = 0x0400000,
        Teleop_SwitchOwnership_ms = 0x0800000,
        Teleop_ScaleOwnership_Sec = 0x1000000,
        Teleop_ScaleOwnership_ms = 0x2000000,
        Teleop_SwitchOwnership_Boost_Sec = 0x04000000,
        Teleop_ScaleOwnership_Boost_Sec = 0x08000000,

        Teleop_Switch_Force_Sec = 0x10000000,
        Teleop_Scale_Force_Sec = 0x20000000,

        Teleop_Endgame_Robot1 = 0x40000000,
        Teleop_Endgame_Robot2 = 0x80000000,
        Teleop_Endgame_Robot3 = 0x100000000,
        Teleop_Endgame_Robot1_RefEntry = 0x200000000,
        Teleop_Endgame_Robot2_RefEntry = 0x400000000,
        Teleop_Endgame_Robot3_RefEntry = 0x800000000
    }
}
