/*
 * Maps Match to the Match table with named play-number and score columns, and links each match to
 * one ScheduleDetail, whose Matches collection lists it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class MatchMap : IEntityTypeConfiguration<Match>
    {
        public void Configure(EntityTypeBuilder<Match> builder)
        {
            builder.HasKey(k => k.RALVIDORMatchId);
            // The database never creates RALVIDORMatchId, so it must be set before a match is
            // inserted.
            builder.Property(t => t.RALVIDORMatchId).ValueGeneratedNever();
            builder.ToTable("Match");
            builder.Property(t => t.PlayNumber).HasColumnName("PlayNumber");
            builder.Property(t => t.RedScore).HasColumnName("RedScore");
            builder.Property(t => t.BlueScore).HasColumnName("BlueScore");

            // Relationships
            builder.HasOne(t => t.ScheduleDetail)
                .WithMany(t => t.Matches)
                .HasForeignKey(d => d.RALVIDORScheduleDetailId);
        }
    }
}
