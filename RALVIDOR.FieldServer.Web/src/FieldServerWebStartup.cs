/*
 * Builds the web host's configuration, its dependency container and its HTTP pipeline. The hosting
 * runtime first runs the constructor, which loads the NLog file and layers the JSON files and
 * environment variables. It then calls ConfigureServices, which registers the framework services,
 * copies them into an Autofac builder and adds the application's types, and finally Configure,
 * which orders the middleware. Most data services are registered three times, once for each
 * FieldTypes key. Local implementations serve Primary and remote ones serve Secondary and
 * Practice, and a Func factory for each interface picks one by key and hands remote ones their
 * Uri.
 */
using Autofac;
using Autofac.Extensions.DependencyInjection;
using Autofac.Integration.Wcf;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataRepository;
using RALVIDOR.DataService;
using RALVIDOR.DataService.GameSpecific;
using RALVIDOR.FieldServer.Web.Configuration;
using RALVIDOR.FieldServer.Web.FTAAppAPIAuth;
using RALVIDOR.FieldServer.Web.Sync;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Base.RouteConstraints;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Common.Base.WebResources.FeatureFolders;
using RALVIDOR.Common.Contract.Services;
using RALVIDOR.Common.Infrastructure.Services;
using RALVIDOR.Contract.Services;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using RALVIDOR.Infrastructure.Services;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Microsoft.Synchronization.Services;
using Newtonsoft.Json;
using SyncCommon;
using SyncServiceLib;
using SyncServiceLib.Interfaces;
using System;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using NLog.Web;
using NLog.Extensions.Logging;

namespace RALVIDOR.FieldServer.Web
{
    /// <summary>
    /// Startup class that the host calls in a fixed order: constructor, ConfigureServices,
    /// Configure. Configuration and ApplicationContainer are the state it keeps between those
    /// calls.
    /// </summary>
    public class FieldServerWebStartup
    {
        #region build configuration
        /// <summary>
        /// Sources added later override earlier ones key by key. A value in
        /// appsettings.Production.json beats appsettings.json, and an environment variable such as
        /// AppSettings__SignalREndPoint (double underscore standing for the colon) beats both. Both
        /// JSON files are optional, so a missing file gives no error, only missing keys.
        /// </summary>
        public FieldServerWebStartup(IHostingEnvironment hostingParam)
        {
            // Loads the NLog configuration from this file name, resolved against the content root,
            // before anything logs; Configure later attaches NLog to the logger factory.
            hostingParam.ConfigureNLog("RALVIDOR.FieldServer.Web.exe.nlog");

            var builder = new ConfigurationBuilder()
                .SetBasePath(hostingParam.ContentRootPath)
                .AddJsonFile("appsettings.json", optional: true, reloadOnChange: true)
                .AddJsonFile($"appsettings.{hostingParam.EnvironmentName}.json", optional: true)
                .AddEnvironmentVariables()
                ;

            // Only appsettings.json was added with reloadOnChange, so edits to it reach this root
            // while the process runs; the environment file and environment variables are read once
            // here.
            Configuration = builder.Build();
        }

        /// <summary>
        /// Set once by the constructor and read by ConfigureServices, for AppSettings binding and
        /// the SignalR endpoint, so it must be built before that method runs.
        /// </summary>
        public IConfigurationRoot Configuration { get; private set; }
        #endregion

        #region di configuration

        /// <summary>
        /// Holds the built Autofac container. The AutofacServiceProvider returned below wraps it,
        /// and this property keeps a direct handle for resolving or disposing it outside the
        /// provider.
        /// </summary>
        public IContainer ApplicationContainer { get; private set; }

