/*
 * Data contract for a match-state change reported by the PLC. It carries referee and field flags,
 * foul counts per alliance and a new card status for each of the six stations.
 */
using System.Runtime.Serialization;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract
{
    /// <summary>
    /// This class relays Match status changes between the RALVIDOR.WindowsServices and the plc viewmodel.
    /// </summary>
    [DataContract]
    public class PLCMatchStatusChangedData
    {
        /// <summary>
        /// The Match status this PLC value was changed to.
        /// </summary>
        [DataMember(Name = "P1")]
        public PLC_MATCH_STATUS_Type MatchStatusChanged { get; set; }

        /// <summary>
        /// The short wire names run P1 to P9 and then PA onward. Peers match members by these
        /// names, so renaming a property keeps the wire format, but changing a Name makes peers
        /// that use the old one leave that value at its default.
        /// </summary>
        [DataMember(Name = "P2")]
        public bool RefReady { get; set; }

        [DataMember(Name = "P3")]
        public bool ScoreReady { get; set; }

        [DataMember(Name = "P4")]
        public bool FieldCleanup { get; set; }

        [DataMember(Name = "P5")]
        public bool ArenaClear { get; set; }

        [DataMember(Name = "P6")]
        public bool RefDone { get; set; }

        [DataMember(Name = "P7")]
        public bool RefUnderReview { get; set; }

        /// <summary>
        /// Regular fouls and tech fouls are kept as separate counts for each alliance.
        /// </summary>
        [DataMember(Name = "P8")]
        public int BlueFouls { get; set; }

        [DataMember(Name = "P9")]
        public int BlueFoulsTech { get; set; }

        [DataMember(Name = "PA")]
        public int RedFouls { get; set; }

        [DataMember(Name = "PB")]
        public int RedFoulsTech { get; set; }

        /// <summary>
        /// One card status per station, Blue1 through Red3.
        /// </summary>
        [DataMember(Name = "PC")]
        public CardStatusType Blue1CardNew { get; set; }

        [DataMember(Name = "PD")]
        public CardStatusType Blue2CardNew { get; set; }

        [DataMember(Name = "PE")]
        public CardStatusType Blue3CardNew { get; set; }

        [DataMember(Name = "PF")]
        public CardStatusType Red1CardNew { get; set; }

        [DataMember(Name = "PG")]
        public CardStatusType Red2CardNew { get; set; }

        [DataMember(Name = "PH")]
        public CardStatusType Red3CardNew { get; set; }
    }
}
