/*
 * Reverts the initial event schema through Entity Framework 6 code-first migrations. Down removes
 * the foreign keys first, then the indexes, then the tables, so no drop meets a constraint that
 * still depends on it. The designer part of this partial class supplies the migration Id and reads
 * the Target model from the resource file.
 */
using System.Data.Entity.Migrations;
namespace RALVIDOR.DataModel.MigrationsSELVIBEXDbEventContextV1
{
    public partial class InitialEventDB : DbMigration
    {
        /// <summary>
        /// Called when the database is migrated back past this migration. Each step assumes the
        /// objects created for it still exist, so a step that fails stops the rollback.
        /// </summary>
        public override void Down()
        {
            // EF6 builds a default constraint name from the dependent table, the principal table
            // and the column list. The composite ones must therefore list RALVIDOREventId and
            // RALVIDORTeamId in the same order they were created with.
            DropForeignKey("dbo.ScheduleParameterBreak", "RALVIDORScheduleParameterDayId", "dbo.ScheduleParameterDay");
            DropForeignKey("dbo.ScheduleParameterCycle", "RALVIDORScheduleParameterDayId", "dbo.ScheduleParameterDay");
            DropForeignKey("dbo.ScheduleParameterDay", "RALVIDORScheduleParameterId", "dbo.ScheduleParameter");
            DropForeignKey("dbo.TeamRanking", new[] { "RALVIDOREventId", "RALVIDORTeamId" }, "dbo.EventParticipant");
            DropForeignKey("dbo.MatchStationLog", "RALVIDORMatchId", "dbo.Match");
            DropForeignKey("dbo.MatchStationStatus", "RALVIDORMatchId", "dbo.Match");
            DropForeignKey("dbo.MatchStationStatus", new[] { "RALVIDOREventId", "RALVIDORTeamId" }, "dbo.EventParticipant");
            DropForeignKey("dbo.Match", "RALVIDORScheduleDetailId", "dbo.ScheduleDetail");
            DropForeignKey("dbo.ScheduleStation", "RALVIDORScheduleDetailId", "dbo.ScheduleDetail");
            DropForeignKey("dbo.ScheduleStation", new[] { "RALVIDOREventId", "RALVIDORTeamId" }, "dbo.EventParticipant");
            DropForeignKey("dbo.MatchStationLog", new[] { "RALVIDOREventId", "RALVIDORTeamId" }, "dbo.EventParticipant");
            DropForeignKey("dbo.EventParticipant", new[] { "RALVIDOREventId", "AllianceNumber" }, "dbo.Alliance");
            // Default index names are IX_ plus the column names joined by underscores. For
            // example, the next line targets IX_RALVIDORScheduleParameterDayId.
            DropIndex("dbo.ScheduleParameterCycle", new[] { "RALVIDORScheduleParameterDayId" });
            DropIndex("dbo.ScheduleParameterDay", new[] { "RALVIDORScheduleParameterId" });
            DropIndex("dbo.ScheduleParameterBreak", new[] { "RALVIDORScheduleParameterDayId" });
            DropIndex("dbo.TeamRanking", new[] { "RALVIDOREventId", "RALVIDORTeamId" });
            DropIndex("dbo.MatchStationStatus", new[] { "RALVIDOREventId", "RALVIDORTeamId" });
            DropIndex("dbo.MatchStationStatus", new[] { "RALVIDORMatchId" });
            DropIndex("dbo.ScheduleStation", new[] { "RALVIDOREventId", "RALVIDORTeamId" });
            DropIndex("dbo.ScheduleStation", new[] { "RALVIDORScheduleDetailId" });
            DropIndex("dbo.ScheduleDetail", new[] { "RALVIDOREventId", "TournamentLevel", "MatchNumber" });
            // Removed by its explicit name rather than by columns, so it must match the name the
            // index has in the database.
            DropIndex("dbo.Match", "IX_ScheduleDetail_PlayNumber");
            DropIndex("dbo.MatchStationLog", new[] { "RALVIDOREventId", "RALVIDORTeamId" });
            DropIndex("dbo.MatchStationLog", new[] { "RALVIDORMatchId" });
            DropIndex("dbo.EventParticipant", new[] { "RALVIDOREventId", "AllianceNumber" });
            // All foreign keys are gone by this point, so these tables no longer block one
            // another. Alliance, the target of the EventParticipant key, still goes last.
            DropTable("dbo.ScheduleParameterCycle");
            DropTable("dbo.ScheduleParameter");
            DropTable("dbo.ScheduleParameterDay");
            DropTable("dbo.ScheduleParameterBreak");
            DropTable("dbo.EventNoteHistorical");
            DropTable("dbo.EventNote");
            DropTable("dbo.AwardAssignmentHistorical");
            DropTable("dbo.AwardAssignment");
            DropTable("dbo.TeamRanking");
            DropTable("dbo.MatchStationStatus");
            DropTable("dbo.ScheduleStation");
            DropTable("dbo.ScheduleDetail");
            DropTable("dbo.Match");
            DropTable("dbo.MatchStationLog");
            DropTable("dbo.EventParticipant");
            DropTable("dbo.Alliance");
        }
    }
}
