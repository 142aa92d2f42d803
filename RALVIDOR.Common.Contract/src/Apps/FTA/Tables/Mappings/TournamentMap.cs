using RALVIDOR.Common.Base.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace RALVIDOR.Common.Contract.Apps.FTA.Tables.Mappings
{
    /// <summary>
    /// Data access mapping for the tournament table entity
    /// </summary>
    public class TournamentMap : IEntityTypeConfiguration<Tournament>
    {
        /// <summary>
        /// Sets methods associated with available objects.
        /// </summary>
        /// <param name="builder">EntityTypeBuilder associated with our table entity.</param>
        public void Configure(EntityTypeBuilder<Tournament> builder)
        {
            // The event id is the key and is never generated, so it must be set before the
            // tournament is saved.
            builder.HasKey(k => k.RALVIDOREventId);
            builder.Property(t => t.RALVIDOREventId).ValueGeneratedNever();
            builder.Property(t => t.TournamentType).IsRequired();
            builder.Property(t => t.TournamentCode).IsRequired();
            builder.ToTable("Tournament");
            builder.Property(t => t.TournamentType).HasColumnName("TournamentType");
            builder.Property(t => t.TournamentCode).HasColumnName("TournamentCode");

            // FIRSTEvent shares the tournament's RALVIDOREventId as its foreign key, which allows at
            // most one FIRSTEvent per tournament.
            builder.HasOne(t => t.FIRSTEvent).WithOne(t => t.Tournament).HasForeignKey<FIRSTEvent>(fk => fk.RALVIDOREventId).HasPrincipalKey<Tournament>(pk => pk.RALVIDOREventId);
            // A division points to its parent through DivisionRALVIDOREventId; a parent may have many
            // child tournaments.
            builder.HasOne(t => t.ParentTournament).WithMany(t => t.ChildTournaments).HasForeignKey(fk => fk.DivisionRALVIDOREventId);
        }
    }
}
