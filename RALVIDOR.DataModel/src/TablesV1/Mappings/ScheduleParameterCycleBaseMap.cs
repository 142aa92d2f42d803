/*
 * Maps the ScheduleParameterCycle table, which stores per-match cycle time adjustments within a
 * scheduled day, for a local entity type and an Azure entity type. Configure forwards to the
 * virtual ConfigureImp. The base sets a composite key and required columns. Each subclass then
 * ties every row to a required ScheduleParameterDay.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    /// <summary>
    /// Configuration for ScheduleParameterCycleBaseMap
    /// </summary>
    public class ScheduleParameterCycleBaseMap<T> : IEntityTypeConfiguration<T> where T : ScheduleParameterCycleBase
    {
        public void Configure(EntityTypeBuilder<T> builder)
        {
            ConfigureImp(builder);
        }
        /// <summary>
        /// The key is the day plus AfterMatchNumber, so each day allows only one adjustment after a
        /// given match number.
        /// </summary>
        public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
        {
            // Primary Key
            builder.HasKey(t => new { t.RALVIDORScheduleParameterDayId, t.AfterMatchNumber });

            // Properties
            builder.Property(t => t.RALVIDORScheduleParameterDayId).IsRequired();
            builder.Property(t => t.AfterMatchNumber).IsRequired();
            // AdjustmentSeconds must be present; a value of zero is still stored as a value.
            builder.Property(t => t.AdjustmentSeconds).IsRequired();

            // Table & Column Mappings
            builder.ToTable("ScheduleParameterCycle");
            // Explicit names match the property names so the columns stay fixed if the properties
            // are renamed.
            builder.Property(t => t.RALVIDORScheduleParameterDayId).HasColumnName("RALVIDORScheduleParameterDayId");
            builder.Property(t => t.AfterMatchNumber).HasColumnName("AfterMatchNumber");
            builder.Property(t => t.AdjustmentSeconds).HasColumnName("AdjustmentSeconds");
        }
    }

    public class ScheduleParameterCycleMap : ScheduleParameterCycleBaseMap<ScheduleParameterCycle>
    {
        public override void ConfigureImp(EntityTypeBuilder<ScheduleParameterCycle> builder)
        {
            base.ConfigureImp(builder);

            // Required link to the owning day; deleting a day cascades to its cycle rows under EF
            // Core's default for required relationships.
            builder.HasOne(t => t.ScheduleParameterDay).WithMany(t => t.ScheduleParameterCycles).HasForeignKey(d => d.RALVIDORScheduleParameterDayId).IsRequired();
        }
    }

    public class ScheduleParameterCycleAzureMap : ScheduleParameterCycleBaseMap<ScheduleParameterCycleAzure>
    {
        public override void ConfigureImp(EntityTypeBuilder<ScheduleParameterCycleAzure> builder)
        {
            base.ConfigureImp(builder);

            // Identical to the local relationship, so both stores keep the same rule.
            builder.HasOne(t => t.ScheduleParameterDay).WithMany(t => t.ScheduleParameterCycles).HasForeignKey(d => d.RALVIDORScheduleParameterDayId).IsRequired();
        }
    }
}
