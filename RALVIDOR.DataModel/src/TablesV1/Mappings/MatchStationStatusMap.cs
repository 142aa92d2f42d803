/*
 * Maps per-station match status rows onto the "MatchStationStatus" table. The generic base sets
 * the three-part key and the column names. The plain and Azure variants run the base first, then
 * each adds the same two links: one to the match and one to the event participant through a
 * composite key.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.TablesV1.Mappings;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    public class MatchStationStatusBaseMap<T> : IEntityTypeConfiguration<T> where T : MatchStationStatusBase
    {
        public void Configure(EntityTypeBuilder<T> builder)
        {
            ConfigureImp(builder);
        }

        public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
        {
            // Composite Primary Key
            builder.HasKey(t => new { RALVIDORMatchId = t.RALVIDORMatchId, t.Alliance, t.Station });

            // None of the three key parts are generated by the database, so the caller supplies
            // all of them.
            builder.Property(t => t.RALVIDORMatchId).ValueGeneratedNever();

            builder.Property(t => t.Alliance).ValueGeneratedNever();

            builder.Property(t => t.Station).ValueGeneratedNever();

            builder.ToTable("MatchStationStatus");

            builder.Property(t => t.Disqualified)
                .HasColumnName("Disqualified");

            builder.Property(t => t.Card)
                .HasColumnName("Card");

            builder.Property(t => t.BypassedAtStart)
                .HasColumnName("BypassedAtStart");
        }
    }

    public class MatchStationStatusMap : MatchStationStatusBaseMap<MatchStationStatus>
    {
        public override void ConfigureImp(EntityTypeBuilder<MatchStationStatus> builder)
        {
            base.ConfigureImp(builder);

            builder.HasOne(t => t.Match)
                .WithMany(t => t.StationStatuses)
                .HasForeignKey(d => d.RALVIDORMatchId).IsRequired(true);

            // The composite foreign key is matched, in order, against EventParticipant's key:
            // first the event, then the team.
            builder.HasOne(t => t.EventParticipant)
            .WithMany(t => t.StationStatuses)
            .HasForeignKey(d => new
            {
                d.RALVIDOREventId,
                d.RALVIDORTeamId
            });
        }

    }

    public class MatchStationStatusAzureMap : MatchStationStatusBaseMap<MatchStationStatusAzure>
    {
        override public void ConfigureImp(EntityTypeBuilder<MatchStationStatusAzure> builder)
        {
            base.ConfigureImp(builder);

            builder.HasOne(t => t.Match)
                .WithMany(t => t.StationStatuses)
                .HasForeignKey(d => d.RALVIDORMatchId).IsRequired(true);

            // These links are the same as in the plain map, so both variants stay consistent.
            builder.HasOne(t => t.EventParticipant)
            .WithMany(t => t.StationStatuses)
            .HasForeignKey(d => new
            {
                d.RALVIDOREventId,
                d.RALVIDORTeamId
            });
        }

    }
}
