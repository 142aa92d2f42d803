/*
 * Builds Entity Framework Core options for SQL Server on every read of ContextOptions, taking the
 * connection string named "SELVIBEXDbSystemContext" from the application configuration. Dispose
 * releases nothing, because the class holds only a logger.
 */
using RALVIDOR.DataContext.Interfaces;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.Extensions.Logging;
using System;
using System.Configuration;

namespace RALVIDOR.DataRepository
{
    public class SystemDbContextOptionsProvider : ISystemDbContextOptionsProvider, IDisposable
    {
        private ILogger logger = null;

        public SystemDbContextOptionsProvider(ILogger<SystemDbContextOptionsProvider> loggerParam)
        {
            this.logger = loggerParam;
        }

        public DbContextOptions ContextOptions
        {
            get
            {
                // A fresh builder on each read means every caller gets its own options object.
                DbContextOptionsBuilder optionsBuilder = new DbContextOptionsBuilder();
                // If the named entry is missing from configuration, the indexer returns null and
                // reading ConnectionString throws.
                var connectionString = ConfigurationManager.ConnectionStrings["SELVIBEXDbSystemContext"].ConnectionString;
                // Only the entry name is logged, never the connection string itself.
                this.logger.LogTrace("Using connection string: SELVIBEXDbSystemContext");
                optionsBuilder.UseSqlServer(connectionString);

                return optionsBuilder.Options;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~SystemDbContextOptionsProvider()
        {
            this.Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
