/*
 * Registers AzSearchComboView as a keyless query type read from the view of the same name.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.ViewsV1.Mappings
{
    public partial class AzSearchComboViewMap : IQueryTypeConfiguration<AzSearchComboView>
    {
        public void Configure(QueryTypeBuilder<AzSearchComboView> builder)
        {
            // nameof keeps class and view names tied, so renaming one breaks the other.
            builder.ToView(nameof(AzSearchComboView));
        }
    }
}
