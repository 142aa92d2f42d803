/*
 * Configure only forwards the builder to ConfigureImp, so each concrete mapping of an
 * AwardAssignmentViewBase type supplies its EF Core query-type setup there.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Query;

namespace RALVIDOR.DataModel.ViewsV1.Mappings
{
    public abstract class AwardAssignmentViewBaseMap<T> : IQueryTypeConfiguration<T> where T : AwardAssignmentViewBase
    {
        public abstract void ConfigureImp(QueryTypeBuilder<T> builder);

        public void Configure(QueryTypeBuilder<T> builder)
        {
            ConfigureImp(builder);
        }
    }
}
