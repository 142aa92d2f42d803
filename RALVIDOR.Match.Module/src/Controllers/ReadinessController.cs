/*
 * Drives the readiness screen that checks field equipment before match play. The constructor links
 * the view to this controller and registers a readiness command, which opens the view only while
 * no match is in play and the setup screen is current. Each test method writes its result into the
 * FieldReadiness object of the shared presentation model, or sends a test message to field
 * hardware. The audience and pit screen tests reset a value to 0 and publish a ping, and the
 * response handlers wired up in Initialize later set it to 2, so Initialize must run before those
 * pings can complete.
 */
using System;
using RALVIDOR.Contract.Service;
using RALVIDOR.Infrastructure.Models;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Logging;
using Microsoft.Practices.Composite.Wpf.Commands;
using Microsoft.Practices.Composite.Regions;
using RALVIDOR.Infrastructure;
using RALVIDOR.Match.Module.Views;
using RALVIDOR.Match.Module.Services;
using RALVIDOR.Infrastructure.Services;
using System.Net;
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Controllers
{
    public class ReadinessController : IReadinessController
    {        
        /// <summary>
        /// Local command that the proxy's OpenReadinessCommand forwards to; ShowReadiness runs it
        /// and CanShowReadiness guards it.
        /// </summary>
        protected DelegateCommand<string> _readinessCommand;

        private IMessageBoxService _messageBoxService;
        /// <summary>
        /// Supplies the OpenReadinessCommand that this controller's command is registered into.
        /// </summary>
        private readonly EventManagerCommandProxy _commandProxy;
        /// <summary>
        /// Shared presentation model: holds match state, the current event, and the FieldReadiness
        /// values that the tests below write.
        /// </summary>
        private EventManagerPresentationModel _eventManagerModel;
        private IReadinessView _view;
        private IRegionManager _regionManagerService;
        private IDriverStationService _driverStationService;
        private IFMSSubscribeService _subscriptionService;
        private IFMSPublishService _publishService;
        private ILoggerFacade _logger;
        private IUserActionAuditService _userActionService;
        private IEventAggregator _eventAggregator;
        private ISCCInterface _sccService;
        private IScoringControllerInterface _scoringController;
        private ITeamSignService _teamSignService;
        private INetworkConfigService _networkConfigService;

        
        public ReadinessController(EventManagerPresentationModel model, IReadinessView view, EventManagerCommandProxy proxy,                
                                    IRegionManager regionManagerService, IMessageBoxService messageBoxService,
                                    IDriverStationService driverStationService, IFMSSubscribeService subscriptionService,
                                    IFMSPublishService publishService, ILoggerFacade logger, IUserActionAuditService userActionService,
                                    IEventAggregator eventAggregator, ISCCInterface sccService, IScoringControllerInterface scoringController,
                                    ITeamSignService teamSignService, INetworkConfigService networkConfigService)
        {
            _driverStationService = driverStationService;
            _eventAggregator = eventAggregator;
            _eventManagerModel = model;
            _logger = logger;
            _messageBoxService = messageBoxService;
            _publishService = publishService;
            _regionManagerService = regionManagerService;
            _sccService = sccService;
            _scoringController = scoringController;                       
            _subscriptionService = subscriptionService;
            _teamSignService = teamSignService;
            _networkConfigService = networkConfigService;

            
            _userActionService = userActionService;

            _commandProxy = proxy;

            _view = view;
            // The view gets a back reference so it can call the test methods on this controller.
            _view.Controller = this;

            _readinessCommand = new DelegateCommand<string>(ShowReadiness, CanShowReadiness);
            // The command is marked active before registration, so the proxy's command can run it.
            _readinessCommand.IsActive = true;
            _commandProxy.OpenReadinessCommand.RegisterCommand(_readinessCommand);
            
        }

        #region IReadinessController Members

        /// <summary>
        /// Returns false while a match is in play or when the current screen is anything other than
        /// MatchSetup; the parameter is ignored.
        /// </summary>
        public bool CanShowReadiness(object parameter)
        {
            if (_eventManagerModel.MatchInPlay || _eventManagerModel.CurrentFCUIScreen != FCUIScreen.MatchSetup)
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Marks match play as not ready, publishes that status for the current event, and switches
        /// the model into readiness mode before showing the view. CurrentEvent must be set, since
        /// its EventId is read without a check.
        /// </summary>
        public void ShowReadiness(object parameter)
        {            
            _eventManagerModel.MatchPlayReady = false;
            _publishService.MatchPlayStatus(_eventManagerModel.CurrentEvent.EventId, false, false);
            _eventManagerModel.ReadynessMode = true;
            // The view is activated in the region named "MainRegion", so that region must already
            // exist in the region manager.
            _regionManagerService.Regions["MainRegion"].Activate(_view);
        }

        #endregion

        #region IReadinessController Members


        public void Close()
        {
            
        }


        #endregion

        #region IController Members


        /// <summary>
        /// Subscribes to both screen ping response topics and then attaches the handlers that
        /// record the responses. Any failure is logged and shown to the user instead of being
        /// thrown, and if a subscribe call fails, the handlers after it are not attached.
        /// </summary>
        public void Initialize()
        {
            try
            {
                _subscriptionService.Subscribe("AudienceScreenPingResponse");
                _subscriptionService.Subscribe("PitScreenPingResponse");

                // These handlers complete the ping tests in AudienceConnectivityTest and
                // PitConnectivityTest by setting the matching connectivity value to 2.
                _subscriptionService.PingAudienceScreenResponseEvent += _subscriptionService_PingAudienceScreenResponseEvent;
                _subscriptionService.PingPitScreenResponseEvent += _subscriptionService_PingPitScreenResponseEvent;

            }
            catch (Exception exc)
            {
                _logger.Log("Unable to initialize the Readiness Controller", exc);
                _messageBoxService.ShowError("Unable to run Readiness", exc);
            }
        }


        #endregion

        #region IReadinessController Members

        
        /// <summary>
        /// Sends a station light test command straight to the SCC service; unlike the other tests,
        /// exceptions here are not caught.
        /// </summary>
        public void TestTeamLights()
        {
            StationLightTestCommand testCommand = new StationLightTestCommand();

            _sccService.WriteCommand(testCommand);
        }

        /// <summary>
        /// Builds a match with the same team number in all six alliance stations, sends it to the
        /// team signs, and then sends a timer value. An ApplicationException shows its own message,
        /// and any other exception shows a generic one; both are logged.
        /// </summary>
        public void TestTeamSigns()
        {
            try
            {
                MatchInfo testMatch = new MatchInfo();
                testMatch.RedAllianceStation1.TeamId = 8888;
                testMatch.RedAllianceStation2.TeamId = 8888;
                testMatch.RedAllianceStation3.TeamId = 8888;

                testMatch.BlueAllianceStation1.TeamId = 8888;
                testMatch.BlueAllianceStation2.TeamId = 8888;
                testMatch.BlueAllianceStation3.TeamId = 8888;

                _teamSignService.SendNewMatch(testMatch);

                _teamSignService.Timer(888);
            }
            catch (ApplicationException appExc)
            {
                _logger.Log("Team Sign testing: " + appExc.Message, appExc);
                _messageBoxService.ShowError(appExc.Message, appExc);
            }
            catch (Exception exc)
            {
                _logger.Log("Unknown exception while testing the team signs", exc);
                _messageBoxService.ShowError("Unknown Error occured while testing team signs", exc);
            }
        }

        public IReadinessView View
        {
            get 
            {
                return _view;
            }
        }


        /// <summary>
        /// Sends the same six-station test match used for the team signs to the scoring controller,
        /// with the same two-level error handling.
        /// </summary>
        public void ControllersTest()
        {
            try
            {
                MatchInfo testMatch = new MatchInfo();
                testMatch.RedAllianceStation1.TeamId = 8888;
                testMatch.RedAllianceStation2.TeamId = 8888;
                testMatch.RedAllianceStation3.TeamId = 8888;

                testMatch.BlueAllianceStation1.TeamId = 8888;
                testMatch.BlueAllianceStation2.TeamId = 8888;
                testMatch.BlueAllianceStation3.TeamId = 8888;

                _scoringController.SendNewMatch(testMatch);                              
            }
            catch (ApplicationException appExc)
            {
                _logger.Log("Controller testing: " + appExc.Message, appExc);
                _messageBoxService.ShowError(appExc.Message, appExc);
            }
            catch (Exception exc)
            {
                _logger.Log("Unknown exception while testing the controllers", exc);
                _messageBoxService.ShowError("Unknown Error occured", exc);
            }
        }

        public void AudienceConnectivityTest()
        {
            try
            {
                // Reset to 0 before the ping, so a value of 2 can only come from a response that
                // arrives after this call.
                _eventManagerModel.FieldReadiness.AudienceScreenConnectivity = 0;

                _publishService.PingAudienceScreen(_eventManagerModel.CurrentEvent.EventId);                         
                
            }
            catch (ApplicationException appExc)
            {
                _logger.Log("Audience screen testing: " + appExc.Message, appExc);
                _messageBoxService.ShowError(appExc.Message, appExc);
            }
            catch (Exception exc)
            {
                _logger.Log("Unknown exception while testing the audience screen", exc);
                _messageBoxService.ShowError("Unknown Error occured while testing the audience screen", exc);
            }
        }

        public void PitConnectivityTest()
        {
            try
            {
                _eventManagerModel.FieldReadiness.PitScreenConnectivity = 0;

                // The response arrives later through PingPitScreenResponseEvent. If no response
                // comes, the value stays at 0.
                _publishService.PingPitScreen(_eventManagerModel.CurrentEvent.EventId);

            }
            catch (ApplicationException appExc)
            {
                _logger.Log("Pit screen testing: " + appExc.Message, appExc);
                _messageBoxService.ShowError(appExc.Message, appExc);
            }
            catch (Exception exc)
            {
                _logger.Log("Unknown exception while testing the pit screen", exc);
                _messageBoxService.ShowError("Unknown Error occured while testing the pit screen", exc);
            }
        }

        public void FTPConnectivityTest()
        {
            try
            {
                _eventManagerModel.FieldReadiness.FtpConnectivity = 0;

                
                
            }
            catch (ApplicationException appExc)
            {
                _logger.Log("FTP connectivity testing: " + appExc.Message, appExc);
                _messageBoxService.ShowError(appExc.Message, appExc);
            }
            catch (Exception exc)
            {
                _logger.Log("Unknown exception while testing the FTP connectivity", exc);
                _messageBoxService.ShowError("Unknown Error occured while testing the FTP connectivity", exc);
            }
        }

        /// <summary>
        /// Resolves each host name in turn with a DNS lookup, stopping at the first one that
        /// succeeds. For example, if the first lookup throws and the second resolves, the loop
        /// breaks after the second and the result is set to 2. If all three fail, each failure is
        /// logged as a warning and the value stays 0.
        /// </summary>
        public void InternetConnectivityTest()
        {
            try
            {
                _eventManagerModel.FieldReadiness.InternetConnectivity = 0;


                String[] Hosts = { "www.google.com", "www.msn.com", "www.yahoo.com" };
                Boolean sitefound = false;

                foreach (String str in Hosts)
                {
                    try
                    {
                        // Only the success of the lookup is used; the returned host entry is
                        // thrown away.
                        Dns.GetHostEntry(str);
                        sitefound = true;
                        break;
                    }
                    catch
                    {
                        _logger.Log("The " + str + "site is inaccessable or down",
                            Category.Warn, Priority.Medium);
                        //Ignore host-not-found errors			
                    }
                }

                if (sitefound)
                {
                    _eventManagerModel.FieldReadiness.InternetConnectivity = 2;
                }
                

            }
            catch (ApplicationException appExc)
            {
                _logger.Log("Internet connectivity testing: " + appExc.Message, appExc);
                _messageBoxService.ShowError(appExc.Message, appExc);
            }
            catch (Exception exc)
            {
                _logger.Log("Unknown exception while testing the Internet connectivity", exc);
                _messageBoxService.ShowError("Unknown Error occured while testing the Internet connectivity", exc);
            }
        }

        public void EngServierConnectivityTest()
        {
            try
            {
                _eventManagerModel.FieldReadiness.EngServerConnectivity = 0;                
                
            }
            catch (ApplicationException appExc)
            {
                _logger.Log("Engineering Server connectivity testing: " + appExc.Message, appExc);
                _messageBoxService.ShowError(appExc.Message, appExc);
            }
            catch (Exception exc)
            {
                _logger.Log("Unknown exception while testing the Engineering Server connectivity", exc);
                _messageBoxService.ShowError("Unknown Error occured while testing the Engineering Server connectivity", exc);
            }
        }

        public void NetworkSecurityTest()
        {
            try
            {
                // Reset first, so a failed check or an exception from the service leaves the value
                // at 0 rather than a stale 2.
                _eventManagerModel.FieldReadiness.NetworkSecurity = 0;

                if (_networkConfigService.TestNetworkSecurity())
                {
                    _eventManagerModel.FieldReadiness.NetworkSecurity = 2;                    
                }

            }
            catch (ApplicationException appExc)
            {
                _logger.Log("Network Security testing: " + appExc.Message, appExc);
                _messageBoxService.ShowError(appExc.Message, appExc);
            }
            catch (Exception exc)
            {
                _logger.Log("Unknown exception while testing the Network Security", exc);
                _messageBoxService.ShowError("Unknown Error occured while testing the Network Security", exc);
            }
        }
        
        /// <summary>
        /// Each call flips the PLCScoring flag and sends a MatchRunningCommand carrying the new
        /// value. For example, a flag of false becomes true and the command is sent with Running =
        /// true, so two calls in a row start and then stop the test.
        /// </summary>
        public void PLCScoringTest()
        {
            try
            {
                if (_eventManagerModel.FieldReadiness.PLCScoring)
                {
                    _eventManagerModel.FieldReadiness.PLCScoring = false;
                }
                else
                {
                    _eventManagerModel.FieldReadiness.PLCScoring = true;
                }

                MatchRunningCommand testCommand = new MatchRunningCommand();
                // The command takes the flag value after it has been flipped, so the model and the
                // command sent agree.
                testCommand.Running = _eventManagerModel.FieldReadiness.PLCScoring;

                _sccService.WriteCommand(testCommand);

            }
            catch (ApplicationException appExc)
            {
                _logger.Log("PLC Scoring testing: " + appExc.Message, appExc);
                _messageBoxService.ShowError(appExc.Message, appExc);
            }
            catch (Exception exc)
            {
                _logger.Log("Unknown exception while testing the PLC Scoring", exc);
                _messageBoxService.ShowError("Unknown Error occured while testing the PLC Scoring", exc);
            }
        }
        #endregion


        #region Generic Events

        /// <summary>
        /// Sets audience screen connectivity to 2 for any ping response; the eventId argument is
        /// not compared with the current event.
        /// </summary>
        private void _subscriptionService_PingAudienceScreenResponseEvent(int eventId)
        {
            _eventManagerModel.FieldReadiness.AudienceScreenConnectivity = 2;
        }

        /// <summary>
        /// Sets pit screen connectivity to 2 for any ping response, whatever eventId it carries.
        /// </summary>
        private void _subscriptionService_PingPitScreenResponseEvent(int eventId)
        {
            _eventManagerModel.FieldReadiness.PitScreenConnectivity = 2;
        }

        #endregion
    }
}
