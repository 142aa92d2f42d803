/*
 * Keys ScheduleParameterBreakTracking by the same day id and AfterMatchNumber pair as
 * ScheduleParameterBreak, allowing one tracking row per break.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class ScheduleParameterBreakTrackinMap : IEntityTypeConfiguration<ScheduleParameterBreakTracking>
    {
        public void Configure(EntityTypeBuilder<ScheduleParameterBreakTracking> builder)
        {
            builder.HasKey(k => new { k.RALVIDORScheduleParameterDayId, k.AfterMatchNumber });
        }
    }
}
