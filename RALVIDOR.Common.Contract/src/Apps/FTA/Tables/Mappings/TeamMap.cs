using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    /// <summary>
    /// Maps Team to the Team table, keyed by a caller-supplied RALVIDORTeamId. TeamNameShort is required
    /// and capped at 255 characters, and City is capped at 100.
    /// </summary>
    public class TeamMap : IEntityTypeConfiguration<Team>
    {
        /// <summary>
        /// Sets methods associated with available objects.
        /// </summary>
        /// <param name="builder">EntityTypeBuilder associated with our table entity.</param>
        public void Configure(EntityTypeBuilder<Team> builder)
        {
            builder.HasKey(t => t.RALVIDORTeamId);
            // The team id is assigned by the application, so an insert with an unset id stores the
            // default Guid.
            builder.Property(t => t.RALVIDORTeamId).ValueGeneratedNever();
            builder.Property(t => t.TeamNameShort).IsRequired().HasMaxLength(255);
            builder.Property(t => t.City).HasMaxLength(100);
            builder.ToTable("Team");
            // The explicit column names match the property names, so renaming a property leaves
            // its column unchanged.
            builder.Property(t => t.TeamNameLong).HasColumnName("TeamNameLong");
            builder.Property(t => t.TeamNameShort).HasColumnName("TeamNameShort");
            builder.Property(t => t.City).HasColumnName("City");
            builder.Property(t => t.StateProv).HasColumnName("StateProv");
            builder.Property(t => t.Country).HasColumnName("Country");
            builder.Property(t => t.RookieYear).HasColumnName("RookieYear");
        }
    }
}
