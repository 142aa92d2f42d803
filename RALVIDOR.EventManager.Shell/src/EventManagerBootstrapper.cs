/*
 * Builds the Autofac container for a Prism WPF shell, then shows the main window and starts the
 * shell controller. ConfigureContainerBuilder registers logging, database contexts, keyed data
 * services, a hub client, WCF channels to local net.tcp services, the feature modules' own
 * registrations and convention-scanned view models and views. Prism calls the overrides in its run
 * order: container creation (where NLog is attached), service locator, module catalog,
 * CreateShell, InitializeShell, then InitializeModules. The controller field is set in CreateShell
 * and used in InitializeModules, so that order must hold. Dispose releases the container.
 */
using Autofac;
using System;
using System.Windows;

using Prism.Autofac;
using Prism.Modularity;
using Prism.Mvvm;
using Autofac.Integration.Wcf;
using Microsoft.Extensions.Logging;
using System.ServiceModel;
using NLog.Extensions.Logging;
using System.Configuration;
using RALVIDOR.Base;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataRepository;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.DataService;
using RALVIDOR.Infrastructure.Services;
using RALVIDOR.Match.Module;
using RALVIDOR.FieldTest.Module;
using RALVIDOR.EventWizard.Module;
using RALVIDOR.Reports.Module;
using RALVIDOR.Settings.Module;
using RALVIDOR.About.Module;
using RALVIDOR.Contract.Services;
using System.Reflection;
using RALVIDOR.GameSpecific.Module;
using RALVIDOR.DataContext;

namespace RALVIDOR.EventManager.Shell
{
    public class EventManagerBootstrapper : AutofacBootstrapper
    {
        /// <summary>
        /// Null until CreateShell runs; Initialize is called on it only after every module has been
        /// initialized.
        /// </summary>
        private IEventManagerShellController controller;

