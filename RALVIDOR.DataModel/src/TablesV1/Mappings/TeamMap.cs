/*
 * Configures Entity Framework Core mappings for team rows. A generic base sets the key, column
 * limits, table name and two indexes, and two derived maps add navigation links. Configure calls
 * the virtual ConfigureImp, and each override runs the base before its own relationships. As a
 * result, Team and TeamAzure share the Team table, its length limits and its indexes.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    public class TeamBaseMap<T> : IEntityTypeConfiguration<T> where T : TeamBase
    {
        public void Configure(EntityTypeBuilder<T> builder)
        {
            ConfigureImp(builder);
        }

        public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
        {

            // The primary key is the caller-assigned RALVIDORTeamId, while TeamId only gets a
            // plain, non-unique index.
            builder.HasKey(t => t.RALVIDORTeamId);

            builder.Property(t => t.RALVIDORTeamId).ValueGeneratedNever();
            builder.Property(t => t.TeamNameShort).IsRequired().HasMaxLength(255);
            builder.Property(t => t.City).HasMaxLength(255).IsRequired(true);
            builder.Property(t => t.StateProv).HasMaxLength(50).IsRequired(true);
            builder.Property(t => t.Country).HasMaxLength(50).IsRequired(true);
            builder.Property(t => t.CreatedOn).HasColumnType("datetime");
            builder.Property(t => t.CreatedBy).HasMaxLength(50);
            builder.Property(t => t.ModifiedOn).HasColumnType("datetime");
            builder.Property(t => t.ModifiedBy).HasMaxLength(50);
 			// Listed with no settings, so its column follows the default conventions.
 			builder.Property(t => t.GameSpecifics);

            builder.ToTable("Team");

            builder.HasIndex(x => x.TeamId)
              .ForSqlServerIsClustered(false)
              .HasName("IX_TeamId");

            // Within one season a team number may appear once; a second team with the same season
            // id and number fails the unique index.
            builder.HasIndex(x => new { x.RALVIDORSeasonId, x.TeamNumber })
              .IsUnique()
              .ForSqlServerIsClustered(false)
              .HasName("IX_RALVIDORSeasonId_TeamNumber");
        }
    }
    public class TeamMap : TeamBaseMap<Team>
    {
        public override void ConfigureImp(EntityTypeBuilder<Team> builder)
        {
            base.ConfigureImp(builder);

            // The district link is optional, so a team can be saved with no district id.
            builder.HasOne(t => t.District).WithMany(t => t.Teams)
                  .HasForeignKey(d => d.RALVIDORDistrictId)
                .IsRequired(false);

            // WithMany() with no argument makes the link one-way: the home entity has no
            // collection of teams.
            builder.HasOne(t => t.HomeCMP).WithMany()
                  .HasForeignKey(t => t.RALVIDORHomeCMPId);

            // Restates from the team side the relationship that TeamDetailMap sets from the detail
            // side.
            builder.HasMany(t => t.TeamDetails).WithOne(t => t.Team)
                  .HasForeignKey(d => d.RALVIDORTeamId);
        }

    }
    public class TeamAzureMap : TeamBaseMap<TeamAzure>
    {
        public override void ConfigureImp(EntityTypeBuilder<TeamAzure> builder)
        {
            base.ConfigureImp(builder);

            builder.HasOne(t => t.District).WithMany(t => t.Teams)
                  .HasForeignKey(d => d.RALVIDORDistrictId)
                  .IsRequired(false);

            builder.HasOne(t => t.HomeCMP).WithMany()
                  .HasForeignKey(t => t.RALVIDORHomeCMPId);

            builder.HasMany(t => t.TeamDetails).WithOne(x => x.Team)
                  .HasForeignKey(d => d.RALVIDORTeamId);

            // Only the Azure map links ranking events, and Restrict blocks deleting a team that
            // still has them.
            builder.HasMany(t => t.DistrictRankingEvents).WithOne(t => t.Team)
                .HasForeignKey(t => t.RALVIDORTeamId)
                .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
