using Microsoft.Practices.Composite.Logging;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;

using RALVIDOR.Contract;

using RALVIDOR.Infrastructure.Models;
using RALVIDOR.Infrastructure.Services;
using RALVIDOR.Infrastructure.Views;

using RALVIDOR.Match.Module.Data;
using RALVIDOR.Match.Module.Controllers;
using RALVIDOR.Match.Module.Services;
using RALVIDOR.Match.Module.Views;

namespace RALVIDOR.Match.Module
{
    /// <summary>
    /// Dynamic Prism module that is the main driver of the
    /// RALVIDOR Light software when in the match field
    /// 
    /// This module sets up all of the match controls, scoring, and
    /// event management
    /// 
    /// All sub views and controllers are subscribed to this parent 
    /// view and controller
    /// </summary>
    public class RALVIDORLightMatchModule : IModule
    {
        private IUnityContainer _container;
        private IMatchController _matchController;
        private IRegionManager _regionManagerService;
        private ILoggerFacade _logger;

        /// <summary>
        /// Constructor that injects the unity dependency injection requirements
        /// </summary>
        /// <param name="logger">Logging service</param>
        /// <param name="container">Unity Container</param>
        /// <param name="regionManager">Prism Region Manager</param>
        public RALVIDORLightMatchModule(ILoggerFacade logger, IUnityContainer container, IRegionManager regionManager)
        {
            _regionManagerService = regionManager;
            _container = container;
            _logger = logger;
            
        }

        /// <summary>
        /// Initializes the module for the dynamic Prism Library
        /// </summary>
        public void Initialize()
        {
            _logger.Log("RALVIDORLightMatchModule:Inititalize() Begin", Category.Debug, Priority.Low);

            // Must run first: resolving IMatchController below depends on the types registered
            // here.
            RegisterViewsAndServices();

            //
            // Initialize any necessary match actions:
            //
            // -- Match manager being responsible for kicking 
            //    off the controllers and services
            //
            _matchController = _container.Resolve<IMatchController>();
            // The controller is initialized before its View is placed in MainRegion.
            _matchController.Initialize();

            //
            // Get the Main View and display it
            //
            IRegion mainRegion = _regionManagerService.Regions["MainRegion"];
            // The region names used here must match the regions defined by the shell.
            mainRegion.Add(_matchController.View);
            mainRegion.Activate(_matchController.View);
            
            //
            // Get the TabStatus View and display it
            //
            IRegion tabStatusRegion = _regionManagerService.Regions["TabStatusRegion"];
            // IStationStatus is registered without a lifetime manager, so this resolves a new
            // StationStatusView instance.
            IStationStatus statusPanal = _container.Resolve<IStationStatus>();
           
            tabStatusRegion.Add(statusPanal);
            tabStatusRegion.Activate(statusPanal);
            


            _logger.Log("RALVIDORLightMatchModule:Inititalize() End", Category.Debug, Priority.Low);
        }

        /// <summary>
        /// Registers the Services and Views for the Unity Container
        /// 
        /// Unity will create any dependent services/classes
        /// when the views or controllers are resolved in the
        /// Unity container
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            // Services below are registered with ContainerControlledLifetimeManager, so each
            // resolves to one shared instance per container. Views are registered without one and
            // are created fresh on every resolve.
            _logger.Log("RALVIDORLightMatchModule:RegisterViewsAndServices() Begin", Category.Debug, Priority.Low);

            //
            // Controllers
            //
            _container.RegisterType<IMatchController, MatchController>(new ContainerControlledLifetimeManager());

            //
            // Services
            //
            _container.RegisterType<IMessageBrokerService, MessageBrokerService>(new ContainerControlledLifetimeManager());

            //
            // FIRST Upload Service
            // Mock or Production?
            //
            if (Settings.Default.UseMockFIRSTUploadService)
            {
                // Each Settings flag picks the mock or production implementation once, at
                // registration. A later change to a setting takes effect only when the module
                // registers again.
                _container.RegisterType<IFIRSTUploadService, MockFIRSTUploadService>(new ContainerControlledLifetimeManager());
            }
            else
            {
                _container.RegisterType<IFIRSTUploadService, FIRSTUploadService>(new ContainerControlledLifetimeManager());
            }

