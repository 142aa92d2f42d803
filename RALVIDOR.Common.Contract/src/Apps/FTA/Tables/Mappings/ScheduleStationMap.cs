using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class ScheduleStationMap : IEntityTypeConfiguration<ScheduleStation>
    {
        public void Configure(EntityTypeBuilder<ScheduleStation> builder)
        {
            // There is one station row per schedule detail, alliance and station. All three values
            // are caller-supplied.
            builder.HasKey(t => new { t.RALVIDORScheduleDetailId, t.Alliance, t.Station });
            builder.Property(t => t.RALVIDORScheduleDetailId).ValueGeneratedNever();
            builder.Property(t => t.Alliance).ValueGeneratedNever();
            builder.Property(t => t.Station).ValueGeneratedNever();

            builder.ToTable("ScheduleStation");
            // Relationships
            builder.HasOne(t => t.ScheduleDetail)
                .WithMany(t => t.Stations)
                .HasForeignKey(d => d.RALVIDORScheduleDetailId);
            // The foreign key order must be RALVIDOREventId then RALVIDORTeamId to match EventParticipant's
            // key.
            builder.HasOne(t => t.EventParticipant)
                .WithMany(t => t.Stations)
                .HasForeignKey(fk => new {fk.RALVIDOREventId,fk.RALVIDORTeamId});
            // RALVIDORTeamId serves both this Team link and the EventParticipant link, so both always
            // name the same team.
            builder.HasOne(t => t.Team)
                .WithMany(t => t.Stations)
                .HasForeignKey(fk => fk.RALVIDORTeamId);
        }
    }
}
