/*
 * Assignment view row adding IsPublic and ReceivedFromJudges to the shared view columns.
 */
namespace RALVIDOR.DataModel.ViewsV1
{
    public partial class AwardAssignmentView : AwardAssignmentViewBase
    {
        public bool IsPublic { get; set; }
        public bool ReceivedFromJudges { get; set; }
    }
}
