/*
 * Entry point that either runs the installer or hosts the SignalR web host. An install or
 * uninstall switch hands the full command line to ManagedInstallerClass, which runs this
 * assembly's RunInstaller installers. Otherwise it builds the service container and attaches NLog
 * to the logger factory. It then runs the web host in the foreground under a debugger or with
 * --console, or as a Windows service wrapping that host. Startup failures are logged and rethrown.
 */
using Autofac;
using Autofac.Core;
using Autofac.Extensions.DependencyInjection;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.WindowsServices;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using NLog;
using NLog.Extensions.Logging;
using NLog.Web;
using System;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;

namespace RALVIDOR.WindowsServices.SignalR
{
    static class Program
    {
        public static void Main(string[] args)
        {
            // Unlike args, this array starts with the executable path.
            string[] commandLineArgs = Environment.GetCommandLineArgs();

            // Switches must match exactly, so "-i" or "/I" fall through to normal startup.
            if (commandLineArgs.Any(arg => arg == "/i" || arg == "/u" || arg == "/uninstall" || arg == "/install"))
            {
                ManagedInstallerClass.InstallHelper(commandLineArgs);
            }
            else
            {
                var bootstrapper = new ServiceBootstrapper();

                var container = bootstrapper.Build();

                using (var lifetimeScope = container.BeginLifetimeScope())
                {
                    var loggerFactory = lifetimeScope.Resolve<ILoggerFactory>();
                    
                    // Ensure the NLog.config file does not copy to the output folder, as we will override it here with the specific logging directory config.
                    // We may cause resource lock with asp.net I/O operations while the rest of the logging goes through a nlog.logging service to the same
                    // logging files.
                    loggerFactory.AddNLog();
                }
                
                try
                {
                    // Run blocks until the host shuts down.
                    if (Debugger.IsAttached || args.Contains("--console"))
                    {
                        var _logger = container.Resolve<ILogger<string>>();
                        _logger.LogInformation($"RALVIDOR.WindowsServices.SignalR starting as console app");

                        var webHost = container.Resolve<IWebHost>();

                        webHost.Run();
                    }
                    else
                    {
                        var _logger = container.Resolve<ILogger<string>>();
                        _logger.LogInformation($"RALVIDOR.WindowsServices.SignalR starting as service");

                        // A service starts with a system directory as its working directory, so
                        // the executable's folder is made current before the web host is resolved.
                        var executableLocation = Assembly.GetExecutingAssembly().Location;
                        var path = Path.GetDirectoryName(executableLocation);
                        Directory.SetCurrentDirectory(path);

                        var webHost = container.Resolve<IWebHost>();
                        // The host is matched to a constructor parameter by the name webHostParam,
                        // so the ServiceBase implementation must keep that parameter name.
                        var service = container.Resolve<ServiceBase>(new NamedParameter("webHostParam", webHost));
                        ServiceBase.Run(service);
                    }
                }
                catch (Exception ex)
                {
                    var _logger = container.Resolve<ILogger<string>>();
                    var curEx = ex;
                    {
                        do
                        {
                            curEx = curEx.InnerException;

                        } while (curEx != null);
                    }
                    // The exception is logged with its inner exceptions, then rethrown so startup
                    // still fails.
                    _logger.LogError(ex, "Exception starting RALVIDOR.WindowsServices.SignalR");

                    throw;
                }
            }
        }
    }
}
