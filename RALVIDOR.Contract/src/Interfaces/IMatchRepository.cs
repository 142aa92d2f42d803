using Autofac.Features.OwnedInstances;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Interfaces.ViewItems;
using RALVIDOR.DataModel.TablesV1;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// WCF data contract over match storage. IMatchDataService builds on much of the same surface.
    /// </summary>
    [ServiceContract()]
    public interface IMatchRepository : IEventBaseRepository, IDisposable
    {
        /// <summary>
        /// Returns the match id with an int; with no schedule detail id, the current schedule
        /// detail is updated.
        /// </summary>
        Tuple<Guid, int> InsertOrUpdateMatch(FieldTypes fieldTypeParam, IDriverStationConfig[] driverStationsParam, byte[] defaultFieldConfigurationDetailsParam, byte[] defaultScoreDetailsParam, bool isPrestart);
        /// <summary>
        /// Overload with an explicit schedule detail id; IMatchDataService's comment uses it for
        /// tiebreaker matches.
        /// </summary>
        Tuple<Guid, int> InsertOrUpdateMatch(Guid scheduleDetailParam, FieldTypes fieldTypeParam, IDriverStationConfig[] driverStationsParam, byte[] defaultScoreDetailsParam, bool isPrestart);

        /// <summary>
        /// Adds an overtime match after the given match number.
        /// </summary>
        void InsertOvertimeMatch(int matchNumber);

        /// <summary>
        /// Returns the existing detail for the level and match number if found.
        /// </summary>
        ScheduleDetail CheckScheduleDetailExists(TournamentLevel levelParam, int matchNumberParam);


        void UpdateMatchAutoStart(Guid matchIdParam, DateTime timeParam);
        void UpdateMatchAutoEnd(Guid matchIdParam, DateTime timeParam);
        void UpdateMatchTeleopStart(Guid matchIdParam, DateTime timeParam);
        void UpdateMatchTeleopEnd(Guid matchIdParam, DateTime timeParam);
        void UpdateMatchRefCommit(Guid matchIdParam, DateTime timeParam);
        void UpdateMatchCancelMatch(Guid matchIdParam, DateTime timeParam);
        void UpdateMatchPostMatch(Guid matchIdParam, DateTime timeParam);

        TimeSpan? UpdateMatchCycleTime(Guid matchIdParam, TournamentLevel tourneyLevelParam);

        /// <summary>
        /// Keyed by team number; this feeds the cache that IMatchDataService reloads.
        /// </summary>
        Dictionary<int, EventParticipantStatus> SelectEventParticipantStatusCache();

        // We need to give them the ability to make an IEntity 
        // rather then give them the ability to access IEntity                                                    
        Owned<IMatchModuleScheduleViewItem>[] GetCurrentSchedule();
        /// <summary>
        /// Owned items must be disposed by the caller to end their lifetime scope.
        /// </summary>
        Owned<IMatchModuleMatchViewItem>[] GetCurrentResults();
        Owned<IMatchModuleMatchShowLogViewItem>[] GetLog(Guid matchIdParam, AllianceType allianceParam, StationType stationParam);
        Owned<IMatchModuleMatchViewItem> GetEmptyMatchModuleMatchViewItem();
        void UpdateMatch(Owned<IMatchModuleMatchViewItem> matchItem);
        void UpdateMatchReview(Owned<IMatchModuleMatchViewItem> reviewItem);

        /// <summary>
        /// One nullable alliance number per alliance side, null where no alliance is used.
        /// </summary>
        int?[] GetAllianceNumbers(Guid scheduleDetailParam);

        /// <summary>
        /// The variants differ only in how many related rows they load with the match.
        /// </summary>
        Match GetMatch(Guid matchIdParam);
        Match GetMatchWithScheduleDetail(Guid matchIdParam);

        /// <summary>
        /// All plays of one schedule detail, for matches that were replayed.
        /// </summary>
        List<Match> GetMatchAllPlaysByScheduleDetailId(Guid scheduleDetailIdParam);        

        Match GetMatchWithScheduleDetailAndStations(Guid matchIdParam);

        Match GetMatchByScheduleDetailId(Guid scheduleDetailIdParam);

        Match GetMatchByMatchNumber(int matchNumberParam, TournamentLevel levelParam);
        List<Match> GetMatchesInRange(TournamentLevel levelParam, int startInclusive, int endInclusive);
        /// <summary>
        /// Saves a whole match entity, unlike the view item overload above.
        /// </summary>
        void UpdateMatch(Match matchParam);

        Alliance GetAlliance(int allianceNumberParam);
        void UpdateAlliance(Alliance allianceParam);
        EventParticipant[] GetAllianceParticipants(int allianceNumberParam);

        ScheduleStation[] GetScheduleStations(int[] matchNumbersParam);
        /// <summary>
        /// Qualification stations are found by team id, playoff stations by alliance number.
        /// </summary>
        ScheduleStation[] GetQualificationScheduleStations(Guid teamIdParam);
        ScheduleStation[] GetPlayoffScheduleStations(int allianceNumberParam);
        void UpdateScheduleStations(ScheduleStation[] stationsParam);

        /// <summary>
        /// Used by the RALVIDOR Server when we are operating in the state of Match Play
        /// </summary>
        /// <param name="statusParams"></param>
        void UpdateMatchStationStatus(List<MatchStationStatus> statusParams);

        /// <summary>
        /// Returns every alliance, where GetAlliance fetches a single one.
        /// </summary>
        Alliance[] GetAlliances();

        /// <summary>
        /// Fetches the Alliance Numbers for the given match number
        /// Will return null if the match number is a normal qualification match (no alliances used in it)
        /// </summary>
        /// <param name="matchNumberParam"></param>
        /// <param name="typeParam"></param>
        /// <returns></returns>
        int? GetAllianceNumber(int matchNumberParam, AllianceType typeParam);

        /// <summary>
        /// Playoff details with no start time yet.
        /// </summary>
        ScheduleDetail[] GetPlayoffScheduleDetailWhereStartTimeIsNull();
        void UpdateScheduleDetails(ScheduleDetail[] detailsParam);

        ScheduleDetail GetPlayoffScheduleDetail(int matchNumberParam);
        void UpdateScheduleDetail(ScheduleDetail detailParam);
        ScheduleDetail GetScheduleDetail(Guid scheduleDetailIdParam);
        ScheduleDetail GetScheduleDetailAndStations(Guid scheduleDetailIdParam);


        /// <summary>
        /// Finds the previous match played on a particular event for a given level and field type.
        /// This does NOT include those which have not completed yet
        /// </summary>
        /// <param name="levelParam"></param>
        /// <param name="fieldTypeParam"></param>
        /// <returns></returns>
        Match GetPreviousMatch(TournamentLevel levelParam, FieldTypes fieldTypeParam);

        /// <summary>
        /// Saves a schedule detail and its match together in one call.
        /// </summary>
        void UpdateScheduleDetailAndMatch(ScheduleDetail scheduleDetailParam, Match matchParam);

        /// <summary>
        /// Gets the current played number for a match in the Schedule
        /// </summary>
        /// <param name="matchNumberParam"></param>
        /// <returns></returns>
        int GetPlayoffMatchPlayCount(int matchNumberParam);

        /// <summary>
        /// Timeout use per alliance, with notes added after a given match number.
        /// </summary>
        List<AllianceTimeoutStatus> TimeoutStatusPerAlliance();
        void InsertAllianceTimeoutNote(string allianceName, int afterMatchNumber);
    }
}
