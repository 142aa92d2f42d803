using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    /// <summary>
    /// Data access mapping for the teamtracking table entity (named TeamTracking in code)
    /// </summary>
    public class TeamTrackingMap : IEntityTypeConfiguration<TeamTracking>
    {
        /// <summary>
        /// Sets methods associated with available objects.
        /// </summary>
        /// <param name="builder">EntityTypeBuilder associated with our table entity.</param>
        public void Configure(EntityTypeBuilder<TeamTracking> builder)
        {
            // One tracking row per team; RALVIDORTeamId is both the key and the link to the team, so a
            // team can have at most one tracking row.
            builder.HasKey(k => k.RALVIDORTeamId);
        }
    }
}
