/*
 * Azure assignment row, adding navigation links to its award, tournament and team.
 */
namespace RALVIDOR.DataModel.TablesV1
{
    public partial class AwardAssignmentAzure : AwardAssignmentBase
    {
        public virtual AwardAzure Award { get; set; }
        public virtual TournamentAzure Tournament { get; set; }
        public virtual TeamAzure Team { get; set; }
    }
}
