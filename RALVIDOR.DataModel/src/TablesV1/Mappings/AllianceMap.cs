/*
 * Sets up the EF Core mapping for alliance entities. Configure hands off to the virtual
 * ConfigureImp, so a subclass can run the shared setup through base.ConfigureImp and then add its
 * own. The shared part sets a composite key, the audit column types and the table name. The cloud
 * map adds an event index and a required link to the event.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    public class AllianceBaseMap<T> : IEntityTypeConfiguration<T> where T: AllianceBase
    {
        /// <summary>
        /// Entry point required by IEntityTypeConfiguration; it only forwards to the overridable
        /// ConfigureImp.
        /// </summary>
        public void Configure(EntityTypeBuilder<T> builder)
        {
            ConfigureImp(builder);
        }

        public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
        {
            // A key of (RALVIDOREventId, AllianceNumber) lets one AllianceNumber recur across
            // events but not twice within one event.
            builder.HasKey(t => new { t.RALVIDOREventId, t.AllianceNumber });

            builder.Property(t => t.CreatedOn)
                .HasColumnType("datetime");

            builder.Property(t => t.CreatedBy)
                .HasMaxLength(50);

            builder.Property(t => t.ModifiedOn)
                .HasColumnType("datetime");

            builder.Property(t => t.ModifiedBy)
                .HasMaxLength(50);
            
            // Set for every T, so Alliance and AllianceAzure both map to a table named Alliance.
            builder.ToTable("Alliance");
        }

    }

    public class AllianceMap: AllianceBaseMap<Alliance>
    {
        
    }

    public class AllianceAzureMap : AllianceBaseMap<AllianceAzure>
    {
        public override void ConfigureImp(EntityTypeBuilder<AllianceAzure> builder)
        {
            // Must run first so the key, columns and table name are set; without it this type
            // would lose all of them.
            base.ConfigureImp(builder);

            // Cloud only: a separate non-clustered index on RALVIDOREventId alone, for lookups by
            // event.
            builder.HasIndex(x => x.RALVIDOREventId).HasName("IX_RALVIDOREventId").ForSqlServerIsClustered(false);

            // RALVIDOREventId is both part of the key and the foreign key here, and
            // FIRSTEvent.Alliances is the reverse side of the link.
            builder.HasOne(t => t.FIRSTEvent)
              .WithMany(t => t.Alliances)
              .HasForeignKey(fk => fk.RALVIDOREventId)
              .IsRequired();

        }
    }
}
