using System;
using System.Configuration;
using Autofac;
using Prism.Modularity;
using Prism.Regions;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataService.GameSpecific;
using RALVIDOR.GameSpecific.Module.Enums;
using RALVIDOR.GameSpecific.Module.FieldTest.Controllers;
using RALVIDOR.GameSpecific.Module.FieldTest.Views;
using RALVIDOR.GameSpecific.Module.Match.Controllers;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using RALVIDOR.GameSpecific.Module.Match.Services;
using RALVIDOR.GameSpecific.Module.Match.ViewModels;
using RALVIDOR.GameSpecific.Module.Match.Views;
using RALVIDOR.GameSpecific.Module.Settings.Controllers;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using RALVIDOR.Settings.Module.Interfaces;

namespace RALVIDOR.GameSpecific.Module
{
    /// <summary>
    /// Prism module entry point of the season's game module. Its services are registered through
    /// GameSpecificModuleConfiguration, not in Initialize.
    /// </summary>
    public class GameSpecificModule : IModule
    {
        private IRegionManager regionManagerService;

        public GameSpecificModule(IRegionManager regionManager)
        {
            regionManagerService = regionManager;
        }

        public void Initialize()
        {
        }
    }

    /// <summary>
    /// Autofac registrations of the game module: the season's controllers behind the generic
    /// interfaces the match, review, field test and settings modules use, the score calculators,
    /// the views, the game hub client and the season's data services keyed by field type.
    /// </summary>
    public class GameSpecificModuleConfiguration : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterType<GameSpecificModule>();

            // One match-side game controller, shared by the match controller and the scoring views.
            builder.RegisterType<GameSpecificMatchController>().As<IGameGenericMatchController>().SingleInstance();
            builder.RegisterType<GameSpecificReviewController>().As<IGameGenericReviewController>().SingleInstance();
            builder.RegisterType<FieldTestGameSpecificController>().As<IFieldTestGameGenericController>().SingleInstance();
            builder.RegisterType<SettingsGameSpecificController>().As<ISettingsGameGenericController>();

            // Per dependency: the match and review controllers each get their own calculator, so
            // the review's InReview flag does not reach match scoring. The alliance calculators
            // are built by GameScoringService with their alliance and parent as typed parameters.
            builder.RegisterType<GameScoringService>().As<IGameScoreCalculator>();
            builder.RegisterType<AllianceScoringService>().As<IAllianceScoreCalculator>();

            builder.RegisterAssemblyTypes(System.Reflection.Assembly.GetExecutingAssembly()).Where(t => t.Name.EndsWith("ViewModel"));

            builder.RegisterType<GameScoring>();
            builder.RegisterType<GameSpecificDetails>();
            builder.RegisterType<AllianceSpecificDetails>();
            builder.RegisterType<GameScoringReview>();
            builder.RegisterType<MatchReview>();
            builder.RegisterType<FieldTestGameSpecific>();
            builder.RegisterType<AllianceScoring>();

            // An alliance scoring view whose view model reports to the match or the review
            // controller.
            builder.Register<Func<GameControllerType, AllianceScoring>>(c =>
            {
                var context = c.Resolve<IComponentContext>();
                return controllerType =>
                {
                    IGameGenericController controller = controllerType == GameControllerType.Match
                        ? (IGameGenericController)context.Resolve<IGameGenericMatchController>()
                        : context.Resolve<IGameGenericReviewController>();
                    var viewModel = context.Resolve<AllianceScoringViewModel>(new TypedParameter(typeof(IGameGenericController), controller));
                    return context.Resolve<AllianceScoring>(new TypedParameter(typeof(AllianceScoringViewModel), viewModel));
                };
            });

            // Primary is this machine's database; Secondary and Practice reach the primary field's
            // web server at the uri given.
            builder.RegisterType<MatchGameSpecificLocalDataService>().Keyed<IMatchGameSpecificDataService>(FieldTypes.Primary).InstancePerLifetimeScope();
            builder.RegisterType<MatchGameSpecificRemoteDataService>().Keyed<IMatchGameSpecificDataService>(FieldTypes.Secondary).InstancePerLifetimeScope();
            builder.RegisterType<MatchGameSpecificRemoteDataService>().Keyed<IMatchGameSpecificDataService>(FieldTypes.Practice).InstancePerLifetimeScope();
            builder.Register<Func<FieldTypes, Uri, IMatchGameSpecificDataService>>(c =>
            {
                var context = c.Resolve<IComponentContext>();
                return (fieldType, uri) => fieldType == FieldTypes.Primary
                    ? context.ResolveKeyed<IMatchGameSpecificDataService>(fieldType)
                    : context.ResolveKeyed<IMatchGameSpecificDataService>(fieldType, new TypedParameter(typeof(Uri), uri));
            });

            // Same activation as the module's other hub clients: timeouts from settings, then
            // Initialize, on first resolve.
            Uri uri = new Uri(ConfigurationManager.AppSettings["SignalREndpoint"]);
            builder.RegisterType<GameSpecificHubClient>().As<IGameSpecificHubClient>().WithParameter("clientUriParam", uri).SingleInstance()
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