        /// <summary>
        /// Returning an IServiceProvider, instead of void, makes the host use Autofac for all
        /// resolution, controllers included. Registrations made after builder.Populate take
        /// precedence over the framework's ones for the same service.
        /// </summary>
        public IServiceProvider ConfigureServices(IServiceCollection services)
        {
            // Add framework services.
            services.AddSingleton<IHttpContextAccessor, HttpContextAccessor>();

            // Binds the "AppSettings" section to IOptions<AppSettings>; a missing section leaves
            // the AppSettings defaults rather than failing.
            services.AddOptions();
            services.Configure<AppSettings>(Configuration.GetSection("AppSettings"));

            // The auth handler added here only runs on requests because Configure later calls
            // UseAuthentication.
            services.AddAuthentication(options => { })
                .AddFTAAppAPIAuth(o => { })
                ;

            services.AddMvc(options =>
            {
                // FeatureConvention and the feature-folder Razor options let controllers and their
                // views be found by feature folder as well as by the standard Views layout.
                options.Conventions.Add(new FeatureConvention());
            })
            .AddRazorOptions(options =>
            {
                options.ConfigureFeatureFoldersSideBySideWithStandardViews();
            })
            // The compiled ManualScoring view is part of this assembly; the S2022.ScoreDetail view component is in the season's.
            .ConfigureApplicationPartManager(manager =>
            {
                // CompiledRazorAssemblyPart exposes the precompiled views of this assembly, while
                // the plain AssemblyPart brings in controllers and view components from the
                // assembly holding GameSpecificScoreDetails.
                manager.ApplicationParts.Add(new Microsoft.AspNetCore.Mvc.ApplicationParts.CompiledRazorAssemblyPart(typeof(FieldServerWebStartup).Assembly));
                manager.ApplicationParts.Add(new Microsoft.AspNetCore.Mvc.ApplicationParts.AssemblyPart(typeof(GameSpecificScoreDetails).Assembly));
            })
            .AddControllersAsServices()
            .AddJsonOptions(options =>
                        {
                            // None keeps "$type" metadata out of JSON output and input. Ignore
                            // drops a property that would point back to an object already being
                            // written, so cyclic entity graphs serialize instead of throwing.
                            options.SerializerSettings.TypeNameHandling = TypeNameHandling.None;
                            options.SerializerSettings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
                        })
                ;

            services.AddRouting(options =>
            {
                // Route templates can use this constraint as {segment:restAPIVersionRange}, and
                // RestAPIVersionConstraint decides whether a request's segment value matches.
                options.ConstraintMap.Add("restAPIVersionRange", typeof(RestAPIVersionConstraint));
            });

            services.Configure<RazorViewEngineOptions>(options =>
            {
                // Assembly.Load throws if the assembly cannot be found, so the season assembly
                // must ship next to the application.
                Assembly assembly = Assembly.Load("RALVIDOR.GameSpecific.S2022");

                // Embedded resource names carry the assembly's root namespace as a prefix, so this
                // base namespace maps those names back to view paths.
                var fileProvider = new EmbeddedFileProvider(assembly, "RALVIDOR.GameSpecific.S2022");

                options.FileProviders.Add(fileProvider);

                // No deps.json (see the csproj): the embedded view compiles at run time against the assemblies loaded here.
                foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a.Location != ""))
                {
                    // Only assemblies already loaded when these options are first built become
                    // references. Dynamic assemblies are skipped because reading their Location
                    // throws, and ones loaded from bytes have an empty Location with no file to
                    // reference.
                    options.AdditionalCompilationReferences.Add(Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(loaded.Location));
                }
            });

            // Create the container builder.
            var builder = new ContainerBuilder();

            // Register dependencies, populate the services from
            // the collection, and build the container. If you want
            // to dispose of the container at the end of the app,
            // be sure to keep a reference to it as a property or field.
            //
            // Note that Populate is basically a foreach to add things
            // into Autofac that are in the collection. If you register
            // things in Autofac BEFORE Populate then the stuff in the
            // ServiceCollection can override those things; if you register
            // AFTER Populate those registrations can override things
            // in the ServiceCollection. Mix and match as needed.

            builder.Populate(services);

            // The two options providers are resolved by the DbContext types registered below,
            // which takes them as constructor dependencies.
            builder.RegisterType<SystemDbContextOptionsProvider>().As<ISystemDbContextOptionsProvider>();

            builder.RegisterType<EventDbContextOptionsProvider>().As<IEventDbContextOptionsProvider>();

            // ExternallyOwned means Autofac never disposes these contexts. With the default
            // lifetime every resolve builds a new one, and the code that receives it must dispose
            // it.
            builder.RegisterType<SELVIBEXDbSystemContextV1>().As<IFRCDbSystemContext>().ExternallyOwned();

            builder.RegisterType<SELVIBEXDbEventContextV1>().As<IFRCDbEventContext>().ExternallyOwned();

            #region not full time servies
            // Shared by the three hub clients below. If the key is absent the indexer yields null
            // and new Uri throws, which stops startup inside ConfigureServices.
            var systemServiceUri = new Uri(Configuration["AppSettings:SignalREndPoint"]);

            // InstancePerLifetimeScope gives one instance per request scope, shared by every
            // component resolved within that request.
            builder.RegisterType<GenericScoreDetailRepository>().As<IGenericScoreDetailsRepository>().InstancePerLifetimeScope();
            builder.RegisterType<RALVIDOR.GameSpecific.S2022.GameSpecificScoreDetails>().As<IS2022GameSpecificScoreDetails>().InstancePerLifetimeScope();

