using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
	/// <summary>
	/// Shared event detail mapping storing key and value pairs per event; each key appears once per
	/// event.
	/// </summary>
	public class FIRSTEventDetailBaseMap<T> : IEntityTypeConfiguration<T> where T : FIRSTEventDetailBase
	{
		public void Configure(EntityTypeBuilder<T> builder)
		{
			ConfigureImp(builder);
		}

		public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
		{
			//ToTable is called in child
			
			// Primary Key
			builder.HasKey(k => new { k.RALVIDOREventId, k.DetailKey });
			
			// RALVIDOREventId Property
			builder.Property(t => t.RALVIDOREventId)
				.ValueGeneratedNever();

			// DetailKey Property - Really only in PBI why?
			builder.Property(t => t.DetailKey)
				.IsRequired()
				.HasMaxLength(128)
				.ValueGeneratedNever();

			// DetailValue Property
			builder.Property(t => t.DetailValue)
				.ValueGeneratedNever();

			// CreatedOn Property
			builder.Property(t => t.CreatedOn)
				.HasColumnType("datetime");

			// CreatedBy Property
			builder.Property(t => t.CreatedBy)
				.HasMaxLength(50); //Required is deduced from string |

			// ModifiedOn Property
			builder.Property(t => t.ModifiedOn)
				.HasColumnType("datetime");

			// ModifiedBy
			builder.Property(t => t.ModifiedBy)
				.HasMaxLength(50); //Required is deduced from string type |

			//Table & Column Mappings
			builder.ToTable("FIRSTEventDetail");
		}
	}

	/// <summary>
	/// Only the cloud variant adds the event relationship. Restrict blocks deleting an event that
	/// still has details.
	/// </summary>
	public class FIRSTEventDetailAzureMap : FIRSTEventDetailBaseMap<FIRSTEventDetailAzure>
	{
		public override void ConfigureImp(EntityTypeBuilder<FIRSTEventDetailAzure> builder)
		{
			base.ConfigureImp(builder);

			// Relationships
			builder.HasOne(t => t.FIRSTEvent)
				.WithMany(t => t.FIRSTEventDetails)
				.HasForeignKey(x => x.RALVIDOREventId)
				.OnDelete(DeleteBehavior.Restrict)
				.IsRequired();
		}
	}
}
