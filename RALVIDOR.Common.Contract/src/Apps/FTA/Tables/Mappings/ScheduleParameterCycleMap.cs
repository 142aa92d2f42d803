/*
 * Maps ScheduleParameterCycle to its table, keyed by day id and AfterMatchNumber, so each day
 * holds at most one cycle entry per match number.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class ScheduleParameterCycleMap : IEntityTypeConfiguration<ScheduleParameterCycle>
    {
        public void Configure(EntityTypeBuilder<ScheduleParameterCycle> builder)
        {
            builder.HasKey(k => new { k.RALVIDORScheduleParameterDayId, k.AfterMatchNumber });
            builder.ToTable("ScheduleParameterCycle");
        }
    }
}
