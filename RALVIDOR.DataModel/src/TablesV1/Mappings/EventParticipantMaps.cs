using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
	/// <summary>
	/// Shared participant mapping. The key is the event and team pair, so a team appears at most
	/// once per event.
	/// </summary>
	public class EventParticipantBaseMap<T> : IEntityTypeConfiguration<T> where T : EventParticipantBase
	{
		public void Configure(EntityTypeBuilder<T> builder)
		{
			ConfigureImp(builder);
		}

		public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
		{
			//ToTable is called in child
			
			// Primary Key
			builder.HasKey(t => new { t.RALVIDOREventId, t.RALVIDORTeamId });

			// WPAKey Property
			builder.Property(t => t.WPAKey)
				.HasMaxLength(24); //Required is deduced from string maxlength |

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

			//Table
			builder.ToTable("EventParticipant");
		}
	}

	public class EventParticipantMap : EventParticipantBaseMap<EventParticipant>
	{
		public override void ConfigureImp(EntityTypeBuilder<EventParticipant> builder)
		{
			base.ConfigureImp(builder);

			// Relationships
			builder.HasOne(t => t.Alliance)
				.WithMany(t => t.EventParticipants)
				.HasForeignKey(fk => new { fk.RALVIDOREventId, fk.AllianceNumber });

			// Ranking Zero To One on Team
			builder.HasOne(t => t.TeamRanking)
				.WithOne(t => t.EventParticipant)
				.IsRequired()
				.HasPrincipalKey<EventParticipant>(x => new { x.RALVIDOREventId, x.RALVIDORTeamId })
				.HasForeignKey<TeamRanking>(x => new { x.RALVIDOREventId, x.RALVIDORTeamId });

			// Ranking Zero To One on Team for Districts
			builder.HasOne(t => t.DistrictRankingEvent)
				.WithOne(t => t.EventParticipant)
				.HasPrincipalKey<EventParticipant>(x => new { x.RALVIDOREventId, x.RALVIDORTeamId })
				.HasForeignKey<DistrictRankingEvent>(x => new { x.RALVIDOREventId, x.RALVIDORTeamId });
		}
	}

	/// <summary>
	/// In the cloud store, participants hang directly off the event and the team.
	/// </summary>
	public class EventParticipantAzureMap : EventParticipantBaseMap<EventParticipantAzure>
	{
		public override void ConfigureImp(EntityTypeBuilder<EventParticipantAzure> builder)
		{
			base.ConfigureImp(builder);

			// Relationships
			builder.HasOne(t => t.FIRSTEvent)
				.WithMany(t => t.EventParticipants)
				.HasForeignKey(d => d.RALVIDOREventId)
				.IsRequired();

			// RALVIDORTeamId - Restrict on Delete
			builder.HasOne(t => t.Team)
				.WithMany(t => t.EventParticipants)
				.HasForeignKey(d => d.RALVIDORTeamId)
				.IsRequired()
				.OnDelete(DeleteBehavior.Restrict);
				
			// Can Be Zero To One, two keys
			builder.HasOne(t => t.Alliance)
				.WithMany(t => t.EventParticipants)
				.HasForeignKey(fk => new { fk.RALVIDOREventId, fk.AllianceNumber });

			// For Quals need synced parent data
			builder.HasOne(t => t.TeamRanking)
				.WithOne(t => t.EventParticipant)
				.IsRequired()
				.HasPrincipalKey<EventParticipantAzure>(x => new { x.RALVIDOREventId, x.RALVIDORTeamId });
		}
	}
}
