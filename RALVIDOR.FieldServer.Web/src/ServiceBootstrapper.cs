/*
 * Builds the runtime Autofac container that Program resolves from: the system database context and
 * its options, the service-name provider, an IWebHost factory and the Windows service wrapper. The
 * web host takes its content root from a named parameter and its listen URLs from the
 * FieldServerWebURL app setting. Microsoft logging services are copied in last, so ILoggerFactory
 * and ILogger<T> resolve.
 */
using Autofac;
using Autofac.Extensions.DependencyInjection;
using RALVIDOR.Base;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel.Interfaces;
using RALVIDOR.DataRepository;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using NLog.Web;
using System.Configuration;
using System.ServiceProcess;

namespace RALVIDOR.FieldServer.Web
{
    class ServiceBootstrapper
    {
        public IContainer Build()
        {
            var builder = new ContainerBuilder();

            builder.RegisterType<SystemDbContextOptionsProvider>().As<ISystemDbContextOptionsProvider>().SingleInstance();
            // ExternallyOwned leaves disposal to the caller, which is why Program wraps the
            // resolved context in a using block.
            builder.RegisterType<SELVIBEXDbSystemContextV1>().As<IFRCDbSystemContext>().ExternallyOwned();
            builder.RegisterType<FieldServerWebHostServiceNameProvider>().As<IFieldServerWebHostServiceNameProvider>().InstancePerLifetimeScope();

            // Each resolve builds a new host and reads its content root from the string parameter
            // named contentRoot, which Program supplies.
            builder.Register<IWebHost>((c, p) =>
              new WebHostBuilder()
              .UseHttpSys()
              .ConfigureServices(webHostServices =>
              {
                  webHostServices.AddAutofac();
              })
              .UseNLog()
              .UseContentRoot(p.Named<string>("contentRoot"))
              .UseStartup<FieldServerWebStartup>()
              .UseUrls((System.Configuration.ConfigurationManager.AppSettings["FieldServerWebURL"]))
              .Build()).As<IWebHost>();
            builder.RegisterType<FieldServerWebHostService>().As<ServiceBase>().InstancePerLifetimeScope();


            var services = new Microsoft.Extensions.DependencyInjection.ServiceCollection();
            // Trace as the minimum level lets the Microsoft filter pass every level on to the
            // providers, including the NLog provider Program adds.
            services.AddLogging(loggingBuilder => loggingBuilder.SetMinimumLevel(LogLevel.Trace));
            builder.Populate(services);

            return builder.Build();
        }
    }
}
