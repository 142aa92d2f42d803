/*
 * Holds one playoff alliance's report row: number, name, teams, card status, then for each round
 * its matches played, wins and losses, ranking, average points and sort-order values. Round groups
 * use the prefixes Of, Qf, Sf and F, and every statistic is nullable, so a round with no data
 * stays null rather than zero.
 */
using System;

namespace RALVIDOR.Common.Contract.ViewModels.Reports
{
    public class AllianceRankingViewModel
    {
        public Int32 Alliance { get; set; }
        public string AllianceName { get; set; }
        public string Teams { get; set; }
        public string AllianceCardCarry { get; set; }

        public Int32? OfMatchesPlayed { get; set; }
        public Int32? OfWins { get; set; }
        public Int32? OfLosses { get; set; }

        public Int32? QfMatchesPlayed { get; set; }
        public Int32? QfWins { get; set; }
        public Int32? QfLosses { get; set; }

        public Int32? SfMatchesPlayed { get; set; }
        public Int32? SfWins { get; set; }
        public Int32? SfLosses { get; set; }

        /// <summary>
        /// The F group has no matches played, ranking or average, only wins, losses and four sort
        /// orders.
        /// </summary>
        public Int32? FWins { get; set; }
        public Int32? FLosses { get; set; }

        public Int32? OfRanking { get; set; }
        public Decimal? OfPointsScoredAverage { get; set; }
        public Decimal? OfSortOrder1 { get; set; }
        public Decimal? OfSortOrder2 { get; set; }
        public Decimal? OfSortOrder3 { get; set; }
        public Decimal? OfSortOrder4 { get; set; }

        public Int32? QfRanking { get; set; }
        public Decimal? QfPointsScoredAverage { get; set; }
        public Decimal? QfSortOrder1 { get; set; }
        public Decimal? QfSortOrder2 { get; set; }
        public Decimal? QfSortOrder3 { get; set; }
        public Decimal? QfSortOrder4 { get; set; }

        public Int32? SfRanking { get; set; }
        public Decimal? SfPointsScoredAverage { get; set; }
        public Decimal? SfSortOrder1 { get; set; }
        public Decimal? SfSortOrder2 { get; set; }
        public Decimal? SfSortOrder3 { get; set; }
        public Decimal? SfSortOrder4 { get; set; }
        /// <summary>
        /// Sf carries six sort-order values where the other rounds carry four.
        /// </summary>
        public Decimal? SfSortOrder5 { get; set; }
        public Decimal? SfSortOrder6 { get; set; }

        public Decimal? FSortOrder1 { get; set; }
        public Decimal? FSortOrder2 { get; set; }
        public Decimal? FSortOrder3 { get; set; }
        public Decimal? FSortOrder4 { get; set; }
    }
}
