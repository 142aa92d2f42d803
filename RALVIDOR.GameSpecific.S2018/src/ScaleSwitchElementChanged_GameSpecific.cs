/*
 * Data contract for a switch or scale update. An enum names the element that changed, and three
 * blocks of seven members follow for the left switch, the right switch and the scale. Each block
 * holds near and far plate colours, plate references for ownership, force and boost, and a
 * balanced time kept as separate seconds and milliseconds integers. Members are serialized under
 * short names "P1" through "PM" instead of their property names.
 */
using RALVIDOR.Base;
using RALVIDOR.GameSpecific.S2018.Enums;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace RALVIDOR.GameSpecific.S2018
{
    /// <summary>
    /// Every block is sent in each message, whichever element FieldElementChanged names. Nothing
    /// here clears or validates the others.
    /// </summary>
    [DataContract]
    public class ScaleSwitchElementChanged_GameSpecific
    {
        /// <summary>
        /// Enum naming the element that changed.
        /// </summary>
        [DataMember(Name = "P1")]
        public ScaleSwitchElementChangeType FieldElementChanged { get; set; }

        /// <summary>
        /// Left switch block, wire names "P2" to "P8". The right switch and scale repeat this
        /// layout with "P9"–"PF" and "PG"–"PM".
        /// </summary>
        [DataMember(Name = "P2")]
        public PlateColorType SwitchLeft_NearColor { get; set; }
        [DataMember(Name = "P3")]
        public PlateColorType SwitchLeft_FarColor { get; set; }
        [DataMember(Name = "P4")]
        public PlateReferenceType SwitchLeft_Ownership { get; set; }
        [DataMember(Name = "P5")]
        public PlateReferenceType SwitchLeft_Force { get; set; }
        [DataMember(Name = "P6")]
        public PlateReferenceType SwitchLeft_Boost { get; set; }
        /// <summary>
        /// Seconds and milliseconds are two independent ints. Nothing here combines or range-checks
        /// them.
        /// </summary>
        [DataMember(Name = "P7")]
        public int SwitchLeft_BalancedSec { get; set; }
        [DataMember(Name = "P8")]
        public int SwitchLeft_BalancedMs { get; set; }

        [DataMember(Name = "P9")]
        public PlateColorType SwitchRight_NearColor { get; set; }
        [DataMember(Name = "PA")]
        public PlateColorType SwitchRight_FarColor { get; set; }
        [DataMember(Name = "PB")]
        public PlateReferenceType SwitchRight_Ownership { get; set; }
        [DataMember(Name = "PC")]
        public PlateReferenceType SwitchRight_Force { get; set; }
        [DataMember(Name = "PD")]
        public PlateReferenceType SwitchRight_Boost { get; set; }
        [DataMember(Name = "PE")]
        public int SwitchRight_BalancedSec { get; set; }
        [DataMember(Name = "PF")]
        public int SwitchRight_BalancedMs { get; set; }

        [DataMember(Name = "PG")]
        public PlateColorType Scale_NearColor { get; set; }
        [DataMember(Name = "PH")]
        public PlateColorType Scale_FarColor { get; set; }
        [DataMember(Name = "PI")]
        public PlateReferenceType Scale_Ownership { get; set; }
        [DataMember(Name = "PJ")]
        public PlateReferenceType Scale_Force { get; set; }
        [DataMember(Name = "PK")]
        public PlateReferenceType Scale_Boost { get; set; }
        [DataMember(Name = "PL")]
        public int Scale_BalancedSec { get; set; }
        [DataMember(Name = "PM")]
        public int Scale_BalancedMs { get; set; }

    }

}
