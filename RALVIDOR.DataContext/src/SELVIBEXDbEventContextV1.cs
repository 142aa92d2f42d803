/*
 * Entity Framework Core context over event data: DbSet properties expose the tables and DbQuery
 * properties expose read-only views. Options arrive either directly or from a provider, and
 * OnModelCreating applies one mapping class per entity. DbExists, CreateDb and CreateDbTables use
 * the relational database creator service. CreateDb makes the database and runs an embedded setup
 * script. CreateDbTables then builds the model's tables and runs an embedded view script split
 * into batches, so the database must exist before it is called.
 */
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel.Interfaces;
using RALVIDOR.DataModel.TablesV1.Mappings;
using RALVIDOR.DataModel.ViewsV1.Mappings;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.IO;
using System.Reflection;

namespace RALVIDOR.DataContext
{
    public class SELVIBEXDbEventContextV1 : DbContext, IFRCDbEventContext
    {
        static SELVIBEXDbEventContextV1()
        {
        }

        public SELVIBEXDbEventContextV1(DbContextOptions options)
             : base(options)
        { }

        /// <summary>
        /// Takes the options from the provider's ContextOptions and passes them to the options
        /// constructor, so both constructors configure the context the same way.
        /// </summary>
        public SELVIBEXDbEventContextV1(IEventDbContextOptionsProvider optionProvider)
            : this(optionProvider.ContextOptions)
        { }

        public bool DbExists
        {
            get
            {
                // Resolved from the context's internal service provider. Exists asks the server on
                // every read of the property, so the result is never cached.
                var creator = this.Database.GetService<IRelationalDatabaseCreator>();

                return creator.Exists();
            }
        }

        public void CreateDb()
        {
            try
            {
                var creator = this.Database.GetService<IRelationalDatabaseCreator>();

                // Creates an empty database with no schema. CreateDbTables adds the tables and
                // views afterwards.
                creator.Create();

                var initialConfiguration = string.Empty;

                //targeted individually for execution
                //do-once creation
                using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("RALVIDOR.DataContext.SqlScripts.SnapShotIsolationConfiguration.sql"))
                {

                    // If the embedded resource name does not match, GetManifestResourceStream
                    // returns null and the StreamReader constructor throws ArgumentNullException,
                    // which the catch below rethrows.
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        initialConfiguration = reader.ReadToEnd();
                    }
                }

