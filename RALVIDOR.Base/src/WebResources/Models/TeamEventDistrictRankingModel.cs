/*
 * Property bag of one team's district point totals and its rank at a single event, as plain
 * integers.
 */
namespace RALVIDOR.Base.WebResources.Models
{
    public class TeamEventDistrictRankingModel
    {
        public int teamNumber { get; set; }
        public int eventRank { get; set; }
        public int totalPoints { get; set; }
        public int qualPoints { get; set; }
        public int alliancePoints { get; set; }
        public int playoffPoints { get; set; }
        public int awardPoints { get; set; }
    }
}
