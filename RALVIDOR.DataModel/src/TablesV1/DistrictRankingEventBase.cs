/*
 * Abstract per-team, per-event district ranking columns: the team's rank at the event, three high
 * match scores and points split by qualification, alliance, playoff and award.
 */
using System;

namespace RALVIDOR.DataModel.TablesV1
{
    public abstract class DistrictRankingEventBase
    {
        public Guid RALVIDORTeamId { get; set; }
        public Guid RALVIDOREventId { get; set; }
        public int EventDistrictRank { get; set; }
        public int TeamMatchHighScore1 { get; set; }
        public int TeamMatchHighScore2 { get; set; }
        public int TeamMatchHighScore3 { get; set; }
        /// <summary>
        /// Stored on its own; nothing in this class computes it from the parts below.
        /// </summary>
        public int EventTotalPoints { get; set; }
        public int EventQualPoints { get; set; }
        public int EventAlliancePoints { get; set; }
        public int EventPlayoffPoints { get; set; }
        public int EventAwardPoints { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }
    }
}
