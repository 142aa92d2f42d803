/*
 * Maps the Season table for a local entity type and an Azure entity type through one generic base
 * map. Configure forwards to the virtual ConfigureImp. Neither subclass overrides it, so both
 * types get identical mappings, including the enum-to-string conversion of Program and a unique
 * year and program index.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    /// <summary>
    /// Configuration for SeasonBaseMap
    /// </summary>
    public class SeasonBaseMap<T> : IEntityTypeConfiguration<T> where T : SeasonBase
    {
        public void Configure(EntityTypeBuilder<T> builder)
        {
            ConfigureImp(builder);
        }
        public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
        {
            // Primary Key
            builder.HasKey(t => t.RALVIDORSeasonId);

            // Properties
            builder.Property(t => t.RALVIDORSeasonId).ValueGeneratedNever();
            // Program is stored as the enum member name and parsed back with Enum.Parse, so a
            // stored string that names no ProgramType member throws when read, and renaming a
            // member breaks existing rows.
            builder.Property(t => t.Program)
              .HasConversion(v => v.ToString(), v => (ProgramType)Enum.Parse(typeof(ProgramType), v));
            builder.Property(t => t.SeasonName).HasMaxLength(50);
            builder.Property(t => t.CreatedOn).HasColumnType("datetime");
            builder.Property(t => t.CreatedBy).HasMaxLength(50);
            builder.Property(t => t.ModifiedOn).HasColumnType("datetime");
            builder.Property(t => t.ModifiedBy).HasMaxLength(50);
            // Year is only registered as a mapped property, with no extra options.
            builder.Property(t => t.Year);

            // Table & Column Mappings
            builder.ToTable("Season");

            // Only one season may exist per year and program, compared on the stored string form
            // of Program.
            builder.HasIndex(x => new { x.Year, x.Program }).HasName("IX_Year_Program").IsUnique();
        }
    }

    public class SeasonMap : SeasonBaseMap<Season>
    {
    }

    public class SeasonAzureMap : SeasonBaseMap<SeasonAzure>
    {
    }
}
