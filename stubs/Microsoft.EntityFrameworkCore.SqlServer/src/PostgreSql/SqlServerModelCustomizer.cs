// Stands in for SQL Server's column types: "datetime" columns become "timestamp".
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Microsoft.EntityFrameworkCore.SqlServer.PostgreSql
{
    public class SqlServerModelCustomizer : RelationalModelCustomizer
    {
        public SqlServerModelCustomizer(ModelCustomizerDependencies dependencies) : base(dependencies) { }

        public override void Customize(ModelBuilder modelBuilder, DbContext context)
        {
            base.Customize(modelBuilder, context);
            foreach (var entityType in modelBuilder.Model.GetEntityTypes())
            {
                foreach (var property in entityType.GetProperties())
                {
                    if (string.Equals(property.GetColumnType(), "datetime", System.StringComparison.OrdinalIgnoreCase))
                    {
                        property.SetColumnType("timestamp");
                    }
                }
            }
        }
    }
}
