/*
 * Maps EventNoteHistorical to the EventNoteHistorical table, keyed by RALVIDOREventNoteId. It
 * links each row to one FIRSTEvent and one Team, whose EventNotesHistorical collections list it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class EventNoteHistoricalMap : IEntityTypeConfiguration<EventNoteHistorical>
    {
        public void Configure(EntityTypeBuilder<EventNoteHistorical> builder)
        {
            builder.HasKey(k => k.RALVIDOREventNoteId);
            // RowVersion is a concurrency token, so saving a row whose stored version changed
            // after it was read throws a concurrency exception.
            builder.Property(p => p.RowVersion).IsRowVersion();
            builder.ToTable("EventNoteHistorical");

            // Relationships
            builder.HasOne(t => t.FIRSTEvent)
                .WithMany(t => t.EventNotesHistorical)
                .HasForeignKey(d => d.RALVIDOREventId);
            builder.HasOne(t => t.Team)
                .WithMany(t => t.EventNotesHistorical)
                .HasForeignKey(d => d.RALVIDORTeamId);
        }
    }
}