            // WithParameter matches the constructor argument by name, so renaming "clientUriParam"
            // in InfrastructureHubClient breaks resolution. As a SingleInstance, OnActivating runs
            // once on the first resolve, so the timeouts are read once and later setting changes
            // do not reach this client.
            builder.RegisterType<InfrastructureHubClient>()
                .As<IInfrastructureHubClient>()
                .WithParameter("clientUriParam", systemServiceUri)
                .SingleInstance()
                .OnActivating(args =>
                {
                    // Resolved through the activation context, so the settings service comes from
                    // the scope that builds the singleton. The timeouts must be set before
                    // Initialize, which is why they come first.
                    ISettingsDataService settings = args.Context.Resolve<ISettingsDataService>();
                    args.Instance.ServerTimeout = settings.SignalRServerTimeout;
                    args.Instance.HandshakeTimeout = settings.SignalRClientHandshakeTimeout;

                    // must call initialize here
                    args.Instance.Initialize();
                });

            // Same pattern as the infrastructure client: one instance, built on first resolve with
            // the shared endpoint Uri, given its timeouts and then initialized.
            builder.RegisterType<GameSpecificHubClient>()
                .As<IGameSpecificHubClient>()
                .WithParameter("clientUriParam", systemServiceUri)
                .SingleInstance()
                .OnActivating(args =>
                {
                    // The timeouts come from the settings service at first activation, like the
                    // other hub clients.
                    ISettingsDataService settings = args.Context.Resolve<ISettingsDataService>();
                    args.Instance.ServerTimeout = settings.SignalRServerTimeout;
                    args.Instance.HandshakeTimeout = settings.SignalRClientHandshakeTimeout;

                    // must call initialize here
                    args.Instance.Initialize();
                });

            // Third hub client with the same endpoint, single-instance lifetime and activation
            // steps as the two above.
            builder.RegisterType<FTAAppHubClient>()
                .As<IFTAAppHubClient>()
                .WithParameter("clientUriParam", systemServiceUri)
                .SingleInstance()
                .OnActivating(args =>
                {
                    // The timeouts are read before Initialize, in the same order as the other two
                    // clients.
                    ISettingsDataService settings = args.Context.Resolve<ISettingsDataService>();
                    args.Instance.ServerTimeout = settings.SignalRServerTimeout;
                    args.Instance.HandshakeTimeout = settings.SignalRClientHandshakeTimeout;

                    // must call initialize here
                    args.Instance.Initialize();
                });

            // These four use Autofac's default lifetime, so every resolve, even within one
            // request, creates a new instance.
            builder.RegisterType<EventWizardRepository>().As<IEventWizardRepository>();
            builder.RegisterType<EventWizardDataService>().As<IEventWizardDataService>();
            builder.RegisterType<AwardEligibilityService>().As<IAwardEligibilityService>();
            builder.RegisterType<WifiPasswordService>().As<IWifiPasswordService>();

            // Both settings services are shared within a request scope, so the hub clients'
            // activation handlers receive an ISettingsDataService resolved from this registration.
            builder.RegisterType<SettingsWithNotifyLocalDataService>().As<ISettingsWithNotifyDataService>().InstancePerLifetimeScope();
            builder.RegisterType<SettingsLocalDataService>().As<ISettingsDataService>().InstancePerLifetimeScope();
            #endregion

            #region repository

            // Repositories live per request scope, so data services resolved in the same request
            // share one repository instance each.
            builder.RegisterType<SettingsRepository>().As<ISettingsRepository>().InstancePerLifetimeScope();
            builder.RegisterType<EventBaseRepository>().As<IEventBaseRepository>().InstancePerLifetimeScope();
            builder.RegisterType<FieldMonitorRepository>().As<IFieldMonitorRepository>().InstancePerLifetimeScope();
            builder.RegisterType<AudienceRepository>().As<IAudienceRepository>().InstancePerLifetimeScope();
            builder.RegisterType<RankingsRepository>().As<IRankingsRepository>().InstancePerLifetimeScope();
            builder.RegisterType<MatchRepository>().As<IMatchRepository>().InstancePerLifetimeScope();
            builder.RegisterType<ReportsRepository>().As<IReportsRepository>().InstancePerLifetimeScope();
            builder.RegisterType<FTAAppRepository>().As<IFTAAppRepository>().InstancePerLifetimeScope();
            builder.RegisterType<WPAKioskRepository>().As<IWPAKioskRepository>().InstancePerLifetimeScope();
            builder.RegisterType<SystemBaseRepository>().As<ISystemBaseRepository>().InstancePerLifetimeScope();
            builder.RegisterType<DriverStationServiceRepository>().As<IDriverStationServiceRepository>().InstancePerLifetimeScope();

