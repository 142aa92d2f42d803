/*
 * Extends WPAKeyExport with an alliance number, a key status and separate playoff and
 * qualification card statuses. Each of these is nullable, so it can be left unset.
 */
using System.Runtime.Serialization;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract
{
    public class EventParticipantStatus : WPAKeyExport
    {
        [DataMember]
        public int? AllianceNumber { get; set; }
        [DataMember]
        public WPAKeyStatusType? KeyStatus { get; set; }
        [DataMember]
        public CardStatusType? CardStatusPlayoff { get; set; }
        [DataMember]
        public CardStatusType? CardStatusQualification { get; set; }
    }
}
