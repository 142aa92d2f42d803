/*
 * Configures Entity Framework Core mappings for team detail rows, which are key/value entries
 * attached to a team. Configure passes straight to the virtual ConfigureImp, so derived maps can
 * add relationships after the shared key, columns and table name are set. Each derived map calls
 * the base first, then adds a required link to its team, so TeamDetail and TeamDetailAzure both
 * land in the TeamDetail table with the same shape.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    public class TeamDetailBaseMap<T> : IEntityTypeConfiguration<T> where T : TeamDetailBase
    {
        public void Configure(EntityTypeBuilder<T> builder)
        {
            ConfigureImp(builder);
        }

        public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
        {
            // The key pairs team id with detail key, so a team holds each detail key at most once;
            // a second row with the same pair is rejected.
            builder.HasKey(k => new { k.RALVIDORTeamId, k.DetailKey});

            // Values come from the caller, never from the database, so an unset id is inserted as
            // it stands.
            builder.Property(t => t.RALVIDORTeamId).ValueGeneratedNever();
            builder.Property(t => t.DetailKey).IsRequired().HasMaxLength(128).ValueGeneratedNever();
            builder.Property(t => t.DetailValue).ValueGeneratedNever();
            builder.Property(t => t.CreatedOn).HasColumnType("datetime");
            builder.Property(t => t.CreatedBy).HasMaxLength(50);
            builder.Property(t => t.ModifiedOn).HasColumnType("datetime");
            builder.Property(t => t.ModifiedBy).HasMaxLength(50);

            builder.ToTable("TeamDetail");
        }
    }

    public class TeamDetailMap : TeamDetailBaseMap<TeamDetail>
    {
        public override void ConfigureImp(EntityTypeBuilder<TeamDetail> builder)
        {
            base.ConfigureImp(builder);

            // Restrict refuses to delete a team that still has detail rows instead of removing
            // them with it.
            builder.HasOne(t => t.Team).WithMany(t => t.TeamDetails)
                .HasForeignKey(x => x.RALVIDORTeamId)
                .OnDelete(DeleteBehavior.Restrict)
                .IsRequired(true);
       }
    }

    public class TeamDetailAzureMap : TeamDetailBaseMap<TeamDetailAzure>
    {
        public override void ConfigureImp(EntityTypeBuilder<TeamDetailAzure> builder)
        {
            base.ConfigureImp(builder);

            builder.HasOne(t => t.Team).WithMany(x => x.TeamDetails)
                .HasForeignKey(x => x.RALVIDORTeamId)
                .OnDelete(DeleteBehavior.Restrict)
                .IsRequired(true);
       }
    }
}
