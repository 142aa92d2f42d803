/*
 * Maps ScheduleParameter to the ScheduleParameter table, keyed by RALVIDORScheduleParameterId.
 * Together with the day, break and cycle maps, it forms a tree of parameter set, then days, then
 * per-day breaks and cycles.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class ScheduleParameterMap : IEntityTypeConfiguration<ScheduleParameter>
    {
        public void Configure(EntityTypeBuilder<ScheduleParameter> builder)
        {
            // A parameter set owns its days, which reference it through RALVIDORScheduleParameterId.
            builder.HasKey(k => k.RALVIDORScheduleParameterId);
            builder.ToTable("ScheduleParameter");

            // Relationships
            builder.HasMany(t => t.ScheduleParameterDays)
                .WithOne(t => t.ScheduleParameter)
                .HasForeignKey(d => d.RALVIDORScheduleParameterId);
        }
    }
}
