/*
 * Maps MatchStationStatus to its table, storing disqualification, card and bypass values per
 * station. Each row links to its Match and to the EventParticipant named by the event and team ids
 * it carries.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class MatchStationStatusMap : IEntityTypeConfiguration<MatchStationStatus>
    {
        public void Configure(EntityTypeBuilder<MatchStationStatus> builder)
        {
            // The three-part key allows one status row per alliance station in a match; a second
            // row with the same match, alliance and station breaks the key.
            builder.HasKey(t => new { t.RALVIDORMatchId, t.Alliance, t.Station });
            // None of the three key parts is generated, so all must be set before insert.
            builder.Property(t => t.RALVIDORMatchId).ValueGeneratedNever();
            builder.Property(t => t.Alliance).ValueGeneratedNever();
            builder.Property(t => t.Station).ValueGeneratedNever();

            builder.ToTable("MatchStationStatus");
            builder.Property(t => t.Disqualified).HasColumnName("Disqualified");
            builder.Property(t => t.Card).HasColumnName("Card");
            builder.Property(t => t.BypassedAtStart).HasColumnName("BypassedAtStart");

            // Relationships
            builder.HasOne(t => t.Match)
                .WithMany(t => t.StationStatuses)
                .HasForeignKey(d => d.RALVIDORMatchId);
            // The two-part foreign key must list RALVIDOREventId then RALVIDORTeamId, matching the order of
            // EventParticipant's composite key.
            builder.HasOne(t => t.EventParticipant)
                .WithMany(t => t.StationStatuses)
                .HasForeignKey(d => new {d.RALVIDOREventId,d.RALVIDORTeamId});
        }
    }
}
