/*
 * Abstract column set for one award assignment, shared by the plain, historical and Azure
 * assignment rows.
 */
using System;

namespace RALVIDOR.DataModel.TablesV1
{
    public abstract class AwardAssignmentBase
    {
        public Guid RALVIDORAwardId { get; set; }
        public Guid RALVIDOREventId { get; set; }
        public int Series { get; set; }
        /// <summary>
        /// Nullable, so an assignment row need not point at a team.
        /// </summary>
        public Guid? RALVIDORTeamId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Script { get; set; }
        /// <summary>
        /// Independent flags; the judges' base carries ReleasedToScorekeeper in their place.
        /// </summary>
        public bool ReceivedFromJudges { get; set; }
        public bool IsPublic { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }
    }
}
