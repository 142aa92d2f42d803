/*
 * Maps EventNote to the EventNote table, keyed by RALVIDOREventNoteId. It links each note through
 * its ids to a Match, a Team and a FIRSTEvent, each of which exposes an EventNotes collection.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class EventNoteMap : IEntityTypeConfiguration<EventNote>
    {
        public void Configure(EntityTypeBuilder<EventNote> builder)
        {
            builder.HasKey(k => k.RALVIDOREventNoteId);
            // RowVersion is a concurrency token: saving a note whose stored version changed after
            // it was read fails with a concurrency exception.
            builder.Property(p => p.RowVersion).IsRowVersion();
            builder.ToTable("EventNote");

            // Relationships
            builder.HasOne(t => t.Match)
                .WithMany(t => t.EventNotes)
                .HasForeignKey(d => d.RALVIDORMatchId);
            builder.HasOne(t => t.Team)
                .WithMany(t => t.EventNotes)
                .HasForeignKey(d => d.RALVIDORTeamId);
            builder.HasOne(t => t.FIRSTEvent)
                .WithMany(t => t.EventNotes)
                .HasForeignKey(d => d.RALVIDOREventId);
        }
    }
}
