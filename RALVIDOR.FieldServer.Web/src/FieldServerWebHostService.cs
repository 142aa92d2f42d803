/*
 * Runs the web host as a Windows service that will not finish starting until its database can be
 * reached. During startup it asks the service manager for extra time and checks the database up to
 * twice. Each check creates the database and its tables when missing, then confirms the database
 * exists. If both checks fail, startup is aborted with a nonzero exit code. On disposal it also
 * releases the Autofac lifetime scope it was given.
 */
namespace RALVIDOR.FieldServer.Web
{
    using Autofac;
    using RALVIDOR.Base;
    using RALVIDOR.Common.Base;
    using RALVIDOR.Contract.Interfaces;
    using RALVIDOR.DataContext.Interfaces;
    using RALVIDOR.DataModel.Interfaces;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Hosting.WindowsServices;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.Extensions.Logging;
    using System;

    public class FieldServerWebHostService : WebHostService
    {
        /// <summary>
        /// Called once per readiness check, so each attempt opens a fresh context that is disposed
        /// at the end of that attempt.
        /// </summary>
        private System.Func<IFRCDbSystemContext> systemContextFactory;
        /// <summary>
        /// Lifetime scope owned by this service; it is released in Dispose.
        /// </summary>
        private ILifetimeScope context;
        private readonly ILogger logger;

        public FieldServerWebHostService(System.Func<IFRCDbSystemContext> systemContextFactoryParam, ILifetimeScope contextParam,
            IFieldServerWebHostServiceNameProvider providerName, ILogger<FieldServerWebHostService> loggerParam,
            IWebHost webHostParam) : base(webHostParam)
        {
            this.systemContextFactory = systemContextFactoryParam;
            this.context = contextParam;
            this.logger = loggerParam.ThrowIfNull(nameof(loggerParam));
            providerName.ThrowIfNull(nameof(providerName));
            this.ServiceName = providerName.ServiceName.ThrowIfNullOrEmpty("providerName.ServiceName");
            this.CanStop = true;
            this.AutoLog = true;
        }

        protected override void OnStarting(string[] args)
        {
            logger.LogInformation("FieldServerWebHost-OnStarting");
            try
            {
                // Extends the service manager's start timeout by 30000 ms so the database checks
                // below are not cut off.
                this.RequestAdditionalTime(30000);

                // Permits at most two checks: after the first failure loopCount is 1 and another
                // 30000 ms is requested; after the second it is 2, which is greater than 1, so the
                // loop throws.
                var loopCount = 0;
                while (!this.IsDbReady())
                {
                    loopCount++;
                    if (loopCount > 1)
                        throw new RALVIDORException("Unable to connect to database when starting FieldServerWeb");
                    this.RequestAdditionalTime(30000);
                }
            }
            catch (Exception ex)
            {
                // Notify the OS that startup failed
                this.ExitCode = 1066;
                // Any failure, including the retry limit above, is wrapped so that base.OnStarting
                // below is reached only after a successful check.
                throw new RALVIDORException("FieldServerWebHost error in OnStarting", ex);
            }
            base.OnStarting(args);
        }

        protected override void OnStarted()
        {
            base.OnStarted();
        }

        private bool IsDbReady()
        {
            var retVal = false;
            try
            {
                using (var dbContext = this.systemContextFactory())
                {
                    // Creates the database and then its tables only when it is absent; forceCreate
                    // false is passed for table creation.
                    if (!dbContext.DbExists)
                    {
                        dbContext.CreateDb();
                        dbContext.CreateDbTables(forceCreate: false);
                    }

                    // The result comes from the relational database creator rather than DbExists,
                    // so it also reflects a database created just above.
                    retVal = ((IInfrastructure<IServiceProvider>)dbContext.Database).GetService<IRelationalDatabaseCreator>().Exists();
                }
            }
            catch (Exception)
            {
                // Any failure, such as an unreachable server, is logged as a warning and reported
                // as false, which makes OnStarting retry.
                this.EventLog.WriteEntry("FieldServerWeb error attempting to connect to database",
                    System.Diagnostics.EventLogEntryType.Warning);
            }

            return retVal;
        }

        protected override void OnStopping()
        {
            logger.LogInformation("FieldServerWebHost-OnStopping");

            base.OnStopping();
        }

        protected override void OnStopped()
        {
            base.OnStopped();
        }

        protected override void Dispose(bool disposing)
        {
            // Setting the field to null after disposing means a second call with disposing true
            // skips the scope.
            if (disposing && this.context != null)
            {
                this.context.Dispose();
                this.context = null;
            }
            base.Dispose(disposing);
        }
    }
}
