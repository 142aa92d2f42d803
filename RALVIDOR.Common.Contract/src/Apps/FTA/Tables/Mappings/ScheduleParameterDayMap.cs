/*
 * Maps ScheduleParameterDay to its table, keyed by RALVIDORScheduleParameterDayId, and makes each
 * day the parent of its breaks and cycles. Because that id is the first part of each child's key,
 * moving a break or cycle to another day means changing its key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class ScheduleParameterDayMap : IEntityTypeConfiguration<ScheduleParameterDay>
    {
        public void Configure(EntityTypeBuilder<ScheduleParameterDay> builder)
        {
            builder.HasKey(k => k.RALVIDORScheduleParameterDayId);
            builder.ToTable("ScheduleParameterDay");

            // Relationships
            builder.HasMany(t => t.ScheduleParameterBreaks)
                .WithOne(t => t.ScheduleParameterDay)
                .HasForeignKey(d => d.RALVIDORScheduleParameterDayId);
            // Breaks and cycles both hang off the day through RALVIDORScheduleParameterDayId, which is
            // also part of their keys.
            builder.HasMany(t => t.ScheduleParameterCycles)
                .WithOne(t => t.ScheduleParameterDay)
                .HasForeignKey(d => d.RALVIDORScheduleParameterDayId);
        }
    }
}
