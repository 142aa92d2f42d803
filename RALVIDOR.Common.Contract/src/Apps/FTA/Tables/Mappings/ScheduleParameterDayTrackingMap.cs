/*
 * Keys ScheduleParameterDayTracking by RALVIDORScheduleParameterDayId, the same id as
 * ScheduleParameterDay, allowing at most one tracking row per day.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class ScheduleParameterDayTrackingMap : IEntityTypeConfiguration<ScheduleParameterDayTracking>
    {
        public void Configure(EntityTypeBuilder<ScheduleParameterDayTracking> builder)
        {
            builder.HasKey(k => k.RALVIDORScheduleParameterDayId);
        }
    }
}
