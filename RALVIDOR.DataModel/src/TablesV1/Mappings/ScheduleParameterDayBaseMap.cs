/*
 * Maps the ScheduleParameterDay table, which sits between a ScheduleParameter and its breaks and
 * cycle adjustments, for a local entity type and an Azure entity type. Configure forwards to the
 * virtual ConfigureImp. The base sets the key and required columns. Each subclass then links every
 * day to a required ScheduleParameter.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    /// <summary>
    /// Configuration for ScheduleParameterDayBaseMap
    /// </summary>
    public class ScheduleParameterDayBaseMap<T> : IEntityTypeConfiguration<T> where T : ScheduleParameterDayBase
    {
        public void Configure(EntityTypeBuilder<T> builder)
        {
            ConfigureImp(builder);
        }

        /// <summary>
        /// The base maps RALVIDORScheduleParameterId as a required column but declares no
        /// relationship; the subclasses add that.
        /// </summary>
        public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
        {
            // Primary Key
            builder.HasKey(t => t.RALVIDORScheduleParameterDayId);

            // Properties
            builder.Property(t => t.RALVIDORScheduleParameterId).IsRequired();
            // StartTime is stored in the SQL Server datetime type and must always be set.
            builder.Property(t => t.StartTime).HasColumnType("datetime").IsRequired();
            // HowManyMatches is required, though no range is enforced here.
            builder.Property(t => t.HowManyMatches).IsRequired();

            // Table & Column Mappings
            builder.ToTable("ScheduleParameterDay");
        }
    }

    public class ScheduleParameterDayMap : ScheduleParameterDayBaseMap<ScheduleParameterDay>
    {
        public override void ConfigureImp(EntityTypeBuilder<ScheduleParameterDay> builder)
        {
            base.ConfigureImp(builder);

            // Each day belongs to exactly one ScheduleParameter, and the parameter's
            // ScheduleParameterDays collection lists its days.
            builder.HasOne(t => t.ScheduleParameter).WithMany(t => t.ScheduleParameterDays).HasForeignKey(d => d.RALVIDORScheduleParameterId).IsRequired();
        }
    }

    public class ScheduleParameterDayAzureMap : ScheduleParameterDayBaseMap<ScheduleParameterDayAzure>
    {
        public override void ConfigureImp(EntityTypeBuilder<ScheduleParameterDayAzure> builder)
        {
            base.ConfigureImp(builder);

            builder.HasOne(t => t.ScheduleParameter).WithMany(t => t.ScheduleParameterDays).HasForeignKey(d => d.RALVIDORScheduleParameterId).IsRequired();
        }
    }
}
