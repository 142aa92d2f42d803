/*
 * Holds one team's ranking row at an event: rank, team, six sort-order values, win, loss and tie
 * counts, qualification average, DQ count and matches played.
 */
using RALVIDOR.DataModel.TablesV1;

namespace RALVIDOR.Common.Contract.ViewModels
{
    public class TeamEventRankingModel
    {
        public int Season { get; set; }

        public string TournamentCode { get; set; }

        public int Rank { get; set; }

        /// <summary>
        /// Team is a whole TeamAzure row rather than just a number, so filling this model needs the
        /// team record loaded.
        /// </summary>
        public TeamAzure Team { get; set; }

        public decimal SortOrder1 { get; set; }
        public decimal SortOrder2 { get; set; }
        public decimal SortOrder3 { get; set; }
        public decimal SortOrder4 { get; set; }
        public decimal SortOrder5 { get; set; }
        public decimal SortOrder6 { get; set; }
        public int Wins { get; set; }
        public int Losses { get; set; }
        public int Ties { get; set; }
        public decimal QualAverage { get; set; }

        /// <summary>
        /// DQ is an int count, not a flag.
        /// </summary>
        public int DQ { get; set; }
   
        public int MatchesPlayed { get; set; }
    }
}
