/*
 * Field-test readings: a PlateReferenceType for each switch and the scale, plus a cube count and a
 * button state for each vault and alliance. Each property pairs with one
 * FieldTestElementChangeType flag of similar name.
 */
using RALVIDOR.GameSpecific.S2018.Enums;

namespace RALVIDOR.GameSpecific.S2018.Interfaces
{
    public interface IFieldTestPLC
    {
        /// <summary>
        /// Sensor values can also be Error, besides None and the two plates.
        /// </summary>
        PlateReferenceType SwitchLeft_Sensors { get; set; }
        PlateReferenceType SwitchRight_Sensors { get; set; }
        PlateReferenceType Scale_Sensors { get; set; }
        int Vault_Boost_CubeCount_Blue { get; set; }
        int Vault_Boost_CubeCount_Red { get; set; }
        int Vault_Force_CubeCount_Blue { get; set; }
        int Vault_Force_CubeCount_Red { get; set; }
        int Vault_Levitate_CubeCount_Blue { get; set; }
        int Vault_Levitate_CubeCount_Red { get; set; }
        bool Vault_Boost_Button_Blue { get; set; }
        bool Vault_Boost_Button_Red { get; set; }
        bool Vault_Force_Button_Blue { get; set; }
        bool Vault_Force_Button_Red { get; set; }
        bool Vault_Levitate_Button_Blue { get; set; }
        bool Vault_Levitate_Button_Red { get; set; }
    }
}
