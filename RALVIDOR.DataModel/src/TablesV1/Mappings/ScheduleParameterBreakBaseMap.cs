/*
 * Maps the ScheduleParameterBreak table, which holds breaks within a scheduled day, for a local
 * entity type and an Azure entity type. Configure forwards to the virtual ConfigureImp. The base
 * sets a composite key, required columns and column names. Both subclasses then add the same
 * required link from each break to its ScheduleParameterDay.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    /// <summary>
    /// Configuration for ScheduleParameterBreakBaseMap
    /// </summary>
    public class ScheduleParameterBreakBaseMap<T> : IEntityTypeConfiguration<T> where T : ScheduleParameterBreakBase
    {
        public void Configure(EntityTypeBuilder<T> builder)
        {
            ConfigureImp(builder);
        }

        /// <summary>
        /// The key is the day plus AfterMatchNumber, so a day can hold only one break after a given
        /// match, and two breaks both after match 20 on the same day collide.
        /// </summary>
        public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
        {
            // Primary Key
            builder.HasKey(t => new { t.RALVIDORScheduleParameterDayId, t.AfterMatchNumber });

            // Properties
            builder.Property(t => t.RALVIDORScheduleParameterDayId).IsRequired();
            // Description must be present and no longer than 50 characters.
            builder.Property(t => t.Description).IsRequired().HasMaxLength(50);
            builder.Property(t => t.AfterMatchNumber).IsRequired();
            // Length is required; its unit is not set here.
            builder.Property(t => t.Length).IsRequired();

            // Table & Column Mappings
            builder.ToTable("ScheduleParameterBreak");
            builder.Property(t => t.RALVIDORScheduleParameterDayId).HasColumnName("RALVIDORScheduleParameterDayId");
            builder.Property(t => t.AfterMatchNumber).HasColumnName("AfterMatchNumber");
            builder.Property(t => t.Description).HasColumnName("Description");
            builder.Property(t => t.Length).HasColumnName("Length");
            // IsLunch has no IsRequired, so whether it may be null follows from its property type.
            builder.Property(t => t.IsLunch).HasColumnName("IsLunch");
        }
    }

    public class ScheduleParameterBreakMap : ScheduleParameterBreakBaseMap<ScheduleParameterBreak>
    {
        public override void ConfigureImp(EntityTypeBuilder<ScheduleParameterBreak> builder)
        {
            base.ConfigureImp(builder);

            // The day link is required, and by EF Core convention a required relationship defaults
            // to cascade delete, so removing a day also removes its breaks.
            builder.HasOne(t => t.ScheduleParameterDay).WithMany(t => t.ScheduleParameterBreaks).HasForeignKey(d => d.RALVIDORScheduleParameterDayId).IsRequired();
        }
    }

    public class ScheduleParameterBreakAzureMap : ScheduleParameterBreakBaseMap<ScheduleParameterBreakAzure>
    {
        public override void ConfigureImp(EntityTypeBuilder<ScheduleParameterBreakAzure> builder)
        {
            base.ConfigureImp(builder);

            // Same relationship as the local map, so breaks behave identically in both stores.
            builder.HasOne(t => t.ScheduleParameterDay).WithMany(t => t.ScheduleParameterBreaks).HasForeignKey(d => d.RALVIDORScheduleParameterDayId).IsRequired();
        }
    }
}
