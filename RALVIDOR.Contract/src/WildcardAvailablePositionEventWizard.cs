/*
 * Serializable data contract for an open wildcard position, naming its generating award, event and
 * team, plus automatic and prequal flags.
 */
using System;
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class WildcardAvailablePositionEventWizard
    {
        [DataMember]
        public string GeneratingAwardName { get; set; }
        [DataMember]
        public Guid GeneratingRALVIDOREventId { get; set; }
        [DataMember]
        public string GeneratingAwardEventName { get; set; }
        [DataMember]
        public Guid GeneratingRALVIDORTeamId { get; set; }
        /// <summary>
        /// Plain int, not nullable as in the assignment wizard, so an unset value serializes as
        /// zero.
        /// </summary>
        [DataMember]
        public int GeneratingTeamNumber { get; set; }
        [DataMember]
        public bool IsAutomatic { get; set; }
        [DataMember]
        public bool IsFromPreQualTeam { get; set; }
    }
}
