/*
 * Maps the award entity types to the single Award table. AwardBaseMap sets the key, required
 * fields, lengths and audit columns and names the table, and each derived map adds the link to its
 * season. The two variants differ only in delete behavior: Award keeps EF Core's default for a
 * required link, while AwardAzure uses Restrict.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    public class AwardBaseMap<T> : IEntityTypeConfiguration<T> where T : AwardBase
    {
        public void Configure(EntityTypeBuilder<T> builder)
        {
            ConfigureImp(builder);
        }

        public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
        {
            // RALVIDORAwardId keeps EF Core's default key generation, unlike district and assignment
            // keys, which are never generated.
            builder.HasKey(k => k.RALVIDORAwardId);

            builder.Property(t => t.RALVIDORSeasonId)
                .IsRequired();

            builder.Property(t => t.AwardId)
                .IsRequired();

            builder.Property(t => t.AwardSubtypeId)
                .IsRequired();

            // AwardName is the only string here that is both required and length-limited; the
            // audit user names allow 50 characters.
            builder.Property(t => t.AwardName)
                .IsRequired()
                .HasMaxLength(200);

            builder.Property(t => t.CreatedOn)
                .HasColumnType("datetime");

            builder.Property(t => t.CreatedBy)
                  .HasMaxLength(50);

            builder.Property(t => t.ModifiedOn)
                .HasColumnType("datetime");

            builder.Property(t => t.ModifiedBy)
                .HasMaxLength(50);

            builder.ToTable("Award");
        }
    }

    public class AwardMap : AwardBaseMap<Award>
    {
        public override void ConfigureImp(EntityTypeBuilder<Award> builder)
        {
            base.ConfigureImp(builder);
            // Every award must belong to a season through RALVIDORSeasonId. With no OnDelete, EF
            // Core's default for a required relationship applies, which is cascade.
            builder.HasOne(t => t.Season)
                .WithMany(d => d.Awards)
                .HasForeignKey(fk => fk.RALVIDORSeasonId)
                .IsRequired();
        }
    }

    public class AwardAzureMap : AwardBaseMap<AwardAzure>
    {
        public override void ConfigureImp(EntityTypeBuilder<AwardAzure> builder)
        {
            base.ConfigureImp(builder);
            builder.HasOne(t => t.Season)
                .WithMany(d => d.Awards)
                .HasForeignKey(fk => fk.RALVIDORSeasonId)
                .IsRequired()
                .OnDelete(DeleteBehavior.Restrict);
        }
    }

}
