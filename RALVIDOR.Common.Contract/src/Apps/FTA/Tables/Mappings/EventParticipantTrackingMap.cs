/*
 * Keys EventParticipantTracking by the same RALVIDOREventId and RALVIDORTeamId pair as
 * EventParticipant, allowing at most one tracking row per event-team pair.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class EventParticipantTrackingMap : IEntityTypeConfiguration<EventParticipantTracking>
    {
        public void Configure(EntityTypeBuilder<EventParticipantTracking> builder)
        {
            builder.HasKey(k => new { k.RALVIDOREventId, k.RALVIDORTeamId });
        }
    }
}
