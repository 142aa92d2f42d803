/*
 * Reverses the initial Entity Framework 6 migration of the Azure database schema and supplies the
 * metadata EF needs to place this migration in its history. The metadata members give a fixed Id,
 * report no source model, and read the target model snapshot from the resources embedded for this
 * class. Down tears the schema down in three phases: the foreign keys, then the indexes, then the
 * 27 tables. That order matters because SQL Server refuses to drop a table that a foreign key
 * still references.
 */
namespace RALVIDOR.DataModel.MigrationsSELVIBEXDbAzureContextV1
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class InitialAzureDB : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Loads the resources compiled for this type's name; the Target getter reads its model
        /// snapshot from here, so the resource file must stay paired with the class.
        /// </summary>
        private readonly ResourceManager Resources = new ResourceManager(typeof(InitialAzureDB));
        
        /// <summary>
        /// EF sorts migrations by this string and records it in the migration history table, so
        /// changing it makes the database appear not to have run this migration.
        /// </summary>
        string IMigrationMetadata.Id
        {
            get { return "201509111618123_InitialAzureDB"; }
        }
        
        /// <summary>
        /// A null source model marks this as the first migration, with no earlier model to compare
        /// against.
        /// </summary>
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        /// <summary>
        /// The serialized model after this migration; EF compares it with the current code model to
        /// detect pending changes, and the resource text should not be edited by hand.
        /// </summary>
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        /// <summary>
        /// Runs when the database is migrated back past this migration. Each call queues an
        /// operation that becomes SQL in the order written, so the sequence below is the real
        /// execution order.
        /// </summary>
        public override void Down()
        {
            // Argument order is dependent table, dependent column, principal table:
            // dbo.EventNote's RALVIDOREventId column refers to dbo.FIRSTEvent.
            DropForeignKey("dbo.EventNote", "RALVIDOREventId", "dbo.FIRSTEvent");
            DropForeignKey("dbo.Alliance", "RALVIDOREventId", "dbo.FIRSTEvent");
            // Composite foreign keys pass a column array, such as (RALVIDOREventId, RALVIDORTeamId) into
            // EventParticipant; the column order must match the principal key's order.
            DropForeignKey("dbo.TeamRanking", new[] { "RALVIDOREventId", "RALVIDORTeamId" }, "dbo.EventParticipant");
            DropForeignKey("dbo.EventParticipant", "RALVIDORTeamId", "dbo.Team");
            DropForeignKey("dbo.EventParticipant", "RALVIDOREventId", "dbo.FIRSTEvent");
            // Here the dependent is FIRSTEvent itself: its RALVIDOREventId column refers to
            // Tournament, so Tournament is dropped later than FIRSTEvent among the tables.
            DropForeignKey("dbo.FIRSTEvent", "RALVIDOREventId", "dbo.Tournament");
            // TeamRanking's RALVIDOREventId takes part in two constraints, this single-column one
            // and the composite one into EventParticipant; the two indexes dropped further down
            // match them.
            DropForeignKey("dbo.TeamRanking", "RALVIDOREventId", "dbo.FIRSTEvent");
            DropForeignKey("dbo.FIRSTEvent", "RALVIDORSeasonId", "dbo.Season");
            DropForeignKey("dbo.ScheduleParameterCycle", "RALVIDORScheduleParameterDayId", "dbo.ScheduleParameterDay");
            DropForeignKey("dbo.ScheduleParameterBreak", "RALVIDORScheduleParameterDayId", "dbo.ScheduleParameterDay");
            DropForeignKey("dbo.ScheduleParameterDay", "RALVIDORScheduleParameterId", "dbo.ScheduleParameter");
            DropForeignKey("dbo.ScheduleParameter", "RALVIDOREventId", "dbo.FIRSTEvent");
            DropForeignKey("dbo.ResourceAssignment", "RALVIDOREventId", "dbo.FIRSTEvent");
            DropForeignKey("dbo.ResourceAssignment", "RALVIDORResourceId", "dbo.Resource");
            // Resource references its own table through RALVIDORResourceGroupId, so this
            // constraint must be gone before dbo.Resource can be dropped.
            DropForeignKey("dbo.Resource", "RALVIDORResourceGroupId", "dbo.Resource");
            DropForeignKey("dbo.FIRSTEvent", "RALVIDORRegionId", "dbo.Region");
            DropForeignKey("dbo.MatchStationStatus", "RALVIDORMatchId", "dbo.Match");
            DropForeignKey("dbo.MatchStationStatus", new[] { "RALVIDOREventId", "RALVIDORTeamId" }, "dbo.EventParticipant");
            DropForeignKey("dbo.MatchStationLog", "RALVIDORMatchId", "dbo.Match");
            DropForeignKey("dbo.MatchStationLog", new[] { "RALVIDOREventId", "RALVIDORTeamId" }, "dbo.EventParticipant");
            DropForeignKey("dbo.Match", "RALVIDORScheduleDetailId", "dbo.ScheduleDetail");
            DropForeignKey("dbo.ScheduleStation", "RALVIDORScheduleDetailId", "dbo.ScheduleDetail");
            DropForeignKey("dbo.ScheduleStation", new[] { "RALVIDOREventId", "RALVIDORTeamId" }, "dbo.EventParticipant");
            DropForeignKey("dbo.ScheduleDetail", "RALVIDOREventId", "dbo.FIRSTEvent");
            DropForeignKey("dbo.Match", "RALVIDOREventId", "dbo.FIRSTEvent");
            DropForeignKey("dbo.EventRegistration", "RALVIDORTeamId", "dbo.Team");
            DropForeignKey("dbo.EventRegistration", "RALVIDOREventId", "dbo.FIRSTEvent");
            // EventRegistration points at FIRSTEvent twice, through RALVIDOREventId and
            // CMPQualifyingEventId; each constraint is named by its column and must be dropped
            // separately.
            DropForeignKey("dbo.EventRegistration", "CMPQualifyingEventId", "dbo.FIRSTEvent");
            DropForeignKey("dbo.EventRegistration", "CMPQualifyingAwardId", "dbo.Award");
            DropForeignKey("dbo.Award", "RALVIDORSeasonId", "dbo.Season");
            DropForeignKey("dbo.AwardAssignment", "RALVIDOREventId", "dbo.Tournament");
            // Self-reference: a Tournament points at another Tournament through
            // DivisionRALVIDOREventId.
            DropForeignKey("dbo.Tournament", "DivisionRALVIDOREventId", "dbo.Tournament");
            DropForeignKey("dbo.AwardAssignment", "RALVIDORTeamId", "dbo.Team");
            DropForeignKey("dbo.Team", "RALVIDORRegionId", "dbo.Region");
            DropForeignKey("dbo.Team", "RALVIDORHomeCMPId", "dbo.FIRSTEvent");
            DropForeignKey("dbo.DistrictRanking", "RALVIDORTeamId", "dbo.Team");
            DropForeignKey("dbo.DistrictRanking", "RALVIDORSeasonId", "dbo.Season");
            DropForeignKey("dbo.DistrictRanking", "RALVIDORRegionId", "dbo.Region");
            DropForeignKey("dbo.Region", "RALVIDORSeasonId", "dbo.Season");
            DropForeignKey("dbo.Team", "RALVIDORSeasonId", "dbo.Season");
            // DistrictRanking has three distinct references to FIRSTEvent (RALVIDOREventId1,
            // RALVIDOREventId2 and RALVIDOREventIdDCMP), each removed on its own.
            DropForeignKey("dbo.DistrictRanking", "RALVIDOREventId2", "dbo.FIRSTEvent");
            DropForeignKey("dbo.DistrictRanking", "RALVIDOREventId1", "dbo.FIRSTEvent");
            DropForeignKey("dbo.DistrictRanking", "RALVIDOREventIdDCMP", "dbo.FIRSTEvent");
            DropForeignKey("dbo.AwardAssignment", "RALVIDORAwardId", "dbo.Award");
            // EventParticipant references Alliance by the pair (RALVIDOREventId, AllianceNumber), so
            // Alliance must be dropped after EventParticipant.
            DropForeignKey("dbo.EventParticipant", new[] { "RALVIDOREventId", "AllianceNumber" }, "dbo.Alliance");
            // A column array is resolved to the conventional index name, for example {
            // "RALVIDOREventId", "RALVIDORTeamId" } gives IX_RALVIDOREventId_RALVIDORTeamId.
            DropIndex("dbo.EventNote", new[] { "RALVIDOREventId" });
            // Same table, two indexes: this one covers the composite key and the next covers
            // RALVIDOREventId alone, matching the two constraints dropped above.
            DropIndex("dbo.TeamRanking", new[] { "RALVIDOREventId", "RALVIDORTeamId" });
            DropIndex("dbo.TeamRanking", new[] { "RALVIDOREventId" });
            DropIndex("dbo.ScheduleParameterCycle", new[] { "RALVIDORScheduleParameterDayId" });
            DropIndex("dbo.ScheduleParameterBreak", new[] { "RALVIDORScheduleParameterDayId" });
            DropIndex("dbo.ScheduleParameterDay", new[] { "RALVIDORScheduleParameterId" });
            DropIndex("dbo.ScheduleParameter", new[] { "RALVIDOREventId" });
            DropIndex("dbo.Resource", new[] { "RALVIDORResourceGroupId" });
            DropIndex("dbo.Resource", new[] { "PeopleId" });
            DropIndex("dbo.ResourceAssignment", new[] { "RALVIDORResourceId" });
            DropIndex("dbo.ResourceAssignment", new[] { "RALVIDOREventId" });
            DropIndex("dbo.MatchStationStatus", new[] { "RALVIDOREventId", "RALVIDORTeamId" });
            DropIndex("dbo.MatchStationStatus", new[] { "RALVIDORMatchId" });
            DropIndex("dbo.MatchStationLog", new[] { "RALVIDOREventId", "RALVIDORTeamId" });
            DropIndex("dbo.MatchStationLog", new[] { "RALVIDORMatchId" });
            DropIndex("dbo.ScheduleStation", new[] { "RALVIDOREventId", "RALVIDORTeamId" });
            DropIndex("dbo.ScheduleStation", new[] { "RALVIDORScheduleDetailId" });
            // A three-column array resolves to IX_RALVIDOREventId_TournamentLevel_MatchNumber; the
            // columns must be listed in the order the index was built with.
            DropIndex("dbo.ScheduleDetail", new[] { "RALVIDOREventId", "TournamentLevel", "MatchNumber" });
            DropIndex("dbo.Match", new[] { "RALVIDOREventId" });
            // Given as a string, the name is used exactly as written rather than derived from
            // columns, because this index does not carry the conventional name.
            DropIndex("dbo.Match", "IX_ScheduleDetail_PlayNumber");
            DropIndex("dbo.Tournament", new[] { "DivisionRALVIDOREventId" });
            DropIndex("dbo.Tournament", new[] { "TournamentId" });
            DropIndex("dbo.Region", new[] { "RALVIDORSeasonId" });
            DropIndex("dbo.DistrictRanking", new[] { "RALVIDOREventIdDCMP" });
            DropIndex("dbo.DistrictRanking", new[] { "RALVIDOREventId2" });
            DropIndex("dbo.DistrictRanking", new[] { "RALVIDOREventId1" });
            DropIndex("dbo.DistrictRanking", new[] { "RALVIDORSeasonId" });
            DropIndex("dbo.DistrictRanking", new[] { "RALVIDORRegionId" });
            DropIndex("dbo.DistrictRanking", new[] { "RALVIDORTeamId" });
            DropIndex("dbo.Team", new[] { "RALVIDORHomeCMPId" });
            DropIndex("dbo.Team", new[] { "TeamId" });
            DropIndex("dbo.Team", new[] { "RALVIDORRegionId" });
            // Likewise dropped by explicit name; a column-array form would produce a different
            // conventional name and fail to find it.
            DropIndex("dbo.Team", "IX_RALVIDORSeasonIdTeamNumber");
            DropIndex("dbo.AwardAssignment", new[] { "RALVIDORTeamId" });
            DropIndex("dbo.AwardAssignment", new[] { "RALVIDOREventId" });
            DropIndex("dbo.AwardAssignment", new[] { "RALVIDORAwardId" });
            DropIndex("dbo.Award", new[] { "RALVIDORSeasonId" });
            DropIndex("dbo.EventRegistration", new[] { "CMPQualifyingEventId" });
            DropIndex("dbo.EventRegistration", new[] { "CMPQualifyingAwardId" });
            DropIndex("dbo.EventRegistration", new[] { "RALVIDORTeamId" });
            DropIndex("dbo.EventRegistration", new[] { "RALVIDOREventId" });
            DropIndex("dbo.FIRSTEvent", new[] { "EventId" });
            DropIndex("dbo.FIRSTEvent", new[] { "RALVIDORRegionId" });
            DropIndex("dbo.FIRSTEvent", new[] { "RALVIDORSeasonId" });
            DropIndex("dbo.FIRSTEvent", new[] { "RALVIDOREventId" });
            DropIndex("dbo.EventParticipant", new[] { "RALVIDORTeamId" });
            DropIndex("dbo.EventParticipant", new[] { "RALVIDOREventId", "AllianceNumber" });
            DropIndex("dbo.Alliance", new[] { "RALVIDOREventId" });
            // Tables come last, once the constraints above are gone. These three first tables
            // appear in none of the foreign keys or indexes dropped here.
            DropTable("dbo.SystemConfigValue");
            DropTable("dbo.RALVIDORSystemLog");
            DropTable("dbo.FieldApiAuth");
            DropTable("dbo.EventNote");
            DropTable("dbo.TeamRanking");
            DropTable("dbo.ScheduleParameterCycle");
            DropTable("dbo.ScheduleParameterBreak");
            DropTable("dbo.ScheduleParameterDay");
            DropTable("dbo.ScheduleParameter");
            DropTable("dbo.Resource");
            DropTable("dbo.ResourceAssignment");
            DropTable("dbo.MatchStationStatus");
            DropTable("dbo.MatchStationLog");
            DropTable("dbo.ScheduleStation");
            DropTable("dbo.ScheduleDetail");
            DropTable("dbo.Match");
            // Tournament is dropped here, after its self-reference and the FIRSTEvent and
            // AwardAssignment references into it were removed above.
            DropTable("dbo.Tournament");
            DropTable("dbo.Season");
            DropTable("dbo.Region");
            DropTable("dbo.DistrictRanking");
            DropTable("dbo.Team");
            DropTable("dbo.AwardAssignment");
            DropTable("dbo.Award");
            DropTable("dbo.EventRegistration");
            // FIRSTEvent, EventParticipant and Alliance go at the end, because the most foreign
            // keys above pointed into them.
            DropTable("dbo.FIRSTEvent");
            DropTable("dbo.EventParticipant");
            DropTable("dbo.Alliance");
        }
    }
}
