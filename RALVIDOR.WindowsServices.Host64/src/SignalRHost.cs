using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading.Tasks;
using Autofac;
using Autofac.Extras.NLog;
using Autofac.Features.OwnedInstances;
using RALVIDOR.Base;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.Interfaces;
using RALVIDOR.WindowsServices.SignalR;

namespace RALVIDOR.WindowsServices.Host64
{
    /// <summary>
    ///     Service to host a SignalR instance
    /// </summary>
    internal class SignalRHost : ServiceBase
    {
        #region Constructors and Destructor

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="systemContextFactoryParam"></param>
        /// <param name="contextParam"></param>
        /// <param name="providerName"></param>
        /// <param name="loggerParam"></param>
        public SignalRHost(Func<Owned<IFRCDbSystemContext>> systemContextFactoryParam, ILifetimeScope contextParam, ISignalRHostServiceNameProvider providerName, ILogger loggerParam)
        {
            systemContextFactory = systemContextFactoryParam;
            context = contextParam;
            logger = loggerParam.ThrowIfNull(nameof(loggerParam));
            providerName.ThrowIfNull(nameof(providerName));
            ServiceName = providerName.ServiceName.ThrowIfNullOrEmpty($"{nameof(providerName)}.{nameof(providerName.ServiceName)}");

            CanStop = true;
            AutoLog = true;
        }

        #endregion

        /// <summary>
        ///     OnStart routine. Avoid using timers, better to return in timely fashion and let windows know we are in business
        /// </summary>
        /// <param name="args"></param>
        protected override void OnStart(string[] args)
        {
            logger.Info($"SignalRHost-{nameof(OnStart)}");
            // (re) start ourselves
            try
            {
                // Clean up any existing reference
                if (bootstrapper != null)
                {
                    bootstrapper.Dispose();
                    bootstrapper = null;
                }

                // Obviously the Processes may take a little while to get rolling; a 30 second durations sounds reasonable
                RequestAdditionalTime(30000);


                // try at least twice, with an additional thirty seconds per attempt 
                var attempts = 0;
                // The first check runs before any wait, so a reachable database costs no retry;
                // one failed check earns one more attempt, a second failure throws.
                while (!IsDbReady())
                {
                    attempts++;
                    if (attempts > 1)
                    {
                        // Give up and rely on Windows to restart us
                        throw new RALVIDORException("Unable to connect to database when starting SignalR");
                    }

                    // Each retry extends the start pending window by another thirty seconds so the
                    // service control manager does not time the start out.
                    RequestAdditionalTime(30000);
                }

                // Resolving as Owned ties the bootstrapper's dependencies to this handle, so
                // disposing it on stop or restart releases them too.
                bootstrapper = context.Resolve<Owned<SignalRBootstrapper>>();
                bootstrapper.Value.Start();
            }
            catch (Exception fatalException)
            {
                // return a specific exit code
                ExitCode = 1066;
                // The catch also wraps the database failure thrown above, so every start error
                // reaches Windows with exit code 1066 and the inner cause.
                throw new RALVIDORException("SiganalR Host error in OnStartup", fatalException);
            }
        }

        /// <summary>
        ///     Is the server in a state to start a business process
        /// </summary>
        /// <returns></returns>
        private bool IsDbReady()
        {
            var returnValue = false;
            try
            {
                using (var systemContext = systemContextFactory())
                {
                    // Disposing the Owned wrapper after the check releases the database context,
                    // so no connection stays open between attempts.
                    returnValue = systemContext.Value.Database.Exists();
                }
            }
            catch (Exception exception)
            {
                // Any connection error counts as not ready and only logs a warning; the retry loop
                // in OnStart decides when to give up.
                EventLog.WriteEntry("Error attempting to connect to database", EventLogEntryType.Warning);
                // Ignore any exception
            }
            return returnValue;
        }

        /// <summary>
        ///     Called when the service stops
        /// </summary>
        protected override void OnStop()
        {
            logger.Info($"SignalRHost-{nameof(OnStop)}");
            // The Processes must shutdown in ten seconds
            var dispose = Task.Run(() =>
            {
                if (bootstrapper != null)
                {
                    bootstrapper.Dispose();
                    bootstrapper = null;
                }
            });
            // Disposal runs on a worker task so stop can keep asking for ten more seconds each
            // time it is still busy, instead of blocking past the stop timeout.
            while (!dispose.Wait(10000))
            {
                RequestAdditionalTime(10000);
            }
        }

        /// <summary>
        ///     Clean up any resources we are using
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // cleanup managed resources
            if (disposing && context != null)
            {
                // The lifetime scope is disposed only here, after stop, since OnStart resolves
                // from it on every start.
                context.Dispose();
                context = null;
            }
            // call the base class dispose
            base.Dispose(disposing);
        }

        #region Private fields

        private ILifetimeScope context;
        private readonly ILogger logger;
        private Owned<SignalRBootstrapper> bootstrapper;
        private readonly Func<Owned<IFRCDbSystemContext>> systemContextFactory;

        #endregion
    }
}