        protected override void ConfigureContainerBuilder(ContainerBuilder builder)
        {
            base.ConfigureContainerBuilder(builder);

            // One factory for the whole application; CreateContainer adds the NLog provider to
            // this same instance, so every resolved ILogger<T> writes through NLog.
            builder.RegisterType<LoggerFactory>().As<ILoggerFactory>().SingleInstance();

            // Open generic: each closed type such as ILogger<ShellViewModel> gets one shared
            // Logger<T>.
            builder.RegisterGeneric(typeof(Logger<>))
                .As(typeof(ILogger<>))
                .SingleInstance();

            builder.RegisterType<SystemDbContextOptionsProvider>().As<ISystemDbContextOptionsProvider>().SingleInstance();
            builder.RegisterType<EventDbContextOptionsProvider>().As<IEventDbContextOptionsProvider>().SingleInstance();
            // ExternallyOwned: the container never disposes these contexts, so whoever resolves
            // one must dispose it. With no lifetime set, each resolve creates a new context.
            builder.RegisterType<SELVIBEXDbSystemContextV1>().As<IFRCDbSystemContext>().ExternallyOwned();
            builder.RegisterType<SELVIBEXDbEventContextV1>().As<IFRCDbEventContext>().ExternallyOwned();

            builder.RegisterType<SystemBaseRepository>().As<ISystemBaseRepository>();

            // Practice and Secondary are separate registrations of the same remote type. Within
            // one lifetime scope a key yields one instance, so a Uri passed on a later resolve in
            // that scope does not create a new service.
            builder.RegisterType<SystemBaseLocalDataService>().Keyed<ISystemBaseDataService>(FieldTypes.Primary).InstancePerLifetimeScope();
            builder.RegisterType<SystemBaseRemoteDataService>().Keyed<ISystemBaseDataService>(FieldTypes.Practice).InstancePerLifetimeScope();
            builder.RegisterType<SystemBaseRemoteDataService>().Keyed<ISystemBaseDataService>(FieldTypes.Secondary).InstancePerLifetimeScope();

            // Primary resolves with no Uri. Secondary and Practice pass the Uri to the remote
            // service's constructor. Any other FieldTypes value has no keyed registration, so
            // Autofac throws.
            builder.Register<Func<FieldTypes, Uri, ISystemBaseDataService>>(c =>
            {
                // The delegate outlives this registration call, so it captures a resolved
                // IComponentContext rather than keeping c itself.
                var context = c.Resolve<IComponentContext>();
                return (fieldType, uri) =>
                {
                    ISystemBaseDataService systemBaseDataService = null;
                    if (fieldType == FieldTypes.Primary)
                    {
                        systemBaseDataService = context.ResolveKeyed<ISystemBaseDataService>(fieldType);
                    }
                    else
                    {
                        // The TypedParameter fills whichever constructor parameter has type Uri.
                        systemBaseDataService = context.ResolveKeyed<ISystemBaseDataService>(fieldType, new TypedParameter(typeof(Uri), uri));
                    }
                    return systemBaseDataService;
                };
            });

            // Singleton, so CreateShell and every module share one controller.
            builder.RegisterType<EventManagerShellController>().As<IEventManagerShellController>().SingleInstance();

            // Read while the builder is configured; if the SignalREndpoint setting is missing the
            // Uri constructor gets null and throws, stopping startup.
            var clientUri = new Uri(ConfigurationManager.AppSettings["SignalREndpoint"]);
            // WithParameter matches by name, so the hub client's constructor parameter must be
            // called clientUriParam.
            builder.RegisterType<InfrastructureHubClient>()
                .As<IInfrastructureHubClient>()
                .WithParameter("clientUriParam", clientUri)
                .SingleInstance().OnActivating(args =>
                {
                    // Runs once because the client is a singleton; both timeouts are set before
                    // Initialize so initialization already uses them.
                    var settingsDS = args.Context.Resolve<ISettingsDataService>();
                    args.Instance.ServerTimeout = settingsDS.SignalRServerTimeout;
                    args.Instance.HandshakeTimeout = settingsDS.SignalRClientHandshakeTimeout;
                    args.Instance.Initialize();
                });

            builder.RegisterType<MessageBoxService>().As<IMessageBoxService>().SingleInstance();
            builder.RegisterType<PromptBoxService>().As<IPromptBoxService>().SingleInstance();
            builder.RegisterType<SELVIBEXApiService>().As<IFRCApiService>().SingleInstance();
            builder.RegisterType<BackupService>().As<IBackupService>().SingleInstance();

            // No lifetime given, so each resolve builds a new instance.
            builder.RegisterType<WifiPasswordService>().As<IWifiPasswordService>();

            // The factory is shared; each resolve of IMatchTimerService creates a new channel, and
            // UseWcfSafeRelease makes scope disposal close it, or abort it if faulted, instead of
            // a plain Dispose.
            builder.Register(c => new ChannelFactory<IMatchTimerService>(new NetTcpBinding(), new EndpointAddress("net.tcp://localhost:8523/MatchTimerService/"))).SingleInstance();
            builder.Register(c => c.Resolve<ChannelFactory<IMatchTimerService>>().CreateChannel())
                .As<IMatchTimerService>()
                .UseWcfSafeRelease();

            // Its own port: under Mono two service hosts cannot share one (the services host's App.config). The
            // stations it is handed are DriverStationConfig, a known type its serializers are given.
            builder.Register(c => new ChannelFactory<IDriverStationService>(new NetTcpBinding(), new EndpointAddress("net.tcp://localhost:8524/DriverStationService/")))
                .OnActivating(e => KnownTypesSerializerOperationBehavior.Apply(e.Instance.Endpoint.Contract))
                .SingleInstance();
            // Channels come from the factory above, which already carries the known-type
            // serializer behaviour.
            builder.Register(c => c.Resolve<ChannelFactory<IDriverStationService>>().CreateChannel())
                .As<IDriverStationService>()
                .UseWcfSafeRelease();

            // The arena PLC and the team signs (field test, settings), in the same way; each on its own port.
            builder.Register(c => new ChannelFactory<IMatchPLCService>(new NetTcpBinding(), new EndpointAddress("net.tcp://localhost:8525/MatchPLCService/"))).SingleInstance();
            // Same factory-plus-channel pattern as the timer service, on port 8525.
            builder.Register(c => c.Resolve<ChannelFactory<IMatchPLCService>>().CreateChannel()).As<IMatchPLCService>().UseWcfSafeRelease();
            builder.Register(c => new ChannelFactory<ITeamSignService>(new NetTcpBinding(), new EndpointAddress("net.tcp://localhost:8526/TeamSignService/"))).SingleInstance();
            builder.Register(c => c.Resolve<ChannelFactory<ITeamSignService>>().CreateChannel()).As<ITeamSignService>().UseWcfSafeRelease();
            // The cloud data service (the event wizard's upload step), on its own port as the web reaches it.
            builder.Register(c => new ChannelFactory<IFMSDataService>(new NetTcpBinding { SendTimeout = TimeSpan.FromMinutes(5), ReceiveTimeout = TimeSpan.FromMinutes(5), OpenTimeout = TimeSpan.FromMinutes(5), CloseTimeout = TimeSpan.FromMinutes(5) }, new EndpointAddress("net.tcp://localhost:8527/RALVIDORDataService/"))).SingleInstance();
            // Its factory sets send, receive, open and close timeouts to five minutes each, which
            // every channel made here inherits; the other bindings keep the NetTcpBinding
            // defaults.
            builder.Register(c => c.Resolve<ChannelFactory<IFMSDataService>>().CreateChannel()).As<IFMSDataService>().UseWcfSafeRelease();

            //Register Modules
            builder.RegisterModule(new GameSpecificModuleConfiguration());
            // Each module's Load adds its own registrations; if two register the same service, the
            // later one wins as the default.
            builder.RegisterModule(new EventWizardModuleConfiguration());
            builder.RegisterModule(new MatchModuleConfiguration());
            builder.RegisterModule(new ReportsModuleConfiguration());
            builder.RegisterModule(new SettingsModuleConfiguration());
            builder.RegisterModule(new AboutModuleConfiguration());
            builder.RegisterModule(new FieldTestModuleConfiguration());

            // Registered as its own type with a new instance per resolve.
            builder.RegisterType<ShellViewModel>();

            // Assembly.Load throws if the named assembly cannot be found. Every type whose name
            // ends in ViewItem is exposed under all its interfaces.
            builder.RegisterAssemblyTypes(Assembly.Load("RALVIDOR.DataRepository"))
                   .Where(t => t.Name.EndsWith("ViewItem"))
                   .AsImplementedInterfaces();

            // Registered as their concrete types, which is how the view model locator asks for
            // them.
            builder.RegisterAssemblyTypes(Assembly.Load("RALVIDOR.Infrastructure"))
                   .Where(t => t.Name.EndsWith("ViewModel"))
                   .InstancePerLifetimeScope();

            // Matches only types whose direct base class is named UserControl; a control deriving
            // from another custom control is not picked up.
            builder.RegisterAssemblyTypes(Assembly.Load("RALVIDOR.Infrastructure"))
                   .Where(t => t.BaseType.Name.Equals("UserControl"))
                   .InstancePerLifetimeScope();
        }

