/*
 * Declares the table and view sets that a per-event database context must expose, on top of
 * whatever IFMSDbContext already requires. The DbSet members are keyed, change-tracked entity
 * collections that can be queried, added to and saved. The DbQuery members are EF Core keyless
 * query types that can only be read. How each set maps to the database is left to the implementing
 * context.
 */
using RALVIDOR.DataModel.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.ViewsV1;
using Microsoft.EntityFrameworkCore;

namespace RALVIDOR.DataContext.Interfaces
{
    public interface IFRCDbEventContext : IFMSDbContext
    {
        DbSet<Alliance> Alliances { get; set; }
        DbSet<AwardAssignment> AwardAssignments { get; set; }
        DbSet<AwardAssignmentHistorical> AwardAssignmentsHistorical { get; set; }
        DbSet<AwardAssignmentJudges> AwardAssignmentJudges { get; set; }
        DbSet<EventParticipant> EventParticipants { get; set; }
        DbSet<EventNote> EventNotes { get; set; }
        DbSet<EventNoteHistorical> EventNotesHistorical { get; set; }
        DbSet<Match> Matches { get; set; }
        DbSet<MatchStationLog> MatchStationLogs { get; set; }
        DbSet<MatchStationStatus> MatchStationStatuses { get; set; }
        DbSet<ScheduleDetail> ScheduleDetails { get; set; }
        DbSet<ScheduleStation> Stations { get; set; }
        DbSet<TeamRanking> TeamRankings { get; set; }
        DbSet<DistrictRankingEvent> DistrictRankingEvents { get; set; }
        DbSet<ScheduleParameter> ScheduleParameters { get; set; }
        DbSet<ScheduleParameterDay> ScheduleParameterDays { get; set; }
        DbSet<ScheduleParameterBreak> ScheduleParameterBreaks { get; set; }
        DbSet<ScheduleParameterCycle> ScheduleParameterCycles { get; set; }
        /// <summary>
        /// DbQuery sets have no key, so rows read through them are not tracked and cannot be added,
        /// updated or removed through SaveChanges.
        /// </summary>
        DbQuery<ParticipantView> ParticipantsView { get; set; }
        DbQuery<AwardAssignmentView> AwardAssignmentsView { get; set; }
        DbQuery<AwardAssignmentHistoricalView> AwardAssignmentsHistoricalView { get; set; }
        DbQuery<AwardAssignmentJudgeView> AwardAssignmentJudgeView { get; set; }
    }
}
