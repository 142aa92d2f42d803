/*
 * Entity Framework 6 context for an event database, exposing its tables and views as DbSets built
 * from explicit mapping classes. The static constructor registers the initializer once for the
 * type, and each constructor picks the database in its own way: a named connection string, an
 * event-code template, a provider's string, or a caller-owned connection. The model drops cascade
 * delete and table-name pluralization before the maps are applied, and the interface members pass
 * straight through to the base DbContext.
 */
using RALVIDOR.DataModel.Common;
using RALVIDOR.DataModel.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.TablesV1.Mappings;
using RALVIDOR.DataModel.ViewsV1;
using RALVIDOR.DataModel.ViewsV1.Mappings;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace RALVIDOR.DataModel
{
    [DbConfigurationType(typeof(SELVIBEXDbEventConfigurationV1))]
    public class SELVIBEXDbEventContextV1 : DbContext, IFRCDbEventContext
    {
        /// <summary>
        /// Runs once per type, before any instance is created, so the initializer is in place
        /// before EF first initializes the database.
        /// </summary>
        static SELVIBEXDbEventContextV1()
        {
            Database.SetInitializer<SELVIBEXDbEventContextV1>(new SELVIBEXDbEventInitializerV1());
        }

        // Set default Connection String reading from the app.config file
        public SELVIBEXDbEventContextV1()
            : base("SELVIBEXDbEventContext")
        {
        }

        //  For dynamic string
        //  Specify an eventCode to use contextual configuration strings
        public SELVIBEXDbEventContextV1(string eventCodeParam)
            : base(string.Format(System.Configuration.ConfigurationManager.ConnectionStrings["SELVIBEXDbEventContext"].ConnectionString, eventCodeParam))
        {
            // The configured string is a format template whose {0} receives the event code, e.g.
            // Event_{0} with code ABC gives Event_ABC. Lazy loading is turned off, so navigation
            // properties stay empty until they are included or loaded explicitly; the
            // parameterless constructor leaves lazy loading on.
            this.Configuration.LazyLoadingEnabled = false;
        }

        //For programmatic string
        public SELVIBEXDbEventContextV1(IEventDbConnectionStringProvider stringParam)
            : base(stringParam.ConnectionString)
        {
            // The provider's value goes to DbContext as a name or a connection string, and lazy
            // loading is disabled here as well.
            this.Configuration.LazyLoadingEnabled = false;
        }

        //For programmatic connection
        public SELVIBEXDbEventContextV1(IEventTestDbConnectionProvider connectionParam)
            : base(connectionParam.Connection, false)
        {
            // Passing false means the context does not own the connection, so disposing the
            // context leaves it for the caller to close and dispose.
            this.Configuration.LazyLoadingEnabled = false;
        }

        //DbSets
        public DbSet<Alliance> Alliances { get; set; }
        public DbSet<AwardAssignment> AwardAssignments { get; set; }
        public DbSet<AwardAssignmentHistorical> AwardAssignmentsHistorical { get; set; }
        public DbSet<EventParticipant> EventParticipants { get; set; }
        public DbSet<EventNote> EventNotes { get; set; }
        public DbSet<EventNoteHistorical> EventNotesHistorical { get; set; }
        public DbSet<Match> Matches { get; set; }
        public DbSet<MatchStationLog> MatchStationLogs { get; set; }
        public DbSet<MatchStationStatus> MatchStationStatuses { get; set; }
        public DbSet<ScheduleDetail> ScheduleDetails { get; set; }
        /// <summary>
        /// Named Stations, though it holds ScheduleStation entities.
        /// </summary>
        public DbSet<ScheduleStation> Stations { get; set; }
        public DbSet<TeamRanking> TeamRankings { get; set; }
        public DbSet<ScheduleParameter> ScheduleParameters { get; set; }
        public DbSet<ScheduleParameterDay> ScheduleParameterDays { get; set; }
        public DbSet<ScheduleParameterBreak> ScheduleParameterBreaks { get; set; }
        public DbSet<ScheduleParameterCycle> ScheduleParameterCycles { get; set; }
        public DbSet<ParticipantView> ParticipantsView { get; set; }
        public DbSet<AwardAssignmentView> AwardAssignmentsView { get; set; }
        public DbSet<AwardAssignmentHistoricalView> AwardAssignmentsHistoricalView { get; set; }

        /// <summary>
        /// EF calls this once per context type and caches the model, so the same settings apply
        /// whichever constructor was used.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Remove Cascade Delete - https://msdn.microsoft.com/en-us/library/jj819073(v=vs.113).aspx
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.OneToManyCascadeDeleteConvention>();
            // Without cascade delete, removing a principal that still has dependents requires
            // removing those dependents first. Without pluralization, table names follow the class
            // names unless a map sets them.
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.PluralizingTableNameConvention>();

            //Register Mapping Entities
            modelBuilder.Configurations.Add(new AllianceMap());
            modelBuilder.Configurations.Add(new AwardAssignmentMap());
            modelBuilder.Configurations.Add(new AwardAssignmentHistoricalMap());
            modelBuilder.Configurations.Add(new EventParticipantMap());
            modelBuilder.Configurations.Add(new EventNoteMap());
            modelBuilder.Configurations.Add(new EventNoteHistoricalMap());
            modelBuilder.Configurations.Add(new MatchMap());
            modelBuilder.Configurations.Add(new MatchStationLogMap());
            modelBuilder.Configurations.Add(new MatchStationStatusMap());
            modelBuilder.Configurations.Add(new ScheduleDetailMap());
            modelBuilder.Configurations.Add(new ScheduleStationMap());
            modelBuilder.Configurations.Add(new TeamRankingMap());
            modelBuilder.Configurations.Add(new ScheduleParameterMap());
            modelBuilder.Configurations.Add(new ScheduleParameterDayMap());
            modelBuilder.Configurations.Add(new ScheduleParameterBreakMap());
            modelBuilder.Configurations.Add(new ScheduleParameterCycleMap());            

            // Mapping Views
            modelBuilder.Configurations.Add(new ParticipantViewMap());
            // EF has no separate notion of views, so these maps are handled exactly like table
            // maps.
            modelBuilder.Configurations.Add(new AwardAssignmentViewMap());
            modelBuilder.Configurations.Add(new AwardAssignmentHistoricalViewMap());
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// These explicit implementations make Database and both Entry methods reachable through
        /// the interface, and each one returns the base DbContext result.
        /// </summary>
        Database IFRCDbEventContext.Database
        {
            get { return base.Database; }
        }

        System.Data.Entity.Infrastructure.DbEntityEntry IFRCDbEventContext.Entry(object entity)
        {
            return base.Entry(entity);
        }

        System.Data.Entity.Infrastructure.DbEntityEntry<TEntity> IFRCDbEventContext.Entry<TEntity>(TEntity entity)
        {
            return base.Entry(entity);
        }
    }
}
