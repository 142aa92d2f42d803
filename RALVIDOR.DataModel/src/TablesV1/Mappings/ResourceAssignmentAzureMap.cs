/*
 * Maps assignments of resources to events. The key is event, resource and assignment type
 * together, so a resource can hold several types at one event, but each type only once.
 */
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.TablesV1.Mappings;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    public class ResourceAssignmentAzureMap : IEntityTypeConfiguration<ResourceAssignmentAzure>
    {
        public void Configure(EntityTypeBuilder<ResourceAssignmentAzure> builder)
        {
            // Composite Primary Key
            builder.HasKey(k => new { k.RALVIDOREventId, k.RALVIDORResourceId, k.AssignmentType });

            builder.Property(t => t.AssignmentType).HasMaxLength(255);

            builder.ToTable("ResourceAssignment");

            // Both links are required, so an assignment must point at an existing resource and an
            // existing event.
            builder.HasOne(c => c.Resource)
                .WithMany(c => c.ResourceAssignments)
                .HasForeignKey(c => c.RALVIDORResourceId).IsRequired(true);

            builder.HasOne(c => c.FIRSTEvent)
                .WithMany(c => c.ResourceAssignments)
                .HasForeignKey(c => c.RALVIDOREventId).IsRequired(true);
        }
    }
}
