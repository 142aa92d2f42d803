using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    /// <summary>
    /// Data access mapping for the systemconfigvalue table entity (named SystemConfigValue in code)
    /// </summary>
    public class SystemConfigValueMap : IEntityTypeConfiguration<SystemConfigValue>
    {
        /// <summary>
        /// Sets methods associated with available objects.
        /// </summary>
        /// <param name="builder">EntityTypeBuilder associated with our table entity.</param>
        public void Configure(EntityTypeBuilder<SystemConfigValue> builder)
        {
		    // A config value is identified by the pair of key and id, so the same ConfigKey may
		    // repeat under different ConfigIds.
		    builder.HasKey(t => new { t.ConfigKey, t.ConfigId });
		    // Both key columns are capped at 128 characters; a longer value fails when saved.
		    builder.Property(t => t.ConfigKey).HasMaxLength(128);
		    builder.Property(t => t.ConfigId).HasMaxLength(128);
		    // Keys are supplied by the caller, never generated on insert.
		    builder.Property(t => t.ConfigKey).ValueGeneratedNever();
		    builder.Property(t => t.ConfigId).ValueGeneratedNever();
        }
    }
}
