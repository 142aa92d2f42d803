/*
 * Maps the ScheduleStation table, one row per station slot of a scheduled match, for a local
 * entity type and an Azure entity type. Configure forwards to the virtual ConfigureImp. The base
 * sets a composite key and audit columns. Each subclass links rows to their ScheduleDetail and to
 * an EventParticipant by event and team.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    /// <summary>
    /// Configuration for ScheduleStationBaseMap
    /// </summary>
    public class ScheduleStationBaseMap<T> : IEntityTypeConfiguration<T> where T : ScheduleStationBase
    {
        public void Configure(EntityTypeBuilder<T> builder)
        {
            ConfigureImp(builder);
        }
        /// <summary>
        /// The key is the match, alliance and station together, so each alliance station in a match
        /// holds at most one row.
        /// </summary>
        public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
        {
            // Primary Key
            builder.HasKey(t => new { t.RALVIDORScheduleDetailId, t.Alliance, t.Station });

            // Table & Column Mappings
            builder.ToTable("ScheduleStation");
            // Every key part is supplied by the caller; none is generated by the database.
            builder.Property(t => t.RALVIDORScheduleDetailId).ValueGeneratedNever();
            builder.Property(t => t.Alliance).ValueGeneratedNever();
            builder.Property(t => t.Station).ValueGeneratedNever();
            // Audit columns use datetime and 50-character limits, like the other tables here.
            builder.Property(t => t.CreatedOn).HasColumnType("datetime");
            builder.Property(t => t.CreatedBy).HasMaxLength(50);
            builder.Property(t => t.ModifiedOn).HasColumnType("datetime");
            builder.Property(t => t.ModifiedBy).HasMaxLength(50);
        }
    }

    public class ScheduleStationMap : ScheduleStationBaseMap<ScheduleStation>
    {
        public override void ConfigureImp(EntityTypeBuilder<ScheduleStation> builder)
        {
            base.ConfigureImp(builder);

            builder.HasOne(t => t.ScheduleDetail).WithMany(t => t.Stations).HasForeignKey(fk => fk.RALVIDORScheduleDetailId).IsRequired();
            // The participant link uses the event and team pair as a composite foreign key and is
            // not marked required.
            builder.HasOne(t => t.EventParticipant).WithMany(t => t.Stations).HasForeignKey(fk => new { fk.RALVIDOREventId, fk.RALVIDORTeamId });
        }
    }

    public class ScheduleStationAzureMap : ScheduleStationBaseMap<ScheduleStationAzure>
    {
        public override void ConfigureImp(EntityTypeBuilder<ScheduleStationAzure> builder)
        {
            base.ConfigureImp(builder);

            // No IsRequired here, but RALVIDORScheduleDetailId is part of the primary key and so
            // cannot be null.
            builder.HasOne(t => t.ScheduleDetail).WithMany(t => t.Stations).HasForeignKey(fk => fk.RALVIDORScheduleDetailId);
            builder.HasOne(t => t.EventParticipant).WithMany(t => t.Stations).HasForeignKey(fk => new { fk.RALVIDOREventId, fk.RALVIDORTeamId });
        }
    }
}
