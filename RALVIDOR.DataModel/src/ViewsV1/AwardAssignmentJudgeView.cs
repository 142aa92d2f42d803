/*
 * Judges' assignment view row adding ReleasedToScorekeeper to the shared view columns.
 */
namespace RALVIDOR.DataModel.ViewsV1
{
    public partial class AwardAssignmentJudgeView: AwardAssignmentViewBase
    {
        public bool ReleasedToScorekeeper { get; set; }
    }
}