                // The setup script runs as a single command, unlike the view script below, so it
                // cannot contain GO separators.
                Database.ExecuteSqlCommand(initialConfiguration);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void CreateDbTables(bool testCreate = false)
        {
            try
            {
                var creator = this.Database.GetService<IRelationalDatabaseCreator>();

                // Creates tables for the entity types configured in OnModelCreating. The views
                // behind the DbQuery properties come from the script below.
                creator.CreateTables();

                var initialConfiguration = string.Empty;

                //targeted individually for execution
                //do-once creation
                using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("RALVIDOR.DataContext.SqlScripts.CreateViews.sql"))
                {

                    using (StreamReader reader = new StreamReader(stream))
                    {
                        initialConfiguration = reader.ReadToEnd();
                    }
                }

                // Fills the {0} placeholder in the script with the fixed name. Any literal brace
                // in the script must be doubled; a single one makes string.Format throw
                // FormatException.
                var buildViews = string.Format(initialConfiguration, "SELVIBEX_Prod_2022_V1_System");

                // GO is a batch separator understood by SQL tools, not by the server, so the
                // script is cut into separate commands. The split is literal and case-sensitive,
                // and empty pieces are dropped. For example, "A\nGO\nB" yields "A\n" and "\nB".
                var views = buildViews.Split(new string[] { "GO" }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var view in views)
                {
                    // Batches run in order, each as its own command. If one fails, the loop stops
                    // and the exception propagates, while earlier batches stay applied because no
                    // transaction is opened here.
                    Database.ExecuteSqlCommand(view);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Each table set is configured by the matching map applied in OnModelCreating.
        /// </summary>
        public DbSet<DataModel.TablesV1.Alliance> Alliances { get; set; }
        public DbSet<DataModel.TablesV1.AwardAssignment> AwardAssignments { get; set; }
        public DbSet<DataModel.TablesV1.AwardAssignmentHistorical> AwardAssignmentsHistorical { get; set; }
        public DbSet<DataModel.TablesV1.AwardAssignmentJudges> AwardAssignmentJudges { get; set; }
        public DbSet<DataModel.TablesV1.DistrictRankingEvent> DistrictRankingEvents { get; set; }
        public DbSet<DataModel.TablesV1.EventParticipant> EventParticipants { get; set; }
        public DbSet<DataModel.TablesV1.EventNote> EventNotes { get; set; }
        public DbSet<DataModel.TablesV1.EventNoteHistorical> EventNotesHistorical { get; set; }
        public DbSet<DataModel.TablesV1.Match> Matches { get; set; }
        public DbSet<DataModel.TablesV1.MatchStationLog> MatchStationLogs { get; set; }
        public DbSet<DataModel.TablesV1.MatchStationStatus> MatchStationStatuses { get; set; }
        public DbSet<DataModel.TablesV1.ScheduleDetail> ScheduleDetails { get; set; }
        public DbSet<DataModel.TablesV1.ScheduleParameter> ScheduleParameters { get; set; }
        public DbSet<DataModel.TablesV1.ScheduleParameterDay> ScheduleParameterDays { get; set; }
        public DbSet<DataModel.TablesV1.ScheduleParameterBreak> ScheduleParameterBreaks { get; set; }
        public DbSet<DataModel.TablesV1.ScheduleParameterCycle> ScheduleParameterCycles { get; set; }
        public DbSet<DataModel.TablesV1.ScheduleStation> Stations { get; set; }
        public DbSet<DataModel.TablesV1.TeamRanking> TeamRankings { get; set; }

        /// <summary>
        /// DbQuery types have no key and are not change-tracked, so these properties only read from
        /// the views created in CreateDbTables.
        /// </summary>
        public DbQuery<DataModel.ViewsV1.ParticipantView> ParticipantsView { get; set; }
        public DbQuery<DataModel.ViewsV1.AwardAssignmentView> AwardAssignmentsView { get; set; }
        public DbQuery<DataModel.ViewsV1.AwardAssignmentHistoricalView> AwardAssignmentsHistoricalView { get; set; }
        public DbQuery<DataModel.ViewsV1.AwardAssignmentJudgeView> AwardAssignmentJudgeView { get; set; }

        /// <summary>
        /// Adds no configuration of its own; the provider and connection come from the options
        /// given to the constructor.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            base.OnConfiguring(optionsBuilder);
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);
            // Each map holds the table or view configuration for one entity or query type. A new
            // DbSet or DbQuery needs its map added here.
            modelBuilder.ApplyConfiguration(new AllianceMap());
            modelBuilder.ApplyConfiguration(new AwardAssignmentJudgesMap());
            modelBuilder.ApplyConfiguration(new AwardAssignmentMap());
            modelBuilder.ApplyConfiguration(new AwardAssignmentHistoricalMap());

            modelBuilder.ApplyConfiguration(new DistrictRankingEventMap());

            modelBuilder.ApplyConfiguration(new EventParticipantMap());
            modelBuilder.ApplyConfiguration(new EventNoteMap());
            modelBuilder.ApplyConfiguration(new EventNoteHistoricalMap());

            modelBuilder.ApplyConfiguration(new MatchMap());
            modelBuilder.ApplyConfiguration(new MatchStationLogMap());
            modelBuilder.ApplyConfiguration(new MatchStationStatusMap());

            modelBuilder.ApplyConfiguration(new ScheduleDetailMap());
            modelBuilder.ApplyConfiguration(new ScheduleParameterMap());
            modelBuilder.ApplyConfiguration(new ScheduleParameterDayMap());
            modelBuilder.ApplyConfiguration(new ScheduleParameterBreakMap());
            modelBuilder.ApplyConfiguration(new ScheduleParameterCycleMap());
            modelBuilder.ApplyConfiguration(new ScheduleStationMap());

            modelBuilder.ApplyConfiguration(new TeamRankingMap());

            modelBuilder.ApplyConfiguration(new ParticipantViewMap());

            modelBuilder.ApplyConfiguration(new AwardAssignmentViewMap());
            modelBuilder.ApplyConfiguration(new AwardAssignmentHistoricalViewMap());
            modelBuilder.ApplyConfiguration(new AwardAssignmentJudgeViewMap());
        }
    }
}
