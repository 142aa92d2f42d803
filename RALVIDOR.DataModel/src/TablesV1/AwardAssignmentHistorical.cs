/*
 * Historical assignment row holding only the AwardAssignmentBase columns.
 */
namespace RALVIDOR.DataModel.TablesV1
{
    public partial class AwardAssignmentHistorical : AwardAssignmentBase
    {
        public AwardAssignmentHistorical()
        {
        }
    }

}
