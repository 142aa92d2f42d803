/*
 * Pit display data: qualification rankings, which start as an empty list, event name, tournament
 * level, playoff sublevel with its enum name as a string, and playoff matchups, which stay null
 * until set.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using System.Collections.Generic;

namespace RALVIDOR.FieldServer.Web.Models
{
    public class PitModel
    {
        public List<RankModel> QualRanks { get; set; } = new List<RankModel>();
        public PitModel()
        {
        }

        public string EventName { get; set; }
        public TournamentLevel TournamentLevel { get; set; }
        public PlayoffSublevel PlayoffSublevel { get; set; }
        public string PlayoffSublevelString { get { return PlayoffSublevel.ToString(); } }
        public List<PitPlayoffMatchup> PlayoffMatchups { get; set; }
    }
}
