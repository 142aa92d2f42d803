/*
 * Maps permission rows keyed by role and page, so each role and page pair is stored once in
 * "SelvibexInternalPermissions".
 */
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.TablesV1.Mappings;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    public class SelvibexInternalPermissionMap : IEntityTypeConfiguration<SelvibexInternalPermission>
    {
        public void Configure(EntityTypeBuilder<SelvibexInternalPermission> builder)
        {
            builder.HasKey(t => new { t.Role, t.Page });

            // These lengths also limit the key columns. Longer role or page names can't be stored.
            builder.Property(t => t.Role).HasMaxLength(20);
            builder.Property(t => t.Page).HasMaxLength(50);

            builder.ToTable("SelvibexInternalPermissions");
        }
    }


}
