/*
 * Holds one team's ranking at one event: the rank, the win, loss and tie record, scores, matches
 * played and six sort values, plus change markers for the rank and the average score. Local rows
 * link to the event participant; cloud rows also link to the event.
 */
using RALVIDOR.Common.Base.Enums;

using System;

namespace RALVIDOR.DataModel.TablesV1
{
    /// <summary>
    /// Overrides neither Equals nor GetHashCode, so instances compare by reference.
    /// </summary>
    public class TeamRankingBase
    {
        public Guid RALVIDOREventId { get; set; }
        public Guid RALVIDORTeamId { get; set; }
        public int Ranking { get; set; }
        /// <summary>
        /// Shares its RankingChangeType with PointsScoredAverageChange.
        /// </summary>
        public RankingChangeType RankChange { get; set; }
        public int Wins { get; set; }
        public int Losses { get; set; }
        public int Ties { get; set; }
        public decimal QualifyingScore { get; set; }
        public int PointsScoredTotal { get; set; }
        public decimal PointsScoredAverage { get; set; }
        public RankingChangeType PointsScoredAverageChange { get; set; }
        public int MatchesPlayed { get; set; }
        public int Disqualified { get; set; }
        public decimal SortOrder1 { get; set; }
        public decimal SortOrder2 { get; set; }
        public decimal SortOrder3 { get; set; }
        public decimal SortOrder4 { get; set; }
        public decimal SortOrder5 { get; set; }
        public decimal SortOrder6 { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }
    }

    public class TeamRanking : TeamRankingBase
    {

        //Virtual Properties
        public virtual EventParticipant EventParticipant { get; set; }
    }

    public class TeamRankingAzure : TeamRankingBase
    {
        public virtual EventParticipantAzure EventParticipant { get; set; }
        public virtual FIRSTEventAzure FIRSTEvent { get; set; }
    }
}
