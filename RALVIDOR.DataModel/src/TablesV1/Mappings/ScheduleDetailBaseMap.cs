/*
 * Maps the ScheduleDetail table with Entity Framework Core and shares the mapping between a local
 * entity type and an Azure entity type through one generic base map. Configure only forwards to
 * the virtual ConfigureImp. Each subclass that overrides ConfigureImp must call the base first to
 * get the key, row version, column types and unique index, and can then add its own relationships.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    /// <summary>
    /// Configuration for ScheduleDetailBaseMap
    /// </summary>
    public class ScheduleDetailBaseMap<T> : IEntityTypeConfiguration<T> where T : ScheduleDetailBase
    {
        /// <summary>
        /// Entry point EF Core calls once per entity type while it builds the model; overriding
        /// ConfigureImp instead keeps the shared setup in one place.
        /// </summary>
        public void Configure(EntityTypeBuilder<T> builder)
        {
            ConfigureImp(builder);
        }

        public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
        {
            // Primary Key
            builder.HasKey(k => k.RALVIDORScheduleDetailId);

            // Properties
            builder.Property(p => p.RowVersion)
                .IsRowVersion()
                .IsRequired();

            // Table & Column Mappings
            builder.ToTable("ScheduleDetail");
            // The key is never generated by the database, so callers must assign
            // RALVIDORScheduleDetailId before inserting.
            builder.Property(t => t.RALVIDORScheduleDetailId).ValueGeneratedNever();
            builder.Property(t => t.Description).IsRequired().HasMaxLength(50);
            builder.Property(t => t.StartTime).HasColumnType("datetime");
            builder.Property(t => t.CreatedOn).HasColumnType("datetime");
            builder.Property(t => t.CreatedBy).HasMaxLength(50);
            builder.Property(t => t.ModifiedOn).HasColumnType("datetime");
            builder.Property(t => t.ModifiedBy).HasMaxLength(50);

            // At most one row may exist per event, tournament level and match number, so a second
            // insert of match 5 at the same level of the same event fails on this index.
            builder.HasIndex(x => new { x.RALVIDOREventId, x.TournamentLevel, x.MatchNumber }).HasName("IX_RALVIDOREventId_TournamentLevel_MatchNumber").IsUnique();
        }
    }

    public class ScheduleDetailMap : ScheduleDetailBaseMap<ScheduleDetail>
    {
    }

    public class ScheduleDetailAzureMap : ScheduleDetailBaseMap<ScheduleDetailAzure>
    {
        public override void ConfigureImp(EntityTypeBuilder<ScheduleDetailAzure> builder)
        {
            base.ConfigureImp(builder);

            // Only the Azure type links each detail to a required FIRSTEvent; the local map
            // declares no relationship for RALVIDOREventId.
            builder.HasOne(t => t.FIRSTEvent).WithMany(t => t.ScheduleDetails).HasForeignKey(fk => fk.RALVIDOREventId).IsRequired();
        }
    }
}
