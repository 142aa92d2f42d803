/*
 * Maps ScheduleParameterBreak to its table with a key of day id plus AfterMatchNumber, so a day
 * can hold at most one break after any given match number.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class ScheduleParameterBreakMap : IEntityTypeConfiguration<ScheduleParameterBreak>
    {
        public void Configure(EntityTypeBuilder<ScheduleParameterBreak> builder)
        {
            builder.HasKey(k => new {k.RALVIDORScheduleParameterDayId, k.AfterMatchNumber });
            builder.ToTable("ScheduleParameterBreak");
        }
    }
}
