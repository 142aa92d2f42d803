/*
 * Maps the SystemConfigValue table, whose rows are identified by a configuration key and an id
 * together.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using RALVIDOR.DataModel;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    /// <summary>
    /// Configuration for SystemConfigValueMap
    /// </summary>
    public class SystemConfigValueMap : IEntityTypeConfiguration<SystemConfigValue>
    {
        /// <summary>
        /// A row is unique by ConfigKey and ConfigId together, so one key can hold several ids.
        /// </summary>
        public void Configure(EntityTypeBuilder<SystemConfigValue> builder)
        {
            // Primary Key
            builder.HasKey(t => new { t.ConfigKey, t.ConfigId });

            // Properties
            builder.Property(t => t.ConfigKey).HasMaxLength(128);
            builder.Property(t => t.ConfigId).HasMaxLength(128);

            // Both key parts come from the caller and are never generated, each up to 128
            // characters.
            builder.Property(t => t.ConfigKey).ValueGeneratedNever();
            builder.Property(t => t.ConfigId).ValueGeneratedNever();

            // Table & Column Mappings
            builder.ToTable("SystemConfigValue");
        }
    }
}
