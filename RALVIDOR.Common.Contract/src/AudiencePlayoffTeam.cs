using RALVIDOR.Common.Base.Enums;
using RALVIDOR.DataModel.TablesV1;

namespace RALVIDOR.Common.Contract
{
    /// <summary>
    /// Provides team data for the picking phase list
    /// </summary>
    public class AudiencePlayoffTeam : AudienceMatchTeam
    {
        /// <summary>
        /// Playoff rows carry an alliance number and alliance card status instead of qualification
        /// rank data.
        /// </summary>
        public int AllianceNumber { get; set; }
        public int WinsCurrentSublevel { get; set; }
        public CardStatusType AllianceCardCarryStatus { get; set; }
        public AllianceParticipantType ParticipantType { get; set; }
    }
}
