/*
 * Maps ScheduleDetail to the ScheduleDetail table, keyed by RALVIDORScheduleDetailId, which the
 * database never generates and so must be assigned first, with a required Description of at most
 * 50 characters.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class ScheduleDetailMap : IEntityTypeConfiguration<ScheduleDetail>
    {
        public void Configure(EntityTypeBuilder<ScheduleDetail> builder)
        {
            builder.HasKey(k => k.RALVIDORScheduleDetailId);
            builder.ToTable("ScheduleDetail");
            builder.Property(t => t.RALVIDORScheduleDetailId).ValueGeneratedNever();

            // Properties
            builder.Property(t => t.Description)
                .IsRequired()
                .HasMaxLength(50);
        }
    }
}
