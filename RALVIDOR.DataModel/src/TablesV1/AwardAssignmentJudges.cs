/*
 * Judges' assignment row holding only the AwardAssignmentJudgesBase columns.
 */
namespace RALVIDOR.DataModel.TablesV1
{
    public partial class AwardAssignmentJudges : AwardAssignmentJudgesBase
    {
        public AwardAssignmentJudges()
        {
        }
    }
}
