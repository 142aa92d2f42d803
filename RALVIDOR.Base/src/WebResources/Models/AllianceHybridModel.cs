/*
 * Property bag for one alliance, holding its name and number, the team in each slot, and the rank,
 * average, win and loss figures for each playoff stage.
 */
namespace RALVIDOR.Base.WebResources.Models
{
    public class AllianceHybridModel
    {
        public string name { get; set; }
        public int number { get; set; }

        /// <summary>
        /// Slot values are nullable, so an unfilled position stays null rather than reading as team
        /// 0.
        /// </summary>
        public int? captain { get; set; }
        public int? round1 { get; set; }
        public int? round2 { get; set; }
        public int? round3 { get; set; }
        public int? backup { get; set; }
        public int? backupReplaced { get; set; }

        public int? OfRank { get; set; }
        public decimal? OfAverage { get; set; }
        public int? QfRank { get; set; }
        public decimal? QfAverage { get; set; }

        public int? SfRank { get; set; }
        public decimal? SfAverage { get; set; }
        public int? SfMatchesPlayed { get; set; }

        /// <summary>
        /// Unlike the nullable rank and average fields above, these sort keys are plain decimals
        /// that read 0 when never set.
        /// </summary>
        public decimal SfSortOrder1 { get; set; }
        public decimal SfSortOrder2 { get; set; }
        public decimal SfSortOrder3 { get; set; }
        public decimal SfSortOrder4 { get; set; }
        public decimal SfSortOrder5 { get; set; }
        public decimal SfSortOrder6 { get; set; }

        /// <summary>
        /// The win and loss counts are nullable, so a stage with no record stays null rather than
        /// 0.
        /// </summary>
        public int? FinalsWins { get; set; }

        public int? OfWins { get; set; }
        public int? OfLosses { get; set; }

        public int? QfWins { get; set; }
        public int? QfLosses { get; set; }

        public int? SfWins { get; set; }
        public int? SfLosses { get; set; }

        public int? FinalsLosses { get; set; }
    }
}