            builder.RegisterType<ReportsDataService>().As<IReportsDataService>().InstancePerLifetimeScope();
            // Registers every type in RALVIDOR.DataRepository whose name ends in "ViewItem" under
            // all the interfaces it implements, with the default per-resolve lifetime.
            builder.RegisterAssemblyTypes(Assembly.Load("RALVIDOR.DataRepository"))
                   .Where(t => t.Name.EndsWith("ViewItem"))
                   .AsImplementedInterfaces();

            #endregion

            #region sync
            // Both sync factories are shared within a request scope like the repositories.
            builder.RegisterType<SyncSqlConnectionFactory>().As<ISyncSqlConnectionFactory>().InstancePerLifetimeScope();
            builder.RegisterType<SyncSqlSyncProviderFactory>().As<ISyncSqlSyncProviderFactory>().InstancePerLifetimeScope();
            #endregion

            #region multi instance data services
            // Keyed registrations are reachable only through ResolveKeyed or a factory below, not
            // by resolving IDriverStationServiceDataService directly. Secondary and Practice share
            // the remote type under separate keys, so each key has its own instance per scope.
            builder.RegisterType<DriverStationServiceLocalDataService>()
                .Keyed<IDriverStationServiceDataService>(FieldTypes.Primary)
                .InstancePerLifetimeScope();
            // The remote implementation takes a Uri constructor argument, which the factory
            // supplies through a TypedParameter.
            builder.RegisterType<DriverStationServiceRemoteDataService>()
                .Keyed<IDriverStationServiceDataService>(FieldTypes.Secondary)
                .InstancePerLifetimeScope();
            // Same remote type keyed for Practice, so within one scope it is a separate instance
            // from the Secondary one.
            builder.RegisterType<DriverStationServiceRemoteDataService>()
                .Keyed<IDriverStationServiceDataService>(FieldTypes.Practice)
                .InstancePerLifetimeScope();

            // https://stackoverflow.com/questions/11192215/injecting-different-implementations-of-the-same-interface-by-factory-with-autof
            // https://stackoverflow.com/questions/4281732/autofac-constructor-parameter-and-resolving/27355499#27355499
            builder.Register<Func<FieldTypes, Uri, Microsoft.AspNetCore.Http.HttpRequest, IDriverStationServiceDataService>>(
                c => { var cc = c.Resolve<IComponentContext>(); return (fieldType, uri, requestMessage) => { IDriverStationServiceDataService srv = null; if (fieldType == FieldTypes.Primary) { srv = cc.ResolveKeyed<IDriverStationServiceDataService>(fieldType); } else { srv = cc.ResolveKeyed<IDriverStationServiceDataService>(fieldType, new TypedParameter(typeof(Uri), uri)); } srv.Request = requestMessage; return srv; }; });

            builder.RegisterType<FieldMonitorLocalDataService>()
                .Keyed<IFieldMonitorDataService>(FieldTypes.Primary)
                .InstancePerLifetimeScope();
            builder.RegisterType<FieldMonitorRemoteDataService>()
                .Keyed<IFieldMonitorDataService>(FieldTypes.Secondary)
                .InstancePerLifetimeScope();
            builder.RegisterType<FieldMonitorRemoteDataService>()
                .Keyed<IFieldMonitorDataService>(FieldTypes.Practice)
                .InstancePerLifetimeScope();

            // Factory pattern used for every multi-instance interface. Capturing cc from c is
            // required because c is only valid while this delegate runs. Primary resolves the
            // local service with no Uri, and any other key passes uri by type to the remote
            // constructor. A key with no registration makes ResolveKeyed throw. Within one scope a
            // second call with the same key returns the already-built instance, so the new uri is
            // not used and Request is overwritten.
            builder.Register<Func<FieldTypes, Uri, Microsoft.AspNetCore.Http.HttpRequest, IFieldMonitorDataService>>(
                c => { var cc = c.Resolve<IComponentContext>(); return (fieldType, uri, requestMessage) => { IFieldMonitorDataService srv = null; if (fieldType == FieldTypes.Primary) { srv = cc.ResolveKeyed<IFieldMonitorDataService>(fieldType); } else { srv = cc.ResolveKeyed<IFieldMonitorDataService>(fieldType, new TypedParameter(typeof(Uri), uri)); } srv.Request = requestMessage; return srv; }; });

