/*
 * Property bag naming one match video by event, level and match number, with a URL for embedding
 * it.
 */
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Base.WebResources.Models
{
    public class TeamMatchVideoModel
    {
        public string EventName { get; set; }
        public string EventCode { get; set; }
        public TournamentLevel MatchLevel {get; set;}
        public int MatchNumber { get; set; }
        public string VideoEmbedUrl { get; set; }
    }
}