            //
            // Network Configurator Service
            // Mock or Production
            //
            if (Settings.Default.UseMockNetworkConfigService)
            {
                _container.RegisterType<INetworkConfigService, MockNetworkConfigService>(new ContainerControlledLifetimeManager());
            }
            else
            {
                _container.RegisterType<INetworkConfigService, NetworkConfigService>(new ContainerControlledLifetimeManager());
            }
            
            //
            // Team Sign Service
            // Mock or Production?
            //
            if (Settings.Default.UseMockTeamSignService)
            {
                _container.RegisterType<ITeamSignService, MockTeamSignService>(new ContainerControlledLifetimeManager());
            }
            else
            {
                _container.RegisterType<ITeamSignService, TeamSignService>(new ContainerControlledLifetimeManager());
            }

            //
            // Scoring Controller Service
            // Mock or Production?
            //
            if (Settings.Default.UseMockScoringControllerService)
            {
                _container.RegisterType<IScoringControllerInterface, MockScoringControllerService>(new ContainerControlledLifetimeManager());
            }
            else
            {
                _container.RegisterType<IScoringControllerInterface, ScoringControllerService>(new ContainerControlledLifetimeManager());
            }

            //
            // Driver Station Service
            // Mock or Production?
            //
            if (Settings.Default.UseMockDriverStationService)
            {
                _container.RegisterType<IDriverStationService, DriverStationMockService>(new ContainerControlledLifetimeManager());
            }
            else
            {
                _container.RegisterType<IDriverStationService, DriverStationService>(new ContainerControlledLifetimeManager());
            }
            
            // No lifetime manager here, so each resolve of IElapseTimerService gets its own timer
            // instance.
            _container.RegisterType<IElapseTimerService, ElapseTimerService>();

            //
            // Audit Service
            // Mock or Production?
            // Auditing tracks User Actions and State of the RALVIDOR Software client
            // if the Audit Entry End Point is defined.
            //
            if (Settings.Default.UseMockUserActionAuditService)
            {
                _container.RegisterType<IUserActionAuditService, UserActionAuditServiceMock>(new ContainerControlledLifetimeManager());
            }
            else
            {
                _container.RegisterType<IUserActionAuditService, UserActionAuditService>(new ContainerControlledLifetimeManager());
            }

            if (Settings.Default.UseMockSCCService)
            {
                _container.RegisterType<ISCCInterface, MockSCCService>(new ContainerControlledLifetimeManager());
            }
            else
            {
                _container.RegisterType<ISCCInterface, SCCService>(new ContainerControlledLifetimeManager());
            }
            
            //
            // PLC Service
            // Mock or Production
            // 
            if (Settings.Default.UseMockPLCService)
            {
                _container.RegisterType<IPLCService, MockPLCService>(new ContainerControlledLifetimeManager());
            }
            else
            {
                _container.RegisterType<IPLCService, PLCService>(new ContainerControlledLifetimeManager());
            }

            //
            // FCUI Service
            // Mock or Production
            //
            if (Settings.Default.UseMockFCUIService)
            {
                _container.RegisterType<IFCUIService, MockFCUIService>(new ContainerControlledLifetimeManager());
            }
            else
            {
                _container.RegisterType<IFCUIService, FCUIService>(new ContainerControlledLifetimeManager());
            }

            // Registered as a single shared instance, so every resolver gets the same
            // EventManagerPresentationModel.
            _container.RegisterType<EventManagerPresentationModel, EventManagerPresentationModel>(new ContainerControlledLifetimeManager());
            

            //
            // Views
            //
            _container.RegisterType<IMatchPlayView, RALVIDORLightMatchPlayView>();
            _container.RegisterType<IModalView, ModalView>();
            _container.RegisterType<IStationStatus, StationStatusView>();
            _container.RegisterType<IScoreView, MockScoreView>();

            _logger.Log("RALVIDORLightMatchModule:RegisterViewsAndServices() End", Category.Debug, Priority.Low);
        }
    }
}
