using RALVIDOR.Contract;
using System.Collections.ObjectModel;

namespace RALVIDOR.Infrastructure.Services
{
    /// <summary>
    /// This service handles the interaction with the database using the data service proxy
    /// </summary>
    public interface IUIEventDataService
    {
        /// <summary>
        ///  Gets the alliances of the event
        /// </summary>
        /// <param name="eventId">event id</param>
        /// <param name="count">max count of alliances to return</param>
        ObservableCollection<AllianceInfo> GetAlliances(int eventId, int count);

        /// <summary>
        /// Schedules are kept per event and per tournament level.
        /// </summary>
        ObservableCollection<ScheduleDetailInfo> GetSchedule(int eventId, int tournamentLevel);

        ObservableCollection<ScheduleDetailInfo> GetScheduleByTeamId(int eventId, int tournamentLevel);

        ObservableCollection<AwardInfo> GetAwards(int eventId);

        ObservableCollection<TeamRankingInfo> GetRanks(int eventId);

        ObservableCollection<TeamRankingInfo> GetTeamsByCoopertition(int eventId);

        ObservableCollection<FIRSTEventInfo> GetEvents(int year);

        ObservableCollection<TeamInfo> GetTeams(int eventId);

        ObservableCollection<TeamInfo> GetCurrentTeams();

        FIRSTEventInfo GetCurrentEvent();

        TeamInfo GetTeam(int teamId);

        BracketInfo GetBracket(int eventId);

        /// <summary>
        /// Save Alliances to database/update alliances to dataservice
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="alliances"></param>
        void SaveAlliances(int eventId, ObservableCollection<AllianceInfo> alliances);

        void ClearAlliances(int eventId);

        void ClearRanks(int eventId);

        /// <summary>
        /// Saves events as one collection, unlike the other saves which take an event id.
        /// </summary>
        void SaveEvents(ObservableCollection<FIRSTEventInfo> events);

        /// <summary>
        /// Save the schedule to the db and update()/create dataservice event
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="schedule"></param>
        void SaveSchedule(int eventId, int tournamentLevel, ObservableCollection<ScheduleDetailInfo> schedule);

        /// <summary>
        /// Delete the selected schedule on the database and update dataservice
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="tournamentLevel"></param>
        void DeleteSchedule(int eventId, int tournamentLevel);

        /// <summary>
        /// SaveMatch writes one match; SaveMatches writes a batch for the same level.
        /// </summary>
        void SaveMatch(int eventId, int tournamentLevel, MatchInfo match);

        void SaveMatches(int eventId, int tournamentLevel, ObservableCollection<MatchInfo> matches);

        /// <summary>
        /// Save Ranks to database/update ranks to dataservice
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="ranks"></param>
        void SaveRanks(int eventId, ObservableCollection<TeamRankingInfo> ranks);

        void SaveTeams(int eventId, ObservableCollection<TeamInfo> teams);

        void SaveAwards(ObservableCollection<AwardInfo> awards);

        /// <summary>
        /// Removes the tournament data for the whole event; the clear calls each target one kind of
        /// data.
        /// </summary>
        void PurgeTournamentData(int eventId);

        void ClearAwards(int eventId);

        /// <summary>
        /// Marks the schedule for the given level as the active one.
        /// </summary>
        void ActivateSchedule(int eventId, int tournamentLevel);

        BackupDatabaseResponse BackupDatabase();

        /// <summary>
        /// Incremental backup returns the same response type as a full backup.
        /// </summary>
        BackupDatabaseResponse IncrementalBackupDatabase();

        /// <summary>
        /// Event data is passed as raw bytes with its event code.
        /// </summary>
        void UploadEventData(int eventId, string eventCode, byte[] data);

        FileInfoResponse GetBackupFile(FileInfoRequest request);
    }
}
