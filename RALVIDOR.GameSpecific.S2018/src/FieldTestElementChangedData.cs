/*
 * Two serializable data contracts that carry field-test readings as an enum saying which element
 * changed, the plate sensor readings for both switches and the scale, per-alliance vault cube
 * counts and vault button states. Each is written under a short wire name ("P1", "P2", …) instead
 * of its property name.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.GameSpecific.S2018.Enums;
using System.Runtime.Serialization;

namespace RALVIDOR.GameSpecific.S2018
{
    /// <summary>
    /// Only members marked DataMember are written by a data-contract serializer, so a new property
    /// needs its own attribute and a wire name unused in this class.
    /// </summary>
    [DataContract]
    public class FieldTestElementChangedData
    {
        /// <summary>
        /// Enum saying which element changed.
        /// </summary>
        [DataMember(Name = "P1")]
        public FieldTestElementChangeType FieldTestElementChanged { get; set; }

        /// <summary>
        /// One plate reading for each of the two switches and the scale.
        /// </summary>
        [DataMember(Name = "P2")]
        public PlateReferenceType Sensors_SwitchLeft { get; set; }
        [DataMember(Name = "P3")]
        public PlateReferenceType Sensors_SwitchRight { get; set; }
        [DataMember(Name = "P4")]
        public PlateReferenceType Sensors_Scale { get; set; }

        /// <summary>
        /// Cube counts for each vault column and alliance.
        /// </summary>
        [DataMember(Name = "P5")]
        public int Vault_Boost_CubeCount_Blue { get; set; }
        [DataMember(Name = "P6")]
        public int Vault_Boost_CubeCount_Red { get; set; }
        [DataMember(Name = "P7")]
        public int Vault_Force_CubeCount_Blue { get; set; }
        [DataMember(Name = "P8")]
        public int Vault_Levitate_CubeCount_Blue { get; set; }

        [DataMember(Name = "P9")]
        public int Vault_Force_CubeCount_Red { get; set; }
        [DataMember(Name = "PA")]
        public int Vault_Levitate_CubeCount_Red { get; set; }

        /// <summary>
        /// Pressed state of each vault button, one per column and alliance.
        /// </summary>
        [DataMember(Name = "PB")]
        public bool Vault_Boost_Button_Blue { get; set; }
        [DataMember(Name = "PC")]
        public bool Vault_Boost_Button_Red { get; set; }
        [DataMember(Name = "PD")]
        public bool Vault_Force_Button_Blue { get; set; }
        [DataMember(Name = "PE")]
        public bool Vault_Force_Button_Red { get; set; }
        [DataMember(Name = "PF")]
        public bool Vault_Levitate_Button_Blue { get; set; }
        [DataMember(Name = "PG")]
        public bool Vault_Levitate_Button_Red { get; set; }
    }
}
