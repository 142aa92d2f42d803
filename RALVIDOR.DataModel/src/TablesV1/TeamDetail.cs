/*
 * Links team detail rows to their owning team: Team in the local model, TeamAzure in the cloud
 * one.
 */
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.DataModel.TablesV1
{
    public class TeamDetail : TeamDetailBase
    {
        public virtual Team Team { get; set; }
    }

    public class TeamDetailAzure: TeamDetailBase
    {
        public virtual TeamAzure Team { get; set; }
    }
  
}
