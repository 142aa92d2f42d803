using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
	/// <summary>
	/// Shared event mapping. RALVIDOREventId is supplied by the caller rather than generated, so local
	/// and cloud rows can share ids.
	/// </summary>
	public class FIRSTEventBaseMap<T> : IEntityTypeConfiguration<T> where T : FIRSTEventBase
	{
		public void Configure(EntityTypeBuilder<T> builder)
		{
			ConfigureImp(builder);
		}

		public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
		{
			//ToTable is called in child

			//Primary Key
			builder.HasKey(k => k.RALVIDOREventId);

			// RALVIDOREventId Property
			builder.Property(t => t.RALVIDOREventId)
				.ValueGeneratedNever();

			// EventName Property
			builder.Property(t => t.EventName)
				.IsRequired()
				.HasMaxLength(1000);

			// City Property
			builder.Property(t => t.City)
				.HasMaxLength(255) //Even if the length is not defined (nvarchar(MAX)) is specified setting it to a length isn't hurtful
				.IsRequired();

			// StateProv Property
			builder.Property(t => t.StateProv)
				.HasMaxLength(50)
				.IsRequired(); 

			// Country Property
			builder.Property(t => t.Country)
				.HasMaxLength(50)
				.IsRequired();

			// Venue Property
			builder.Property(t => t.Venue)
				.HasMaxLength(255);

			// StartDate Property
			builder.Property(t => t.StartDate)
				.HasColumnType("datetime");

			// EndDate Property
			builder.Property(t => t.EndDate)
				.HasColumnType("datetime");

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
			builder.ToTable("FIRSTEvent");
			
			// Index
			builder.HasIndex(x => x.EventId)
				.ForSqlServerIsClustered(false)
				.HasName("IX_EventId");
		}
	}

	public class FIRSTEventMap : FIRSTEventBaseMap<FIRSTEvent>
	{
		public override void ConfigureImp(EntityTypeBuilder<FIRSTEvent> builder)
		{
			base.ConfigureImp(builder);

			// Relationships
			builder.HasOne(t => t.Tournament)
				.WithOne(t => t.FIRSTEvent)
				.HasForeignKey<FIRSTEvent>(x => x.RALVIDOREventId);

			builder.HasOne(t => t.District)
				.WithMany(t => t.Events)
				.HasForeignKey(fk => fk.RALVIDORDistrictId);

			// Parent event, child events restrict deletion of the parent
			builder.HasOne(x => x.ParentEvent)
				.WithMany(x => x.ChildEvents)
				.HasForeignKey(x => x.ParentRALVIDOREventId)
				.OnDelete(DeleteBehavior.Restrict);
		}
	}
}
