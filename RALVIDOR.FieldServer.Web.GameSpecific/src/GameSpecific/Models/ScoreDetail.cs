/*
 * View model for the score detail page. It holds the game-specific score breakdown plus the match
 * description, tournament level and the team numbers at the three blue and three red stations.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.GameSpecific.S2017.ApiModels;
using System;
using System.Web;

namespace RALVIDOR.FieldServer.Web.GameSpecific.Models
{
    public class ScoreDetail
    {
        public TournamentLevel TourneyLevel { get; set; }
        public String MatchDescription { get; set; }
        public ScoreDetailModel_2017 Match { get; set; }
        public int TeamBlue1 { get; set; }
        public int TeamBlue2 { get; set; }
        public int TeamBlue3 { get; set; }
        public int TeamRed1 { get; set; }
        public int TeamRed2 { get; set; }
        public int TeamRed3 { get; set; }
    }
}
