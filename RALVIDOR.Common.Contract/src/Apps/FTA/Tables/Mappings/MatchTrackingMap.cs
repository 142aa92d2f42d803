/*
 * Keys MatchTracking by RALVIDORMatchId, the same id as Match, allowing at most one tracking row
 * per match.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class MatchTrackingMap : IEntityTypeConfiguration<MatchTracking>
    {
        public void Configure(EntityTypeBuilder<MatchTracking> builder)
        {
            builder.HasKey(k => k.RALVIDORMatchId);
        }
    }
}
