/*
 * Maps the judges' assignment view row to its database view through the generic assignment view
 * base map.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.ViewsV1.Mappings
{
    public class AwardAssignmentJudgeViewMap : AwardAssignmentViewBaseMap<AwardAssignmentJudgeView>
	{
		public override void ConfigureImp(QueryTypeBuilder<AwardAssignmentJudgeView> builder)
        {
            // The view name comes from nameof, so a class rename also renames the view queried.
            builder.ToView(nameof(AwardAssignmentJudgeView));
        }
    }
}
