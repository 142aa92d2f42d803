/*
 * View model for a match score detail: tournament level, description, ScoreDetailModel_2022 score
 * data and six nullable team numbers, three Blue and three Red, passed to the S2022.ScoreDetail
 * view component.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2022.ApiModels;

namespace RALVIDOR.FieldServer.Web.Features.GameSpecificWeb
{
    public class ScoreDetail
    {
        public TournamentLevel TourneyLevel { get; set; }
        public string MatchDescription { get; set; }
        public ScoreDetailModel_2022 Match { get; set; }

        public int? TeamBlue1 { get; set; }
        public int? TeamBlue2 { get; set; }
        public int? TeamBlue3 { get; set; }
        public int? TeamRed1 { get; set; }
        public int? TeamRed2 { get; set; }
        public int? TeamRed3 { get; set; }
    }
}
