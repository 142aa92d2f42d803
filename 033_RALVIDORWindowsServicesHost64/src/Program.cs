using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using Autofac;
using RALVIDOR.DataModel;
using RALVIDOR.DataRepository;
using Microsoft.Extensions.Logging;
using NLog.Extensions.Logging;

namespace RALVIDOR.WindowsServices.Host64
{
    static class Program
    {
        static void Main()
        {

            var args = Environment.GetCommandLineArgs();
            // The /i, /install, /u and /uninstall switches run the installer and exit without
            // starting anything.
            var setupArgs = args.Any(arg => arg == "/i" || arg == "/u" || arg == "/uninstall" || arg == "/install");

            if (setupArgs == true)
            {
                ManagedInstallerClass.InstallHelper(args);
                return;
            }
            else
            {
                var bootstrapper = new ServiceBootstrapper();
                var rootcontainer = bootstrapper.Build();

                // Hooks NLog into the singleton logger factory. The scope only wraps this setup,
                // and the factory outlives it.
                using (var scope = rootcontainer.BeginLifetimeScope())
                {
                    scope.Resolve<ILoggerFactory>().AddNLog();
                    // Relative file name; it is loaded before the current directory is set below,
                    // so the working directory here must already be the exe's directory.
                    NLog.LogManager.LoadConfiguration("RALVIDOR.WindowsServices.Host64.exe.nlog");

                }
                var logger = rootcontainer.Resolve<ILogger<string>>();
                logger.LogInformation("RALVIDOR.WindowsServices.Host64");

                try
                {
                    using (var database = new SELVIBEXDbSystemContextV1(new SystemDbConnectionStringProvider()))
                    {
                        // Creates the database once, before the service starts. BaseHost only
                        // waits for it and never creates it.
                        if (database.Database.Exists() == false)
                        {
                            logger.LogInformation("RALVIDOR.WindowsServices.Host64 creating database");
                            database.Database.Create();
                        }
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
                    // Logs the error, then rethrows so the process still ends with a failure.
                    throw;
                }
            }

        }
    }
}
