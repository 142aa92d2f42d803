// Stands in for Microsoft.EntityFrameworkCore.SqlServer's SqlServerIndexBuilderExtensions: on PostgreSQL
// an index has no clustered flag, so the call leaves the index as it is.
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Microsoft.EntityFrameworkCore
{
    public static class SqlServerIndexBuilderExtensions
    {
        public static IndexBuilder<T> ForSqlServerIsClustered<T>(this IndexBuilder<T> indexBuilder, bool clustered = true)
            => indexBuilder;
    }
}
