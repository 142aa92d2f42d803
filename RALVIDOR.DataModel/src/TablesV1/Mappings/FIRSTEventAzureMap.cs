/*
 * Sets up the EF Core mapping for FIRSTEventAzure. It first runs the shared event mapping in the
 * base class, then adds this entity's relationships: a parent-child link between events, a
 * one-to-one link to a tournament, and links to a district, event details and district ranking
 * team rows.
 */
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.TablesV1.Mappings;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    public class FIRSTEventAzureMap : FIRSTEventBaseMap<FIRSTEventAzure>
    {

        override public void ConfigureImp(EntityTypeBuilder<FIRSTEventAzure> builder)
        {
            base.ConfigureImp(builder);


            // This is a self-reference: ParentRALVIDOREventId points at another event. Because of
            // Restrict, deleting a parent event fails while child events still point at it.
            builder.HasOne(x => x.ParentEvent)
                .WithMany(x => x.ChildEvents)
                .HasForeignKey(x => x.ParentRALVIDOREventId)
                .OnDelete(DeleteBehavior.Restrict);

            // One-to-one: the event's own RALVIDOREventId is the foreign key to its tournament, so both
            // share one key value.
            builder.HasOne(t => t.Tournament)
                .WithOne(t => t.FIRSTEvent)
                .HasForeignKey<FIRSTEventAzure>(x => x.RALVIDOREventId)
                .OnDelete(DeleteBehavior.Restrict);

            builder.HasOne(t => t.District)
                .WithMany(t => t.Events)
                .HasForeignKey(fk => fk.RALVIDORDistrictId);

            // Details refer to their event through RALVIDOREventId.
            builder.HasMany(t => t.FIRSTEventDetails)
                .WithOne(t => t.FIRSTEvent)
                .HasForeignKey(x => x.RALVIDOREventId);

            // Restrict means an event can't be deleted while district ranking rows still refer to
            // it; those rows must be removed first.
            builder.HasMany(t => t.DistrictRankingTeamEvents)
                .WithOne(t => t.FIRSTEvent)
                .HasForeignKey(fk => fk.RALVIDOREventId)
                .OnDelete(DeleteBehavior.Restrict);

        }



    }
}
