/*
 * Maps district ranking data in two groups: per-event ranks in DistrictRankingEvent, and per-team
 * season rankings in DistrictRanking2, plus a separately configured type on the DistrictRanking
 * table. Each base map's Configure forwards to a virtual ConfigureImp, so derived maps run the
 * shared key, audit and table rules before adding relationships. DistrictRankingEventAzureMap and
 * DistrictRankingAzureMap declare relationships, all with Restrict, so teams, events, districts
 * and seasons cannot be deleted while ranking rows reference them.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    public class DistrictRankingEventBaseMap<T> : IEntityTypeConfiguration<T> where T : DistrictRankingEventBase
    {
        public void Configure(EntityTypeBuilder<T> builder)
        {
            ConfigureImp(builder);
        }
        public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
        {
            // A team has at most one rank row per event, since team and event together form the
            // key.
            builder.HasKey(t => new { t.RALVIDORTeamId, t.RALVIDOREventId });
            // Only the team part of the key is marked never-generated; RALVIDOREventId keeps EF Core's
            // default for its type.
            builder.Property(t => t.RALVIDORTeamId).ValueGeneratedNever();

            builder.Property(t => t.EventDistrictRank).IsRequired();

            builder.Property(t => t.CreatedOn)
              .HasColumnType("datetime");

            builder.Property(t => t.CreatedBy)
                  .HasMaxLength(50);

            builder.Property(t => t.ModifiedOn)
                .HasColumnType("datetime");

            builder.Property(t => t.ModifiedBy)
                .HasMaxLength(50);

            builder.ToTable("DistrictRankingEvent");
        }
    }

    /// <summary>
    /// Adds nothing to the base, so the plain entity gets the key, columns and table with no
    /// navigations configured.
    /// </summary>
    public class DistrictRankingEventMap : DistrictRankingEventBaseMap<DistrictRankingEvent>
    {
    }

    public class DistrictRankingEventAzureMap : DistrictRankingEventBaseMap<DistrictRankingEventAzure>
    {
        public override void ConfigureImp(EntityTypeBuilder<DistrictRankingEventAzure> builder)
        {
            base.ConfigureImp(builder);
            // WithMany() with no argument means events and teams carry no collection back to these
            // rows.
            builder.HasOne(t => t.FIRSTEvent)
                .WithMany()
                .HasForeignKey(fk => fk.RALVIDOREventId)
                .IsRequired()
                .OnDelete(DeleteBehavior.Restrict);

            builder.HasOne(t => t.Team)
                .WithMany()
                .HasForeignKey(fk => fk.RALVIDORTeamId)
                .IsRequired()
                .OnDelete(DeleteBehavior.Restrict);
        }
    }


    public class DistrictRankingBaseMap<T> : IEntityTypeConfiguration<T> where T : DistrictRankingBase
    {
        public void Configure(EntityTypeBuilder<T> builder)
        {
            ConfigureImp(builder);
        }

        public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
        {
            // Keying on the team alone allows one season ranking row per team in DistrictRanking2;
            // the season is an ordinary column, not part of the key.
            builder.HasKey(t => t.RALVIDORTeamId);
            builder.Property(t => t.RALVIDORTeamId).ValueGeneratedNever();

            builder.Property(t => t.CreatedOn)
                .HasColumnType("datetime");

            builder.Property(t => t.CreatedBy)
                  .HasMaxLength(50);

            builder.Property(t => t.ModifiedOn)
                .HasColumnType("datetime");

            builder.Property(t => t.ModifiedBy)
                .HasMaxLength(50);

            builder.ToTable("DistrictRanking2");
        }
    }
    public class DistrictRankingAzureMap : DistrictRankingBaseMap<DistrictRankingAzure>
    {
        public override void ConfigureImp(EntityTypeBuilder<DistrictRankingAzure> builder)
        {
            base.ConfigureImp(builder);

            builder.HasOne(t => t.District)
                .WithMany(t => t.DistrictRankings)
                .HasForeignKey(fk => fk.RALVIDORDistrictId)
                .IsRequired()
                .OnDelete(DeleteBehavior.Restrict);

            builder.HasOne(t => t.Season)
                .WithMany(t => t.DistrictRankings)
                .HasForeignKey(fk => fk.RALVIDORSeasonId)
                .IsRequired()
                .OnDelete(DeleteBehavior.Restrict);

            // One-to-one: RALVIDORTeamId is both this table's key and the foreign key to the team,
            // so the ranking row shares its team's id and cannot exist without that team.
            builder.HasOne(t => t.Team)
                .WithOne(t => t.DistrictRanking)
                .HasForeignKey<DistrictRankingAzure>(t => t.RALVIDORTeamId)
                .IsRequired()
                .OnDelete(DeleteBehavior.Restrict);

            // The qualifying-event and event slots below are not marked required, so whether each
            // may be empty follows from its property type. Each is its own relationship to the
            // event entity, with no inverse collection.
            builder.HasOne(t => t.FirstCmpQualEvent)
                .WithMany()
                .HasForeignKey(fk => fk.QualifiedFCMP_FMSEEventId)
                .OnDelete(DeleteBehavior.Restrict);

            builder.HasOne(t => t.Event1)
                .WithMany()
                .HasForeignKey(t => t.RALVIDOREventId1)
                .OnDelete(DeleteBehavior.Restrict);

            builder.HasOne(t => t.Event2)
                .WithMany()
                .HasForeignKey(t => t.RALVIDOREventId2)
                .OnDelete(DeleteBehavior.Restrict);

            builder.HasOne(t => t.DCMP)
                .WithMany()
                .HasForeignKey(t => t.RALVIDOREventIdDCMP)
                .OnDelete(DeleteBehavior.Restrict);

            builder.HasOne(t => t.DCMP2)
                .WithMany()
                .HasForeignKey(t => t.RALVIDOREventIdDCMP2)
                .OnDelete(DeleteBehavior.Restrict);
        }
    }


    /// <summary>
    /// Configures its entity directly rather than through a base map, repeating the team key and
    /// audit column rules, and maps it to the DistrictRanking table.
    /// </summary>
    public class DistrictRankingAzureMap_old : IEntityTypeConfiguration<DistrictRankingAzure_old>
    {
        public void Configure(EntityTypeBuilder<DistrictRankingAzure_old> builder)
        {
            builder.HasKey(t => t.RALVIDORTeamId);
            builder.Property(t => t.RALVIDORTeamId).ValueGeneratedNever();

            builder.Property(t => t.CreatedOn)
                .HasColumnType("datetime");

            builder.Property(t => t.CreatedBy)
                  .HasMaxLength(50);

            builder.Property(t => t.ModifiedOn)
                .HasColumnType("datetime");

            builder.Property(t => t.ModifiedBy)
                .HasMaxLength(50);

            builder.ToTable("DistrictRanking");

            // Unlike the other links here, District, DCMP, Event1 and Event2 set no OnDelete, so
            // EF Core's default delete behavior applies to them.
            builder.HasOne(t => t.District)
                .WithMany(t => t.DistrictRankings_Old)
                .HasForeignKey(fk => fk.RALVIDORDistrictId)
                .IsRequired();

            builder.HasOne(t => t.Season)
                .WithMany(t => t.DistrictRankings_Old)
                .HasForeignKey(fk => fk.RALVIDORSeasonId)
                .IsRequired()
                .OnDelete(DeleteBehavior.Restrict);

            // The team link uses the key as its foreign key but is not marked required, unlike the
            // one-to-one in DistrictRankingAzureMap.
            builder.HasOne(t => t.Team)
                .WithOne(d => d.DistrictRanking_Old)
                .HasForeignKey<DistrictRankingAzure_old>(x => x.RALVIDORTeamId)
                .OnDelete(DeleteBehavior.Restrict);


            builder.HasOne(t => t.DCMP)
                 .WithMany().HasForeignKey(t => t.RALVIDOREventIdDCMP);
            builder.HasOne(t => t.Event1)
                 .WithMany().HasForeignKey(t => t.RALVIDOREventId1);
            builder.HasOne(t => t.Event2)
                 .WithMany().HasForeignKey(t => t.RALVIDOREventId2);
        }
    }

}
