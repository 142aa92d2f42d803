/*
 * Bit flags naming which field-test readings changed, one per IFieldTestPLC property: three plate
 * sensors, six vault cube counts and six vault buttons.
 */
using System;

namespace RALVIDOR.GameSpecific.S2018.Enums
{
    /// <summary>
    /// Each member is its own bit, so several changes can be OR-ed into one value, for example
    /// Sensors_Scale | Vault_Boost_Button_Red = 0x000404.
    /// </summary>
    [Flags]
    public enum FieldTestElementChangeType
    {
        None = 0x000000,

        Sensors_SwitchLeft = 0x000001,
        Sensors_SwitchRight = 0x000002,
        Sensors_Scale = 0x000004,
        Vault_Boost_CubeCount_Blue = 0x000008,
        Vault_Boost_CubeCount_Red = 0x000010,
        Vault_Force_CubeCount_Blue = 0x000020,
        Vault_Levitate_CubeCount_Blue = 0x000040,
        Vault_Force_CubeCount_Red = 0x000080,
        Vault_Levitate_CubeCount_Red = 0x000100,
        Vault_Boost_Button_Blue = 0x000200,
        Vault_Boost_Button_Red = 0x000400,
        Vault_Force_Button_Blue = 0x000800,
        Vault_Force_Button_Red = 0x001000,
        Vault_Levitate_Button_Blue = 0x002000,
        Vault_Levitate_Button_Red = 0x004000

    }
}
