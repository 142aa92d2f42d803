/*
 * Abstract column set for a judges' award assignment; it matches AwardAssignmentBase except that
 * ReleasedToScorekeeper replaces ReceivedFromJudges and IsPublic.
 */
using System;

namespace RALVIDOR.DataModel.TablesV1
{
    public abstract class AwardAssignmentJudgesBase
    {
        public Guid RALVIDORAwardId { get; set; }
        public Guid RALVIDOREventId { get; set; }
        public int Series { get; set; }
        /// <summary>
        /// Nullable, so the row need not point at a team.
        /// </summary>
        public Guid? RALVIDORTeamId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Script { get; set; }
        public bool ReleasedToScorekeeper { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }
    }
}
