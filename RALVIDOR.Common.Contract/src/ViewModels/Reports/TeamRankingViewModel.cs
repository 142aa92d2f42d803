/*
 * Report row for a team's qualification ranking: rank and team number, rookie flags, record,
 * scores and six sort values. Most numeric fields are decimal, so averages and fractional values
 * fit.
 */
namespace RALVIDOR.Common.Contract.ViewModels.Reports
{
    public class TeamRankingViewModel
    {
        public int Rank { get; set; }
        public int TeamNumber { get; set; }
        public bool IsRookie { get; set; }
        /// <summary>
        /// Text, while IsRookie is a bool, so its value is whatever the report builder writes.
        /// </summary>
        public string IsHighRookieSeed { get; set; }
        /// <summary>
        /// Decimal rather than int, unlike Wins, Losses, Ties and DQ.
        /// </summary>
        public decimal MatchesPlayed { get; set; }
        public int DQ { get; set; }
        public decimal RankingScore { get; set; }
        public int Wins { get; set; }
        public int Losses { get; set; }
        public int Ties { get; set; }
        public decimal QualScoredTotal { get; set; }
        public decimal QualAverage { get; set; }
        /// <summary>
        /// Six tiebreak values, Sort1 to Sort6, each decimal.
        /// </summary>
        public decimal Sort1 { get; set; }
        public decimal Sort2 { get; set; }
        public decimal Sort3 { get; set; }
        public decimal Sort4 { get; set; }
        public decimal Sort5 { get; set; }
        public decimal Sort6 { get; set; }
    }
}
