/*
 * Maps ResourceAzure onto the "Resource" table. It sets the key, length limits on the text
 * columns, datetime audit columns, a non-clustered index on PeopleId, and a link from each
 * resource to its parent resource.
 */
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.TablesV1.Mappings;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    public class ResourceAzureMap : IEntityTypeConfiguration<ResourceAzure>
    {
        public void Configure(EntityTypeBuilder<ResourceAzure> builder)
        {
            builder.HasKey(t => t.RALVIDORResourceId);

            builder.ToTable("Resource");

            // LastName is the only text column marked required. The other text columns here only
            // get a maximum length.
            builder.Property(t => t.LastName)
                .IsRequired()
                .HasMaxLength(255);

            builder.Property(t => t.FirstName)
                .HasMaxLength(255);

            builder.Property(t => t.Email)
                .HasMaxLength(255);

            builder.Property(t => t.Phone)
                .HasMaxLength(255);

            builder.Property(t => t.SlackID)
                .HasMaxLength(255);

            // These limits are much tighter than the 255 used elsewhere. SQL Server rejects longer
            // values on save instead of cutting them short.
            builder.Property(t => t.TeamviewerID)
                .HasMaxLength(10);

            builder.Property(t => t.TeamviewerDeviceID)
                .HasMaxLength(25);

            builder.Property(t => t.Barcode)
                .HasMaxLength(255);

            builder.Property(t => t.ResourceType)
                .HasMaxLength(255);

            builder.Property(t => t.TruckRouteID)
                .HasMaxLength(255);

            builder.Property(t => t.CreatedOn)
                .HasColumnType("datetime");

            builder.Property(t => t.CreatedBy)
                .HasMaxLength(50);

            builder.Property(t => t.ModifiedOn)
                .HasColumnType("datetime");

            builder.Property(t => t.ModifiedBy)
                .HasMaxLength(50);

            // The index isn't unique, so several resources may share one PeopleId. It only speeds
            // up lookups by that column.
            builder.HasIndex(x => x.PeopleId)
                .ForSqlServerIsClustered(false)
                .HasName("IX_PeopleId");

            // Groups form a hierarchy through RALVIDORResourceGroupId; Restrict blocks deleting a group
            // that still has children instead of cascading.
            builder.HasOne(t => t.ParentResource)
                .WithMany(t => t.ChildResources)
                .HasForeignKey(fk => fk.RALVIDORResourceGroupId)
                .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