            // Overload without an HttpRequest for callers outside a request; it returns the
            // service without setting Request.
            builder.Register<Func<FieldTypes, Uri, IFieldMonitorDataService>>(
                c => { var cc = c.Resolve<IComponentContext>(); return (fieldType, uri) => { IFieldMonitorDataService srv = null; if (fieldType == FieldTypes.Primary) { srv = cc.ResolveKeyed<IFieldMonitorDataService>(fieldType); } else { srv = cc.ResolveKeyed<IFieldMonitorDataService>(fieldType, new TypedParameter(typeof(Uri), uri)); } return srv; }; });

            // EventBase follows the same three-key layout: local for Primary, remote for Secondary
            // and Practice.
            builder.RegisterType<EventBaseLocalDataService>()
                .Keyed<IEventBaseDataService>(FieldTypes.Primary)
                .InstancePerLifetimeScope();
            builder.RegisterType<EventBaseRemoteDataService>()
                .Keyed<IEventBaseDataService>(FieldTypes.Secondary)
                .InstancePerLifetimeScope();
            builder.RegisterType<EventBaseRemoteDataService>()
                .Keyed<IEventBaseDataService>(FieldTypes.Practice)
                .InstancePerLifetimeScope();

            // For example, the factory called with (FieldTypes.Practice, uri, request) resolves
            // EventBaseRemoteDataService built with uri, then sets its Request to request before
            // returning it.
            builder.Register<Func<FieldTypes, Uri, Microsoft.AspNetCore.Http.HttpRequest, IEventBaseDataService>>(
                c => { var cc = c.Resolve<IComponentContext>(); return (fieldType, uri, requestMessage) => { IEventBaseDataService srv = null; if (fieldType == FieldTypes.Primary) { srv = cc.ResolveKeyed<IEventBaseDataService>(fieldType); } else { srv = cc.ResolveKeyed<IEventBaseDataService>(fieldType, new TypedParameter(typeof(Uri), uri)); } srv.Request = requestMessage; return srv; }; });

            builder.Register<Func<FieldTypes, Uri, IEventBaseDataService>>(
                c => { var cc = c.Resolve<IComponentContext>(); return (fieldType, uri) => { IEventBaseDataService srv = null; if (fieldType == FieldTypes.Primary) { srv = cc.ResolveKeyed<IEventBaseDataService>(fieldType); } else { srv = cc.ResolveKeyed<IEventBaseDataService>(fieldType, new TypedParameter(typeof(Uri), uri)); } return srv; }; });

            // This unkeyed registration lets ISystemBaseDataService be injected directly, always
            // as the local type with a new instance per resolve. The keyed ones below serve the
            // factories.
            builder.RegisterType<SystemBaseLocalDataService>().As<ISystemBaseDataService>();

            builder.RegisterType<SystemBaseLocalDataService>()
                .Keyed<ISystemBaseDataService>(FieldTypes.Primary)
                .InstancePerLifetimeScope();
            builder.RegisterType<SystemBaseRemoteDataService>()
                .Keyed<ISystemBaseDataService>(FieldTypes.Secondary)
                .InstancePerLifetimeScope();
            builder.RegisterType<SystemBaseRemoteDataService>()
                .Keyed<ISystemBaseDataService>(FieldTypes.Practice)
                .InstancePerLifetimeScope();

            // The same factory shape as the others, keyed over the three SystemBase registrations
            // above.
            builder.Register<Func<FieldTypes, Uri, Microsoft.AspNetCore.Http.HttpRequest, ISystemBaseDataService>>(
                c => { var cc = c.Resolve<IComponentContext>(); return (fieldType, uri, requestMessage) => { ISystemBaseDataService srv = null; if (fieldType == FieldTypes.Primary) { srv = cc.ResolveKeyed<ISystemBaseDataService>(fieldType); } else { srv = cc.ResolveKeyed<ISystemBaseDataService>(fieldType, new TypedParameter(typeof(Uri), uri)); } srv.Request = requestMessage; return srv; }; });

            builder.Register<Func<FieldTypes, Uri, ISystemBaseDataService>>(
                c => { var cc = c.Resolve<IComponentContext>(); return (fieldType, uri) => { ISystemBaseDataService srv = null; if (fieldType == FieldTypes.Primary) { srv = cc.ResolveKeyed<ISystemBaseDataService>(fieldType); } else { srv = cc.ResolveKeyed<ISystemBaseDataService>(fieldType, new TypedParameter(typeof(Uri), uri)); } return srv; }; });

            // Audience services get only the request-carrying factory, so callers must pass an
            // HttpRequest; null is accepted and just stored in Request.
            builder.RegisterType<AudienceLocalDataService>()
                .Keyed<IAudienceDataService>(FieldTypes.Primary)
                .InstancePerLifetimeScope();
            builder.RegisterType<AudienceRemoteDataService>()
                .Keyed<IAudienceDataService>(FieldTypes.Secondary)
                .InstancePerLifetimeScope();
            builder.RegisterType<AudienceRemoteDataService>()
                .Keyed<IAudienceDataService>(FieldTypes.Practice)
                .InstancePerLifetimeScope();

