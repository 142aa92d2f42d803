/*
 * Keys EventNoteHistoricalTracking by RALVIDOREventNoteId, the id that also keys
 * EventNoteHistorical; no table name or relationship is set here.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class EventNoteHistoricalTrackingMap : IEntityTypeConfiguration<EventNoteHistoricalTracking>
    {
        public void Configure(EntityTypeBuilder<EventNoteHistoricalTracking> builder)
        {
            builder.HasKey(k => k.RALVIDOREventNoteId);
        }
    }
}
