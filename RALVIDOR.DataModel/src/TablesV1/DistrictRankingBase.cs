/*
 * Columns for one team's ranking in a district and season: up to four optional event ids,
 * qualification flags each with a reason string, ranking and points, eight tie-break sort values
 * and adjustment fields.
 */
using System;

namespace RALVIDOR.DataModel.TablesV1
{
    public partial class DistrictRankingBase
    {
        public Guid RALVIDORDistrictId { get; set; }
        public Guid RALVIDORSeasonId { get; set; }
        public Guid RALVIDORTeamId { get; set; }
        /// <summary>
        /// All four event ids are nullable and stay null when no such event is set for the team.
        /// </summary>
        public Guid? RALVIDOREventId1 { get; set; }
        public Guid? RALVIDOREventId2 { get; set; }
        public Guid? RALVIDOREventIdDCMP { get; set; }
        public Guid? RALVIDOREventIdDCMP2 { get; set; }
        /// <summary>
        /// Each qualification flag has its own reason string, which can be null or empty alongside
        /// it.
        /// </summary>
        public bool QualifiedDCMP { get; set; }
        public string QualifiedDCMP_Reason { get; set; }
        public bool QualifiedFCMP { get; set; }
        public bool ExemptFromCapacityFCMP { get; set; }
        public string QualifiedFCMP_Reason { get; set; }
        public Guid? QualifiedFCMP_FMSEEventId { get; set; }
        /// <summary>
        /// Ranking is a stored value, not derived from the points or tie sorts in this class.
        /// </summary>
        public int Ranking { get; set; }
        public decimal TotalPoints { get; set; }
        public int TeamAgePoints { get; set; }
        public int TieSort1 { get; set; }
        public int TieSort2 { get; set; }
        public int TieSort3 { get; set; }
        public int TieSort4 { get; set; }
        public int TieSort5 { get; set; }
        public int TieSort6 { get; set; }
        public int TieSort7 { get; set; }
        public int TieSort8 { get; set; }
        /// <summary>
        /// Decimal, like TotalPoints, while TeamAgePoints and the tie sorts are ints.
        /// </summary>
        public decimal TotalNetAdjustmentPoints { get; set; }
        public byte[] AdjustmentNotesComments { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }
    }
}
