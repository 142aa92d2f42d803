/*
 * Historical assignment view row adding IsPublic and ReceivedFromJudges to the shared columns.
 */
namespace RALVIDOR.DataModel.ViewsV1
{
    public partial class AwardAssignmentHistoricalView : AwardAssignmentViewBase
    {
        public bool IsPublic { get; set; }
        public bool ReceivedFromJudges { get; set; }
    }
}
