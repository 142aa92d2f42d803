// Stands in for Microsoft.EntityFrameworkCore.SqlServer's UseSqlServer (SQL Server can't be had here): hands on to
// Npgsql's EF Core provider and makes PostgreSQL behave as the callers expect SQL Server to.
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.SqlServer.Infrastructure.Internal;
using Microsoft.EntityFrameworkCore.SqlServer.PostgreSql;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Internal;

namespace Microsoft.EntityFrameworkCore
{
    public static class SqlServerDbContextOptionsExtensions
    {
        private static readonly BackupDatabaseInterceptor backupInterceptor = new BackupDatabaseInterceptor();

        /// <summary>
        /// Each SQL Server database of the connection string becomes one schema of one PostgreSQL
        /// database (see <see cref="PostgreSqlConnectionString"/>).
        /// </summary>
        public static DbContextOptionsBuilder UseSqlServer(this DbContextOptionsBuilder optionsBuilder, string connectionString)
        {
            ((IDbContextOptionsBuilderInfrastructure)optionsBuilder).AddOrUpdateExtension(new SqlServerOptionsExtension(connectionString));
            return optionsBuilder.UseNpgsql(PostgreSqlConnectionString.From(connectionString))
                .ReplaceService<IRelationalDatabaseCreator, SchemaDatabaseCreator>()
                .ReplaceService<IModelCustomizer, SqlServerModelCustomizer>()
                .ReplaceService<IRawSqlCommandBuilder, SqlParameterCommandBuilder>()
                .AddInterceptors(backupInterceptor);
        }
    }
}
