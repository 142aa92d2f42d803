/*
 * Entry point that either hands installer switches to the .NET installer or runs the host. In the
 * run path it builds the service container, sets up NLog, creates the system database if it is
 * missing, and then runs the bootstrappers in the foreground or as Windows services. Install and
 * uninstall never build the service container. Otherwise the root container lives for the whole
 * process, and every later resolve, including the logger, the database context and the services,
 * comes from it.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using Autofac;
using Autofac.Features.OwnedInstances;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.WindowsServices.Base;
using RALVIDOR.WindowsServices.Base.GameSpecific;
using Microsoft.Extensions.Logging;
using NLog.Extensions.Logging;

namespace RALVIDOR.WindowsServices.Host64
{
    static class Program
    {
        static void Main()
        {

            var args = Environment.GetCommandLineArgs();
            // Only these four exact switches select setup; any other argument, such as --console,
            // goes on to the run path.
            var setupArgs = args.Any(arg => arg == "/i" || arg == "/u" || arg == "/uninstall" || arg == "/install");

            if (setupArgs == true)
            {
                // The whole argument array is passed, including the executable's own path as the
                // first element, which the installer takes as the assembly to install.
                ManagedInstallerClass.InstallHelper(args);
                return;
            }
            else
            {
                var bootstrapper = new ServiceBootstrapper();
                var rootcontainer = bootstrapper.Build();

                using (var scope = rootcontainer.BeginLifetimeScope())
                {
                    // The logger factory is a singleton of the root container, so the NLog
                    // provider added through this short-lived scope stays in place after the scope
                    // ends.
                    scope.Resolve<ILoggerFactory>().AddNLog();
                    // Loaded from the exe's directory, since this runs before the current directory
                    // is set below.
                    NLog.LogManager.LoadConfiguration(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "RALVIDOR.WindowsServices.Host64.exe.nlog"));

                }
                var logger = rootcontainer.Resolve<ILogger<string>>();
                logger.LogInformation("RALVIDOR.WindowsServices.Host64");

                try
                {
                    using (var database = rootcontainer.Resolve<IFRCDbSystemContext>())
                    {
                        // The database and its tables are created only when the database does not
                        // exist yet, and before either run mode starts; BaseHost checks for it
                        // again when it starts.
                        if (database.DbExists == false)
                        {
                            logger.LogInformation("RALVIDOR.WindowsServices.Host64 creating database");
                            database.CreateDb();
                            database.CreateDbTables(forceCreate: false);
                        }
                    }

                    // --console runs both bootstrappers in the foreground until Ctrl+C or process
                    // exit, as the other programs do (ServiceBase.Run needs the service control
                    // manager, which Mono does not have).
                    if (args.Contains("--console"))
                    {
                        logger.LogInformation("RALVIDOR.WindowsServices.Host64 starting as console app");
                        var stopEvent = new System.Threading.ManualResetEventSlim();
                        using (var baseBootstrapper = rootcontainer.Resolve<Owned<BaseBootstrapper>>())
                        using (var gameSpecificBootstrapper = rootcontainer.Resolve<Owned<BaseGameSpecificBootstrapper>>())
                        {
                            baseBootstrapper.Value.Start();
                            gameSpecificBootstrapper.Value.Start();
                            // Setting Cancel keeps Ctrl+C from killing the process, so the using
                            // blocks can dispose both bootstrappers, the game-specific one first,
                            // before returning.
                            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopEvent.Set(); };
                            AppDomain.CurrentDomain.ProcessExit += (sender, e) => stopEvent.Set();
                            logger.LogInformation("RALVIDOR.WindowsServices.Host64 started. Press Ctrl+C to shut down.");
                            stopEvent.Wait();
                            logger.LogInformation("RALVIDOR.WindowsServices.Host64 shutting down");
                        }
                        return;
                    }

                    logger.LogInformation("RALVIDOR.WindowsServices.Host64 starting as service");
                    //make sure process is running in directory of the executable...
                    Directory.SetCurrentDirectory(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));

                    //start as a service
                    ServiceBase.Run(rootcontainer.Resolve<IEnumerable<ServiceBase>>().ToArray());
                }
                catch (Exception ex)
                {
                    logger.LogError(ex, "Exception starting RALVIDOR.WindowsServices.Host64");
                    // Rethrown after logging, so the process still ends with the failure.
                    throw;
                }
            }

        }
    }
}
