/*
 * Maps the historical assignment view row to its database view through the generic assignment view
 * base map.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.ViewsV1.Mappings
{
    public class AwardAssignmentHistoricalViewMap : AwardAssignmentViewBaseMap<AwardAssignmentHistoricalView>
	{
		public override void ConfigureImp(QueryTypeBuilder<AwardAssignmentHistoricalView> builder)
        {
            // nameof ties the view name to the class, so renaming the class changes the view
            // queried.
            builder.ToView(nameof(AwardAssignmentHistoricalView));
        }
    }
}
