/*
 * Maps EventWeek to table "EventWeek", keyed by WeekNumber, with WeekStart and WeekEnd stored as
 * SQL Server datetime instead of the provider's default datetime2.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
	public class EventWeekMap : IEntityTypeConfiguration<EventWeek>
	{
		public void Configure(EntityTypeBuilder<EventWeek> builder)
		{
			// Primary Key
			builder.HasKey(t => t.WeekNumber);

			// WeekStart
			builder.Property(t => t.WeekStart)
				.HasColumnType("datetime");

			// WeekEnd
			builder.Property(t => t.WeekEnd)
				.HasColumnType("datetime");
			

			// Table
			builder.ToTable("EventWeek");
		}
	}
}
