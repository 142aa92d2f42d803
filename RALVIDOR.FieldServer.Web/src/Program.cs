/*
 * Entry point that either runs the framework installer or builds the runtime container and starts
 * the HttpSys web host. Install switches hand the whole argument list to ManagedInstallerClass and
 * return. Otherwise NLog is added to the logger factory. The host then runs in the console when a
 * debugger is attached or --console is given, and inside a Windows service wrapper in every other
 * case.
 */
using System;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using Autofac;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.WindowsServices;
using NLog.Extensions.Logging;
using RALVIDOR.DataContext.Interfaces;

namespace RALVIDOR.FieldServer.Web
{
    static class Program
    {
        public static void Main()
        {
          string[] commandLineArgs = Environment.GetCommandLineArgs();
          // Any of these four switches, anywhere in the arguments, triggers install or uninstall
          // and exits before any container or host is built.
          if (commandLineArgs.Any(arg => arg == "/i" || arg == "/u" || arg == "/uninstall" || arg == "/install"))
          {  
            ManagedInstallerClass.InstallHelper(commandLineArgs);
            return;
          }

          var bootstrapper = new ServiceBootstrapper();
          IContainer container = null;

          container = bootstrapper.Build();
          // The scope exists only to resolve the logger factory and add NLog to it. Every later
          // logger is resolved from the root container.
          using (ILifetimeScope scope = container.BeginLifetimeScope())
          {
            var loggerFactory = scope.Resolve<ILoggerFactory>();
            loggerFactory.AddNLog(); // configure nlog to Microsoft logger factory
          }
          container.Resolve<ILogger<string>>().LogInformation("RALVIDOR.FieldServer.Web");

          try
          {
            // Console mode uses the current directory as the content root. Service mode uses the
            // executable's folder, because a Windows service's current directory is usually the
            // system folder rather than its install folder.
            if (Debugger.IsAttached || commandLineArgs.Contains("--console"))
            {
              container.Resolve<ILogger<string>>().LogInformation("RALVIDOR.FieldServer.Web starting as console app");
              // The system database is created when missing, as the service's OnStarting does.
              using (var dbContext = container.Resolve<IFRCDbSystemContext>())
              {
                if (!dbContext.DbExists)
                {
                  dbContext.CreateDb();
                  dbContext.CreateDbTables(forceCreate: false);
                }
              }
              var directory = Directory.GetCurrentDirectory();
              var host = container.Resolve<IWebHost>(new NamedParameter("contentRoot", directory));
              host.Run();
            }
            else
            {
              container.Resolve<ILogger<string>>().LogInformation("RALVIDOR.FieldServer.Web starting as service");
              string exePath = Assembly.GetExecutingAssembly().Location;
              string exeLocation = Path.GetDirectoryName(exePath);
              var host = container.Resolve<IWebHost>(new NamedParameter("contentRoot", exeLocation));
              // The built host is passed by name to the service constructor parameter
              // webHostParam. ServiceBase.Run blocks until the service stops.
              ServiceBase webHostService = container.Resolve<ServiceBase>(new NamedParameter("webHostParam", host));
              ServiceBase.Run(webHostService);
            }
          }
          catch (Exception e)
          {
            container.Resolve<ILogger<string>>().LogError(e, "Exception starting RALVIDOR.FieldServer.Web");
            // The error is logged before rethrowing, so the failure is recorded and the exception
            // still ends startup.
            throw;
          }
        }
    }
}
