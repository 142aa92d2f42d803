/*
 * Bundles audience display data: an optional playoff sublevel, a match cap, tiebreaker and
 * win-loss relevance flags, and separate regular and playoff team lists.
 */
using System.Collections.Generic;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;

namespace RALVIDOR.Contract {
    public class AudienceBaseData {

        public PlayoffSublevel? Sublevel { get; set; }
        public int MaxMatches { get; set; }
        public bool InTiebreakers { get; set; }
        public List<AudienceRegularTeam> RegularTeams { get; set; }
        public List<AudiencePlayoffTeam> PlayoffTeams { get; set; }
        public bool WinsLossesAreRelevant { get; set; }

    }
}