        protected override IContainer CreateContainer(ContainerBuilder builderParam)
        {
            // The base builds the container from the configured builder.
            var container = base.CreateContainer(builderParam);

            // Create an NLog logger
            using (var scope = container.BeginLifetimeScope())
            {
                // The scope is disposed right after, but the singleton factory belongs to the root
                // container, so it survives with the NLog provider attached.
                var loggerFactory = scope.Resolve<ILoggerFactory>();
                loggerFactory.AddNLog();
            }

            return container;
        }

        protected override void ConfigureServiceLocator()
        {
            base.ConfigureServiceLocator();

            // Allow constructor injection of view models
            ViewModelLocationProvider.SetDefaultViewModelFactory(vmtype => Container.Resolve(vmtype));
        }

        protected override void ConfigureModuleCatalog()
        {
            base.ConfigureModuleCatalog();

            var type = typeof(GameSpecificModule);
            // Each module is added by name and assembly-qualified type name; Prism loads and
            // initializes them during InitializeModules in catalog order.
            ModuleCatalog.AddModule(new ModuleInfo(type.Name, type.AssemblyQualifiedName));

            type = typeof(EventWizardModule);
            ModuleCatalog.AddModule(new ModuleInfo(type.Name, type.AssemblyQualifiedName));

            type = typeof(MatchModule);
            ModuleCatalog.AddModule(new ModuleInfo(type.Name, type.AssemblyQualifiedName));

            type = typeof(ReportsModule);
            ModuleCatalog.AddModule(new ModuleInfo(type.Name, type.AssemblyQualifiedName));

            type = typeof(SettingsModule);
            ModuleCatalog.AddModule(new ModuleInfo(type.Name, type.AssemblyQualifiedName));

            type = typeof(AboutModule);
            ModuleCatalog.AddModule(new ModuleInfo(type.Name, type.AssemblyQualifiedName));

            type = typeof(FieldTestModule);
            ModuleCatalog.AddModule(new ModuleInfo(type.Name, type.AssemblyQualifiedName));
        }

        protected override DependencyObject CreateShell()
        {
            // Resolved here, before the window exists and before modules initialize, so the
            // controller is ready when InitializeModules needs it.
            controller = Container.Resolve<IEventManagerShellController>();
            // The window is created directly rather than through the container.
            return new Shell();
        }

        protected override void InitializeShell()
        {
            base.InitializeShell();

            // The cast relies on CreateShell returning a Window.
            Application.Current.MainWindow = (Window)Shell;
            ((Window)Shell).Show();
        }

        protected override void InitializeModules()
        {
            // Modules initialize first so their views and registrations exist before the
            // controller starts.
            base.InitializeModules();

            controller.Initialize();
        }

        #region IDisposable Implementation

        public void Dispose()
        {
            Dispose(true);
            // Dispose has already run, so the finalizer need not run.
            GC.SuppressFinalize(this);
        }

        ~EventManagerBootstrapper()
        {
            // Passes false so the finalizer never touches the container, which may already be
            // finalized.
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Container is null if Dispose runs before Prism created the container.
                if (Container != null)
                {
                    Container.Dispose();
                }
            }
        }

        #endregion
    }
}
