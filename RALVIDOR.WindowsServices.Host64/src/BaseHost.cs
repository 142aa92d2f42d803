/*
 * Runs as a Windows service that waits for the system database, then resolves and starts two
 * bootstrappers, each in its own Autofac owned scope, and disposes them on stop. OnStart first
 * drops any bootstrappers left from an earlier start and asks the service control manager for more
 * time. It then checks the database with IsDbReady at most twice before giving up. OnStop disposes
 * both bootstrappers in parallel on the thread pool and keeps extending the stop timeout until
 * both finish.
 */
using System;
using System.ServiceProcess;
using Autofac;
using Autofac.Features.OwnedInstances;
using RALVIDOR.WindowsServices.Base;
using Microsoft.Extensions.Logging;
using RALVIDOR.Base;
using RALVIDOR.Common.Base;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.WindowsServices.Base.GameSpecific;
using RALVIDOR.DataContext.Interfaces;

namespace RALVIDOR.WindowsServices.Host64
{
    class BaseHost : ServiceBase
    {
        /// <summary>
        /// Scope the bootstrappers are resolved from; Dispose disposes and clears it, so nothing
        /// may resolve from it after that.
        /// </summary>
        private ILifetimeScope context;
        private readonly ILogger logger;

        public BaseHost(Func<Owned<IFRCDbSystemContext>> systemContextFactoryParam, ILifetimeScope contextParam, IBaseHostServiceNameProvider providerName, ILogger<BaseHost> loggerParam)
        {
            systemContextFactory = systemContextFactoryParam;
            context = contextParam;
            logger = loggerParam.ThrowIfNull(nameof(loggerParam));
            providerName.ThrowIfNull(nameof(providerName));

            ServiceName = providerName.ServiceName.ThrowIfNullOrEmpty("providerName.ServiceName");
            CanStop = true;
            AutoLog = true;
        }
        
        /// <summary>
        /// Held as Owned so that disposing it tears down the bootstrapper's nested scope along with
        /// everything resolved in it; it is null while the service is stopped.
        /// </summary>
        Owned<BaseBootstrapper> bootstrapper;
        Owned<BaseGameSpecificBootstrapper> bootstrapperGameSpecific;
        /// <summary>
        /// Each call yields a new system database context in its own owned scope, which IsDbReady
        /// disposes after a single check.
        /// </summary>
        private Func<Owned<IFRCDbSystemContext>> systemContextFactory;

        protected override void OnStart(string[] args)
        {
            logger.LogInformation($"{nameof(BaseHost)}-{nameof(OnStart)}");

            try
            {
                // Disposes bootstrappers from a previous start so that a restart in the same
                // process does not leave the old ones running.
                if (bootstrapper != null)
                {
                    bootstrapper.Dispose();
                    bootstrapper = null;
                }

                if (bootstrapperGameSpecific != null)
                {
                    bootstrapperGameSpecific.Dispose();
                    bootstrapperGameSpecific = null;
                }

                //takes a while to startup the first time so request additional time...
                this.RequestAdditionalTime(30000);

                var retryCount = 0;
                // The first failed check sets retryCount to 1 and asks for 30 more seconds; a
                // second failure makes it 2 and throws, so the database gets two checks in all.
                while (!IsDbReady())
                {
                    retryCount++;
                    if (retryCount > 1) throw new RALVIDORException("Unable to connect to database when starting Base");
                    this.RequestAdditionalTime(30000);
                }

                bootstrapper = context.Resolve<Owned<BaseBootstrapper>>();
                bootstrapperGameSpecific = context.Resolve<Owned<BaseGameSpecificBootstrapper>>();

                // The base bootstrapper is started before the game-specific one.
                bootstrapper.Value.Start();
                bootstrapperGameSpecific.Value.Start();
            }
            catch (Exception ex)
            {
                // A non-zero exit code is reported to the service control manager, and the wrapped
                // exception then fails the start.
                ExitCode = 1066;
                throw new RALVIDORException("Base Host error in OnStartup", ex);
            }
        }

        private bool IsDbReady()
        {
            bool status = false;
            try
            {
                using (var systemContext = systemContextFactory.Invoke())
                {
                    status = systemContext.Value.DbExists;
                }
            }
            catch (Exception)
            {
                // Any exception, such as a failed connection, counts as not ready: it is written
                // to the service's event log as a warning and false is returned.
                EventLog.WriteEntry("Error attempting to connect to database", System.Diagnostics.EventLogEntryType.Warning);
            }

            return status;
        }

        protected override void OnStop()
        {
            logger.LogInformation($"{nameof(BaseHost)}-{nameof(OnStop)}");

            var stopTask = new System.Threading.Tasks.Task[]
            {
                System.Threading.Tasks.Task.Run(() => {
                    if (bootstrapper != null)
                    {
                        bootstrapper.Dispose();
                        bootstrapper = null;
                    }
                }),
                System.Threading.Tasks.Task.Run(() => {
                    if (bootstrapperGameSpecific != null)
                    {
                        bootstrapperGameSpecific.Dispose();
                        bootstrapperGameSpecific = null;
                    }
                })
            };

            // Waits in 10-second slices and asks for another 10 seconds each time, so a slow
            // disposal does not run into the stop timeout.
            while (!System.Threading.Tasks.Task.WaitAll(stopTask, 10000))
            {
                this.RequestAdditionalTime(10000);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the scope also disposes what it still owns; clearing the field makes a
            // repeated Dispose skip it.
            if (disposing && context != null)
            {
                context.Dispose();
                context = null;
            }
            base.Dispose(disposing);
        }
    }
}
