/*
 * Holds one alliance's columns for an event: its number and name, an optional backup team and card
 * status, and per-round results. Alliance and AllianceAzure derive from it and add their own
 * navigation properties. It is a plain partial class, not abstract, so it can also be created on
 * its own.
 */
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.DataModel.TablesV1
{
    public partial class AllianceBase
    {
        public Guid RALVIDOREventId { get; set; }
        public int AllianceNumber { get; set; }
        public string AllianceName { get; set; }
        /// <summary>
        /// Nullable: stays null when no backup team replaced a member of this alliance.
        /// </summary>
        public Guid? BackupReplacedTeamId { get; set; }
        public CardStatusType? CardCarryPlayoff { get; set; }
        /// <summary>
        /// The OF, QF and SF groups repeat one layout: ranking and its change, points total and
        /// average with its change, matches played, six sort values, wins and losses.
        /// </summary>
        public int OFRanking { get; set; }
        public RankingChangeType OFRankChange { get; set; }
        public int OFPointsScoredTotal { get; set; }
        public decimal OFPointsScoredAverage { get; set; }
        public RankingChangeType OFPointsScoredAverageChange { get; set; }
        public int OFMatchesPlayed { get; set; }
        /// <summary>
        /// Six decimal sort values per round are stored, not computed here; their meaning comes
        /// from whatever code fills them.
        /// </summary>
        public decimal OFSortOrder1 { get; set; }
        public decimal OFSortOrder2 { get; set; }
        public decimal OFSortOrder3 { get; set; }
        public decimal OFSortOrder4 { get; set; }
        public decimal OFSortOrder5 { get; set; }
        public decimal OFSortOrder6 { get; set; }
        public int OFWins { get; set; }
        public int OFLosses { get; set; }
        public int QFRanking { get; set; }
        public RankingChangeType QFRankChange { get; set; }
        public int QFPointsScoredTotal { get; set; }
        public decimal QFPointsScoredAverage { get; set; }
        public RankingChangeType QFPointsScoredAverageChange { get; set; }
        public int QFMatchesPlayed { get; set; }
        public decimal QFSortOrder1 { get; set; }
        public decimal QFSortOrder2 { get; set; }
        public decimal QFSortOrder3 { get; set; }
        public decimal QFSortOrder4 { get; set; }
        public decimal QFSortOrder5 { get; set; }
        public decimal QFSortOrder6 { get; set; }
        public int QFWins { get; set; }
        public int QFLosses { get; set; }
        public int SFRanking { get; set; }
        public RankingChangeType SFRankChange { get; set; }
        public int SFPointsScoredTotal { get; set; }
        public decimal SFPointsScoredAverage { get; set; }
        public RankingChangeType SFPointsScoredAverageChange { get; set; }
        public int SFMatchesPlayed { get; set; }
        public decimal SFSortOrder1 { get; set; }
        public decimal SFSortOrder2 { get; set; }
        public decimal SFSortOrder3 { get; set; }
        public decimal SFSortOrder4 { get; set; }
        public decimal SFSortOrder5 { get; set; }
        public decimal SFSortOrder6 { get; set; }
        public int SFWins { get; set; }
        public int SFLosses { get; set; }
        /// <summary>
        /// The Finals group has only the six sort values, wins and losses, without ranking, points
        /// or match counts.
        /// </summary>
        public decimal FinalsSortOrder1 { get; set; }
        public decimal FinalsSortOrder2 { get; set; }
        public decimal FinalsSortOrder3 { get; set; }
        public decimal FinalsSortOrder4 { get; set; }
        public decimal FinalsSortOrder5 { get; set; }
        public decimal FinalsSortOrder6 { get; set; }
        public int FinalsWins { get; set; }
        public int FinalsLosses { get; set; }
        /// <summary>
        /// Audit columns, the same four that the other row types here carry.
        /// </summary>
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }
    }
}
