// Stands in for Microsoft.EntityFrameworkCore.SqlServer's SqlServerOptionsExtension: keeps the SQL Server
// connection string given to UseSqlServer, for callers that read it back from the options.
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Generic;

namespace Microsoft.EntityFrameworkCore.SqlServer.Infrastructure.Internal
{
    public class SqlServerOptionsExtension : IDbContextOptionsExtension
    {
        public SqlServerOptionsExtension(string connectionString)
        {
            ConnectionString = connectionString;
            Info = new ExtensionInfo(this);
        }

        public string ConnectionString { get; }
        public DbContextOptionsExtensionInfo Info { get; }
        public void ApplyServices(IServiceCollection services) { }
        public void Validate(IDbContextOptions options) { }

        private sealed class ExtensionInfo : DbContextOptionsExtensionInfo
        {
            public ExtensionInfo(IDbContextOptionsExtension extension) : base(extension) { }
            public override bool IsDatabaseProvider => false;
            public override string LogFragment => string.Empty;
            public override long GetServiceProviderHashCode() => 0;
            public override void PopulateDebugInfo(IDictionary<string, string> debugInfo) { }
        }
    }
}
