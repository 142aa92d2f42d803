/*
 * Keys EventNoteTracking by RALVIDOREventNoteId, the same id as EventNote; no table name, columns
 * or relationships are configured here.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class EventNoteTrackingMap : IEntityTypeConfiguration<EventNoteTracking>
    {
        public void Configure(EntityTypeBuilder<EventNoteTracking> builder)
        {
            builder.HasKey(k => k.RALVIDOREventNoteId);
        }
    }
}