            builder.Register<Func<FieldTypes, Uri, Microsoft.AspNetCore.Http.HttpRequest, IAudienceDataService>>(
                c => { var cc = c.Resolve<IComponentContext>(); return (fieldType, uri, requestMessage) => { IAudienceDataService srv = null; if (fieldType == FieldTypes.Primary) { srv = cc.ResolveKeyed<IAudienceDataService>(fieldType); } else { srv = cc.ResolveKeyed<IAudienceDataService>(fieldType, new TypedParameter(typeof(Uri), uri)); } srv.Request = requestMessage; return srv; }; });

            // FTAApp data services follow the same local/remote split with one request-carrying
            // factory.
            builder.RegisterType<FTAAppLocalDataService>()
                .Keyed<IFTAAppDataService>(FieldTypes.Primary)
                .InstancePerLifetimeScope();
            builder.RegisterType<FTAAppRemoteDataService>()
                .Keyed<IFTAAppDataService>(FieldTypes.Secondary)
                .InstancePerLifetimeScope();
            builder.RegisterType<FTAAppRemoteDataService>()
                .Keyed<IFTAAppDataService>(FieldTypes.Practice)
                .InstancePerLifetimeScope();

            builder.Register<Func<FieldTypes, Uri, Microsoft.AspNetCore.Http.HttpRequest, IFTAAppDataService>>(
                c => { var cc = c.Resolve<IComponentContext>(); return (fieldType, uri, requestMessage) => { IFTAAppDataService srv = null; if (fieldType == FieldTypes.Primary) { srv = cc.ResolveKeyed<IFTAAppDataService>(fieldType); } else { srv = cc.ResolveKeyed<IFTAAppDataService>(fieldType, new TypedParameter(typeof(Uri), uri)); } srv.Request = requestMessage; return srv; }; });

            // WPA kiosk data services use the same layout, with local for Primary and remote for
            // the other two keys.
            builder.RegisterType<WPAKioskLocalDataService>()
                .Keyed<IWPAKioskDataService>(FieldTypes.Primary)
                .InstancePerLifetimeScope();
            builder.RegisterType<WPAKioskRemoteDataService>()
                .Keyed<IWPAKioskDataService>(FieldTypes.Secondary)
                .InstancePerLifetimeScope();
            builder.RegisterType<WPAKioskRemoteDataService>()
                .Keyed<IWPAKioskDataService>(FieldTypes.Practice)
                .InstancePerLifetimeScope()
                ;

            // Request-carrying factory for the kiosk services, built the same way as the others.
            builder.Register<Func<FieldTypes, Uri, Microsoft.AspNetCore.Http.HttpRequest, IWPAKioskDataService>>(
                c => { var cc = c.Resolve<IComponentContext>(); return (fieldType, uri, requestMessage) => { IWPAKioskDataService srv = null; if (fieldType == FieldTypes.Primary) { srv = cc.ResolveKeyed<IWPAKioskDataService>(fieldType); } else { srv = cc.ResolveKeyed<IWPAKioskDataService>(fieldType, new TypedParameter(typeof(Uri), uri)); } srv.Request = requestMessage; return srv; }; });

            // Match services get three factories: with a request, plus the key-only one below.
            builder.RegisterType<MatchLocalDataService>()
                .Keyed<IMatchDataService>(FieldTypes.Primary)
                .InstancePerLifetimeScope();
            builder.RegisterType<MatchRemoteDataService>()
                .Keyed<IMatchDataService>(FieldTypes.Secondary)
                .InstancePerLifetimeScope();
            builder.RegisterType<MatchRemoteDataService>()
                .Keyed<IMatchDataService>(FieldTypes.Practice)
                .InstancePerLifetimeScope();

            builder.Register<Func<FieldTypes, Uri, Microsoft.AspNetCore.Http.HttpRequest, IMatchDataService>>(
                c => { var cc = c.Resolve<IComponentContext>(); return (fieldType, uri, requestMessage) => { IMatchDataService srv = null; if (fieldType == FieldTypes.Primary) { srv = cc.ResolveKeyed<IMatchDataService>(fieldType); } else { srv = cc.ResolveKeyed<IMatchDataService>(fieldType, new TypedParameter(typeof(Uri), uri)); } srv.Request = requestMessage; return srv; }; });

