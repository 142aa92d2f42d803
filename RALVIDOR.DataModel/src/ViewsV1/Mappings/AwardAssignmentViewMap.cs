/*
 * Maps the assignment view row to its database view through the generic assignment view base map.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.ViewsV1.Mappings
{
    public class AwardAssignmentViewMap : AwardAssignmentViewBaseMap<AwardAssignmentView>
	{
		public override void ConfigureImp(QueryTypeBuilder<AwardAssignmentView> builder)
        {
            // Because of nameof, renaming the class changes which view is queried.
            builder.ToView(nameof(AwardAssignmentView));
        }
    }
}
