using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.DataModel.TablesV1;
using System;
using System.Collections.Generic;

namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// Report-facing queries; most take the event id, and many also take a tournament level.
    /// </summary>
    public interface IReportsDataService : IEventBaseDataService
    {
        /// <summary>
        /// Get All Fix and CoR Events
        /// </summary>
        /// <returns>This entire eventual result should be ordered by Name and Type</returns>
        List<FIRSTEventViewModel> GetAllSeasonEvents();

        /// <summary>
        /// Get FIRSTEvent info with some schedule details
        /// </summary>
        /// <param name="RALVIDOREventId"></param>
        /// <returns></returns>
        List<FIRSTEventViewModel> GetSingleEventWithScheduleInfo(Guid RALVIDOREventId, TournamentLevel tourneyLevel);

        /// <summary>
        /// Get FIRSTEvent info with Qual stats
        /// </summary>
        /// <param name="RALVIDOREventId"></param>
        /// <returns></returns>
        List<FIRSTEventViewModel> GetSingleEventWithQualMatchProgress(Guid RALVIDOREventId);

        /// <summary>
        /// Get FIRSTEvent info with Bypass count
        /// </summary>
        /// <param name="RALVIDOREventId"></param>
        /// <returns></returns>
        List<FIRSTEventViewModel> GetSingleEventWithBypassCount(Guid RALVIDOREventId, TournamentLevel tourneyLevel);

        /// <summary>
        /// Gets an event with TeamWPAKeys included and Ordered by Name / Type
        /// </summary>
        /// <param name="RALVIDOREventId"></param>
        /// <returns></returns>
        List<FIRSTEventViewModel> GetSingleEvent(Guid RALVIDOREventId);

        /// <summary>
        /// Unlike GetAllEventTeams, this takes no event id.
        /// </summary>
        List<TeamViewModel> GetAllSeasonTeams();

        /// <summary>
        /// Get Teams for one Event
        /// </summary>
        /// <returns>This entire eventual result should be ordered by TeamNumber</returns>
        List<TeamViewModel> GetAllEventTeams(Guid RALVIDOREventId);

        /// <summary>
        /// The schedule is returned for one tournament level at a time.
        /// </summary>
        List<ScheduleDetailViewModel> GetSchedule(Guid RALVIDOREventId, TournamentLevel tourneyLevel);

        List<AnnouncerScheduleViewModel> GetAnnouncerSchedule(Guid RALVIDOREventId, TournamentLevel tourneyLevel);

        List<BypassViewModel> GetBypassSchedule(Guid RALVIDOREventId, TournamentLevel tourneyLevel);

        List<CardsViewModel> GetCardsSchedule(Guid RALVIDOREventId, TournamentLevel tourneyLevel);

        /// <summary>
        /// Same inputs as GetSchedule, but the result is organised per team.
        /// </summary>
        List<ScheduleDetailViewModel> GetScheduleByTeam(Guid RALVIDOREventId, TournamentLevel tourneyLevel);

        /// <summary>
        /// Takes no tournament level, unlike GetAnnouncerSchedule.
        /// </summary>
        List<AnnouncerScheduleViewModel> GetAnnouncerScheduleFourAllianceStyle(Guid RALVIDOREventId);

        /// <summary>
        /// Returns a single count, with the level fixed to qualifications.
        /// </summary>
        int GetQualMatchesPerTeam(Guid RALVIDOREventId);

        List<TeamRankingViewModel> GetEventQualRankings(Guid RALVIDOREventId);

        List<AllianceRankingViewModel> GetAllianceRankings(Guid RALVIDOREventId);

        List<DistrictRankingEventViewModel> GetDistrictRankingsForEvent(Guid RALVIDOREventId);

        /// <summary>
        /// Can take a while, because it includes Organization (TeamWPAKeys)
        /// </summary>
        /// <returns></returns>
        List<TeamListWPAViewModel> GetWPAsAndStatus(Guid RALVIDOREventId, bool hideKeys);

        List<ScheduleDetailViewModel> MatchResultsSchedule(Guid RALVIDOREventId, TournamentLevel tourneyLevel);

        /// <summary>
        /// When dayNumber is null, the query is not limited to one day.
        /// </summary>
        List<AwardViewModel> GetAwardAssignments(Guid RALVIDOREventId, AwardDayType? dayNumber = null);

        List<AwardEligibilityViewModel> GetAwardEligibilityReportFormat(Guid RALVIDOREventId);

        List<CouponViewModel> GetAllianceCoupons(Guid RALVIDOREventId);

        /// <summary>
        /// Returns raw EventParticipant records rather than a view model.
        /// </summary>
        List<EventParticipant> GetAllianceParticipants(Guid RALVIDOREventId);

        /// <summary>
        /// The cycle report is produced per tournament level.
        /// </summary>
        List<CycleTimeViewModel> GetCycleReport(Guid RALVIDOREventId, TournamentLevel tourneyLevel);

        List<BracketViewModel> GetPlayoffBracket(Guid RALVIDOREventId);
    }

    /// <summary>
    /// Persistence behind the reports data service; it returns table rows as well as view models.
    /// </summary>
    public interface IReportsRepository : IEventBaseRepository, IDisposable
    {
        List<FIRSTEventViewModel> GetAllSeasonEvents();

        /// <summary>
        /// Returns the FIRSTEvent table row itself, whereas the data service returns a list of view
        /// models.
        /// </summary>
        FIRSTEvent GetSingleEvent(Guid RALVIDOREventId);

        TournamentType GetTournamentType(Guid RALVIDOREventId);

        /// <summary>
        /// Optionally include data that's only on the FIRSTEvent record
        /// </summary>
        /// <param name="RALVIDOREventId"></param>
        /// <returns></returns>
        List<TeamViewModel> GetAllSeasonTeams(Guid? RALVIDOREventId);

        /// <summary>
        /// Get ScheduleDetail info with Team objects populated
        /// </summary>
        /// <param name="RALVIDOREventId"></param>
        /// <param name="tourneyLevel"></param>
        /// <returns>ScheduleDetails Ordered by: 
        ///     - MatchNumber</returns>
        List<ScheduleDetail> GetScheduleDetails(Guid RALVIDOREventId, TournamentLevel tourneyLevel, Tuple<int, int> inclusiveMatchNumbers);

        /// <summary>
        /// Station rows are fetched by event and level with no match range.
        /// </summary>
        List<ScheduleStation> GetScheduleStations(Guid RALVIDOREventId, TournamentLevel tourneyLevel);

        /// <summary>
        /// Unlike GetQualMatchesPerTeam, this takes any tournament level.
        /// </summary>
        int MatchesPerTeam(Guid RALVIDOREventId, TournamentLevel tourneyLevel);

        /// <summary>
        /// Returns every schedule break within the given level.
        /// </summary>
        List<ScheduleParameterBreak> GetAllBreaksInTournamentLevel(Guid RALVIDOREventId, TournamentLevel tourneyLevel);

        /// <summary>
        /// Get the number of quals matches played for this event
        /// </summary>
        /// <param name="RALVIDOREventId"></param>
        /// <returns>Number of qual matches played</returns>
        int GetQualMatchesPlayedCount(Guid RALVIDOREventId);

        /// <summary>
        /// Calculate Count of Bypassed Team/Match requirements for an event
        /// </summary>
        /// <param name="RALVIDOREventId"></param>
        /// <returns>Count of Bypassed Team/Match requirements</returns>
        int BypassCount(Guid RALVIDOREventId, TournamentLevel tourneyLevel);

        /// <summary>
        /// This pulls back a TE Batch (Bypass Evaluate enum) + a few other fields
        /// that are useful for bypass evaluation and automation
        /// </summary>
        /// <param name="RALVIDOREventId"></param>
        /// <returns></returns>
        List<Match> GetAllMatches(Guid RALVIDOREventId, TournamentLevel tourneyLevel);

        /// <summary>
        /// Same as for Match, used for consolidated bypass runs
        /// </summary>
        /// <param name="RALVIDOREventId"></param>
        /// <returns></returns>
        List<MatchStationStatus> GetAllMatchStationStatuses(Guid RALVIDOREventId, TournamentLevel tourneyLevel);

        /// <summary>
        /// Checks ScheduleDetails to see if there are any rows in schedule details which are not empty,
        /// and also that they match the level that has been selected (i.e. qual, sf, qf, finals)
        /// </summary>
        /// <param name="RALVIDOREventId"></param>
        /// <param name="tourneyLevel"></param>
        /// <returns></returns>
        bool TournamentLevelHasPlayableSchedule(Guid RALVIDOREventId, TournamentLevel tourneyLevel);

        int GetQualMatchesPerTeam(Guid RALVIDOREventId);

        List<TeamRankingViewModel> GetEventQualRankings(Guid RALVIDOREventId);

        List<DistrictRankingEventViewModel> GetDistrictRankingsForEvent(Guid RALVIDOREventId);

        /// <summary>
        /// Looks up one match by event, level and match number.
        /// </summary>
        RALVIDOR.DataModel.TablesV1.Match GetSingleMatch(Guid RALVIDOREventId, TournamentLevel tourneyLevel, int matchNumber);

        /// <summary>
        /// Read-in from Awards.csv for the report 'cheat-sheet' of who got which award
        /// </summary>
        /// <param name="RALVIDOREventId"></param>
        /// <param name="dayNumber"></param>
        /// <returns></returns>
        List<AwardViewModel> GetAwardAssignments(Guid RALVIDOREventId, AwardDayType? dayNumber = null);

        List<EventParticipant> GetAllianceParticipants(Guid RALVIDOREventId);

        List<AllianceRankingViewModel> GetAllianceRankings(Guid RALVIDOREventId);

        /// <summary>
        /// Returns Alliance table rows, while GetAllianceRankings returns view models.
        /// </summary>
        List<Alliance> GetAlliances(Guid RALVIDOREventId);

        /// <summary>
        /// Returns the scheduled days for the given level.
        /// </summary>
        List<ScheduleParameterDay> GetScheduleParameterDays(Guid RALVIDOREventId, TournamentLevel tourneyLevel);
    }
}
