using System;

namespace RALVIDOR.DataModel.TablesV1
{
    /// <summary>
    /// One key and value pair stored for a team; the local and cloud team details share it.
    /// </summary>
    public abstract class TeamDetailBase
    {
        public Guid RALVIDORTeamId { get; set; }
        public string DetailKey { get; set; }
        public string DetailValue { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }
    }
}
