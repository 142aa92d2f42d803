/*
 * Maps the ScheduleParameter table for a local entity type and an Azure entity type through one
 * generic base map. Configure forwards to the virtual ConfigureImp, and the Azure map extends it
 * after calling the base. The base sets the key and fixes each column name explicitly. The Azure
 * map also adds the relationship to the event.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using RALVIDOR.DataModel;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
    /// <summary>
    /// Configuration for ScheduleParameterBaseMap
    /// </summary>
    public class ScheduleParameterBaseMap<T> : IEntityTypeConfiguration<T> where T : ScheduleParameterBase
    {
        /// <summary>
        /// EF Core invokes this while building the model; subclasses customise ConfigureImp rather
        /// than this method.
        /// </summary>
        public void Configure(EntityTypeBuilder<T> builder)
        {
            ConfigureImp(builder);
        }
        public virtual void ConfigureImp(EntityTypeBuilder<T> builder)
        {
            // Primary Key
            builder.HasKey(t => t.RALVIDORScheduleParameterId);

            // Table & Column Mappings
            builder.ToTable("ScheduleParameter");
            // These names match the property names, so the explicit calls keep the column names
            // fixed even if a property is later renamed in code.
            builder.Property(t => t.RALVIDORScheduleParameterId).HasColumnName("RALVIDORScheduleParameterId");
            builder.Property(t => t.CycleTime).HasColumnName("CycleTime");
            builder.Property(t => t.MatchesPerTeam).HasColumnName("MatchesPerTeam");
            builder.Property(t => t.TournamentLevel).HasColumnName("TournamentLevel");
        }
    }

    public class ScheduleParameterMap : ScheduleParameterBaseMap<ScheduleParameter>
    {
    }

    public class ScheduleParameterAzureMap : ScheduleParameterBaseMap<ScheduleParameterAzure>
    {
        /// <summary>
        /// The base must run first so the key and table exist before the relationship is added.
        /// </summary>
        public override void ConfigureImp(EntityTypeBuilder<ScheduleParameterAzure> builder)
        {
            base.ConfigureImp(builder);

            // Cloud parameters must reference an existing event through RALVIDOREventId; the local
            // mapping declares no such link.
            builder.HasOne(t => t.FIRSTEvent).WithMany(t => t.ScheduleParameters).HasForeignKey(d => d.RALVIDOREventId).IsRequired();
        }
    }
}