            // Key-only factory passes no Uri, so it suits Primary. For Secondary or Practice the
            // remote constructor's Uri cannot be supplied, and resolution fails unless that type
            // can be built without it.
            builder.Register<Func<FieldTypes, IMatchDataService>>(
                c => { var cc = c.Resolve<IComponentContext>(); return (fieldType) => { IMatchDataService srv = cc.ResolveKeyed<IMatchDataService>(fieldType); return srv; }; });
            #endregion

            #region single instance data services
            // Its own port: under Mono two service hosts cannot share one (the services host's App.config).
            builder.Register(c => new ChannelFactory<IFMSDataService>(new NetTcpBinding { SendTimeout = TimeSpan.FromMinutes(5), ReceiveTimeout = TimeSpan.FromMinutes(5), OpenTimeout = TimeSpan.FromMinutes(5), CloseTimeout = TimeSpan.FromMinutes(5) }, new EndpointAddress("net.tcp://localhost:8527/RALVIDORDataService/"))).SingleInstance();
            // Each resolve opens a new channel from the shared singleton factory.
            // UseWcfSafeRelease closes it when its scope ends, aborting instead if the channel has
            // faulted.
            builder.Register<IFMSDataService>(c => c.Resolve<ChannelFactory<IFMSDataService>>().CreateChannel()).UseWcfSafeRelease();
            // Registers the same ViewItem scan as in the repository region again. Each matching
            // interface therefore has two registrations, and a single resolve returns the last
            // one.
            builder.RegisterAssemblyTypes(Assembly.Load("RALVIDOR.DataRepository"))
                   .Where(t => t.Name.EndsWith("ViewItem"))
                   .AsImplementedInterfaces();
            #endregion

            #region game specific multi instance data services
            // Game-specific field-monitor services have only the Uri factory below, with no
            // HttpRequest variant.
            builder.RegisterType<FieldMonitorGameSpecificLocalDataService>()
                .Keyed<IFieldMonitorGameSpecificDataService>(FieldTypes.Primary)
                .InstancePerLifetimeScope();
            builder.RegisterType<FieldMonitorGameSpecificRemoteDataService>()
                .Keyed<IFieldMonitorGameSpecificDataService>(FieldTypes.Secondary)
                .InstancePerLifetimeScope();
            builder.RegisterType<FieldMonitorGameSpecificRemoteDataService>()
                .Keyed<IFieldMonitorGameSpecificDataService>(FieldTypes.Practice)
                .InstancePerLifetimeScope();

            // Works like the other factories but never sets Request, since this interface's
            // factory takes no request.
            builder.Register<Func<FieldTypes, Uri, IFieldMonitorGameSpecificDataService>>(
                c => { var cc = c.Resolve<IComponentContext>(); return (fieldType, uri) => { IFieldMonitorGameSpecificDataService srv = null; if (fieldType == FieldTypes.Primary) { srv = cc.ResolveKeyed<IFieldMonitorGameSpecificDataService>(fieldType); } else { srv = cc.ResolveKeyed<IFieldMonitorGameSpecificDataService>(fieldType, new TypedParameter(typeof(Uri), uri)); } return srv; }; });


            // Game-specific audience services follow the field-monitor layout above, with only a
            // Uri factory.
            builder.RegisterType<AudienceGameSpecificLocalDataService>()
                .Keyed<IAudienceGameSpecificDataService>(FieldTypes.Primary)
                .InstancePerLifetimeScope();
            builder.RegisterType<AudienceGameSpecificRemoteDataService>()
                .Keyed<IAudienceGameSpecificDataService>(FieldTypes.Secondary)
                .InstancePerLifetimeScope();
            builder.RegisterType<AudienceGameSpecificRemoteDataService>()
                .Keyed<IAudienceGameSpecificDataService>(FieldTypes.Practice)
                .InstancePerLifetimeScope();

            builder.Register<Func<FieldTypes, Uri, IAudienceGameSpecificDataService>>(
                c => { var cc = c.Resolve<IComponentContext>(); return (fieldType, uri) => { IAudienceGameSpecificDataService srv = null; if (fieldType == FieldTypes.Primary) { srv = cc.ResolveKeyed<IAudienceGameSpecificDataService>(fieldType); } else { srv = cc.ResolveKeyed<IAudienceGameSpecificDataService>(fieldType, new TypedParameter(typeof(Uri), uri)); } return srv; }; });

            // Rankings services are keyed per field type and reached through the request-carrying
            // factory below.
            builder.RegisterType<RankingsLocalDataService>()
                .Keyed<IRankingsDataService>(FieldTypes.Primary)
                .InstancePerLifetimeScope();
            builder.RegisterType<RankingsRemoteDataService>()
                .Keyed<IRankingsDataService>(FieldTypes.Secondary)
                .InstancePerLifetimeScope();
            builder.RegisterType<RankingsRemoteDataService>()
                .Keyed<IRankingsDataService>(FieldTypes.Practice)
                .InstancePerLifetimeScope();

