/*
 * Sets up the match module's wiring. It holds a Prism module whose Initialize does nothing, and a
 * static set of shared CompositeCommands. A proxy class returns those same command instances
 * through instance properties. An Autofac module registers controllers, view models, views,
 * repositories, settings services and two SignalR hub clients. Match and rankings data services
 * are chosen per FieldTypes key: Primary gets the local service, while Secondary and Practice get
 * the remote service built with a caller-supplied Uri. Both hub clients share one endpoint Uri
 * read from app settings when Load runs, and each gets its timeouts from the settings singleton
 * before Initialize is called.
 */
using System;
using Prism.Commands;
using Prism.Modularity;
using Prism.Regions;
using Prism.Events;
using Autofac;
using RALVIDOR.Match.Module.Controllers;
using RALVIDOR.Match.Module.Views;
using RALVIDOR.Match.Module.ViewModels;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataService;
using RALVIDOR.Infrastructure.Services;
using RALVIDOR.DataRepository;
using System.Configuration;
using RALVIDOR.Common.Infrastructure.Services;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Match.Module
{
    /// <summary>
    /// Prism module for match screens; the container supplies the region manager through the
    /// constructor, using the MatchModule registration in MatchModuleConfiguration.
    /// </summary>
    public class MatchModule : IModule
    {
        private IRegionManager _regionManagerService;
        public MatchModule(IRegionManager regionManager)
        {
            _regionManagerService = regionManager;
        }

        /// <summary>
        /// Empty, so loading this module adds no views or region registrations by itself.
        /// </summary>
        public void Initialize()
        {
        }
    }

    /// <summary>
    /// Each field is created once, when the type is first used, and is shared by the whole process.
    /// Child commands registered on a composite run together when it executes, and the composite
    /// can execute only when all of its registered children can.
    /// </summary>
    public static  class MatchModuleCommands
    {
        public static CompositeCommand StartMatchCommand = new CompositeCommand();
        public static CompositeCommand StopMatchCommand = new CompositeCommand();
        public static CompositeCommand StartAutoMatchCommand = new CompositeCommand();
        public static CompositeCommand StopAutoMatchCommand = new CompositeCommand();
        public static CompositeCommand StartTeleopMatchCommand = new CompositeCommand();
        public static CompositeCommand StopTeleopMatchCommand = new CompositeCommand();
        public static CompositeCommand RestoreMatchDefaultsCommand = new CompositeCommand();
        public static CompositeCommand ResetTeleopMatchCommand = new CompositeCommand();
        public static CompositeCommand ResetAutoMatchCommand = new CompositeCommand();
        public static CompositeCommand ResetMatchCommand = new CompositeCommand();
        public static CompositeCommand MatchStartTestCommand = new CompositeCommand();
        public static CompositeCommand MatchPauseCommand = new CompositeCommand();
        public static CompositeCommand MatchResetCommand = new CompositeCommand();
        public static CompositeCommand AutoWinCommand = new CompositeCommand();
        public static CompositeCommand GetNewMatchCommand = new CompositeCommand();
        public static CompositeCommand MenuBackCommand = new CompositeCommand();
        public static CompositeCommand ScoreChangedCommand = new CompositeCommand();
        public static CompositeCommand MatchRestartCommand = new CompositeCommand();
        public static CompositeCommand MatchEndCommand = new CompositeCommand();
        public static CompositeCommand MatchPostResultsCommand = new CompositeCommand();
        public static CompositeCommand FieldClearCommand = new CompositeCommand();
        public static CompositeCommand SelectNewTeamCommand = new CompositeCommand();
        public static CompositeCommand BypassTeamCommand = new CompositeCommand();
        public static CompositeCommand UnBypassTeamCommand = new CompositeCommand();
        public static CompositeCommand DisqualifyTeamCommand = new CompositeCommand();
        public static CompositeCommand UnDisqualifyTeamCommand = new CompositeCommand();
        public static CompositeCommand TimeoutTestCommand = new CompositeCommand();
        public static CompositeCommand TimeoutStartCommand = new CompositeCommand();
        public static CompositeCommand TimeoutStopCommand = new CompositeCommand();
        public static CompositeCommand MatchPreStartCommand = new CompositeCommand();
        public static CompositeCommand MatchScoreReadyCommand = new CompositeCommand();
        public static CompositeCommand ResetControllersCommand = new CompositeCommand();
        public static CompositeCommand SetAudienceScreenCommand = new CompositeCommand();
        public static CompositeCommand TimeAdjustCommand = new CompositeCommand();
        public static CompositeCommand ManualStartTeleopCommand = new CompositeCommand();
        public static CompositeCommand DisableStationCommand = new CompositeCommand();
    }

    /// <summary>
    /// Each property returns the static instance from MatchModuleCommands, so a child registered
    /// through the proxy and one registered through the static field land in the same composite.
    /// Being virtual, the properties can be overridden by a subclass to return other commands.
    /// </summary>
    public class MatchModuleCommandProxy
    {
        public virtual CompositeCommand StartMatchCommand
        {
            get { return MatchModuleCommands.StartMatchCommand; }
        }
        public virtual CompositeCommand StopMatchCommand
        {
            get { return MatchModuleCommands.StopMatchCommand; }
        }
        public virtual CompositeCommand StartAutoMatchCommand
        {
            get { return MatchModuleCommands.StartAutoMatchCommand; }
        }
        public virtual CompositeCommand StopAutoMatchCommand
        {
            get { return MatchModuleCommands.StopAutoMatchCommand; }
        }
        public virtual CompositeCommand StartTeleopMatchCommand
        {
            get { return MatchModuleCommands.StartTeleopMatchCommand; }
        }
        public virtual CompositeCommand StopTeleopMatchCommand
        {
            get { return MatchModuleCommands.StopTeleopMatchCommand; }
        }
        public virtual CompositeCommand RestoreMatchDefaultsCommand
        {
            get { return MatchModuleCommands.RestoreMatchDefaultsCommand; }
        }
        public virtual CompositeCommand MatchStartTestCommand
        {
            get { return MatchModuleCommands.MatchStartTestCommand; }
        }
        public virtual CompositeCommand MatchPauseCommand
        {
            get { return MatchModuleCommands.MatchPauseCommand; }
        }
        public virtual CompositeCommand MatchResetCommand
        {
            get { return MatchModuleCommands.MatchResetCommand; }
        }
        public virtual CompositeCommand ResetTeleopMatchCommand
        {
            get { return MatchModuleCommands.ResetTeleopMatchCommand; }
        }
        public virtual CompositeCommand ResetAutoMatchCommand
        {
            get { return MatchModuleCommands.ResetAutoMatchCommand; }
        }
        public virtual CompositeCommand ResetMatchCommand
        {
            get { return MatchModuleCommands.ResetMatchCommand; }
        }
        public virtual CompositeCommand AutoWinCommand
        {
            get { return MatchModuleCommands.AutoWinCommand; }
        }
        public virtual CompositeCommand GetNewMatchCommand
        {
            get { return MatchModuleCommands.GetNewMatchCommand; }
        }
        public virtual CompositeCommand MenuBackCommand
        {
            get { return MatchModuleCommands.MenuBackCommand; }
        }
        public virtual CompositeCommand ScoreChangedCommand
        {
            get { return MatchModuleCommands.ScoreChangedCommand; }
        }
        public virtual CompositeCommand MatchRestartCommand
        {
            get { return MatchModuleCommands.MatchRestartCommand; }
        }
        public virtual CompositeCommand SelectNewTeamCommand
        {
            get { return MatchModuleCommands.SelectNewTeamCommand; }
        }
        public virtual CompositeCommand MatchEndCommand
        {
            get { return MatchModuleCommands.MatchEndCommand; }
        }
        public virtual CompositeCommand FieldClearCommand
        {
            get { return MatchModuleCommands.FieldClearCommand; }
        }
        public virtual CompositeCommand MatchPostResultsCommand
        {
            get { return MatchModuleCommands.MatchPostResultsCommand; }
        }
        public virtual CompositeCommand BypassTeamCommand
        {
            get { return MatchModuleCommands.BypassTeamCommand; }
        }
        public virtual CompositeCommand UnBypassTeamCommand
        {
            get { return MatchModuleCommands.UnBypassTeamCommand; }
        }
        public virtual CompositeCommand DisqualifyTeamCommand
        {
            get { return MatchModuleCommands.DisqualifyTeamCommand; }
        }
        public virtual CompositeCommand UnDisqualifyTeamCommand
        {
            get { return MatchModuleCommands.UnDisqualifyTeamCommand; }
        }
        public virtual CompositeCommand TimeoutTestCommand
        {
            get { return MatchModuleCommands.TimeoutTestCommand; }
        }
        public virtual CompositeCommand TimeoutStartCommand
        {
            get { return MatchModuleCommands.TimeoutStartCommand; }
        }
        public virtual CompositeCommand TimeoutStopCommand
        {
            get { return MatchModuleCommands.TimeoutStopCommand; }
        }
        public virtual CompositeCommand MatchPreStartCommand
        {
            get { return MatchModuleCommands.MatchPreStartCommand; }
        }
        public virtual CompositeCommand MatchScoreReadyCommand
        {
            get { return MatchModuleCommands.MatchScoreReadyCommand; }
        }
        public virtual CompositeCommand ResetControllersCommand
        {
            get { return MatchModuleCommands.ResetControllersCommand; }
        }
        public virtual CompositeCommand SetAudienceScreenCommand
        {
            get { return MatchModuleCommands.SetAudienceScreenCommand; }
        }
        public virtual CompositeCommand TimeAdjustCommand
        {
            get { return MatchModuleCommands.TimeAdjustCommand; }
        }
        public virtual CompositeCommand ManualStartTeleopCommand
        {
            get { return MatchModuleCommands.ManualStartTeleopCommand; }
        }
        public virtual CompositeCommand DisableStationCommand
        {
            get { return MatchModuleCommands.DisableStationCommand; }
        }
    }

    /// <summary>
    /// Autofac registrations for this module; the lifetimes chosen here decide which objects are
    /// shared and which are created fresh on each resolve.
    /// </summary>
    public class MatchModuleConfiguration : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterType<MatchModule>();

            // SingleInstance makes every consumer of IMatchController or IMatchReviewController in
            // the container share one controller object.
            builder.RegisterType<MatchController>().As<IMatchController>().SingleInstance();
            builder.RegisterType<MatchReviewController>().As<IMatchReviewController>().SingleInstance();

            // Registers every type in this assembly whose name ends in "ViewModel" as its own
            // type, with the default lifetime, so each resolve builds a new view model. This is
            // how the views' constructor view models, such as MatchPlayTeamsDoViewModel, are
            // found.
            builder.RegisterAssemblyTypes(System.Reflection.Assembly.GetExecutingAssembly()).Where(t => t.Name.EndsWith("ViewModel"));

            // Singletons; the hub client activation handlers below resolve this same
            // ISettingsDataService to read their timeouts.
            builder.RegisterType<SettingsLocalDataService>().As<ISettingsDataService>().SingleInstance();
            builder.RegisterType<SettingsWithNotifyLocalDataService>().As<ISettingsWithNotifyDataService>().SingleInstance();

            // Secondary and Practice are separate keyed registrations of the same remote type, so
            // each key gets its own instance within a lifetime scope.
            builder.RegisterType<RankingsLocalDataService>().Keyed<IRankingsDataService>(FieldTypes.Primary).InstancePerLifetimeScope();
            builder.RegisterType<RankingsRemoteDataService>().Keyed<IRankingsDataService>(FieldTypes.Secondary).InstancePerLifetimeScope();
            builder.RegisterType<RankingsRemoteDataService>().Keyed<IRankingsDataService>(FieldTypes.Practice).InstancePerLifetimeScope();
            // Factory that picks the rankings service by field. Primary gets the local service and
            // ignores the uri argument. Secondary and Practice get the remote service with the uri
            // passed as a typed Uri parameter, so a null uri reaches that constructor as null.
            builder.Register<Func<FieldTypes, Uri, IRankingsDataService>>(c => {
                // The context passed to the registration lambda is only valid while the factory
                // itself is being resolved. Resolving IComponentContext gives a context the
                // returned delegate can still use when it is called later.
                var context = c.Resolve<IComponentContext>();
                return (fieldType, uri) =>
                {
                    IRankingsDataService service = null;
                    // Any value other than Primary falls to the else branch; a value with no keyed
                    // registration makes ResolveKeyed throw.
                    if (fieldType == FieldTypes.Primary)
                    {
                        service = context.ResolveKeyed<IRankingsDataService>(fieldType);
                    }
                    else
                    {
                        // With InstancePerLifetimeScope the uri only takes effect when the
                        // instance is first created in the current scope. A later call with a
                        // different uri in the same scope gets back the existing instance.
                        service = context.ResolveKeyed<IRankingsDataService>(fieldType, new TypedParameter(typeof(Uri),uri));
                    }
                    return service;
                }; });

            builder.RegisterType<MatchLocalDataService>().Keyed<IMatchDataService>(FieldTypes.Primary).InstancePerLifetimeScope();
            builder.RegisterType<MatchRemoteDataService>().Keyed<IMatchDataService>(FieldTypes.Secondary).InstancePerLifetimeScope();
            builder.RegisterType<MatchRemoteDataService>().Keyed<IMatchDataService>(FieldTypes.Practice).InstancePerLifetimeScope();
            // Same Primary-local, Secondary/Practice-remote split as the rankings factory. The two must stay
            // in step when a field type is added.
            builder.Register<Func<FieldTypes, Uri, IMatchDataService>>(c => {
                var context = c.Resolve<IComponentContext>();
                return (fieldType, uri) =>
                {
                    IMatchDataService service = null;
                    if (fieldType == FieldTypes.Primary)
                    {
                        service = context.ResolveKeyed<IMatchDataService>(fieldType);
                    }
                    else
                    {
                        // Example: (Practice, uri) builds a MatchRemoteDataService with that uri
                        // the first time in a scope, and (Primary, anything) returns the
                        // MatchLocalDataService.
                        service = context.ResolveKeyed<IMatchDataService>(fieldType, new TypedParameter(typeof(Uri), uri));
                    }
                    return service;
                }; });

            // Views and their view models are registered as themselves with the default lifetime.
            // A view such as MatchPlayTeamsDo or TimeoutMenu gets a new view model injected
            // through its constructor on each resolve.
            builder.RegisterType<MatchShowLog>();
            builder.RegisterType<CommitComment>();
            builder.RegisterType<MatchPlayTeamsDo>();
            builder.RegisterType<TimeoutMenu>();
            builder.RegisterType<MatchShowLogViewModel>();

            builder.RegisterType<MessageBoxService>().As<IMessageBoxService>().SingleInstance(); //singleton

            // Default lifetime, so each resolve creates a new repository.
            builder.RegisterType<SettingsRepository>().As<ISettingsRepository>();
            builder.RegisterType<RankingsRepository>().As<IRankingsRepository>();
            builder.RegisterType<MatchRepository>().As<IMatchRepository>();

            // Read once while the container is built. A missing key passes null, and new Uri
            // throws ArgumentNullException, so the whole Load fails. A malformed value throws
            // UriFormatException.
            Uri uri = new Uri(ConfigurationManager.AppSettings["SignalREndpoint"]);
            // WithParameter matches by constructor parameter name, so "clientUriParam" must match
            // the FTAAppHubClient constructor exactly or the uri is not supplied. SingleInstance
            // means the activation handler runs once.
            builder.RegisterType<FTAAppHubClient>().As<RALVIDOR.Common.Contract.Interfaces.IFTAAppHubClient>().WithParameter("clientUriParam", uri).SingleInstance()
                .OnActivating(args =>
                {
                    var settingsDataService = args.Context.Resolve<ISettingsDataService>();
                    args.Instance.ServerTimeout = settingsDataService.SignalRServerTimeout;
                    args.Instance.HandshakeTimeout = settingsDataService.SignalRClientHandshakeTimeout;
                    args.Instance.Initialize();
                });
            // Same pattern as FTAAppHubClient: the shared endpoint uri, one instance, and timeouts
            // set from settings before Initialize.
            builder.RegisterType<FieldMonitorHubClient>().As<RALVIDOR.Common.Contract.Interfaces.IFieldMonitorHubClient>().WithParameter("clientUriParam", uri).SingleInstance()
                .OnActivating(args =>
                {
                    var settingsDataService = args.Context.Resolve<ISettingsDataService>();
                    args.Instance.ServerTimeout = settingsDataService.SignalRServerTimeout;
                    args.Instance.HandshakeTimeout = settingsDataService.SignalRClientHandshakeTimeout;
                    args.Instance.Initialize();
                });
        }
    }
}
