using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract
{
    /// <summary>
    /// The nullable statuses let "not set" differ from an enum's default value.
    /// </summary>
    public class EventParticipantStatus : WPAKeyExport
    {
        public int? AllianceNumber { get; set; }
        public WPAKeyStatusType? KeyStatus { get; set; }
        public CardStatusType? CardStatusPlayoff { get; set; }
        public CardStatusType? CardStatusQualification { get; set; }
    }
}
