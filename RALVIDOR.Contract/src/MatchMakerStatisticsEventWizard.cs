/*
 * Per-team summary of a generated schedule: scheduled and surrogate match counts, plus alliance
 * partners and opponents held three ways, as counts, display strings and lists of team numbers.
 */
using System.Collections.Generic;

namespace RALVIDOR.Contract
{
    public class MatchMakerStatisticsEventWizard
    {
        public int TeamNumber { get; set; }

        public int ScheduledMatches { get; set; }

        public int SurrogateMatches { get; set; }

        public int AlliancePartnersCount { get; set; }

        public int OpponentsCount { get; set; }

        public string AlliancePartnersString { get; set; }

        public string OpponentsString { get; set; }

        public List<int> AlliancePartnerTeams { get; set; }

        public List<int> OpponentTeams { get; set; }
    }
}
