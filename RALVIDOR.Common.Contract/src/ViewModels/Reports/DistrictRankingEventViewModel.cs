/*
 * Report row for district ranking at an event: rank, team number, total points split into
 * qualification, playoff, alliance and award points, and three high scores, all ints.
 */
namespace RALVIDOR.Common.Contract.ViewModels.Reports
{
    public class DistrictRankingEventViewModel
    {
        public int Rank { get; set; }
        public int TeamNumber { get; set; }
        public int TotalPoints { get; set; }
        public int QualPoints { get; set; }
        public int PlayoffPoints { get; set; }
        public int AlliancePoints { get; set; }
        public int AwardPoints { get; set; }
        public int HighScore1 { get; set; }
        public int HighScore2 { get; set; }
        public int HighScore3 { get; set; }
    }
}