            // Primary gets RankingsLocalDataService; Secondary and Practice get
            // RankingsRemoteDataService built with uri. Every result has Request set.
            builder.Register<Func<FieldTypes, Uri, Microsoft.AspNetCore.Http.HttpRequest, IRankingsDataService>>(
                c => { var cc = c.Resolve<IComponentContext>(); return (fieldType, uri, requestMessage) => { IRankingsDataService srv = null; if (fieldType == FieldTypes.Primary) { srv = cc.ResolveKeyed<IRankingsDataService>(fieldType); } else { srv = cc.ResolveKeyed<IRankingsDataService>(fieldType, new TypedParameter(typeof(Uri), uri)); } srv.Request = requestMessage; return srv; }; });

            // Game-specific match services follow the same three-key layout with a
            // request-carrying factory.
            builder.RegisterType<MatchGameSpecificLocalDataService>()
                .Keyed<IMatchGameSpecificDataService>(FieldTypes.Primary)
                .InstancePerLifetimeScope();
            builder.RegisterType<MatchGameSpecificRemoteDataService>()
                .Keyed<IMatchGameSpecificDataService>(FieldTypes.Secondary)
                .InstancePerLifetimeScope();
            builder.RegisterType<MatchGameSpecificRemoteDataService>()
                .Keyed<IMatchGameSpecificDataService>(FieldTypes.Practice)
                .InstancePerLifetimeScope();

            builder.Register<Func<FieldTypes, Uri, Microsoft.AspNetCore.Http.HttpRequest, IMatchGameSpecificDataService>>(
                c => { var cc = c.Resolve<IComponentContext>(); return (fieldType, uri, requestMessage) => { IMatchGameSpecificDataService srv = null; if (fieldType == FieldTypes.Primary) { srv = cc.ResolveKeyed<IMatchGameSpecificDataService>(fieldType); } else { srv = cc.ResolveKeyed<IMatchGameSpecificDataService>(fieldType, new TypedParameter(typeof(Uri), uri)); } srv.Request = requestMessage; return srv; }; });

            // Each sync scope value maps to one request handler, with a new instance per resolve.
            builder.RegisterType<FTAAppSystemSyncService>().Keyed<IRequestHandler>(FTAAppSyncScopes.System);
            builder.RegisterType<FTAAppEventSyncService>().Keyed<IRequestHandler>(FTAAppSyncScopes.Event);
            builder.RegisterType<FTAAppEventNoteSyncService>().Keyed<IRequestHandler>(FTAAppSyncScopes.EventNote);

            // Returns the handler for a scope. A scope value with no handler registered makes
            // ResolveKeyed throw ComponentNotRegisteredException.
            builder.Register<Func<FTAAppSyncScopes, IRequestHandler>>(
                c => { var cc = c.Resolve<IComponentContext>(); return (scopeType) => { return cc.ResolveKeyed<IRequestHandler>(scopeType); }; });

            #endregion

            // Build freezes the registrations, so every service must be registered before this
            // line.
            ApplicationContainer = builder.Build();

            // Create the IServiceProvider based on the container.
            return new AutofacServiceProvider(this.ApplicationContainer);
        }
        #endregion

        // This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
        public void Configure(IApplicationBuilder app, IHostingEnvironment env, ILoggerFactory loggerFactory)
        {
            // Routes framework and application logging through NLog, using the configuration
            // loaded in the constructor.
            loggerFactory.AddNLog();

            // Development shows full exception details. Elsewhere a failed request is re-executed
            // against /Home/Error.
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }
            else
            {
                app.UseExceptionHandler("/Home/Error");
            }

            // Middleware runs in the order added, so the user is established before
            // ExceptionCatchMiddleware, static files and MVC see the request.
            app.UseAuthentication();

            // Registered after the exception handler, so it runs inside it and sees an exception
            // first, before the handler does.
            app.UseMiddleware<ExceptionCatchMiddleware>();

            // Static files are served before MVC, so a matching file answers the request without
            // reaching a controller.
            app.UseStaticFiles();

            // The default route fills in Home and Index, so "/" reaches HomeController.Index and
            // "/Match/Details/5" reaches MatchController.Details with id 5.
            app.UseMvc(routes =>
            {
                routes.MapRoute(
                    name: "default",
                    template: "{controller=Home}/{action=Index}/{id?}");
            });
        }
    }
}
