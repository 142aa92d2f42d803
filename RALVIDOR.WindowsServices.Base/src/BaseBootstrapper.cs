/*
 * Builds one Autofac container for the Windows service host, holding the database contexts,
 * repositories, local and remote data services, SignalR hub clients and the driver station and
 * match timer services, with Microsoft logging routed to NLog. The constructor does all
 * registration, builds the container and configures logging, so a BaseBootstrapper is ready as
 * soon as it exists. Start then resolves every registered service host initializer and calls
 * Initialize on each, in registration order. Dispose tears down the container and every instance
 * it owns, so Start must run before Dispose.
 */
using RALVIDOR.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Common.Infrastructure.Services;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataRepository;
using RALVIDOR.DataService;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using RALVIDOR.Infrastructure.Services;
using RALVIDOR.WindowsServices.Base.DriverStation;
using RALVIDOR.WindowsServices.Base.MatchTimer;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using NLog.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Configuration;

namespace RALVIDOR.WindowsServices.Base
{
    public class BaseBootstrapper : IDisposable
    {
        /// <summary>
        /// The single container built in the constructor; Dispose sets it to null, after which
        /// Start can no longer be used.
        /// </summary>
        IContainer container;

        public BaseBootstrapper()
        {
            var builder = new ContainerBuilder();

            builder.RegisterType<SystemDbContextOptionsProvider>().As<ISystemDbContextOptionsProvider>().SingleInstance();
            builder.RegisterType<EventDbContextOptionsProvider>().As<IEventDbContextOptionsProvider>().SingleInstance();
            // ExternallyOwned means the container never disposes these contexts, so whichever code
            // resolves one must dispose it itself.
            builder.RegisterType<SELVIBEXDbSystemContextV1>().As<IFRCDbSystemContext>().ExternallyOwned();
            builder.RegisterType<SELVIBEXDbEventContextV1>().As<IFRCDbEventContext>().ExternallyOwned();

            builder.RegisterType<SystemBaseRepository>().As<ISystemBaseRepository>().InstancePerLifetimeScope();
            builder.RegisterType<DriverStationServiceRepository>().As<IDriverStationServiceRepository>().InstancePerLifetimeScope();
            builder.RegisterType<SettingsRepository>().As<ISettingsRepository>().InstancePerLifetimeScope();

            builder.RegisterType<SettingsLocalDataService>().As<ISettingsDataService>().InstancePerLifetimeScope();
            builder.RegisterType<SettingsWithNotifyLocalDataService>().As<ISettingsWithNotifyDataService>().InstancePerLifetimeScope();

            // This unkeyed registration uses the default lifetime, so each plain resolve of
            // ISystemBaseDataService gets a new local instance, while keyed resolves use the
            // registrations below.
            builder.RegisterType<SystemBaseLocalDataService>().As<ISystemBaseDataService>();
            builder.RegisterType<SystemBaseLocalDataService>().Keyed<ISystemBaseDataService>(FieldTypes.Primary).InstancePerLifetimeScope();
            // Secondary and Practice both map to the remote implementation and differ only in the
            // Uri that the factory below supplies.
            builder.RegisterType<SystemBaseRemoteDataService>().Keyed<ISystemBaseDataService>(FieldTypes.Secondary).InstancePerLifetimeScope();
            builder.RegisterType<SystemBaseRemoteDataService>().Keyed<ISystemBaseDataService>(FieldTypes.Practice).InstancePerLifetimeScope();
            // The context is resolved again here because the 'c' passed in is only valid during
            // this registration's activation. The returned lambda runs later. For Primary
            // the uri argument is ignored. Other keys pass it as a typed Uri constructor
            // parameter.
            builder.Register<Func<FieldTypes, Uri, ISystemBaseDataService>>((c) =>
            {
                var ctx = c.Resolve<IComponentContext>();
                return (fieldType, uri) =>
                {
                    ISystemBaseDataService service = null;
                    if (fieldType == FieldTypes.Primary)
                    {
                        service = ctx.ResolveKeyed<ISystemBaseDataService>(fieldType);
                    }
                    else
                    {
                        service = ctx.ResolveKeyed<ISystemBaseDataService>(fieldType, new TypedParameter(typeof(Uri), uri));
                    }
                    return service;
                };
            });

            // In this file IDriverStationServiceDataService has keyed registrations only, so
            // callers obtain it through the factory delegate registered next, which follows the
            // same Primary versus Uri rule as the one above.
            builder.RegisterType<DriverStationServiceLocalDataService>().Keyed<IDriverStationServiceDataService>(FieldTypes.Primary).InstancePerLifetimeScope();
            builder.RegisterType<DriverStationServiceRemoteDataService>().Keyed<IDriverStationServiceDataService>(FieldTypes.Secondary).InstancePerLifetimeScope();
            builder.RegisterType<DriverStationServiceRemoteDataService>().Keyed<IDriverStationServiceDataService>(FieldTypes.Practice).InstancePerLifetimeScope();
            builder.Register<Func<FieldTypes, Uri, IDriverStationServiceDataService>>((c) =>
            {
                var ctx = c.Resolve<IComponentContext>();
                return (fieldType, uri) =>
                {
                    IDriverStationServiceDataService service = null;
                    if (fieldType == FieldTypes.Primary)
                    {
                        service = ctx.ResolveKeyed<IDriverStationServiceDataService>(fieldType);
                    }
                    else
                    {
                        service = ctx.ResolveKeyed<IDriverStationServiceDataService>(fieldType, new TypedParameter(typeof(Uri), uri));
                    }
                    return service;
                };
            });

            // All three hub clients share this endpoint from app settings; a missing
            // SignalREndpoint key gives a null string, and the Uri constructor throws, so the
            // bootstrapper cannot be built.
            var clientUri = new Uri(ConfigurationManager.AppSettings["SignalREndpoint"]);
            // The parameter name "clientUriParam" must match the hub client's constructor
            // parameter, or Autofac will not supply the Uri. As a single instance, OnActivating
            // runs once per container, and the timeouts are set before Initialize so that the
            // connection uses them.
            builder.RegisterType<InfrastructureHubClient>().As<IInfrastructureHubClient>().WithParameter("clientUriParam", clientUri).SingleInstance().OnActivating(
                   args =>
                   {
                       var serviceStatus = args.Context.Resolve<ISettingsDataService>();
                       args.Instance.ServerTimeout = serviceStatus.SignalRServerTimeout;
                       args.Instance.HandshakeTimeout = serviceStatus.SignalRClientHandshakeTimeout;
                       args.Instance.Initialize();
                   });

            builder.RegisterType<FieldMonitorHubClient>().As<IFieldMonitorHubClient>().WithParameter("clientUriParam", clientUri).SingleInstance().OnActivating(
                   args =>
                   {
                       var serviceStatus = args.Context.Resolve<ISettingsDataService>();
                       args.Instance.ServerTimeout = serviceStatus.SignalRServerTimeout;
                       args.Instance.HandshakeTimeout = serviceStatus.SignalRClientHandshakeTimeout;
                       args.Instance.Initialize();
                   });

            builder.RegisterType<GameSpecificHubClient>().As<IGameSpecificHubClient>().WithParameter("clientUriParam", clientUri).SingleInstance().OnActivating(
                   args =>
                   {
                       var serviceStatus = args.Context.Resolve<ISettingsDataService>();
                       args.Instance.ServerTimeout = serviceStatus.SignalRServerTimeout;
                       args.Instance.HandshakeTimeout = serviceStatus.SignalRClientHandshakeTimeout;
                       args.Instance.Initialize();
                   });

            // Registered without a lifetime, so each resolve creates a new DriverStationContext.
            builder.RegisterType<DriverStationContext>().AsSelf();

            // Both initializers are registered under the same interface, so resolving
            // IEnumerable<IServiceHostInitializer> in Start returns both, this one first.
            builder.RegisterType<DriverStationServiceHostInitializer>().As<IServiceHostInitializer>().InstancePerLifetimeScope();
            builder.RegisterType<MatchTimerServiceHostInitializer>().As<IServiceHostInitializer>().InstancePerLifetimeScope();

            // UsingConstructor fixes which constructor Autofac calls, so this list must match that
            // constructor's parameter types exactly, in the same order.
            builder.RegisterType<DriverStationService>().As<IDriverStationService>()
                .UsingConstructor(typeof(ILifetimeScope),
                                    typeof(Func<FieldTypes, Uri, ISystemBaseDataService>),
                                    typeof(Func<FieldTypes, Uri, IDriverStationServiceDataService>),
                                    typeof(ISettingsWithNotifyDataService),
                                    typeof(IInfrastructureHubClient),
                                    typeof(IGameSpecificHubClient),
                                    typeof(IFieldMonitorHubClient),
                                    typeof(ILogger<DriverStationService>)).
                                    InstancePerLifetimeScope();

            builder.RegisterType<MatchTimerService>().As<IMatchTimerService>()
                .UsingConstructor(typeof(IInfrastructureHubClient),
                                    typeof(ILogger<MatchTimerService>)).
                                    InstancePerLifetimeScope();

            // Populate copies these Microsoft.Extensions registrations into the Autofac builder,
            // so ILogger<T> can be injected into the services above; logging is allowed down to
            // Trace, and NLog's configuration then filters what is written.
            var serviceCollection = new ServiceCollection();
            serviceCollection.AddSingleton<ILoggerFactory, LoggerFactory>();
            serviceCollection.AddSingleton(typeof(Microsoft.Extensions.Logging.ILogger<>), typeof(Logger<>));
            serviceCollection.AddLogging(setMinLevel => setMinLevel.SetMinimumLevel(Microsoft.Extensions.Logging.LogLevel.Trace));

            builder.Populate(serviceCollection);
            // Build must come after Populate, because registrations added to the builder later are
            // not included in the container.
            container = builder.Build();

            // NLog
            using (ILifetimeScope scope = container.BeginLifetimeScope())
            {
                var loggerFactory = scope.Resolve<ILoggerFactory>();
                loggerFactory.AddNLog();
                // The NLog configuration is loaded from a file with this fixed name, which the
                // host must provide.
                NLog.LogManager.LoadConfiguration("RALVIDOR.WindowsServices.Host64.exe.nlog");
            }
        }

        public void Start()
        {
            var logger = container.Resolve<ILogger<BaseBootstrapper>>();
            logger.LogInformation("BaseBootstrapper Start");

            // The initializers are resolved from the root container, so it owns them and they live
            // until the container is disposed.
            foreach (var i in container.Resolve<IEnumerable<IServiceHostInitializer>>())
            {
                i.Initialize();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~BaseBootstrapper()
        {
            Dispose(false);
        }

        /// <summary>
        /// Only an explicit Dispose call passes true; the finalizer passes false and so leaves the
        /// container alone.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && container != null)
            {
                // Exceptions thrown while the container disposes are caught and dropped, and the
                // finally block still sets the field to null, so a second Dispose call does
                // nothing.
                try
                {
                    container.Dispose();
                }
                catch (Exception)
                {

                }
                finally
                {
                    container = null;
                }
            }
        }
    }
}
