/*
 * Configures two entity types that share the AwardAssignmentJudges table. Each one first runs
 * AwardAssignmentJudgesBaseMap's configuration and then names the table. The Azure variant also
 * links each row to an award, a team and a tournament, all with Restrict, so a parent row cannot
 * be deleted while judge rows still point at it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using RALVIDOR.DataModel;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    public class AwardAssignmentJudgesMap : AwardAssignmentJudgesBaseMap<AwardAssignmentJudges>
    {
        public override void ConfigureImp(EntityTypeBuilder<AwardAssignmentJudges> builder)
        {
            base.ConfigureImp(builder);
            builder.ToTable("AwardAssignmentJudges");
        }
    }

    public class AwardAssignmentJudgesAzureMap : AwardAssignmentJudgesBaseMap<AwardAssignmentJudgesAzure>
    {
        public override void ConfigureImp(EntityTypeBuilder<AwardAssignmentJudgesAzure> builder)
        {
            base.ConfigureImp(builder);
            builder.ToTable("AwardAssignmentJudges");

            builder.HasOne(t => t.Award)
                .WithMany(d => d.AssignmentJudges)
                .HasForeignKey(d => d.RALVIDORAwardId)
                .IsRequired()
                .OnDelete(DeleteBehavior.Restrict);

            // Team is not marked required, so whether a judge row needs a team follows from the
            // type of RALVIDORTeamId.
            builder.HasOne(t => t.Team)
                .WithMany(d => d.AwardAssignmentJudges)
                .HasForeignKey(d => d.RALVIDORTeamId)
                .OnDelete(DeleteBehavior.Restrict);

            builder.HasOne(t => t.Tournament)
                .WithMany(d => d.AwardAssignmentJudges)
                .HasForeignKey(fk => fk.RALVIDOREventId)
                .IsRequired()
                .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
