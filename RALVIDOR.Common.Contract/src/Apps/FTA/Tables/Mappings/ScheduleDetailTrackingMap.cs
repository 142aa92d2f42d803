/*
 * Keys ScheduleDetailTracking by RALVIDORScheduleDetailId, the same id as ScheduleDetail, allowing
 * at most one tracking row per schedule detail.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class ScheduleDetailTrackingMap : IEntityTypeConfiguration<ScheduleDetailTracking>
    {
        public void Configure(EntityTypeBuilder<ScheduleDetailTracking> builder)
        {
            builder.HasKey(k => k.RALVIDORScheduleDetailId);
        }
    }
}
