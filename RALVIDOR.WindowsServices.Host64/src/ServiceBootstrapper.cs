using System.ServiceProcess;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using RALVIDOR.DataContext;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataRepository;
using RALVIDOR.WindowsServices.Base;
using RALVIDOR.WindowsServices.Base.GameSpecific;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.WindowsServices.Host64
{
    /// <summary>
    /// Runtime container for the services this process runs.
    /// </summary>
    class ServiceBootstrapper
    {
        public IContainer Build()
        {
            var builder = new ContainerBuilder();

            //registrations
            builder.RegisterType<SystemDbContextOptionsProvider>().As<ISystemDbContextOptionsProvider>().SingleInstance();
            // Registered per dependency, so each factory call in BaseHost gets a new context that
            // its Owned wrapper disposes.
            builder.RegisterType<SELVIBEXDbSystemContextV1>().As<IFRCDbSystemContext>();
            // Per lifetime scope, so each Owned resolve creates its own scope and fresh
            // bootstrappers.
            builder.RegisterType<BaseBootstrapper>().InstancePerLifetimeScope();
            builder.RegisterType<BaseGameSpecificBootstrapper>().InstancePerLifetimeScope();

            builder.RegisterType<BaseHostServiceNameProvider>().As<IBaseHostServiceNameProvider>().InstancePerLifetimeScope();

            // Every ServiceBase registered here is passed to ServiceBase.Run.
            builder.RegisterType<BaseHost>().As<ServiceBase>().InstancePerLifetimeScope();
#if FMS_DATA_SERVICE_STANDIN
            // Stand-in for the cloud data service (stubs/RALVIDOR.FMSDataService); its host opens when the container is built.
            builder.RegisterModule<RALVIDOR.FMSDataService.FMSDataServiceModule>();
            // Stand-ins for the arena PLC and team sign services (stubs/RALVIDOR.FieldDevices), in the same way.
            builder.RegisterModule<RALVIDOR.FieldDevices.FieldDevicesModule>();
#endif

            var loggingServices = new ServiceCollection();
            loggingServices.AddSingleton<ILoggerFactory, LoggerFactory>();
            loggingServices.AddSingleton(typeof(ILogger<>), typeof(Logger<>));
            // Trace is the lowest level, so any filtering is left to the NLog configuration.
            loggingServices.AddLogging(setMinLevel => setMinLevel.SetMinimumLevel(LogLevel.Trace));

            builder.Populate(loggingServices);

            return builder.Build();
        }
    }
}
