/*
 * Maps two entity types that share MatchBase onto the "Match" table. The generic base map sets the
 * key, the datetime column types, the audit lengths, the row version and a unique index. Match and
 * MatchAzure override ConfigureImp, call the base first and then add their own relationships.
 * Configure is the entry point EF Core calls, and it only forwards to the virtual ConfigureImp.
 */
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.TablesV1.Mappings;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    public class MatchBaseMap<T> : IEntityTypeConfiguration<T> where T : MatchBase
    {
        public void Configure(EntityTypeBuilder<T> builder)
        {
            // Going through the virtual method lets an override in a derived map run in place of
            // the base setup. The override must still call base itself.
            ConfigureImp(builder);
        }

        public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
        {
            // Primary Key
            builder.HasKey(k => k.RALVIDORMatchId);

            // The database doesn't generate this key, so callers must set RALVIDORMatchId before
            // inserting.
            builder.Property(t => t.RALVIDORMatchId).ValueGeneratedNever();

            builder.Property(t => t.RALVIDORScheduleDetailId);

            builder.Property(t => t.PlayNumber);

            // SQL Server's datetime type keeps about 3 ms of precision and starts in 1753. Finer
            // times are rounded, and earlier dates are rejected.
            builder.Property(t => t.InitialPreStartTime)
                .HasColumnType("datetime");

            builder.Property(t => t.FinalPreStartTime)
                .HasColumnType("datetime");

            builder.Property(t => t.AutoStartTime)
                .HasColumnType("datetime");

            builder.Property(t => t.AutoEndTime)
                .HasColumnType("datetime");

            builder.Property(t => t.TeleopStartTime)
                .HasColumnType("datetime");

            builder.Property(t => t.TeleopEndTime)
                .HasColumnType("datetime");

            builder.Property(t => t.RefCommitTime)
                .HasColumnType("datetime");

            builder.Property(t => t.ScoreKeeperCommitTime)
                .HasColumnType("datetime");

            builder.Property(t => t.PostMatchTime)
                .HasColumnType("datetime");

            builder.Property(t => t.CancelMatchTime)
                .HasColumnType("datetime");

            builder.Property(t => t.CreatedOn)
            .HasColumnType("datetime");

            builder.Property(t => t.CreatedBy)
                .HasMaxLength(50);

            builder.Property(t => t.ModifiedOn)
                .HasColumnType("datetime");

            builder.Property(t => t.ModifiedBy)
                .HasMaxLength(50);

            // The row version acts as a concurrency token. Updates and deletes compare it, and a
            // stale value makes SaveChanges throw DbUpdateConcurrencyException.
            builder.Property(p => p.RowVersion).IsRowVersion().IsRequired();

            builder.ToTable("Match");
            // Each pair of schedule detail and play number may appear only once. For example,
            // detail 7 with play 1 and detail 7 with play 2 can coexist, but a second detail 7
            // with play 1 is rejected.
            builder.HasIndex(x => new
            {
                x.RALVIDORScheduleDetailId,
                x.PlayNumber
            })
            .HasName("IX_ScheduleDetail_PlayNumber")
            .IsUnique();
        }
    }

    public class MatchMap : MatchBaseMap<Match>
    {
        public override void ConfigureImp(EntityTypeBuilder<Match> builder)
        {
            base.ConfigureImp(builder);

            // Because the link is required, every Match must belong to an existing schedule
            // detail.
            builder.HasOne(t => t.ScheduleDetail)
                .WithMany(t => t.Matches)
                .HasForeignKey(d => d.RALVIDORScheduleDetailId).IsRequired(true);
        }

    }

    public class MatchAzureMap : MatchBaseMap<MatchAzure>
    {

        override public void ConfigureImp(EntityTypeBuilder<MatchAzure> builder)
        {
            base.ConfigureImp(builder);

            builder.HasOne(t => t.ScheduleDetail)
                .WithMany(t => t.Matches)
                .HasForeignKey(d => d.RALVIDORScheduleDetailId).IsRequired(true);

            // Only the MatchAzure variant also links each match directly to its event through
            // RALVIDOREventId.
            builder.HasOne(t => t.Event)
                .WithMany(t => t.Matches)
                .HasForeignKey(fk => fk.RALVIDOREventId);

        }
    }
}
