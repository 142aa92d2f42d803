/*
 * Gives EventParticipant a composite key of RALVIDOREventId and RALVIDORTeamId, so each team can
 * appear at most once per event.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class EventParticipantMap : IEntityTypeConfiguration<EventParticipant>
    {
        public void Configure(EntityTypeBuilder<EventParticipant> builder)
        {
            builder.HasKey(k => new { k.RALVIDOREventId, k.RALVIDORTeamId });
        }
    }
}
