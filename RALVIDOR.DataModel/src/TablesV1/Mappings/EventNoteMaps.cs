using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
	/// <summary>
	/// Shared mapping for every note table. Configure only forwards to ConfigureImp so subclasses
	/// can extend the shared setup and then choose their own table.
	/// </summary>
	public class EventNoteBaseMap<T> : IEntityTypeConfiguration<T> where T : EventNoteBase
	{
		public void Configure(EntityTypeBuilder<T> builder)
		{
			ConfigureImp(builder);
		}

		public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
		{
			//ToTable is called in child
			
			// Primary Key
			builder.HasKey(k => k.RALVIDOREventNoteId);

			// ROWVERSION Concurrency Token
			builder.Property(p => p.RowVersion)
				.IsRowVersion()
				.IsRequired();

			// Default IsPrivate to 0
			builder.Property(t => t.IsPrivate)
				.HasDefaultValue(false);

			// Default IsDeleted to 0
			builder.Property(t => t.IsDeleted)
				.HasDefaultValue(false);
			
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
		}
	}

	public class EventNoteMap : EventNoteBaseMap<EventNote>
	{
		/// <summary>
		/// Base setup must run first; the subclass only adds the table name on top of it.
		/// </summary>
		public override void ConfigureImp(EntityTypeBuilder<EventNote> builder)
		{
			base.ConfigureImp(builder);

			//Table
			builder.ToTable("EventNote");
		}
	}

	public class EventNoteHistoricalMap : EventNoteBaseMap<EventNoteHistorical>
	{
		public override void ConfigureImp(EntityTypeBuilder<EventNoteHistorical> builder)
		{
			base.ConfigureImp(builder);

			//Table
			builder.ToTable("EventNoteHistorical");
		}
	}

	/// <summary>
	/// The cloud variant maps to the same table name as the local one, so the two must not be
	/// registered in one model.
	/// </summary>
	public class EventNoteAzureMap : EventNoteBaseMap<EventNoteAzure>
	{
		public override void ConfigureImp(EntityTypeBuilder<EventNoteAzure> builder)
		{
			base.ConfigureImp(builder);

			//Table
			builder.ToTable("EventNote");
		}
	}
}
