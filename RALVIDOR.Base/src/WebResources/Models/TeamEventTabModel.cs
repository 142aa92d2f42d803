/*
 * Property bag that pairs one team's event record with its district ranking detail, for a given
 * season and team number.
 */
using RALVIDOR.Base.ApiResources.Models;

namespace RALVIDOR.Base.WebResources.Models
{
    public class TeamEventTabModel
    {
        public TeamEventModel TeamEvent { get; set; }
        public TeamDistrictRankingDetailModel DistrictRanking { get; set; }

        public int season { get; set; }
        public int teamNumber { get; set; }
    }
}
