/*
 * Keys FIRSTEventTracking by RALVIDOREventId, the same id as FIRSTEvent, allowing at most one
 * tracking row per event.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class FIRSTEventTrackingMap : IEntityTypeConfiguration<FIRSTEventTracking>
    {
        public void Configure(EntityTypeBuilder<FIRSTEventTracking> builder)
        {
            builder.HasKey(k => k.RALVIDOREventId);
        }
    }
}
