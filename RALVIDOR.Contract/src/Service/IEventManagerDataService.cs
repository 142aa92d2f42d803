/*
 * Declares the request-reply WCF contract for reading and writing event data: events, teams,
 * ranks, alliances, schedules, matches, awards, brackets, backups and uploads. None of the
 * operations is one-way, so every caller waits for a result object. Lookups and a few other calls
 * return an EventManagerResponse, writes return a SaveResponse, and the backup and file calls have
 * their own response types. Most operations take an event id, and the schedule ones also take a
 * tournament level. Each operation carries the NetDataContract attribute next to
 * OperationContract.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace RALVIDOR.Contract.Service
{
    [ServiceContract]
    public interface IEventManagerDataService
    {
        #region Event
        /// <summary>
        /// Takes no tournament level, unlike GetSchedule below, so the caller cannot choose which
        /// level's schedule comes back here.
        /// </summary>
        [NetDataContract]
        [OperationContract]
        EventManagerResponse GetCurrentSchedule(int eventId, string scoreCode);

        [NetDataContract]
        [OperationContract]
        SaveResponse ClearAlliances(int eventId);

        [NetDataContract]
        [OperationContract]
        SaveResponse ClearRanks(int eventId);

        [NetDataContract]
        [OperationContract]
        EventManagerResponse GetAlliances(int eventId);

        [NetDataContract]
        [OperationContract]
        SaveResponse SaveAlliances(int eventId, List<AllianceInfo> alliances);

        [NetDataContract]
        [OperationContract]
        EventManagerResponse GetSchedule(int eventId, int tournamentLevel, string scoreCode);

        [NetDataContract]
        [OperationContract]
        EventManagerResponse GetScheduleByTeamId(int eventId, int tournamentLevel, string scoreCode);

        /// <summary>
        /// Keyed by year rather than by event id, while GetCurrentEvent takes no argument at all.
        /// </summary>
        [NetDataContract]
        [OperationContract]
        EventManagerResponse GetEvents(int year);

        [NetDataContract]
        [OperationContract]
        EventManagerResponse GetCurrentEvent();

        /// <summary>
        /// Takes a list of event records and no separate event id.
        /// </summary>
        [NetDataContract]
        [OperationContract]
        SaveResponse SaveEvents(List<FIRSTEventInfo> events);
        #endregion

        #region Teams
        /// <summary>
        /// Returns an EventManagerResponse rather than the SaveResponse that the clearing calls
        /// return, so callers must read its result as that type.
        /// </summary>
        [NetDataContract]
        [OperationContract]
        EventManagerResponse PurgeTournamentData(int eventId);

        [NetDataContract]
        [OperationContract]
        EventManagerResponse GetTeams(int eventId);

        [NetDataContract]
        [OperationContract]
        EventManagerResponse GetCurrentTeams();

        [NetDataContract]
        [OperationContract]
        EventManagerResponse GetRanks(int eventId);

        [NetDataContract]
        [OperationContract]
        EventManagerResponse GetTeamsByCoopertition(int eventId);

        [NetDataContract]
        [OperationContract]
        SaveResponse SaveTeams(int eventId, List<TeamInfo> teams);

        [NetDataContract]
        [OperationContract]
        SaveResponse SaveRanks(int eventId, List<TeamRankingInfo> ranks);

        #endregion

        #region Schedule
        /// <summary>
        /// SaveMatch and SaveMatches take the same event and level pair; the single form takes one
        /// MatchInfo and the plural form takes a list.
        /// </summary>
        [NetDataContract]
        [OperationContract]
        SaveResponse SaveMatch(int eventId, int trournamentLevel, MatchInfo match);

        [NetDataContract]
        [OperationContract]
        SaveResponse SaveMatches(int eventId, int trournamentLevel, List<MatchInfo> matches);

        [NetDataContract]
        [OperationContract]
        SaveResponse SaveScheduleItem(int eventId, int tournamentLevel, List<ScheduleDetailInfo> schedule);
        #endregion

        #region Award & Elimination
        [NetDataContract]
        [OperationContract]
        EventManagerResponse GetAwards(int eventId);

        /// <summary>
        /// The elimination type is a plain int, so this contract does not limit it to any set of
        /// values.
        /// </summary>
        [NetDataContract]
        [OperationContract]
        EventManagerResponse GetBracket(int eventId, int eliminationType);

        [NetDataContract]
        [OperationContract]
        SaveResponse SaveAwards(List<AwardInfo> awards);

        [NetDataContract]
        [OperationContract]
        SaveResponse ClearAwards(int eventId);
        #endregion

        #region System
        [NetDataContract]
        [OperationContract]
        SaveResponse ActivateSchedule(int eventId, int tournamentLevel);

        [NetDataContract]
        [OperationContract]
        SaveResponse SaveSchedule(int eventId, int tournamentLevel, List<ScheduleDetailInfo> schedule);

        [NetDataContract]
        [OperationContract]
        SaveResponse DeleteSchedule(int eventId, int tournamentLevel);

        /// <summary>
        /// Both backup calls take only the secondaryBackupLocation string and return a
        /// BackupDatabaseResponse, and GetBackupFile fetches the file described by a
        /// FileInfoRequest.
        /// </summary>
        [NetDataContract]
        [OperationContract]
        BackupDatabaseResponse BackupDatabase(string secondaryBackupLocation);

        [NetDataContract]
        [OperationContract]
        FileInfoResponse GetBackupFile(FileInfoRequest file);


        [NetDataContract]
        [OperationContract]
        BackupDatabaseResponse IncrementalBackupDatabase(string secondaryBackupLocation);

        /// <summary>
        /// This is the only operation here that takes both an event id and an event code, and the
        /// payload goes as one raw byte array in a single call.
        /// </summary>
        [NetDataContract]
        [OperationContract]
        SaveResponse UploadData(int eventId, string eventCode, byte[] data);
        #endregion
    }
}
