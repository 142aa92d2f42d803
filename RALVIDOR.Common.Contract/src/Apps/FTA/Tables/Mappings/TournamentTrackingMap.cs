using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    /// <summary>
    /// Data access mapping for the tournamenttracking table entity (named TournamentTracking in code)
    /// </summary>
    public class TournamentTrackingMap : IEntityTypeConfiguration<TournamentTracking>
    {
        /// <summary>
        /// Sets methods associated with available objects.
        /// </summary>
        /// <param name="builder">EntityTypeBuilder associated with our table entity.</param>
        public void Configure(EntityTypeBuilder<TournamentTracking> builder)
        {
            // Tracking is one row per event, keyed by the event id itself, which the caller must
            // supply.
            builder.HasKey(k => k.RALVIDOREventId);
		    builder.Property(t => t.RALVIDOREventId).ValueGeneratedNever();
        }
    }
}
