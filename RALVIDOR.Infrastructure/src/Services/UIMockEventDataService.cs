/*
 * Answers every read with a newly created empty collection or a default-constructed object, and
 * ignores every save, clear, delete, activate, purge and upload request. It keeps no fields, so
 * data passed to SaveTeams, SaveSchedule and the like is never seen again: a later GetTeams or
 * GetSchedule still returns an empty collection. Because each call builds a fresh instance,
 * callers may add to or bind the returned collections without affecting any later result.
 */
using System.Collections.ObjectModel;
using RALVIDOR.Contract;

namespace RALVIDOR.Infrastructure.Services
{
    /// <summary>
    /// Parameters such as eventId, tournamentLevel, year and count are never read, so any value,
    /// including zero or a negative number, gives the same result.
    /// </summary>
    public class UIMockEventDataService : IUIEventDataService
    {
        #region IUIEventDataService Members

        public ObservableCollection<ScheduleDetailInfo> GetCurrentSchedule(int eventId, int tournamentLevel)
        {
            return new ObservableCollection<ScheduleDetailInfo>();
        }

        /// <summary>
        /// Count is ignored: asking for eight alliances still yields an empty collection, not eight
        /// blank entries.
        /// </summary>
        public ObservableCollection<AllianceInfo> GetAlliances(int eventId, int count)
        {
            return new ObservableCollection<AllianceInfo>();
        }

        public ObservableCollection<ScheduleDetailInfo> GetSchedule(int eventId, int tournamentLevel)
        {
            return new ObservableCollection<ScheduleDetailInfo>();
        }

        public ObservableCollection<AwardInfo> GetAwards(int eventId)
        {
            return new ObservableCollection<AwardInfo>();
        }

        public ObservableCollection<TeamRankingInfo> GetRanks(int eventId)
        {
            return new ObservableCollection<TeamRankingInfo>();
        }

        public ObservableCollection<FIRSTEventInfo> GetEvents(int year)
        {
            return new ObservableCollection<FIRSTEventInfo>();
        }

        public ObservableCollection<TeamInfo> GetTeams(int eventId)
        {
            return new ObservableCollection<TeamInfo>();
        }

        /// <summary>
        /// Never returns null: any teamId, known or not, yields a new TeamInfo whose properties
        /// hold whatever defaults that type's constructor sets.
        /// </summary>
        public TeamInfo GetTeam(int teamId)
        {
            return new TeamInfo();
        }

        public BracketInfo GetBracket(int eventId)
        {
            return new BracketInfo();
        }

        public void SaveAlliances(int eventId, ObservableCollection<AllianceInfo> alliances)
        {
        }

        public void SaveEvents(ObservableCollection<FIRSTEventInfo> events)
        {
        }

        public void SaveSchedule(int eventId, int tournamentLevel, ObservableCollection<ScheduleDetailInfo> schedule)
        {
        }
        public void DeleteSchedule(int eventId, int tournamentLevel)
        {
        }
        public void SaveMatch(int eventId, int tournamentLevel, MatchInfo match)
        {
        }

        public void SaveRanks(int eventId, ObservableCollection<TeamRankingInfo> ranks)
        {
        }

        public void SaveTeams(int eventId, ObservableCollection<TeamInfo> teams)
        {
        }

        public void SaveAwards(ObservableCollection<AwardInfo> awards)
        {
        }

        public void PurgeTournamentData(int eventId)
        {
        }

        public void ClearAwards(int eventId)
        {
        }

        public void ActivateSchedule(int eventId, int tournamentLevel)
        {
        }

        /// <summary>
        /// Both backup calls return a fresh BackupDatabaseResponse without copying any data, so its
        /// fields hold only the type's defaults.
        /// </summary>
        public BackupDatabaseResponse BackupDatabase()
        {
            return new BackupDatabaseResponse();
        }

        public BackupDatabaseResponse IncrementalBackupDatabase()
        {
            return new BackupDatabaseResponse();
        }

        public void ClearAlliances(int eventId)
        {
        }

        public void SaveMatches(int eventId, int tournamentLevel, ObservableCollection<MatchInfo> matches)
        {
        }

        public ObservableCollection<ScheduleDetailInfo> GetScheduleByTeamId(int eventId, int tournamentLevel)
        {
            return new ObservableCollection<ScheduleDetailInfo>();
        }

        public void ClearRanks(int eventId)
        {
        }

        /// <summary>
        /// The byte array is neither read nor stored, so a null or empty payload behaves the same
        /// as a full one.
        /// </summary>
        public void UploadEventData(int eventId, string eventCode, byte[] data)
        {
        }

        public ObservableCollection<TeamInfo> GetCurrentTeams()
        {
            return new ObservableCollection<TeamInfo>();
        }

        public FIRSTEventInfo GetCurrentEvent()
        {
            return new FIRSTEventInfo();
        }

        public ObservableCollection<TeamRankingInfo> GetTeamsByCoopertition(int eventId)
        {
            return new ObservableCollection<TeamRankingInfo>();
        }

        /// <summary>
        /// The request is not inspected, and every call returns a new FileInfoResponse with default
        /// contents.
        /// </summary>
        public FileInfoResponse GetBackupFile(FileInfoRequest request)
        {
            return new FileInfoResponse();
        }

        #endregion
    }
}
