/*
 * Maps cached user tokens to the UserTokenCache table, keyed by UserTokenCacheId, with LastWrite
 * stored in a datetime column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    public class UserTokenCacheMap : IEntityTypeConfiguration<UserTokenCache>
    {
        public void Configure(EntityTypeBuilder<UserTokenCache> builder)
        {
            builder.HasKey(k => k.UserTokenCacheId);

            builder.Property(t => t.LastWrite).HasColumnType("datetime");
            builder.ToTable("UserTokenCache");
        }
    }
}
