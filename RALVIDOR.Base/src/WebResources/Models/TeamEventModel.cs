/*
 * Property bag for one team's showing at one event, with event details, qualification ranking and
 * records, playoff results per stage, and the match tables.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Base.WebResources.Models
{
    public class TeamEventModel
    {
        public int TeamNumber { get; set; }

        public string EventName { get; set; }

        public DateTime EventStartDate { get; set; }

        public DateTime EventEndDate { get; set; }

        public string TournamentCode { get; set; }

        public TournamentType TournamentType { get; set; }

        /// <summary>
        /// Plain ints, so unplayed stages and counts read 0 rather than null.
        /// </summary>
        public int QualRanking { get; set; }

        public int CompetingTeamsCount { get; set; }

        public int QualWins { get; set; }

        public int QualLosses { get; set; }

        public int QualTies { get; set; }

        public int QualMatchesPlayed { get; set; }

        public int QualMatchesDQ { get; set; }

        public int PlayoffQfWins { get; set; }
        public int PlayoffQfLosses { get; set; }
        public int PlayoffSfWins { get; set; }
        public int PlayoffSfLosses { get; set; }
        public int PlayoffFinalsWins { get; set; }
        public int PlayoffFinalsLosses { get; set; }

        public string PlayoffAllianceName { get; set; }

        /// <summary>
        /// Nullable, so a team with no alliance role keeps null here.
        /// </summary>
        public AllianceParticipantType? AllianceParticipantType { get; set; }

        /// <summary>
        /// Each MatchTableModel carries its own match list and level, kept separately for the
        /// qualification and playoff tables.
        /// </summary>
        public MatchTableModel QualMatches { get; set; }
        public MatchTableModel PlayoffMatches { get; set; }
    }
}
