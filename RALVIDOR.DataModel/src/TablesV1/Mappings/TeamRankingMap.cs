/*
 * Configures rankings of a team at an event, stored in the TeamRanking table for both entity
 * variants. Configure delegates to ConfigureImp. TeamRankingMap keeps the base setup unchanged,
 * while the Azure map adds a required link to the event.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    public class TeamRankingBaseMap<T> : IEntityTypeConfiguration<T> where T : TeamRankingBase
    {
        public void Configure(EntityTypeBuilder<T> builder)
        {
            ConfigureImp(builder);
        }

        public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
        {
            // One ranking per team per event: the composite key is event id followed by team id.
            builder.HasKey(k => new { k.RALVIDOREventId, k.RALVIDORTeamId });

            builder.Property(t => t.CreatedOn).HasColumnType("datetime");
            builder.Property(t => t.CreatedBy).HasMaxLength(50);
            builder.Property(t => t.ModifiedOn).HasColumnType("datetime");
            builder.Property(t => t.ModifiedBy).HasMaxLength(50);
            builder.ToTable("TeamRanking");
        }
    }

    /// <summary>
    /// Adds nothing, so this variant has no event relationship configured here.
    /// </summary>
    public class TeamRankingMap : TeamRankingBaseMap<TeamRanking>
    {
    }
    public class TeamRankingAzureMap : TeamRankingBaseMap<TeamRankingAzure>
    {
        public override void ConfigureImp(EntityTypeBuilder<TeamRankingAzure> builder)
        {
            base.ConfigureImp(builder);

            // The ranking must name an event, and Restrict stops an event from being deleted while
            // rankings still point to it.
            builder.HasOne(t => t.FIRSTEvent).WithMany(t => t.TeamRankings)
                  .HasForeignKey(fk => fk.RALVIDOREventId)
                  .IsRequired()
                  .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
