using Autofac.Features.OwnedInstances;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Interfaces.ViewItems;
using RALVIDOR.DataModel.TablesV1;
using System;
using System.Collections.Generic;

namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// Service layer over IMatchRepository. Most members pass through, while the participant status
    /// is served from a cache.
    /// </summary>
    public interface IMatchDataService : IEventBaseDataService
    {
        /// <summary>
        /// First use an empty guid... which indicates to use the current schedule detail to update...
        /// </summary>
        /// <param name="fieldTypeParam"></param>
        /// <param name="driverStationsParam"></param>
        /// <param name="defaultFieldConfigurationDetailsParam"></param>
        /// <param name="defaultScoreDetailsParam"></param>
        /// <param name="isPrestart"></param>
        /// <returns></returns>
        Tuple<Guid, int> InsertOrUpdateMatch(FieldTypes fieldTypeParam, IDriverStationConfig[] driverStationsParam,
            byte[] defaultFieldConfigurationDetailsParam, byte[] defaultScoreDetailsParam, bool isPrestart);

        /// <summary>
        /// Then use a schedule detail, which indicates this is a tiebreaker match
        /// </summary>
        /// <param name="scheduleDetailParam"></param>
        /// <param name="fieldTypeParam"></param>
        /// <param name="driverStationsParam"></param>
        /// <param name="defaultScoreDetailsParam"></param>
        /// <param name="isPrestart"></param>
        /// <returns></returns>
        Tuple<Guid, int> InsertOrUpdateMatch(Guid scheduleDetailParam, FieldTypes fieldTypeParam,
            IDriverStationConfig[] driverStationsParam, byte[] defaultScoreDetailsParam, bool isPrestart);

        /// <summary>
        /// Each Update call stamps one phase time on the match identified by matchIdParam. Together
        /// they record the match lifecycle, from auto start to post.
        /// </summary>
        void UpdateMatchAutoStart(Guid matchIdParam, DateTime timeParam);
        void UpdateMatchAutoEnd(Guid matchIdParam, DateTime timeParam);
        void UpdateMatchTeleopStart(Guid matchIdParam, DateTime timeParam);
        void UpdateMatchTeleopEnd(Guid matchIdParam, DateTime timeParam);
        void UpdateMatchRefCommit(Guid matchIdParam, DateTime timeParam);
        void UpdateMatchCancelMatch(Guid matchIdParam, DateTime timeParam);
        void UpdateMatchPostMatch(Guid matchIdParam, DateTime timeParam);

        /// <summary>
        /// Nullable result; null means no cycle time could be worked out for this match.
        /// </summary>
        TimeSpan? UpdateMatchCycleTime(Guid matchIdParam, TournamentLevel tourneyLevelParam);

        void UpdateServerSchedules();
        void UpdateServerMatchResults();
        void UpdateServerRankings();
        void UpdateServerRALVIDORLogs();
        void UpdateServerEventNotes();
        void UpdateServerAlliances();

        /// <summary>
        /// Owned wrappers carry their Autofac lifetime, so the caller must dispose them once done.
        /// </summary>
        Owned<IMatchModuleMatchViewItem> GetEmptyMatchModuleMatchViewItem();
        void UpdateMatch(Owned<IMatchModuleMatchViewItem> matchItem);
        void UpdateMatchReview(Owned<IMatchModuleMatchViewItem> reviewItem);

        /// <summary>
        /// Refreshes the cache that GetEventParticipantStatus reads; call it after team status data
        /// changes, or reads may be stale.
        /// </summary>
        void ReloadEventParticipantStatusCache();

        /// <summary>
        /// Get the WPA key, card and alliance statuses of the team from the
        /// RALVIDOR cached values
        /// </summary>
        /// <param name="teamNumberParam"></param>
        /// <param name="wpaKeyParam"></param>
        /// <param name="wpaKeyStatusParam"></param>
        /// <param name="cardStatusQualParam"></param>
        /// <param name="cardStatusElimParam"></param>
        /// <param name="allianceNumber"></param>
        /// <returns></returns>
        bool GetEventParticipantStatus(int teamNumberParam, out string wpaKeyParam,
            out WPAKeyStatusType? wpaKeyStatusParam, out CardStatusType? cardStatusQualParam, out CardStatusType? cardStatusElimParam, out int? allianceNumber);

        /// <summary>
        /// Each element is Owned, so every item in the array needs disposing, not just the array.
        /// </summary>
        Owned<IMatchModuleScheduleViewItem>[] GetCurrentSchedule();

        Owned<IMatchModuleMatchViewItem>[] GetCurrentResults();

        Owned<IMatchModuleMatchShowLogViewItem>[] GetLog(Guid matchIdParam, AllianceType allianceParam, StationType stationParam);

        RALVIDOR.DataModel.TablesV1.Alliance[] GetAlliances();
        RALVIDOR.DataModel.TablesV1.Alliance GetAlliance(int allianceNumberParam);

        /// <summary>
        /// Fetches the Alliance Numbers for the given match number
        /// Will return null if the match number is a normal qualification match (no alliances used in it)
        /// </summary>
        /// <param name="matchNumberParam"></param>
        /// <param name="typeParam"></param>
        /// <returns></returns>
        int? GetAllianceNumber(int matchNumberParam, AllianceType typeParam);
        /// <summary>
        /// Nullable; null when the team belongs to no alliance.
        /// </summary>
        int? GetAllianceNumberFromTeamNumber(int teamNumber);
        RALVIDOR.DataModel.TablesV1.EventParticipant[] GetAllianceParticipants(int allianceNumberParam);

        /// <summary>
        /// Takes many match numbers, so several matches' stations come back in one call.
        /// </summary>
        ScheduleStation[] GetScheduleStations(int[] matchNumbersParam);
        void UpdateScheduleStations(ScheduleStation[] stationsParam);

        /// <summary>
        /// Compute how many total matches, including iterations
        /// 
        /// </summary>
        /// <param name="matchNumberParam"></param>
        /// <returns></returns>
        int GetPlayoffMatchPlayCount(int matchNumberParam);

        /// <summary>
        /// Looks up playoff schedule details by match number, not by id.
        /// </summary>
        ScheduleDetail GetPlayoffScheduleDetail(int matchNumberParam);
        void UpdateScheduleDetail(ScheduleDetail detailParam);
        void UpdateScheduleDetails(ScheduleDetail[] detailsParam);

        Match GetMatchByMatchNumber(int matchNumberParam, TournamentLevel levelParam);
        /// <summary>
        /// Returns playoff details that have no start time yet.
        /// </summary>
        ScheduleDetail[] GetPlayoffScheduleDetailWhereStartTimeIsNull();

        /// <summary>
        /// Both ends of the range are included, so for example a range from 3 to 5 returns matches
        /// 3, 4 and 5.
        /// </summary>
        List<Match> GetMatchesInRange(TournamentLevel levelParam, int startInclusive, int endInclusive);
        List<AllianceTimeoutStatus> TimeoutStatusPerAlliance();
        /// <summary>
        /// The note is anchored after the given match number; IMatchController's overload leaves
        /// that number for the implementation to supply.
        /// </summary>
        void InsertAllianceTimeoutNote(string allianceName, int afterMatchNumber);
    }
}
