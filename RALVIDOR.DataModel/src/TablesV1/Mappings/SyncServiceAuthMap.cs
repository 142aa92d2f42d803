/*
 * Maps the SyncServiceAuth table, keyed by machine name, with a 11-character limit on the last
 * seen version and the usual audit columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    /// <summary>
    /// Configuration for SyncServiceAuthMap
    /// </summary>
    public class SyncServiceAuthMap : IEntityTypeConfiguration<SyncServiceAuth>
    {
        /// <summary>
        /// Only one row per MachineName is allowed; that key has no length limit set here.
        /// </summary>
        public void Configure(EntityTypeBuilder<SyncServiceAuth> builder)
        {
            // Primary Key
            builder.HasKey(t => t.MachineName);

            // Properties
            builder.Property(t => t.RALVIDORVersionLastSeen).HasMaxLength(11);
            builder.Property(t => t.CreatedOn).HasColumnType("datetime");
            builder.Property(t => t.CreatedBy).HasMaxLength(50);
            builder.Property(t => t.ModifiedOn).HasColumnType("datetime");
            builder.Property(t => t.ModifiedBy).HasMaxLength(50);

            // Table & Column Mappings
            builder.ToTable("SyncServiceAuth");
        }
    }
}
