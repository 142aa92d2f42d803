/*
 * Carries one alliance's scoring values together with a ScoringElementChangeType mask that flags
 * which of them changed. It is the argument of the red and blue ScoringElementsChanged events.
 * Autonomous fields come first, then the three vaults, then teleop ownership, boost and force
 * times, and last the endgame results.
 */
using System.Runtime.Serialization;
using RALVIDOR.GameSpecific.S2018.Enums;

namespace RALVIDOR.GameSpecific.S2018
{
    /// <summary>
    /// Every member gets a short wire name, P1 to P9, then PA to PZ, then PAA and PAB. Serialized
    /// data uses these names, so changing one breaks compatibility with existing payloads.
    /// </summary>
    [DataContract]
    public class ScoringElementChangedData
    {
        /// <summary>
        /// Each set bit in this mask matches one property below by name. For example,
        /// Vault_Force_Played | Vault_Force_PlayedCubes = 0xC000, which points at PG and PH.
        /// </summary>
        [DataMember(Name = "P1")]
        public ScoringElementChangeType ScoringElementChanged { get; set; }

        [DataMember(Name = "P2")]
        public RobotAutoType Auto_AutoRun_Robot1 { get; set; }

        [DataMember(Name = "P3")]
        public RobotAutoType Auto_AutoRun_Robot2 { get; set; }

        [DataMember(Name = "P4")]
        public RobotAutoType Auto_AutoRun_Robot3 { get; set; }

        /// <summary>
        /// Ownership time is split into whole seconds here and milliseconds in the next field, and
        /// each part has its own flag bit.
        /// </summary>
        [DataMember(Name = "P5")]
        public int Auto_SwitchOwnership_Sec { get; set; }

        [DataMember(Name = "P6")]
        public int Auto_SwitchOwnership_ms { get; set; }

        [DataMember(Name = "P7")]
        public int Auto_ScaleOwnership_Sec { get; set; }

        [DataMember(Name = "P8")]
        public int Auto_ScaleOwnership_ms { get; set; }

        /// <summary>
        /// SwitchAutoType allows -1 for Unknown, so this field has three values rather than being a
        /// bool.
        /// </summary>
        [DataMember(Name = "P9")]
        public SwitchAutoType Auto_SwitchOwnershipAtZero { get; set; }
        [DataMember(Name = "PA")]
        public int Vault_Boost_TotalCubes { get; set; }
        [DataMember(Name = "PB")]
        public bool Vault_Boost_Played { get; set; }
        [DataMember(Name = "PC")]
        public int Vault_Boost_PlayedCubes { get; set; }
        [DataMember(Name = "PD")]
        public bool Vault_Boost_Fault { get; set; }
        [DataMember(Name = "PE")]
        public bool Vault_Boost_Queue { get; set; }

        [DataMember(Name = "PF")]
        public int Vault_Force_TotalCubes { get; set; }
        [DataMember(Name = "PG")]
        public bool Vault_Force_Played { get; set; }
        [DataMember(Name = "PH")]
        public int Vault_Force_PlayedCubes { get; set; }
        [DataMember(Name = "PI")]
        public bool Vault_Force_Fault { get; set; }
        [DataMember(Name = "PJ")]
        public bool Vault_Force_Queue { get; set; }

        /// <summary>
        /// Levitate has no Queue member, just as the enum has no Vault_Levitate_Queue bit.
        /// </summary>
        [DataMember(Name = "PK")]
        public int Vault_Levitate_TotalCubes { get; set; }
        [DataMember(Name = "PL")]
        public bool Vault_Levitate_Played { get; set; }
        [DataMember(Name = "PM")]
        public int Vault_Levitate_PlayedCubes { get; set; }
        [DataMember(Name = "PN")]
        public bool Vault_Levitate_Fault { get; set; }

        [DataMember(Name = "PO")]
        public int Teleop_SwitchOwnership_Sec { get; set; }
        [DataMember(Name = "PP")]
        public int Teleop_SwitchOwnership_ms { get; set; }
        [DataMember(Name = "PQ")]
        public int Teleop_ScaleOwnership_Sec { get; set; }
        [DataMember(Name = "PR")]
        public int Teleop_ScaleOwnership_ms { get; set; }
        [DataMember(Name = "PS")]
        public int Teleop_SwitchOwnership_Boost_Sec { get; set; }
        [DataMember(Name = "PT")]
        public int Teleop_ScaleOwnership_Boost_Sec { get; set; }

        [DataMember(Name = "PU")]
        public int Teleop_Switch_Force_Sec { get; set; }
        [DataMember(Name = "PV")]
        public int Teleop_Scale_Force_Sec { get; set; }

        /// <summary>
        /// Each robot's endgame result appears twice, once as a plain value and once as a RefEntry
        /// value, and each has its own bit starting at 0x40000000.
        /// </summary>
        [DataMember(Name = "PW")]
        public EndGameType Teleop_Endgame_Robot1 { get; set; }
        [DataMember(Name = "PX")]
        public EndGameType Teleop_Endgame_Robot2 { get; set; }
        [DataMember(Name = "PY")]
        public EndGameType Teleop_Endgame_Robot3 { get; set; }
        [DataMember(Name = "PZ")]
        public EndGameType Teleop_Endgame_Robot1_RefEntry { get; set; }
        [DataMember(Name = "PAA")]
        public EndGameType Teleop_Endgame_Robot2_RefEntry { get; set; }
        [DataMember(Name = "PAB")]
        public EndGameType Teleop_Endgame_Robot3_RefEntry { get; set; }
    }
}
