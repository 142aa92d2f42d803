/*
 * Maps FIRSTEvent to the FIRSTEvent table, keyed by RALVIDOREventId, with length limits on its
 * text columns and explicit column names for its scalar properties. It also makes each event the
 * parent of its EventParticipants, which point back through their RALVIDOREventId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    public class FIRSTEventMap : IEntityTypeConfiguration<FIRSTEvent>
    {
        public void Configure(EntityTypeBuilder<FIRSTEvent> builder)
        {
            builder.HasKey(k => k.RALVIDOREventId);
            // The database never generates this id, so the caller must assign RALVIDOREventId before
            // insert.
            builder.Property(t => t.RALVIDOREventId).ValueGeneratedNever();

            // Properties
            builder.Property(t => t.EventName)
                .IsRequired()
                .HasMaxLength(1000);

            // City, StateProv and Country are capped at 255 characters but are not marked
            // required, so each may be left null, unlike EventName.
            builder.Property(t => t.City)
                .HasMaxLength(255);

            builder.Property(t => t.StateProv)
                .HasMaxLength(255);

            builder.Property(t => t.Country)
                .HasMaxLength(255);

            // Table & Column Mappings
            builder.ToTable("FIRSTEvent");
            // These column names equal the property names, which is what EF Core conventions would
            // pick anyway; they only matter if a property is renamed, since the column then keeps
            // its old name.
            builder.Property(t => t.EventName).HasColumnName("EventName");
            builder.Property(t => t.StartDate).HasColumnName("StartDate");
            builder.Property(t => t.EndDate).HasColumnName("EndDate");
            builder.Property(t => t.City).HasColumnName("City");
            builder.Property(t => t.StateProv).HasColumnName("StateProv");
            builder.Property(t => t.Country).HasColumnName("Country");
            // EventParticipants reference this event through their RALVIDOREventId, which is also part
            // of their key.
            builder.Property(t => t.ActiveTournamentLevel).HasColumnName("ActiveTournamentLevel");

            // Relationships
            builder.HasMany(t => t.EventParticipants)
                .WithOne(f => f.FIRSTEvent)
                .HasForeignKey(fk => fk.RALVIDOREventId);
        }
    }
}
