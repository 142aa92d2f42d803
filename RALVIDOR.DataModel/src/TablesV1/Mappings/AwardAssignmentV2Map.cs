/*
 * Configures the EF Core mapping shared by three award-assignment entity types. Configure only
 * forwards to the virtual ConfigureImp, so each derived map calls the base first for the key and
 * column rules, then adds its table name and, for the Azure type, the relationships.
 * AwardAssignment and AwardAssignmentAzure both map to the AwardAssignment table, while the
 * historical type gets its own table with the same shape.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using RALVIDOR.DataModel;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    public class AwardAssignmentBaseMap<T> : IEntityTypeConfiguration<T> where T : AwardAssignmentBase
    {
        public void Configure(EntityTypeBuilder<T> builder)
        {
            ConfigureImp(builder);
        }

        public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
        {
            // An assignment is identified by award, event and Series together, so one award can
            // have several rows per event, one per Series value.
            builder.HasKey(k => new { k.RALVIDORAwardId, k.RALVIDOREventId, k.Series });

            // The database generates none of the key parts, so callers must set all three before
            // saving.
            builder.Property(t => t.RALVIDORAwardId).ValueGeneratedNever();
            builder.Property(t => t.RALVIDOREventId).ValueGeneratedNever();
            builder.Property(t => t.Series).ValueGeneratedNever();

            builder.Property(t => t.FirstName)
                .HasMaxLength(256);

            builder.Property(t => t.LastName)
                .HasMaxLength(256);

            builder.Property(t => t.CreatedOn)
                .HasColumnType("datetime");

            builder.Property(t => t.CreatedBy)
                  .HasMaxLength(50);

            builder.Property(t => t.ModifiedOn)
                .HasColumnType("datetime");

            builder.Property(t => t.ModifiedBy)
                .HasMaxLength(50);
        }
    }

    public class AwardAssignmentMap : AwardAssignmentBaseMap<AwardAssignment>
    {
        public override void ConfigureImp(EntityTypeBuilder<AwardAssignment> builder)
        {
            base.ConfigureImp(builder);
            builder.ToTable("AwardAssignment");
        }
    }

    public class AwardAssignmentHistoricalMap : AwardAssignmentBaseMap<AwardAssignmentHistorical>
    {
        public override void ConfigureImp(EntityTypeBuilder<AwardAssignmentHistorical> builder)
        {
            base.ConfigureImp(builder);
            builder.ToTable("AwardAssignmentHistorical");
        }
    }

    public class AwardAssignmentAzureMap : AwardAssignmentBaseMap<AwardAssignmentAzure>
    {
        public override void ConfigureImp(EntityTypeBuilder<AwardAssignmentAzure> builder)
        {
            base.ConfigureImp(builder);
            builder.ToTable("AwardAssignment");

            // Award and tournament are required and take EF Core's default delete behavior, unlike
            // the Restrict used in the judges map.
            builder.HasOne(t => t.Award)
                .WithMany(d => d.Assignments)
                .HasForeignKey(d => d.RALVIDORAwardId)
                .IsRequired();

            // Optional team link: RALVIDORTeamId may be null.
            builder.HasOne(t => t.Team)
                .WithMany(d => d.AwardAssignments)
                .HasForeignKey(d => d.RALVIDORTeamId)
                ;

            builder.HasOne(t => t.Tournament)
                .WithMany(d => d.AwardAssignments)
                .HasForeignKey(fk => fk.RALVIDOREventId)
                .IsRequired();
        }
    }
}
