/*
 * Report row for match cycle times, every field preformatted text: match label, start and end,
 * referee commit and elapsed time, cycle time, and averages for the tournament level.
 */
namespace RALVIDOR.Common.Contract.ViewModels.Reports
{
    public class CycleTimeViewModel
    {
        public string Description { get; set; }
        public string MatchNumberAndPlay { get; set; }
        public string MatchStart { get; set; }
        public string MatchEnd { get; set; }
        public string RefCommitTime { get; set; }
        public string RefElapsedTime { get; set; }
        public string CycleTime { get; set; }
        /// <summary>
        /// The two averages are per tournament level, so rows of the same level repeat the same
        /// values.
        /// </summary>
        public string TournamentLevelAverageCycleTime { get; set; }
        public string TournamentLevelAverageRefElapsedTime { get; set; }
    }
}
