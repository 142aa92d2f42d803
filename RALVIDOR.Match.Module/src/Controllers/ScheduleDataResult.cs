/*
 * Carries schedule results as one DataResult: schedule details, matches, teams, rankings, a
 * separate qualification schedule and a database backup response, plus a CalculateRanks flag. Each
 * collection starts as an empty ObservableCollection and the backup response as a new instance, so
 * a reader gets a non-null value unless a setter has stored null. The setters replace the whole
 * collection rather than its contents, so anything still holding the old instance keeps seeing the
 * old items.
 */
using System.Collections.ObjectModel;
using RALVIDOR.Contract;
using RALVIDOR.Infrastructure.Views;
namespace RALVIDOR.Match.Module.Controllers
{
    /// <summary>
    /// Provides a generic struct for returning the match schedule
    /// </summary>
    public class ScheduleDataResult:DataResult
    {
        private ObservableCollection<ScheduleDetailInfo> _scheduleCollection = 
                new ObservableCollection<ScheduleDetailInfo>();

       private ObservableCollection<MatchInfo> _matchCollection =
                new ObservableCollection<MatchInfo>();

        private ObservableCollection<TeamInfo> _teamCollection =
                new ObservableCollection<TeamInfo>();

        private ObservableCollection<TeamRankingInfo> _rankCollection = 
                new ObservableCollection<TeamRankingInfo>();

        /// <summary>
        /// Kept apart from the schedule collection above although both hold ScheduleDetailInfo
        /// items; nothing in this class copies items from one to the other.
        /// </summary>
        private ObservableCollection<ScheduleDetailInfo> _qualSchedule =
                new ObservableCollection<ScheduleDetailInfo>();

        private BackupDatabaseResponse _backupResponse = new BackupDatabaseResponse();


        /// <summary>
        /// Defaults to false; the result only carries this flag and acts on it nowhere itself.
        /// </summary>
        private bool _calculateRanks = false;

        public bool CalculateRanks
        {
            get { return _calculateRanks; }
            set { _calculateRanks = value; }
        }
        public ObservableCollection<ScheduleDetailInfo> ScheduleCollection
        {
            get { return _scheduleCollection; }
            set { _scheduleCollection = value; }
        }

        public ObservableCollection<MatchInfo> MatchCollection
        {
            get { return _matchCollection; }
            set { _matchCollection = value; }
        }

        public ObservableCollection<TeamInfo> TeamCollection
        {
            get { return _teamCollection; }
            set { _teamCollection = value; }
        }

        public ObservableCollection<TeamRankingInfo> RankCollection
        {
            get { return _rankCollection; }
            set { _rankCollection = value; }
        }

        public ObservableCollection<ScheduleDetailInfo> QualificationSchedule
        {
            get { return _qualSchedule; }
            set { _qualSchedule = value; }
        }

        public BackupDatabaseResponse BackupResponse
        {
            get { return _backupResponse; }
            set { _backupResponse = value; }
        }
    }
}
