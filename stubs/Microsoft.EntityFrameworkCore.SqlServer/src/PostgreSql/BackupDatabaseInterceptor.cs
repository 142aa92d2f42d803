// Stands in for SQL Server's BACKUP DATABASE: "BACKUP DATABASE @databaseName TO DISK = @path"
// writes a pg_dump of the context's schema to the path (a differential backup is a full one here).
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.SqlServer.Infrastructure.Internal;
using Npgsql;
using System;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;

namespace Microsoft.EntityFrameworkCore.SqlServer.PostgreSql
{
    public class BackupDatabaseInterceptor : DbCommandInterceptor
    {
        public override InterceptionResult<int> NonQueryExecuting(DbCommand command, CommandEventData eventData, InterceptionResult<int> result)
        {
            if (!command.CommandText.TrimStart().StartsWith("BACKUP DATABASE", StringComparison.OrdinalIgnoreCase))
            {
                return result;
            }
            string path = Convert.ToString(command.Parameters.Cast<DbParameter>().First(p => p.ParameterName.TrimStart('@') == "path").Value);
            // The connection hides its password once open, so the options give the full string.
            var options = eventData.Context.GetService<IDbContextOptions>().FindExtension<SqlServerOptionsExtension>();
            var target = new NpgsqlConnectionStringBuilder(PostgreSqlConnectionString.From(options.ConnectionString));
            var start = new ProcessStartInfo("pg_dump", $"-h \"{target.Host}\" -p {target.Port} -U \"{target.Username}\" -n \"{target.SearchPath}\" -F c -f \"{path}\" \"{target.Database}\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["PGPASSWORD"] = target.Password ?? string.Empty;
            using (var process = Process.Start(start))
            {
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException("pg_dump failed: " + error);
                }
            }
            return InterceptionResult<int>.SuppressWithResult(-1);
        }
    }
}
