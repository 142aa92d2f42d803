using Autofac;
using Autofac.Extensions.DependencyInjection;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using NLog.Web;
using System.Configuration;
using System.IO;
using System.ServiceProcess;

namespace RALVIDOR.WindowsServices.SignalR
{
    class ServiceBootstrapper
    {
        public IContainer Build()
        {
            var builder = new ContainerBuilder();

            builder.RegisterType<SignalRHostServiceNameProvider>().As<ISignalRHostServiceNameProvider>().InstancePerLifetimeScope();

            // The hubs listen on the appSettings SignalRURL; the content root is the executable's
            // folder, where the NLog file lies.
            builder.Register<IWebHost>(c =>
              new WebHostBuilder()
              .UseKestrel()
              .UseNLog()
              .UseContentRoot(Path.GetDirectoryName(typeof(ServiceBootstrapper).Assembly.Location))
              .UseStartup<SignalRStartup>()
              .UseUrls(ConfigurationManager.AppSettings["SignalRURL"])
              .Build()).As<IWebHost>();
            // The service resolve needs a "webHostParam" named parameter holding the host it will
            // run.
            builder.RegisterType<SignalRHostService>().As<ServiceBase>().InstancePerLifetimeScope();

            // Trace as the minimum level, so the level filtering is done by NLog.
            var services = new ServiceCollection();
            services.AddLogging(loggingBuilder => loggingBuilder.SetMinimumLevel(LogLevel.Trace));
            builder.Populate(services);

            return builder.Build();
        }
    }
}
