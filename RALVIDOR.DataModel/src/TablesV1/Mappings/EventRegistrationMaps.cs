/*
 * Configures the EF Core mappings for event registration entities, which are keyed by event and
 * team together. The generic base map's Configure forwards to the virtual ConfigureImp. Each
 * subclass overrides ConfigureImp and calls the base first, which sets up the composite key, the
 * length limits, the datetime audit columns and the table name "EventRegistration". The subclass
 * then adds its relationships. The plain and Azure variants add the same two required links: one
 * to FIRSTEvent, and one to Team with deletion restricted.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
	/// <summary>
	/// T is constrained to EventRegistrationBase, so one map class holds the shared setup for every
	/// registration entity type.
	/// </summary>
	public class EventRegistrationBaseMap<T> : IEntityTypeConfiguration<T> where T : EventRegistrationBase
	{
		public void Configure(EntityTypeBuilder<T> builder)
		{
			// Configure is not virtual, so derived maps extend the mapping by overriding
			// ConfigureImp instead.
			ConfigureImp(builder);
		}

		public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
		{
			//ToTable is called in child
			
			// Primary Key
			builder.HasKey(t => new { t.RALVIDOREventId, t.RALVIDORTeamId });

			// PitAddress Property
			builder.Property(t => t.PitAddress)
				.HasMaxLength(50); //IsRequired is deduced from string maxlength |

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
			builder.ToTable("EventRegistration");
			// These column names match the property names, so renaming one of these properties in
			// the entity class keeps the existing column name.
			builder.Property(t => t.CreatedBy).HasColumnName("CreatedBy");
			builder.Property(t => t.ModifiedOn).HasColumnName("ModifiedOn");
			builder.Property(t => t.ModifiedBy).HasColumnName("ModifiedBy");
		}
	}

	public class EventRegistrationMap : EventRegistrationBaseMap<EventRegistration>
	{
		public override void ConfigureImp(EntityTypeBuilder<EventRegistration> builder)
		{
			// Without this call the entity would have no composite key, no column limits and no
			// table name.
			base.ConfigureImp(builder);

			// Relationships
			builder.HasOne(t => t.FIRSTEvent)
				.WithMany(t => t.EventRegistrations)
				.HasForeignKey(d => d.RALVIDOREventId)
				.IsRequired();

			// RALVIDORTeamId - Restrict on Delete
			builder.HasOne(t => t.Team)
				.WithMany(t => t.EventRegistrations)
				.HasForeignKey(d => d.RALVIDORTeamId)
				.IsRequired()
				.OnDelete(DeleteBehavior.Restrict);
		}
	}

	public class EventRegistrationAzureMap : EventRegistrationBaseMap<EventRegistrationAzure>
	{
		public override void ConfigureImp(EntityTypeBuilder<EventRegistrationAzure> builder)
		{
			// The Azure variant repeats the plain map's relationships against its own entity type.
			base.ConfigureImp(builder);

			// Relationships
			builder.HasOne(t => t.FIRSTEvent)
				.WithMany(t => t.EventRegistrations)
				.HasForeignKey(d => d.RALVIDOREventId)
				.IsRequired();

			// RALVIDORTeamId - Restrict on Delete
			builder.HasOne(t => t.Team)
				.WithMany(t => t.EventRegistrations)
				.HasForeignKey(d => d.RALVIDORTeamId)
				.IsRequired()
				.OnDelete(DeleteBehavior.Restrict);
		}
	}
}
