/*
 * Keys ScheduleParameterCycleTracking by the same day id and AfterMatchNumber pair as
 * ScheduleParameterCycle, allowing one tracking row per cycle entry.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class ScheduleParameterCycleTrackingMap : IEntityTypeConfiguration<ScheduleParameterCycleTracking>
    {
        public void Configure(EntityTypeBuilder<ScheduleParameterCycleTracking> builder)
        {
            builder.HasKey(k => new { k.RALVIDORScheduleParameterDayId, k.AfterMatchNumber });
        }
    }
}
