/*
 * Keys ScheduleParameterTracking by RALVIDORScheduleParameterId, the same id as ScheduleParameter,
 * allowing at most one tracking row per parameter set.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class ScheduleParameterTrackingMap : IEntityTypeConfiguration<ScheduleParameterTracking>
    {
        public void Configure(EntityTypeBuilder<ScheduleParameterTracking> builder)
        {
            builder.HasKey(k => k.RALVIDORScheduleParameterId);
        }
    }
}
