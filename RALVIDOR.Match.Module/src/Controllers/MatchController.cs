/*
 * Runs one match at a time for an operator console as a state machine held in MatchState. The
 * states run through prestart, preview, audience display, ready, start, game data, autonomous,
 * transition, teleop, commit and post results, and most waiting states have a timeout twin.
 * Operator commands, hub messages, the match timer reaching zero and two one-shot timers each move
 * the state. Every change of MatchState is broadcast to three hubs, restyles the play view and
 * refreshes every command's CanExecute. Hub callbacks and timer ticks are posted to the UI thread
 * before they touch state, while prestart steps run on a BackgroundWorker that reports back
 * through its completion handler. Match records go through data-service factories keyed by field
 * type and the primary field's URI, and game rules are delegated to the game generic controller.
 */
using Autofac;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Extensions;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Common.Contract.Interfaces.ViewItems;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Infrastructure;
using RALVIDOR.Infrastructure.Services;
using RALVIDOR.Match.Module.ViewModels;
using RALVIDOR.Match.Module.Views;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Regions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RALVIDOR.Match.Module.Controllers
{
    /// <summary>
    /// Shared fields carry one match from Prestart to post results: CurrentMatchId names the
    /// database record, MatchState names the step, and the play, schedule and configuration view
    /// models hold what the operator sees. Every step writes into these, so a step that runs out of
    /// order finds the fields as the previous step left them.
    /// </summary>
    public class MatchController : IMatchController
    {
        /// <summary>
        /// Starts as Primary but is replaced in the constructor by the configured field type, and
        /// again whenever the FieldType configuration key changes. It decides which peer field this
        /// console listens to. It is also passed, with primaryFieldUri, to every service factory
        /// call.
        /// </summary>
        private FieldTypes currentFieldType = FieldTypes.Primary;
        public FieldTypes FieldType { get => currentFieldType; }
        /// <summary>
        /// Copied from settings in the constructor and copied again when the TestRobotsGroup key
        /// arrives. The private setter means only those two paths write it.
        /// </summary>
        public TestRobotsGroupType TestRobotsGroup { get; private set; }
        /// <summary>
        /// Set from the system's active tournament level when the play view opens, and forced to
        /// None for a test match. It then drives card carry, which stations may be disqualified,
        /// whether cycle time is computed, the playoff sublevel checks and whether a timeout opens
        /// the alliance menu.
        /// </summary>
        public TournamentLevel CurrentLevel { get; set; }

        private ILogger logger;
        private IRegionManager regionManager;

        /// <summary>
        /// A new worker is built by each PrepareNetworkImp call. The cancel branch of
        /// OnPreStartOrCancel reads IsBusy on the most recent one to choose between cancelling the
        /// running prestart and stepping the state back directly.
        /// </summary>
        private BackgroundWorker prestartBackgroundWorker;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not on the dispatcher, so each
        /// tick posts its handler to uiContext. Both timers start disabled and are armed one tick at
        /// a time. The 500 and 3000 ms given here are replaced before every use.
        /// </summary>
        private Timer matchTransitionTimer = new Timer(500);
        /// <summary>
        /// Holds the match in GameSpecificData for gameSpecificDataTime before autonomous begins.
        /// If the match was cancelled in the meantime, its tick instead returns the console to
        /// WaitingForPrestart.
        /// </summary>
        private Timer gameSpecificDataTimer = new Timer(3000);
        /// <summary>The dispatcher's context: the controller is built on the UI thread.</summary>
        private readonly System.Threading.SynchronizationContext uiContext = System.Threading.SynchronizationContext.Current;

        private IMessageBoxService messageBox;

        /// <summary>
        /// Service factories are called afresh at each use with currentFieldType and
        /// primaryFieldUri. No instance is kept, so a change of field type takes effect at the next
        /// call.
        /// </summary>
        private Func<FieldTypes, Uri, ISystemBaseDataService> systemService;

        private Func<FieldTypes, Uri, IMatchDataService> dataService;
        /// <summary>
        /// Used twice: to recalculate district rankings after a committed non-test match, and for
        /// the full district recalculation run on a worker task.
        /// </summary>
        private Func<FieldTypes, Uri, IRankingsDataService> dataServiceRankings;
        private Uri primaryFieldUri;
        private ISettingsDataService settingsService;
        
        /// <summary>
        /// The local infrastructure hub. It delivers timer, PLC, schedule, configuration and
        /// active-event messages, and it receives the match status broadcasts, the synthetic PLC
        /// messages and the schedule ahead/behind text.
        /// </summary>
        private IInfrastructureHubClient hubClient;

        /// <summary>
        /// Exists only while this console runs as the Secondary field. It follows the primary's
        /// match status, schedule and active tournament level. The three subscriptions below it
        /// belong to this client and are disposed before it.
        /// </summary>
        private InfrastructureHubClient primaryFieldHubClient;
        private IDisposable primaryFieldMatchStatusChangedHandler;
        private IDisposable primaryFieldScheduleChangedHandler;
        private IDisposable primaryFieldActiveTournamentLevelChangedHandler;

        /// <summary>
        /// Exists only while this console runs as the Primary field and the active event uses more
        /// than one field. It follows the secondary's match status and schedule changes.
        /// </summary>
        private InfrastructureHubClient secondaryFieldHubClient;
        private IDisposable secondaryFieldMatchStatusChangedHandler;
        private IDisposable secondaryFieldScheduleChangedHandler;

        /// <summary>
        /// Receives every MatchStatusInfo broadcast, as the field monitor and local hub clients do.
        /// </summary>
        private IFTAAppHubClient ftaHubClient;
        private IFieldMonitorHubClient fieldMonitorHubClient;

        /// <summary>
        /// Runs an incremental local event backup after a committed Play match on the primary, and
        /// when the secondary reports a played match.
        /// </summary>
        private IBackupService backupService;

        /// <summary>Contains the lifetimescope that this ViewModel was created within</summary>
        private ILifetimeScope parentScope;
        /// <summary>
        /// One child scope shared by the commit-comment and timeout modals. It is created on first
        /// need and disposed, then cleared, at the end of OnCommitImp.
        /// </summary>
        private ILifetimeScope modalScope;

        /// <summary>
        /// Cached copies of settings, each refreshed by SystemConfigValueChangedEvent when its own
        /// key changes. autoTeleopTransitionTime is fed straight into Timer.Interval, so it is read
        /// as milliseconds. The others are handed to the match timer service or copied into the
        /// configuration view.
        /// </summary>
        private ushort autoTime;
        private ushort autoTeleopTransitionTime;
        private ushort teleopTime;
        private ushort warning1Time;
        private ushort warning2Time;
        private ushort timeoutWarning1Time;
        private ushort timeoutTime;
        private ushort sensorDelayAuto;
        private ushort sensorDelayMatch;
        /// <summary>
        /// Also used directly as a Timer interval in milliseconds. When it is 0,
        /// EnterGameSpecificData goes straight into autonomous without arming the timer.
        /// </summary>
        private ushort gameSpecificDataTime;

        /// <summary>
        /// Passed to the rankings update at commit. It stays Guid.Empty when there is no schedule
        /// view model, as in Test mode before any schedule view exists.
        /// </summary>
        public Guid CurrentScheduleId
        {
            get
            {
                Guid result = Guid.Empty;
                if (scheduleViewModel != null)
                {
                    // A SelectedIndex of -1 means no row is selected, so the empty Guid is
                    // returned rather than reading SelectedItem.
                    if (scheduleViewModel.SelectedIndex != -1)
                    {
                        result = scheduleViewModel.SelectedItem.ScheduleDetailId;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Taken from the Schedule view's DataContext by PrepareViews in Play mode and left null
        /// until then. Play-mode paths index its CurrentSchedule with SelectedIndex, so they rely
        /// on a valid selection existing by the time they run.
        /// </summary>
        private ScheduleViewModel scheduleViewModel;
        /// <summary>
        /// Written by the MatchDBSave prestart step on the worker thread. Every later match-record
        /// write keys on it: auto start and end, teleop start and end, cancel, referee commit,
        /// score commit and post.
        /// </summary>
        public Guid CurrentMatchId { get; set; }

        /// <summary>
        /// These three view models are assigned from outside. Most uses check them for null,
        /// because hub messages can arrive before the views exist.
        /// </summary>
        public IMatchPlayViewModel MatchPlayViewModel { get; set; }
        public IMatchConfigurationViewModel MatchConfigurationViewModel { get; set; }
        public IStationStatusViewModel StationStatusViewModel { get; set; }

        /// <summary>
        /// Each handle below is the IDisposable returned by Hub.On, and disposing it removes that
        /// single subscription from its hub connection.
        /// </summary>
        private IDisposable fieldMonitorDataChangedHandler;
        private IDisposable robotVersionDataChangedHandler;

        private IDisposable systemConfigValueChangedHandler;
        private IDisposable matchTimerChangedHandler;
        /// <summary>
        /// The PLC status subscriptions carry a changed-bits mask plus values. The handlers test
        /// each bit before reading the matching value.
        /// </summary>
        private IDisposable plc_MATCH_STATUS_ChangedHandler;
        private IDisposable plc_ESTOP_STATUS_ChangedHandler;

        private IDisposable scheduleChangedHandler;

        private IDisposable currentlyActiveEventChangedHandler;

        private IDisposable matchTimerWarning1Handler;
        private IDisposable matchTimerWarning2Handler;
        private IDisposable timeOutWarning1Handler;

        private DelegateCommand preStartOrCancelCommand;
        private DelegateCommand resetNetworkCommand;
        private DelegateCommand resetNetworkWithTeamChangeCommand;
        private DelegateCommand matchStartOrCancelCommand;
        private DelegateCommand showMatchPreviewCommand;
        private DelegateCommand setAudienceDisplayCommand;
        private DelegateCommand commitCommand;
        /// <summary>
        /// While true, CanCommit returns false, so both commit buttons stay disabled during
        /// validation and the database write. Every commit path resets it in a finally block.
        /// </summary>
        private Boolean processingCommitCommand = false;
        private DelegateCommand commitCommandWithComment;
        private DelegateCommand postResultsCommand;
        private DelegateCommand postResultsWithoutDisplayCommand;
        private DelegateCommand timeoutStartOrCancelCommand;
        private DelegateCommand timeoutStartWithoutDisplayCommand;
        public DelegateCommand<string> ResetAutoMatchCommand { get; set; }
        public DelegateCommand<string> RestoreMatchDefaultsCommand { get; set; }
        public DelegateCommand<string> MatchResetCommand { get; set; }
        private DelegateCommand<object> cardCommand;
        private DelegateCommand<object> tabControlLoadedCommand;
        private DelegateCommand<IList> tabSelectionChangedCommand;
        private DelegateCommand<object> eStopCommand;
        public DelegateCommand<StationType?> DisableStationCommand { get; private set; }

        /// <summary>
        /// The game-specific partner. It receives this instance in the constructor and is called at
        /// each step for pre-start checks, scoring, reset, cancel, commit and ranking work.
        /// </summary>
        public IGameGenericMatchController GameGenericMatchController { get; set; }

        /// <summary>
        /// Test is the default. PrepareViews, OnPreStartOrCancel and the commit paths branch on
        /// this value, so it must be set before the views are prepared.
        /// </summary>
        private MatchModeType matchMode = MatchModeType.Test;

        /// <summary>
        /// The field is only written through the MatchState setter. As a result, every change is
        /// broadcast and refreshes the commands.
        /// </summary>
        private MatchStateType matchState = MatchStateType.NoCurrentlyActiveEvent;

        /// <summary>
        /// Stores its dependencies, links the game controller back to this instance, builds the
        /// primary URI, subscribes to the three local hubs and wires both timers. It then loads the
        /// cached times and creates the commands, and finally picks the peer-field connection for
        /// the configured field type.
        /// </summary>
        public MatchController(
            ILogger<MatchController> loggerParam,
            IRegionManager regionManagerParam,
            Func<FieldTypes, Uri, ISystemBaseDataService> systemServiceParam,
            Func<FieldTypes, Uri, IMatchDataService> dataServiceParam,
            Func<FieldTypes, Uri, IRankingsDataService> dataServiceRankingsParam,
            ISettingsWithNotifyDataService settingsServiceParam,
            IGameGenericMatchController gameGenericMatchControllerParam,
            IInfrastructureHubClient hubClientParam,
            IFTAAppHubClient ftaHubClientParam,
            IFieldMonitorHubClient fieldMonitorHubClientParam,
            IBackupService backupServiceParam,
            ILifetimeScope scopeParam,
            IMessageBoxService messageBoxParam)
        {
            this.logger = loggerParam;
            this.regionManager = regionManagerParam;

            this.hubClient = hubClientParam;
            this.ftaHubClient = ftaHubClientParam;
            this.fieldMonitorHubClient = fieldMonitorHubClientParam;
            this.backupService = backupServiceParam;

            this.systemService = systemServiceParam;
            this.dataService = dataServiceParam;
            this.dataServiceRankings = dataServiceRankingsParam;
            this.settingsService = settingsServiceParam;

            this.GameGenericMatchController = gameGenericMatchControllerParam;
            // Gives the game controller a reference back into this instance, so that it can drive
            // public members such as OnCommitImp or CheckTeamNumber.
            this.GameGenericMatchController.MatchController = this;

            this.messageBox = messageBoxParam;
            this.parentScope = scopeParam;

            // This URI is used only as a key for the service factories. Peer hub clients instead
            // build their address from the SignalREndpoint app setting.
            this.primaryFieldUri = new Uri("http://" + this.settingsService.PrimaryFieldConnectionString);
            // Hub subscriptions are attached before the timers and commands exist. Their callbacks
            // are queued onto the dispatcher, so they run no earlier than the next dispatcher
            // turn.
            HubClientRegisterHandlers();
            FTAHubClientRegisterHandlers();
            FieldMonitorHubClientRegisterHandlers();

            // The timer's sender and arguments are captured and passed unchanged to the handler
            // that runs on the UI thread.
            this.gameSpecificDataTimer.Elapsed += (s, e) => uiContext.Post(_ => gameSpecificDataTimer_Elapsed(s, e), null);
            this.gameSpecificDataTimer.Enabled = false;

            this.matchTransitionTimer.Elapsed += (s, e) => uiContext.Post(_ => matchTransitionTimer_Elapsed(s, e), null);
            this.matchTransitionTimer.Enabled = false;

            // The cached values start from settings here. After construction they change only
            // through SystemConfigValueChangedEvent.
            autoTime = this.settingsService.AutoTime;
            autoTeleopTransitionTime = this.settingsService.AutoTeleopTransitionTime;
            teleopTime = this.settingsService.TeleopTime;
            timeoutTime = this.settingsService.TimeoutTime;
            sensorDelayAuto = this.settingsService.SensorDelayAuto;
            sensorDelayMatch = this.settingsService.SensorDelayMatch;
            this.warning1Time = this.settingsService.Warning1Time;
            this.warning2Time = this.settingsService.Warning2Time;
            this.timeoutWarning1Time = this.settingsService.TimeoutWarning1Time;
            this.TestRobotsGroup = this.settingsService.TestRobotsGroup;

            // Each command pairs an action with a CanExecute test on MatchState. Both commit
            // commands share CanCommit, and both post-results commands share CanPostResults.
            preStartOrCancelCommand = new DelegateCommand(OnPreStartOrCancel, CanPreStartOrCancel);
            resetNetworkCommand = new DelegateCommand(OnResetNetwork, CanResetNetwork);
            resetNetworkWithTeamChangeCommand = new DelegateCommand(OnResetNetworkWithTeamChange, CanResetNetworkWithTeamChange);
            showMatchPreviewCommand = new DelegateCommand(OnShowMatchPreview, CanShowMatchPreview);
            setAudienceDisplayCommand = new DelegateCommand(OnSetAudienceDisplay, CanSetAudienceDisplay);
            matchStartOrCancelCommand = new DelegateCommand(OnMatchStartOrCancel, CanMatchStartOrCancel);
            commitCommand = new DelegateCommand(OnCommit, CanCommit);
            commitCommandWithComment = new DelegateCommand(OnCommitWithComment, CanCommit);
            postResultsCommand = new DelegateCommand(OnPostResults, CanPostResults);
            postResultsWithoutDisplayCommand = new DelegateCommand(OnPostResultsWithoutDisplay, CanPostResults);
            cardCommand = new DelegateCommand<object>(OnCardChange, CanCardChange);
            eStopCommand = new DelegateCommand<object>(OnEStopClick, CanEStopClick);
            timeoutStartOrCancelCommand = new DelegateCommand(OnTimeoutStartOrCancel, CanTimeoutStartOrCancel);
            timeoutStartWithoutDisplayCommand = new DelegateCommand(OnTimeoutStartWithoutDisplay, CanTimeoutStartWithoutDisplay);
            // The two tab commands have no CanExecute test, so they are always enabled and are not
            // part of RaiseCanExecuteChanged.
            tabSelectionChangedCommand = new DelegateCommand<IList>(this.OnTabSelectionChanged);
            tabControlLoadedCommand = new DelegateCommand<object>(this.OnTabControlLoaded);
            
            // The field type is read after the cached times, so the peer connection chosen below
            // reflects the current setting.
            this.currentFieldType = this.settingsService.FieldType;

            // Primary listens to the secondary only when an event is active on more than one field. Secondary
            // always listens to the primary, and Practice listens to neither.
            switch (this.currentFieldType)
            {
                // If no event is active at construction, no secondary link is made.
                // CurrentlyActiveEventChanged runs the same test later, once an event becomes
                // active.
                case FieldTypes.Primary:
                    if (this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveEvent)
                        if (this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveNumberOfFields > 1)
                            ConfigureForSecondaryNotifications();
                    break;
                case FieldTypes.Secondary:
                    ConfigureForPrimaryNotifications();
                    break;
                case FieldTypes.Practice:
                    ConfigureForNoNotifications();
                    break;
            }                
        }

        /// <summary>
        /// Removes both field monitor subscriptions. The null-conditional calls let this run even
        /// when registration did not happen.
        /// </summary>
        private void FieldMonitorHubClientDisposeHandlers()
        {
            fieldMonitorDataChangedHandler?.Dispose();
            robotVersionDataChangedHandler?.Dispose();
        }

        private void FieldMonitorHubClientRegisterHandlers()
        {
            // Field monitor data arrives as a list covering the stations. The handler queues it to
            // the dispatcher so that view-model updates happen on the UI thread.
            fieldMonitorDataChangedHandler = this.fieldMonitorHubClient.Hub.On<IList<FieldMonitorData>>("FieldMonitorDataChanged", (data) =>
            {
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    this.FieldMonitorDataChangedEvent(data);
                });
            });

            robotVersionDataChangedHandler = this.fieldMonitorHubClient.Hub.On<RobotVersionData>("RobotVersionDataChanged", (data) =>
            {
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    this.RobotVersionDataChangedEvent(data);
                });
            });
        }

        private void FTAHubClientDisposeHandlers()
        {
            //No Handlers now
        }

        private void FTAHubClientRegisterHandlers()
        {
            //No Handlers now
        }

        /// <summary>
        /// Removes the nine subscriptions made by HubClientRegisterHandlers. The connection itself
        /// is left open.
        /// </summary>
        private void HubClientDisposeHandlers()
        {
            systemConfigValueChangedHandler?.Dispose();
            matchTimerChangedHandler?.Dispose();
            plc_MATCH_STATUS_ChangedHandler?.Dispose();
            plc_ESTOP_STATUS_ChangedHandler?.Dispose();
            scheduleChangedHandler?.Dispose();
            currentlyActiveEventChangedHandler?.Dispose();
            matchTimerWarning1Handler?.Dispose();
            matchTimerWarning2Handler?.Dispose();
            timeOutWarning1Handler?.Dispose();
        }

        /// <summary>
        /// Each local hub message is matched by name and typed payload, then replayed on the
        /// dispatcher through InvokeAsync, because SignalR invokes handlers on a background thread.
        /// </summary>
        private void HubClientRegisterHandlers()
        {
            systemConfigValueChangedHandler = this.hubClient.Hub.On<SystemConfigKey>("SystemConfigValueChanged", (data) =>
            {
                //Note this works only because the method that it calls uses the UI
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    SystemConfigValueChangedEvent(data);
                });
            });

            // The payload is the time remaining. A value of zero is what drives the timer-based
            // state changes in MatchTimerChangedEvent.
            matchTimerChangedHandler = this.hubClient.Hub.On<ushort>("MatchTimerChanged", (data) =>
            {
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    this.MatchTimerChangedEvent(data);
                });
            });

            // PLC match status messages carry bit flags naming the fields that changed. The local
            // hub delivers both real PLC messages and the synthetic ones that
            // EnterWaitingForCommit sends.
            plc_MATCH_STATUS_ChangedHandler = this.hubClient.Hub.On<PLCMatchStatusChangedData>("PLC_MATCH_STATUS_Changed", (data) =>
            {
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    PLCMatchStatusChanged(data);
                });
            });

            plc_ESTOP_STATUS_ChangedHandler = this.hubClient.Hub.On<PLCEStopStatusChangedData>("PLC_ESTOP_STATUS_Changed", (data) =>
            {
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    PLCEStopStatusChanged(data);
                });
            });

            // The boolean payload is passed through as ScheduleChanged's request to update the
            // selected index.
            scheduleChangedHandler = this.hubClient.Hub.On<bool>("ScheduleChanged", (data) =>
            {
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    this.ScheduleChanged(data);
                });
            });

            // Only the Primary field acts on this, by re-checking whether a secondary connection
            // is needed.
            currentlyActiveEventChangedHandler = this.hubClient.Hub.On<Guid>("CurrentlyActiveEventChanged", (data) =>
            {
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    this.CurrentlyActiveEventChanged(data);
                });
            });

            // The three warning messages have no payload and are forwarded unchanged to the game
            // controller.
            timeOutWarning1Handler = this.hubClient.Hub.On("TimeOutWarning1", () =>
            {
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    this.OnTimeOutWarning1();
                });
            });

            matchTimerWarning1Handler = this.hubClient.Hub.On("MatchTimerWarning1", () =>
            {
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    this.OnMatchTimerWarning1();
                });
            });

            matchTimerWarning2Handler = this.hubClient.Hub.On("MatchTimerWarning2", () =>
            {
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    this.OnMatchTimerWarning2();
                });
            });
        }

        /// <summary>
        /// The event id argument is not read. The active flag and the field count are fetched again
        /// from the system service, and the secondary link is rebuilt when both tests pass.
        /// </summary>
        private void CurrentlyActiveEventChanged(Guid eventIdParam)
        {
            if (this.currentFieldType == FieldTypes.Primary)
                if (this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveEvent)
                    if (this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveNumberOfFields > 1)
                        ConfigureForSecondaryNotifications();
        }

        /// <summary>
        /// Each known configuration key refreshes only its own cached value. Keys missing from the
        /// switch are ignored.
        /// </summary>
        private void SystemConfigValueChangedEvent(SystemConfigKey param)
        {
            switch (param)
            {
                // FieldType re-reads the field type and rebuilds the peer connection.
                // The cached times are refreshed through their own keys.
                case SystemConfigKey.FieldType:
                    // A Practice value tears down both peer links. A Primary value with no
                    // multi-field event leaves whatever link already exists.
                    this.currentFieldType = this.settingsService.FieldType;

                    switch (this.currentFieldType)
                    {
                        case FieldTypes.Primary:
                            if (this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveEvent)
                                if (this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveNumberOfFields > 1)
                                    ConfigureForSecondaryNotifications();
                            break;
                        case FieldTypes.Secondary:
                            ConfigureForPrimaryNotifications();
                            break;
                        case FieldTypes.Practice:
                            ConfigureForNoNotifications();
                            break;
                    }
                    break;
                // The cached auto time is refreshed here, but the configuration view only shows
                // the new value after the next PrepareViews call.
                case SystemConfigKey.AutoTime:
                    autoTime = this.settingsService.AutoTime;
                    break;
                case SystemConfigKey.AutoTeleopTransitionTime:
                    autoTeleopTransitionTime = this.settingsService.AutoTeleopTransitionTime;
                    break;
                case SystemConfigKey.TeleopTime:
                    teleopTime = this.settingsService.TeleopTime;
                    break;
                case SystemConfigKey.TimeoutTime:
                    this.timeoutTime = this.settingsService.TimeoutTime;
                    break;
                case SystemConfigKey.SensorDelayAuto:
                    this.sensorDelayAuto = this.settingsService.SensorDelayAuto;
                    break;
                case SystemConfigKey.SensorDelayMatch:
                    this.sensorDelayMatch = this.settingsService.SensorDelayMatch;
                    break;
                case SystemConfigKey.Warning1Time:
                    this.warning1Time = this.settingsService.Warning1Time;
                    break;
                case SystemConfigKey.Warning2Time:
                    this.warning2Time = this.settingsService.Warning2Time;
                    break;
                case SystemConfigKey.TimeoutWarning1Time:
                    this.timeoutWarning1Time = this.settingsService.TimeoutWarning1Time;
                    break;
                case SystemConfigKey.TestRobotsGroup:
                    this.TestRobotsGroup = this.settingsService.TestRobotsGroup;
                    break;

            }
        }

        /// <summary>
        /// Tears down both peer links first, so at most one peer client exists at a time, then
        /// connects to the primary field.
        /// </summary>
        private void ConfigureForPrimaryNotifications()
        {
            ConfigureForNoNotifications();

            var builder = new UriBuilder(ConfigurationManager.AppSettings["SignalREndpoint"]);
            builder.Host = this.settingsService.PrimaryFieldConnectionString;
            primaryFieldHubClient = new InfrastructureHubClient(builder.Uri, parentScope.Resolve<ILogger<InfrastructureHubClient>>())
            {
                ServerTimeout = settingsService.SignalRServerTimeout,
                HandshakeTimeout = settingsService.SignalRClientHandshakeTimeout
            };
            // Handlers are attached to the new client's Hub only after Initialize has been called
            // on it.
            primaryFieldHubClient.Initialize();
            PrimaryFieldHubClientRegisterHandlers();
        }

        /// <summary>
        /// Each handle is set to null after it is disposed, so a later teardown sees nothing left
        /// to dispose for it.
        /// </summary>
        private void PrimaryFieldHubClientDisposeHandlers()
        {
            if (primaryFieldMatchStatusChangedHandler != null)
            {
                primaryFieldMatchStatusChangedHandler.Dispose();
                primaryFieldMatchStatusChangedHandler = null;
            }
            if (primaryFieldScheduleChangedHandler != null)
            {
                primaryFieldScheduleChangedHandler.Dispose();
                primaryFieldScheduleChangedHandler = null;
            }
            if (primaryFieldActiveTournamentLevelChangedHandler != null)
            {
                primaryFieldActiveTournamentLevelChangedHandler.Dispose();
                primaryFieldActiveTournamentLevelChangedHandler = null;
            }
        }

        /// <summary>
        /// Subscribes to three primary-field messages. Status updates patch schedule rows, schedule
        /// changes reload the schedule, and a level change rebuilds the views.
        /// </summary>
        private void PrimaryFieldHubClientRegisterHandlers()
        {
            primaryFieldMatchStatusChangedHandler = primaryFieldHubClient.Hub.On<MatchStatusChange>("MatchStatusChanged", (data) =>
            {
                //Note this works only because the method that it calls uses the UI
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    this.PrimaryMatchStatusChanged(data);
                });
            });

            primaryFieldScheduleChangedHandler = primaryFieldHubClient.Hub.On<bool>("ScheduleChanged", (data) =>
            {
                //Note this works only because the method that it calls uses the UI
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    this.PrimaryScheduleChanged(data);
                });
            });

            // A level change on the primary rebuilds the views and reopens the current mode on
            // this Secondary console.
            primaryFieldActiveTournamentLevelChangedHandler = primaryFieldHubClient.Hub.On<TournamentLevel>("ActiveTournamentLevelChanged", (data) =>
            {
                //Note this works only because the method that it calls uses the UI
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    this.PrimaryActiveTournamentLevelChanged(data);
                });
            });
        }

        /// <summary>
        /// Rebuilt on every call: each time the active event changes or the field type is set to
        /// Primary, the previous peer client is disposed and a new one is created.
        /// </summary>
        private void ConfigureForSecondaryNotifications()
        {
            ConfigureForNoNotifications();

            var builder = new UriBuilder(ConfigurationManager.AppSettings["SignalREndpoint"]);
            builder.Host = this.settingsService.SecondaryFieldConnectionString;
            this.secondaryFieldHubClient = new InfrastructureHubClient(builder.Uri, parentScope.Resolve<ILogger<InfrastructureHubClient>>())
            {
                ServerTimeout = settingsService.SignalRServerTimeout,
                HandshakeTimeout = settingsService.SignalRClientHandshakeTimeout
            };
            this.secondaryFieldHubClient.Initialize();
            this.SecondaryFieldHubClientRegisterHandlers();
        }

        private void SecondaryFieldHubClientDisposeHandlers()
        {
            if (secondaryFieldMatchStatusChangedHandler != null)
            {
                secondaryFieldMatchStatusChangedHandler.Dispose();
                secondaryFieldMatchStatusChangedHandler = null;
            }
            if (secondaryFieldScheduleChangedHandler != null)
            {
                secondaryFieldScheduleChangedHandler.Dispose();
                secondaryFieldScheduleChangedHandler = null;
            }
        }

        private void SecondaryFieldHubClientRegisterHandlers()
        {
            this.secondaryFieldMatchStatusChangedHandler = this.secondaryFieldHubClient.Hub.On<MatchStatusChange>("MatchStatusChanged", (data) =>
            {
                //Note this works only because the method that it calls uses the UI
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    this.SecondaryMatchStatusChanged(data);
                });
            });

            this.secondaryFieldScheduleChangedHandler = this.secondaryFieldHubClient.Hub.On<bool>("ScheduleChanged", (data) =>
            {
                //Note this works only because the method that it calls uses the UI
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    this.SecondaryScheduleChanged(data);
                });
            });
        }

        /// <summary>
        /// Subscriptions are disposed before the client they belong to. Each handle and client is
        /// then set to null, so repeated calls are harmless.
        /// </summary>
        private void ConfigureForNoNotifications()
        {
            if (primaryFieldMatchStatusChangedHandler != null)
            {
                primaryFieldMatchStatusChangedHandler.Dispose();
                primaryFieldMatchStatusChangedHandler = null;
            }

            if (primaryFieldScheduleChangedHandler != null)
            {
                primaryFieldScheduleChangedHandler.Dispose();
                primaryFieldScheduleChangedHandler = null;
            }

            // Disposing the client closes the peer connection that was opened by a ConfigureFor
            // method.
            if (primaryFieldHubClient != null)
            {
                primaryFieldHubClient.Dispose();
                primaryFieldHubClient = null;
            }

            if (secondaryFieldMatchStatusChangedHandler != null)
            {
                secondaryFieldMatchStatusChangedHandler.Dispose();
                secondaryFieldMatchStatusChangedHandler = null;
            }

            if (secondaryFieldScheduleChangedHandler != null)
            {
                secondaryFieldScheduleChangedHandler.Dispose();
                secondaryFieldScheduleChangedHandler = null;
            }

            if (secondaryFieldHubClient != null)
            {
                secondaryFieldHubClient.Dispose();
                secondaryFieldHubClient = null;
            }
        }

        /// <summary>
        /// Copies only the status and the two final scores onto the schedule row with the same
        /// ScheduleDetailId. A missing schedule or an unknown id changes nothing.
        /// </summary>
        private void PrimaryMatchStatusChanged(MatchStatusChange infoParam)
        {
            if (this.scheduleViewModel != null)
            {
                // Rows are matched by id rather than by position, so a reordered or refreshed
                // schedule still receives the update.
                ScheduleDetailViewModel schedItem = this.scheduleViewModel.CurrentSchedule.FirstOrDefault(x => x.ScheduleDetailId == infoParam.ScheduleDetailId);
                if (schedItem != null)
                {
                    schedItem.MatchStatus = infoParam.MatchStatus;
                    schedItem.FinalScoreBlue = infoParam.FinalScoreBlue;
                    schedItem.FinalScoreRed = infoParam.FinalScoreRed;
                }
            }
        }

        private void PrimaryScheduleChanged(Boolean updateIndexParam)
        {
            ScheduleChanged(updateIndexParam);
        }

        /// <summary>
        /// The new level in levelParam is not used directly. OnOpenMatchPlay reads the active level
        /// again from the system service after the views are rebuilt.
        /// </summary>
        private void PrimaryActiveTournamentLevelChanged(TournamentLevel levelParam)
        {
            //This will reset Everything
            this.PrepareViews();

            // The reopen methods skip resetting the state when a prestart is already under way. A
            // level change during prestart therefore keeps the current step.
            if (this.MatchMode == MatchModeType.Test)
                this.OnOpenMatchTest();
            else if (this.MatchMode == MatchModeType.Play)
                this.OnOpenMatchPlay();
        }

        /// <summary>
        /// Patches the schedule row in the same way as the primary handler. In addition, a Played
        /// status from the secondary triggers a local backup on this primary.
        /// </summary>
        private void SecondaryMatchStatusChanged(MatchStatusChange infoParam)
        {
            if (this.scheduleViewModel != null)
            {
                ScheduleDetailViewModel schedItem = this.scheduleViewModel.CurrentSchedule.FirstOrDefault(x => x.ScheduleDetailId == infoParam.ScheduleDetailId);
                if (schedItem != null)
                {
                    schedItem.MatchStatus = infoParam.MatchStatus;
                    schedItem.FinalScoreBlue = infoParam.FinalScoreBlue;
                    schedItem.FinalScoreRed = infoParam.FinalScoreRed;
                }
            }

            // Backups here follow the secondary's results. This primary's own matches are backed
            // up at commit instead.
            if (infoParam.MatchStatus == MatchStatusTypes.Played)
            {
                backupService.IncrementalBackupEventLocal();
            }
        }

        private void SecondaryScheduleChanged(Boolean updateIndexParam)
        {
            ScheduleChanged(updateIndexParam);
        }

        /// <summary>
        /// EStopStatusChanged marks the inputs that changed, and EStopStatusValue holds their
        /// current levels. The Arena bit set in both means the arena stop was just pressed. A
        /// changed bit with a clear value, which is a release, does nothing.
        /// </summary>
        private void PLCEStopStatusChanged(PLCEStopStatusChangedData param)
        {
            // Example: with changed mask Arena|Blue1 and value Arena, the arena test passes; with
            // value 0 the inner test fails and nothing happens.
            if (((Int32)param.EStopStatusChanged & (Int32)PLC_ESTOP_STATUS_Type.Arena) > 0)
            {
                //E-Stop Pressed
                if (((Int32)param.EStopStatusValue & (Int32)PLC_ESTOP_STATUS_Type.Arena) > 0)
                {
                    // Only a running match is stopped. A press during prestart or after teleop
                    // leaves the state alone.
                    if (this.MatchState == MatchStateType.MatchTransition ||
                        this.MatchState == MatchStateType.MatchTeleop ||
                        this.MatchState == MatchStateType.MatchAuto)
                    {
                        logger.LogInformation("Arena E-stop pressed");

                        // The driver station and timer services are resolved in a short-lived
                        // child scope that is disposed when the stop sequence ends.
                        using (ILifetimeScope childScope = this.parentScope.BeginLifetimeScope())
                        {
                            IDriverStationService driverService = childScope.Resolve<IDriverStationService>();

                            //Tell the Driver Stations that the match is over
                            driverService.MatchSegmentStop();

                            //Stop the match timer
                            childScope.Resolve<IMatchTimerService>().Stop();

                                //Reset the scores
                                GameGenericMatchController.Reset();
                            // Scores are cleared in the game controller first and then in the play
                            // view, so both show zero before the cancelled state is broadcast.
                            this.MatchPlayViewModel.ResetScores();

                            //A station enabled and stop react - set the E-Stop source as Arena for all
                            this.MatchPlayViewModel.RedStation1.EStopSource = "A";
                            this.MatchPlayViewModel.RedStation2.EStopSource = "A";
                            this.MatchPlayViewModel.RedStation3.EStopSource = "A";
                            this.MatchPlayViewModel.BlueStation1.EStopSource = "A";
                            this.MatchPlayViewModel.BlueStation2.EStopSource = "A";
                            this.MatchPlayViewModel.BlueStation3.EStopSource = "A";

                            //Save the Match Data
                            driverService.SaveMatchData(this.CurrentMatchId);
                        }

                        // The 1-second matchTransitionTimer tick sees MatchCancelled and returns
                        // the console to WaitingForPrestart.
                        this.MatchState = MatchStateType.MatchCancelled;
                        matchTransitionTimer.Interval = 1000f; //Moves on after 1 second
                        matchTransitionTimer.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole schedule from the data service and hands it to the schedule view
        /// model. UpdateScheduleIndex asks that view model to move its selection as well.
        /// </summary>
        private void ScheduleChanged(Boolean UpdateScheduleIndex)
        {
            if (this.scheduleViewModel != null)
            {
                // The schedule is always read through the primary URI key, whichever field this
                // console runs as.
                var ientities = this.dataService(this.currentFieldType, this.primaryFieldUri).GetCurrentSchedule();

                ObservableCollection<ScheduleDetailViewModel> scheduleDetailViewModels = new ObservableCollection<ScheduleDetailViewModel>();

                // A null result still replaces the schedule, but with an empty collection, which
                // clears every row.
                if (ientities != null)
                {
                    foreach (var ientity in ientities)
                    {
                        var entity = ientity.Value;
                        ScheduleDetailViewModel entityViewModel = new ScheduleDetailViewModel()
                        {
                            DayNumber = entity.DayNumber,
                            Description = entity.Description,
                            RALVIDOREventId = entity.RALVIDOREventId,
                            MatchStatus = entity.MatchStatus,
                            MatchNumber = entity.MatchNumber,
                            FieldType = entity.FieldType,
                            ScheduleDetailId = entity.ScheduleDetailId,
                            StartTime = entity.StartTime,
                            TeamNumberBlue1 = entity.TeamNumberBlue1,
                            TeamNumberBlue2 = entity.TeamNumberBlue2,
                            TeamNumberBlue3 = entity.TeamNumberBlue3,
                            TeamNumberRed1 = entity.TeamNumberRed1,
                            TeamNumberRed2 = entity.TeamNumberRed2,
                            TeamNumberRed3 = entity.TeamNumberRed3,
                            FinalScoreBlue = entity.FinalScoreBlue,
                            FinalScoreRed = entity.FinalScoreRed,
                            TournamentLevel = entity.TournamentLevel
                        };
                        scheduleDetailViewModels.Add(entityViewModel);
                        // Each entity wrapper is disposed right after its fields are copied into
                        // the new row view model, so no row keeps a reference to it.
                        ientity.Dispose();
                    }
                }

                // Replacing the collection can change SelectedIndex, which in turn reloads the
                // play view's teams through scheduleViewModel_PropertyChanged.
                this.scheduleViewModel.UpdateCurrentSchedule(scheduleDetailViewModels, UpdateScheduleIndex);
            }
        }

        /// <summary>
        /// MatchStatusChanged is a bit mask that names which fields of the message are meaningful.
        /// Each block tests one bit and reads its field, so a single message can trigger several
        /// blocks. The synthetic message sent at the end of teleop sets ScoreReady and RefDone and
        /// therefore runs both of those blocks.
        /// </summary>
        private void PLCMatchStatusChanged(PLCMatchStatusChangedData param)
        {
            // RefReady carries no value here. It only re-runs the readiness check, and only while
            // waiting for ready or for start.
            if (((Int32)param.MatchStatusChanged & (Int32)PLC_MATCH_STATUS_Type.RefReady) > 0)
            {
                if (this.MatchState == MatchStateType.WaitingForMatchReady ||
                    this.MatchState == MatchStateType.WaitingForMatchStart)
                {
                    // Readiness can move forward to WaitingForMatchStart or back to
                    // WaitingForMatchReady, depending on the alliance ready flags.
                    if (AlliancesAndFieldReady())
                    {
                        EnterWaitingForMatchStart();
                    }
                    else
                    {
                        EnterWaitingForMatchReady();
                    }

                    this.RaiseCanExecuteChanged();
                }
            }

            // RefDone is applied in any state. A true value also stamps the referee commit time on
            // the current match record.
            if (((Int32)param.MatchStatusChanged & (Int32)PLC_MATCH_STATUS_Type.RefDone) > 0)
            {
                if (param.RefDone)
                {
                    this.dataService(this.currentFieldType, this.primaryFieldUri).UpdateMatchRefCommit(CurrentMatchId, DateTime.UtcNow);
                }

                if (this.MatchPlayViewModel != null)
                {
                    this.MatchPlayViewModel.RefDone = param.RefDone;
                    this.MatchPlayViewModel.UpdateButtonStylesAndText(this.MatchState);
                }
                GameGenericMatchController.OnRefDone();
                this.RaiseCanExecuteChanged();
            }

            // ScoreReady only updates the play view flag and notifies the game controller. It does
            // not change the state.
            if (((Int32)param.MatchStatusChanged & (Int32)PLC_MATCH_STATUS_Type.ScoreReady) > 0)
            {
                if (this.MatchPlayViewModel != null)
                {
                    this.MatchPlayViewModel.ScoreReady = param.ScoreReady;
                }
                GameGenericMatchController.OnScoreReady();
            }

            // Each card bit copies the PLC's card value straight onto that one station, with no
            // alliance-wide spreading, unlike the playoff card command.
            if (((Int32)param.MatchStatusChanged & (Int32)PLC_MATCH_STATUS_Type.Blue1CardNew) > 0)
            {
                logger.LogInformation("Blue1CardNew {0}", param.Blue1CardNew);
                if (this.MatchPlayViewModel != null)
                {
                    this.MatchPlayViewModel.BlueStation1.Card = param.Blue1CardNew;
                }
            }

            if (((Int32)param.MatchStatusChanged & (Int32)PLC_MATCH_STATUS_Type.Blue2CardNew) > 0)
            {
                logger.LogInformation("Blue2CardNew {0}", param.Blue2CardNew);
                if (this.MatchPlayViewModel != null)
                {
                    this.MatchPlayViewModel.BlueStation2.Card = param.Blue2CardNew;
                }
            }

            if (((Int32)param.MatchStatusChanged & (Int32)PLC_MATCH_STATUS_Type.Blue3CardNew) > 0)
            {
                logger.LogInformation("Blue3CardNew", param.Blue3CardNew);
                if (this.MatchPlayViewModel != null)
                {
                    this.MatchPlayViewModel.BlueStation3.Card = param.Blue3CardNew;
                }
            }

            if (((Int32)param.MatchStatusChanged & (Int32)PLC_MATCH_STATUS_Type.Red1CardNew) > 0)
            {
                logger.LogInformation("Red1CardNew {0}", param.Red1CardNew);
                if (this.MatchPlayViewModel != null)
                {
                    this.MatchPlayViewModel.RedStation1.Card = param.Red1CardNew;
                }
            }

            if (((Int32)param.MatchStatusChanged & (Int32)PLC_MATCH_STATUS_Type.Red2CardNew) > 0)
            {
                logger.LogInformation("Red2CardNew {0}", param.Red2CardNew);
                if (this.MatchPlayViewModel != null)
                {
                    this.MatchPlayViewModel.RedStation2.Card = param.Red2CardNew;
                }
            }

            if (((Int32)param.MatchStatusChanged & (Int32)PLC_MATCH_STATUS_Type.Red3CardNew) > 0)
            {
                logger.LogInformation("Red3CardNew", param.Red3CardNew);
                if (this.MatchPlayViewModel != null)
                {
                    this.MatchPlayViewModel.RedStation3.Card = param.Red3CardNew;
                }
            }

            // RefUnderReview sets the head referee review flag whenever it is reported true.
            if (((Int32)param.MatchStatusChanged & (Int32)PLC_MATCH_STATUS_Type.RefUnderReview) > 0)
            {
                logger.LogInformation("RefUnderReview", param.RefUnderReview);
                if (this.MatchPlayViewModel != null)
                {
                    // The flag is cleared during auto, transition and teleop only. A false report
                    // at any other time leaves it set until Prestart clears HeadRefReview.
                    if (param.RefUnderReview)
                        this.MatchPlayViewModel.HeadRefReview = true;
                    else
                    {
                        //Only uncheck if we are in TELEOP
                        if (this.MatchState == MatchStateType.MatchTransition ||
                            this.MatchState == MatchStateType.MatchTeleop||
                            this.MatchState == MatchStateType.MatchAuto)
                            this.MatchPlayViewModel.HeadRefReview = false;
                    }
                }            
            }

            // An ArenaClear report disables the field cleanup lights button.
            if (((Int32)param.MatchStatusChanged & (Int32)PLC_MATCH_STATUS_Type.ArenaClear) > 0)
            {
                logger.LogInformation("ArenaClear", param.FieldCleanup);
                if (this.MatchConfigurationViewModel != null)
                {
                    this.MatchConfigurationViewModel.FieldCleanupLightsButtonIsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Set once the play view has loaded. Until then, field monitor data does not update the
        /// station status rows.
        /// </summary>
        public Boolean MatchPlayViewLoaded { get; set; }
        public void OnMatchPlayViewLoaded()
        {
            MatchPlayViewLoaded = true;
        }

        /// <summary>
        /// Updates two views from one batch. The status tab rows are updated by list position, and
        /// the play view's stations are updated by alliance and station number.
        /// </summary>
        private void FieldMonitorDataChangedEvent(IList<FieldMonitorData> dataParam)
        {
            if (this.StationStatusViewModel != null)
            {
                if (MatchPlayViewLoaded)
                {
                    // The list is expected to hold at least six entries, in the order of the
                    // status view's six rows. Entry i always feeds row i.
                    for (int i = 0; i <= 5; i++)
                    {
                        //NOTE:  This has to be indexed in a certain way -- can't use just station number
                        this.StationStatusViewModel.StationStatus[i].UpdateFromFieldMonitorData(dataParam[i]);
                    }
                }
            }

            // The play view is matched by each item's Alliance and Station values, so here the
            // order of the list does not matter. Items with other values are skipped.
            if (this.MatchPlayViewModel != null)
            {
                foreach (var item in dataParam)
                {
                    switch (item.Alliance)
                    {
                        case AllianceType.Blue:
                            switch (item.Station)
                            {
                                case StationType.Station1:
                                    this.MatchPlayViewModel.BlueStation1.IsEnabled = item.IsEnabled;
                                    this.MatchPlayViewModel.BlueStation1.LinkActive = item.LinkActive;
                                    this.MatchPlayViewModel.BlueStation1.IsAuto = item.IsAuto;
                                    this.MatchPlayViewModel.BlueStation1.DSLinkActive = item.DSLinkActive;
                                    this.MatchPlayViewModel.BlueStation1.IsEStopped = item.IsEStopped;
                                    this.MatchPlayViewModel.BlueStation1.IsEStopPressed = item.IsEStopPressed;
                                    // An empty source is never written. The local "A" and "S" tags
                                    // therefore persist until the monitor reports a source of its
                                    // own.
                                    if (!String.IsNullOrEmpty(item.EStopSource))
                                    {
                                        this.MatchPlayViewModel.BlueStation1.EStopSource = item.EStopSource;
                                    }
                                    this.MatchPlayViewModel.BlueStation1.MonitorStatus = item.MonitorStatus;
                                    this.MatchPlayViewModel.BlueStation1.StationStatus = item.StationStatus;

                                    // The key status can only rise, and only when the station
                                    // already has both a team and a status and the report is for
                                    // that same team. A lower status, a null status or another
                                    // team's report leaves it unchanged.
                                    if (this.MatchPlayViewModel.BlueStation1.TeamNumber != null &&
                                        this.MatchPlayViewModel.BlueStation1.TeamNumber == item.TeamNumber &&
                                        this.MatchPlayViewModel.BlueStation1.WPAKeyStatus != null &&
                                        item.WPAKeyStatus > this.MatchPlayViewModel.BlueStation1.WPAKeyStatus)
                                        this.MatchPlayViewModel.BlueStation1.WPAKeyStatus = item.WPAKeyStatus;
                                    break;
                                case StationType.Station2:
                                    this.MatchPlayViewModel.BlueStation2.IsEnabled = item.IsEnabled;
                                    this.MatchPlayViewModel.BlueStation2.LinkActive = item.LinkActive;
                                    this.MatchPlayViewModel.BlueStation2.IsAuto = item.IsAuto;
                                    this.MatchPlayViewModel.BlueStation2.DSLinkActive = item.DSLinkActive;
                                    this.MatchPlayViewModel.BlueStation2.IsEStopped = item.IsEStopped;
                                    this.MatchPlayViewModel.BlueStation2.IsEStopPressed = item.IsEStopPressed;
                                    if (!String.IsNullOrEmpty(item.EStopSource))
                                    {
                                        this.MatchPlayViewModel.BlueStation2.EStopSource = item.EStopSource;
                                    }
                                    this.MatchPlayViewModel.BlueStation2.MonitorStatus = item.MonitorStatus;
                                    this.MatchPlayViewModel.BlueStation2.StationStatus = item.StationStatus;

                                    if (this.MatchPlayViewModel.BlueStation2.TeamNumber != null &&
                                        this.MatchPlayViewModel.BlueStation2.TeamNumber == item.TeamNumber &&
                                        this.MatchPlayViewModel.BlueStation2.WPAKeyStatus != null &&
                                        item.WPAKeyStatus > this.MatchPlayViewModel.BlueStation2.WPAKeyStatus)
                                        this.MatchPlayViewModel.BlueStation2.WPAKeyStatus = item.WPAKeyStatus;
                                    break;
                                case StationType.Station3:
                                    this.MatchPlayViewModel.BlueStation3.IsEnabled = item.IsEnabled;
                                    this.MatchPlayViewModel.BlueStation3.LinkActive = item.LinkActive;
                                    this.MatchPlayViewModel.BlueStation3.IsAuto = item.IsAuto;
                                    this.MatchPlayViewModel.BlueStation3.DSLinkActive = item.DSLinkActive;
                                    this.MatchPlayViewModel.BlueStation3.IsEStopped = item.IsEStopped;
                                    this.MatchPlayViewModel.BlueStation3.IsEStopPressed = item.IsEStopPressed;
                                    if (!String.IsNullOrEmpty(item.EStopSource))
                                    {
                                        this.MatchPlayViewModel.BlueStation3.EStopSource = item.EStopSource;
                                    }
                                    this.MatchPlayViewModel.BlueStation3.MonitorStatus = item.MonitorStatus;
                                    this.MatchPlayViewModel.BlueStation3.StationStatus = item.StationStatus;

                                    if (this.MatchPlayViewModel.BlueStation3.TeamNumber != null &&
                                        this.MatchPlayViewModel.BlueStation3.TeamNumber == item.TeamNumber &&
                                        this.MatchPlayViewModel.BlueStation3.WPAKeyStatus != null &&
                                        item.WPAKeyStatus > this.MatchPlayViewModel.BlueStation3.WPAKeyStatus)
                                        this.MatchPlayViewModel.BlueStation3.WPAKeyStatus = item.WPAKeyStatus;
                                    break;
                            }
                            break;
                        case AllianceType.Red:
                            switch (item.Station)
                            {
                                case StationType.Station1:
                                    this.MatchPlayViewModel.RedStation1.IsEnabled = item.IsEnabled;
                                    this.MatchPlayViewModel.RedStation1.LinkActive = item.LinkActive;
                                    this.MatchPlayViewModel.RedStation1.IsAuto = item.IsAuto;
                                    this.MatchPlayViewModel.RedStation1.DSLinkActive = item.DSLinkActive;
                                    this.MatchPlayViewModel.RedStation1.IsEStopped = item.IsEStopped;
                                    this.MatchPlayViewModel.RedStation1.IsEStopPressed = item.IsEStopPressed;
                                    if (!String.IsNullOrEmpty(item.EStopSource))
                                    {
                                        this.MatchPlayViewModel.RedStation1.EStopSource = item.EStopSource;
                                    }
                                    this.MatchPlayViewModel.RedStation1.MonitorStatus = item.MonitorStatus;
                                    this.MatchPlayViewModel.RedStation1.StationStatus = item.StationStatus;

                                    if (this.MatchPlayViewModel.RedStation1.TeamNumber != null &&
                                        this.MatchPlayViewModel.RedStation1.TeamNumber == item.TeamNumber &&
                                        this.MatchPlayViewModel.RedStation1.WPAKeyStatus != null &&
                                        item.WPAKeyStatus > this.MatchPlayViewModel.RedStation1.WPAKeyStatus)
                                        this.MatchPlayViewModel.RedStation1.WPAKeyStatus = item.WPAKeyStatus;
                                    break;
                                case StationType.Station2:
                                    this.MatchPlayViewModel.RedStation2.IsEnabled = item.IsEnabled;
                                    this.MatchPlayViewModel.RedStation2.LinkActive = item.LinkActive;
                                    this.MatchPlayViewModel.RedStation2.IsAuto = item.IsAuto;
                                    this.MatchPlayViewModel.RedStation2.DSLinkActive = item.DSLinkActive;
                                    this.MatchPlayViewModel.RedStation2.IsEStopped = item.IsEStopped;
                                    this.MatchPlayViewModel.RedStation2.IsEStopPressed = item.IsEStopPressed;
                                    if (!String.IsNullOrEmpty(item.EStopSource))
                                    {
                                        this.MatchPlayViewModel.RedStation2.EStopSource = item.EStopSource;
                                    }
                                    this.MatchPlayViewModel.RedStation2.MonitorStatus = item.MonitorStatus;
                                    this.MatchPlayViewModel.RedStation2.StationStatus = item.StationStatus;

                                    if (this.MatchPlayViewModel.RedStation2.TeamNumber != null &&
                                        this.MatchPlayViewModel.RedStation2.TeamNumber == item.TeamNumber &&
                                        this.MatchPlayViewModel.RedStation2.WPAKeyStatus != null &&
                                        item.WPAKeyStatus > this.MatchPlayViewModel.RedStation2.WPAKeyStatus)
                                        this.MatchPlayViewModel.RedStation2.WPAKeyStatus = item.WPAKeyStatus;
                                    break;
                                case StationType.Station3:
                                    this.MatchPlayViewModel.RedStation3.IsEnabled = item.IsEnabled;
                                    this.MatchPlayViewModel.RedStation3.LinkActive = item.LinkActive;
                                    this.MatchPlayViewModel.RedStation3.IsAuto = item.IsAuto;
                                    this.MatchPlayViewModel.RedStation3.DSLinkActive = item.DSLinkActive;
                                    this.MatchPlayViewModel.RedStation3.IsEStopped = item.IsEStopped;
                                    this.MatchPlayViewModel.RedStation3.IsEStopPressed = item.IsEStopPressed;
                                    if (!String.IsNullOrEmpty(item.EStopSource))
                                    {
                                        this.MatchPlayViewModel.RedStation3.EStopSource = item.EStopSource;
                                    }
                                    this.MatchPlayViewModel.RedStation3.MonitorStatus = item.MonitorStatus;
                                    this.MatchPlayViewModel.RedStation3.StationStatus = item.StationStatus;

                                    if (this.MatchPlayViewModel.RedStation3.TeamNumber != null &&
                                        this.MatchPlayViewModel.RedStation3.TeamNumber == item.TeamNumber &&
                                        this.MatchPlayViewModel.RedStation3.WPAKeyStatus != null &&
                                        item.WPAKeyStatus > this.MatchPlayViewModel.RedStation3.WPAKeyStatus)
                                        this.MatchPlayViewModel.RedStation3.WPAKeyStatus = item.WPAKeyStatus;
                                    break;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// One bad version entry for a station turns its warning on. A report with none turns it
        /// off. PostResultsImp clears all six warnings.
        /// </summary>
        private void RobotVersionDataChangedEvent(RobotVersionData versionDataParam)
        {
            logger.LogInformation("RobotVersionDataChangedEvent");

            Boolean showWarning = false;
            // The scan stops at the first bad entry, because one is enough to show the warning.
            foreach (var version in versionDataParam.Versions)
            {
                if (version.Status == VersionStatus.bad)
                {
                    showWarning = true;
                    break;
                }
            }

            // Only Blue and Red stations 1 to 3 map to a warning flag. Other values are ignored.
            if (this.StationStatusViewModel != null)
            {
                switch (versionDataParam.Alliance)
                {
                    case AllianceType.Blue:
                        switch (versionDataParam.Station)
                        {
                            case StationType.Station1:
                                this.StationStatusViewModel.StationBlue1ShowVersionWarning = showWarning;
                                break;
                            case StationType.Station2:
                                this.StationStatusViewModel.StationBlue2ShowVersionWarning = showWarning;
                                break;
                            case StationType.Station3:
                                this.StationStatusViewModel.StationBlue3ShowVersionWarning = showWarning;
                                break;
                        }
                        break;
                    case AllianceType.Red:
                        switch (versionDataParam.Station)
                        {
                            case StationType.Station1:
                                this.StationStatusViewModel.StationRed1ShowVersionWarning = showWarning;
                                break;
                            case StationType.Station2:
                                this.StationStatusViewModel.StationRed2ShowVersionWarning = showWarning;
                                break;
                            case StationType.Station3:
                                this.StationStatusViewModel.StationRed3ShowVersionWarning = showWarning;
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Binds Ctrl+Shift+B on the main window to hotkey_Bypass. Each call adds another binding.
        /// </summary>
        private void RegisterHotkeys()
        {
            RoutedCommand custom_command = new RoutedCommand();
            custom_command.InputGestures.Add(new KeyGesture(Key.B, ModifierKeys.Control | ModifierKeys.Shift));
            Application.Current.MainWindow.CommandBindings.Add(new CommandBinding(custom_command, new ExecutedRoutedEventHandler(hotkey_Bypass)));
        }

        /// <summary>
        /// Opening the play view reads the active event and level from the system service. Unless a
        /// prestart is already under way, it picks the matching starting state and refreshes the
        /// view and commands.
        /// </summary>
        public void OnOpenMatchPlay()
        {
            logger.LogInformation("MatchController ShowMatchPlay() Begin");

            this.RegisterHotkeys();

            Guid? eventId = systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveRALVIDOREventId;
            this.CurrentLevel = systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveTournamentLevel;

            // In these seven states the match is partway through prestart, so reopening the view
            // keeps the current step and only refreshes the level and hotkeys.
            if (this.MatchState != MatchStateType.WaitingForSetAudience &&
                this.MatchState != MatchStateType.WaitingForSetAudienceTO &&
                this.MatchState != MatchStateType.WaitingForMatchPreview &&
                this.MatchState != MatchStateType.WaitingForMatchPreviewTO &&
                this.MatchState != MatchStateType.WaitingForPrestartTO &&
                this.MatchState != MatchStateType.WaitingForMatchReady &&
                this.MatchState != MatchStateType.WaitingForMatchStart)
            {
                // Asks the hub to resend the E-stop and PLC connection status, so the freshly
                // opened view starts with current values.
                hubClient.PLC_ESTOP_STATUS_RequestUpdate();
                hubClient.PLC_CONNECTION_STATUS_RequestUpdate();

                // A missing event takes precedence over a missing level. Either one stops the
                // console short of WaitingForPrestart.
                if (!eventId.HasValue)
                {
                    messageBox.ShowWarning("There is no currently active event.", MessageBoxButton.OK);
                    EnterNoCurrentlyActiveEvent();
                }
                else if (this.CurrentLevel == TournamentLevel.None)
                {
                    messageBox.ShowWarning("There is no currently active tournament level.", MessageBoxButton.OK);
                    EnterNoCurrentlyActiveTournamentLevel();
                }
                else
                {
                    EnterWaitingForPrestart();
                }
                if (this.MatchPlayViewModel != null)
                {
                    this.MatchPlayViewModel.UpdateButtonStylesAndText(this.MatchState);
                    //No teams can be Estopped yet
                    this.MatchPlayViewModel.TeamsCanBeEStopped = false;
                }
                this.RaiseCanExecuteChanged();
            }
            logger.LogInformation("MatchController ShowMatchPlay() End");
        }

        /// <summary>
        /// The test view opens like the play view, except that it does not need an active level. It
        /// fixes the match number, description and a level of None before entering
        /// WaitingForPrestart.
        /// </summary>
        public void OnOpenMatchTest()
        {
            logger.LogInformation("MatchController OnOpenMatchTest() Begin");

            this.RegisterHotkeys();

            if (this.MatchState != MatchStateType.WaitingForSetAudience &&
                this.MatchState != MatchStateType.WaitingForSetAudienceTO &&
                this.MatchState != MatchStateType.WaitingForMatchPreview &&
                this.MatchState != MatchStateType.WaitingForMatchPreviewTO &&
                this.MatchState != MatchStateType.WaitingForPrestartTO &&
                this.MatchState != MatchStateType.WaitingForMatchReady &&
                this.MatchState != MatchStateType.WaitingForMatchStart)
            {
                hubClient.PLC_ESTOP_STATUS_RequestUpdate();
                hubClient.PLC_CONNECTION_STATUS_RequestUpdate();

                if (systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveRALVIDOREventId == default(Guid))
                {
                    messageBox.ShowWarning("There is no currently active event.", MessageBoxButton.OK);
                    EnterNoCurrentlyActiveEvent();
                }
                else
                {
                    // A test match takes its number from the field type and uses level None,
                    // which later means no cycle time and no carried cards.
                    this.MatchPlayViewModel.MatchNumber = RALVIDORStaticValues.GetTestMatchNumber(settingsService.FieldType);
                    this.MatchPlayViewModel.MatchDescription = "Test Match";
                    this.CurrentLevel = TournamentLevel.None;
                    EnterWaitingForPrestart();
                }

                if (this.MatchPlayViewModel != null)
                {
                    this.MatchPlayViewModel.UpdateButtonStylesAndText(this.MatchState);
                    //No teams can be Estopped yet
                    this.MatchPlayViewModel.TeamsCanBeEStopped = false;
                }
                this.RaiseCanExecuteChanged();
            }
            logger.LogInformation("MatchController OnOpenMatchTest() End");
        }

        /// <summary>
        /// Ensures each region holds its view, creating each one once and finding it later by the
        /// type's full name. In Play mode it also builds or reuses the schedule and selects the
        /// next match, then loads the cached times into the configuration view and lets the game
        /// controller add its own views.
        /// </summary>
        public void PrepareViews()
        {
            logger.LogInformation("MatchController PrepareViews() Begin");

            IRegion mainRegion = this.regionManager.Regions["MainRegion"];

            // Reusing an existing view keeps its data context and state across repeated calls.
            var pview = (FrameworkElement)mainRegion.GetView(typeof(MatchPlay).FullName);
            if (pview == null)
            {
                // main
                pview = new MatchPlay();
                mainRegion.Add(pview, typeof(MatchPlay).FullName);
            }
            mainRegion.Activate(pview);

            // Schedule
            IRegion tabScheduleRegion = this.regionManager.Regions["TabScheduleRegion"];
            // Test mode has no schedule, so an existing schedule view is removed.
            // scheduleViewModel keeps its last value, however.
            var scheduleView = (FrameworkElement)tabScheduleRegion.GetView(typeof(Schedule).FullName);
            if (this.MatchMode == MatchModeType.Test)
            {
                if (scheduleView != null)
                {
                    tabScheduleRegion.Deactivate(scheduleView);
                    tabScheduleRegion.Remove(scheduleView);
                }
            }
            else
            {
                if (scheduleView == null)
                {
                    // schedule
                    scheduleView = new Schedule();
                    tabScheduleRegion.Add(scheduleView, typeof(Schedule).FullName);
                    // The handler is attached only when the view is first created, so repeated
                    // calls do not subscribe twice.
                    scheduleViewModel = (ScheduleViewModel)scheduleView.DataContext;
                    scheduleViewModel.PropertyChanged += scheduleViewModel_PropertyChanged;
                }
                else
                {
                    scheduleViewModel = (ScheduleViewModel)scheduleView.DataContext;
                }

                // During these prestart states the selection is set directly, so that the running
                // match's row stays selected rather than being moved on.
                var notPreStarting =
                    this.MatchState != MatchStateType.WaitingForSetAudience &&
                    this.MatchState != MatchStateType.WaitingForSetAudienceTO &&
                    this.MatchState != MatchStateType.WaitingForMatchPreview &&
                    this.MatchState != MatchStateType.WaitingForMatchPreviewTO &&
                    this.MatchState != MatchStateType.WaitingForMatchReady &&
                    this.MatchState != MatchStateType.WaitingForMatchStart;
                var selectedIndex = -1;

                // Item2 of the returned pair is compared with each row's match number to find
                // where the next match sits in the schedule.
                var nextMatch = dataService(this.currentFieldType, this.primaryFieldUri)
                    .GetCurrentMatchAndPlayNumber(this.currentFieldType);
                var index = 0;

                // The schedule is reloaded without moving the selection first, so that the search
                // below runs over fresh rows.
                this.ScheduleChanged(false);

                if (nextMatch != null)
                {
                    // index counts rows until a match number equals Item2. If none does, it ends
                    // equal to Count. With ten rows and Item2 beyond them, index is 10, which
                    // signals TournamentLevelComplete.
                    foreach (var match in this.scheduleViewModel.CurrentSchedule)
                    {
                        if (match.MatchNumber == nextMatch.Item2)
                        {
                            selectedIndex = index;
                            break;
                        }
                        index++;
                    }
                    // Outside prestart, a match that was found triggers another reload that lets
                    // the schedule view model choose its own index. A match that was not found
                    // ends the level.
                    if (notPreStarting)
                    {
                        if (index == this.scheduleViewModel.CurrentSchedule.Count)
                        {
                            EnterTournamentLevelComplete();
                        }
                        else
                        {
                            this.ScheduleChanged(true);
                        }
                    }
                    else
                    {
                        // Inside prestart, selectedIndex is either the row that was found or -1.
                        this.scheduleViewModel.SelectedIndex = selectedIndex;
                    }
                }

                tabScheduleRegion.Activate(scheduleView);
            }

            // Video Switcher for preview
            IRegion tabVideoSwitcherRegion = this.regionManager.Regions["TabVideoSwitcherRegion"];
            var matchView = tabVideoSwitcherRegion.GetView(typeof(RALVIDOR.Infrastructure.Views.VideoSwitcher).FullName);
            if (matchView == null)
            {
                // match
                matchView = new RALVIDOR.Infrastructure.Views.VideoSwitcher();
                tabVideoSwitcherRegion.Add(matchView, typeof(RALVIDOR.Infrastructure.Views.VideoSwitcher).FullName);
            }
            tabVideoSwitcherRegion.Activate(matchView);

            IRegion tabDefaultsRegion = this.regionManager.Regions["TabDefaultsRegion"];
            var matchDefaultsView = tabDefaultsRegion.GetView(typeof(MatchConfiguration).FullName);
            if (matchDefaultsView == null)
            {
                // matchDefaults
                matchDefaultsView = new MatchConfiguration();
                tabDefaultsRegion.Add(matchDefaultsView, typeof(MatchConfiguration).FullName);
            }
            // Load disabled match defaults
            this.MatchConfigurationViewModel.AutoTime = autoTime;
            this.MatchConfigurationViewModel.TeleopTime = teleopTime;
            this.MatchConfigurationViewModel.TimeoutTime = timeoutTime;
            this.MatchConfigurationViewModel.SensorDelayAuto = sensorDelayAuto;
            this.MatchConfigurationViewModel.SensorDelayMatch = sensorDelayMatch;
            tabDefaultsRegion.Activate(matchDefaultsView);

            IRegion tabMessageRegion = this.regionManager.Regions["TabMessageRegion"];
            var messageView = tabMessageRegion.GetView(typeof(Message).FullName);
            if (messageView == null)
            {
                // message
                messageView = new Message();
                tabMessageRegion.Add(messageView, typeof(Message).FullName);
            }
            tabMessageRegion.Activate(messageView);

            this.GameGenericMatchController.PrepareViews();

            logger.LogInformation("MatchController PrepareViews() End");
        }

        /// <summary>
        /// Only the auto, teleop and timeout times are written to settings. The cached copies
        /// follow when the matching configuration keys arrive.
        /// </summary>
        public void MatchConfigurationSave(ushort autoTimeParam, ushort teleopTimeParam, ushort timeoutTimeParam,
            ushort sensorDelayAuto, ushort sensorDelayMatch)
        {
            this.settingsService.AutoTime = autoTimeParam;
            this.settingsService.TeleopTime = teleopTimeParam;
            this.settingsService.TimeoutTime = timeoutTimeParam;
        }
        /// <summary>
        /// Each chained assignment writes the default into settings and returns that same value.
        /// For example, a DefaultAutoTime of 15 sets AutoTime to 15 and returns 15 as
        /// autoTimeParam.
        /// </summary>
        public void MatchConfigurationRestoreDefaults(out ushort autoTimeParam, out ushort teleopTimeParam, out ushort timeoutTimeParam)
        {
            var auto = settingsService.AutoTime = settingsService.DefaultAutoTime;
            var teleop = settingsService.TeleopTime = settingsService.DefaultTeleopTime;
            var timeout = settingsService.TimeoutTime = settingsService.DefaultTimeoutTime;

            autoTimeParam = auto;
            teleopTimeParam = teleop;
            timeoutTimeParam = timeout;
        }
        /// <summary>
        /// Commands are exposed as ICommand for binding. Their enabled state is refreshed by
        /// RaiseCanExecuteChanged.
        /// </summary>
        public ICommand PreStartOrCancelCommand => preStartOrCancelCommand;

        public ICommand MatchStartOrCancelCommand => matchStartOrCancelCommand;

        public ICommand ShowMatchPreviewCommand => showMatchPreviewCommand;

        public ICommand SetAudienceDisplayCommand => setAudienceDisplayCommand;

        public ICommand CommitCommand => commitCommand;

        public ICommand CommitCommandWithComment => commitCommandWithComment;

        public ICommand CardCommand => cardCommand;

        public ICommand EStopCommand => eStopCommand;

        public ICommand PostResultsCommand => postResultsCommand;
        public ICommand TimeoutStartOrCancelCommand => timeoutStartOrCancelCommand;
        public ICommand ResetNetworkCommand => resetNetworkCommand;
        public ICommand ResetNetworkWithTeamChangeCommand => resetNetworkWithTeamChangeCommand;
        public ICommand PostResultsWithoutDisplayCommand => postResultsWithoutDisplayCommand;
        public ICommand TimeoutStartWithoutDisplayCommand => timeoutStartWithoutDisplayCommand;
        public ICommand TabControlLoadedCommand => tabControlLoadedCommand;
        public ICommand TabSelectionChangedCommand => tabSelectionChangedCommand;

        /// <summary>
        /// During preview, audience display or waiting for ready, bypasses each station that has no
        /// team number. Stations with a team are untouched, and an existing bypass is never cleared
        /// here.
        /// </summary>
        void hotkey_Bypass(object sender, EventArgs e)
        {
            logger.LogInformation("Bypass Hotkey pressed");
            if (this.MatchState == MatchStateType.WaitingForMatchPreview ||
                this.MatchState == MatchStateType.WaitingForMatchPreviewTO ||
                this.MatchState == MatchStateType.WaitingForSetAudience ||
                this.MatchState == MatchStateType.WaitingForSetAudienceTO ||
                this.MatchState == MatchStateType.WaitingForMatchReady)
            {
                //takes advantage of the fact that all bypass properties are available
                if (!this.MatchPlayViewModel.BlueStation1.TeamNumber.HasValue)
                {
                    // When the view model raises the matching "Blue:Station1:IsBypassed" change,
                    // matchPlayViewModel_PropertyChanged passes the bypass on to the driver
                    // station service.
                    this.MatchPlayViewModel.BlueStation1.IsBypassed = true;
                }
                if (!this.MatchPlayViewModel.BlueStation2.TeamNumber.HasValue)
                {
                    this.MatchPlayViewModel.BlueStation2.IsBypassed = true;
                }
                if (!this.MatchPlayViewModel.BlueStation3.TeamNumber.HasValue)
                {
                    this.MatchPlayViewModel.BlueStation3.IsBypassed = true;
                }
                if (!this.MatchPlayViewModel.RedStation1.TeamNumber.HasValue)
                {
                    this.MatchPlayViewModel.RedStation1.IsBypassed = true;
                }
                if (!this.MatchPlayViewModel.RedStation2.TeamNumber.HasValue)
                {
                    this.MatchPlayViewModel.RedStation2.IsBypassed = true;
                }
                if (!this.MatchPlayViewModel.RedStation3.TeamNumber.HasValue)
                {
                    this.MatchPlayViewModel.RedStation3.IsBypassed = true;
                }
            }
        }

        /// <summary>
        /// Common reset for entering WaitingForPrestart and WaitingForPrestartTO: reloads the
        /// participant cache, unlocks the schedule and configuration, withdraws bypass and DQ
        /// rights, sets whether teams may be replaced, resets stations and freezes scoring.
        /// </summary>
        private void WaitingForPrestartImp()
        {
            // Card and key lookups done by CheckTeamNumber at the next Prestart read this cache,
            // so it is refreshed before every Prestart.
            this.dataService(this.currentFieldType, this.primaryFieldUri).ReloadEventParticipantStatusCache();
            this.LockMatchController(false);

            if (this.MatchPlayViewModel != null)
            {
                //No teams can be Bypassed yet
                this.MatchPlayViewModel.TeamsCanBeBypassed = false;
                //No team can be DQ'ed yet
                this.MatchPlayViewModel.TeamsCanBeDQ_Station1and3 = false;
                this.MatchPlayViewModel.TeamsCanBeDQ_Station2 = false;
                //Can we alter team numbers?
                switch (this.MatchMode)
                {
                    // Test mode blanks all six team numbers, so the operator picks the stations to
                    // test.
                    case MatchModeType.Test:
                        this.MatchPlayViewModel.TeamsCanBeReplaced = true; // Will prompt operator to check all any stations for field testing
                        this.MatchPlayViewModel.ResetTeamNumbers(); // Blank out all team stations
                        break;
                    case MatchModeType.Play:
                        // Levels missing from this switch leave TeamsCanBeReplaced at its previous
                        // value.
                        switch (this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveTournamentLevel)
                        {
                            case TournamentLevel.Practice:
                                this.MatchPlayViewModel.TeamsCanBeReplaced = true;
                                break;
                            case TournamentLevel.Qualification:
                                this.MatchPlayViewModel.TeamsCanBeReplaced = false;
                                break;
                            // In playoffs, replacement is allowed only under four-team alliance
                            // selection. Without an event id, the previous value is kept.
                            case TournamentLevel.Playoff:
                                Guid? eventId = this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveRALVIDOREventId;
                                if (eventId != null)
                                {
                                    if (this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveAllianceSelectionType == AllianceSelectionType.FourTeam)
                                        this.MatchPlayViewModel.TeamsCanBeReplaced = true;
                                    else
                                        this.MatchPlayViewModel.TeamsCanBeReplaced = false;
                                }
                                break;
                        }
                        break;
                }

                //Hide the card command and eStop
                this.MatchPlayViewModel.ResetStations();
            }

            // Scoring is frozen during the prestart states and is unfrozen again when autonomous
            // starts.
            GameGenericMatchController.ScoreIsEditable = false;
        }

        /// <summary>
        /// Reacts to three schedule view model property names. The selected row's status is echoed
        /// to the hub, a new index loads that match into the play view, and a request for the next
        /// match picks the first row still to be played on this field.
        /// </summary>
        private void scheduleViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.scheduleViewModel != null)
            {
                if (this.MatchPlayViewModel != null)
                {
                    var propertyName = e.PropertyName;

                    switch (propertyName)
                    {
                        // Echoing the row's status lets other hub listeners follow the operator's
                        // current selection.
                        case "CurrentSchedule.SelectedItem":
                            this.hubClient.MatchStatusChanged(new MatchStatusChange()
                            {
                                ScheduleDetailId = this.scheduleViewModel.SelectedItem.ScheduleDetailId,
                                MatchStatus = this.scheduleViewModel.SelectedItem.MatchStatus,
                                FinalScoreBlue = this.scheduleViewModel.SelectedItem.FinalScoreBlue,
                                FinalScoreRed = this.scheduleViewModel.SelectedItem.FinalScoreRed,
                            });
                            break;
                        case "SelectedIndex":
                            logger.LogDebug("Selected Index changed");
                            // An index of -1 or past the end clears all six teams and sets match
                            // number 0 with an empty description.
                            if (this.scheduleViewModel.SelectedIndex < 0 ||
                                this.scheduleViewModel.SelectedIndex >= this.scheduleViewModel.CurrentSchedule.Count)
                            {
                                this.MatchPlayViewModel.BlueStation1.TeamNumber = null;
                                this.MatchPlayViewModel.BlueStation2.TeamNumber = null;
                                this.MatchPlayViewModel.BlueStation3.TeamNumber = null;
                                this.MatchPlayViewModel.RedStation1.TeamNumber = null;
                                this.MatchPlayViewModel.RedStation2.TeamNumber = null;
                                this.MatchPlayViewModel.RedStation3.TeamNumber = null;
                                this.MatchPlayViewModel.MatchNumber = 0;
                                this.MatchPlayViewModel.MatchDescription = string.Empty;
                                break;
                            }

                            //We should always be a valid match...
                            var nextScheduleDetails = this.scheduleViewModel.CurrentSchedule[this.scheduleViewModel.SelectedIndex];
                            // The match number is copied before the teams, so CheckTeamNumber and
                            // the status broadcasts see the new number.
                            this.MatchPlayViewModel.MatchNumber = nextScheduleDetails.MatchNumber;

                            // In playoffs, each side's alliance number comes from its station 1
                            // team and is written to all three stations. CheckTeamNumber later
                            // compares against station 2's copy.
                            if (CurrentLevel == TournamentLevel.Playoff)
                            {
                                if (nextScheduleDetails.TeamNumberBlue1.HasValue)
                                {
                                    Int32? allianceNumberBlue =
                                        this.dataService(this.currentFieldType, this.primaryFieldUri).GetAllianceNumberFromTeamNumber(nextScheduleDetails.TeamNumberBlue1.Value);
                                    if (allianceNumberBlue.HasValue)
                                    {
                                        this.MatchPlayViewModel.BlueStation1.AllianceNumber = allianceNumberBlue.Value;
                                        this.MatchPlayViewModel.BlueStation2.AllianceNumber = allianceNumberBlue.Value;
                                        this.MatchPlayViewModel.BlueStation3.AllianceNumber = allianceNumberBlue.Value;
                                    }
                                }
                                if (nextScheduleDetails.TeamNumberRed1.HasValue)
                                {
                                    Int32? allianceNumberRed =
                                        this.dataService(this.currentFieldType, this.primaryFieldUri).GetAllianceNumberFromTeamNumber(nextScheduleDetails.TeamNumberRed1.Value);
                                    if (allianceNumberRed.HasValue)
                                    {
                                        this.MatchPlayViewModel.RedStation1.AllianceNumber = allianceNumberRed.Value;
                                        this.MatchPlayViewModel.RedStation2.AllianceNumber = allianceNumberRed.Value;
                                        this.MatchPlayViewModel.RedStation3.AllianceNumber = allianceNumberRed.Value;
                                    }
                                }

                                this.MatchPlayViewModel.MatchDescription = nextScheduleDetails.Description;
                            }
                            else
                            {
                                this.MatchPlayViewModel.MatchDescription = nextScheduleDetails.Description;
                            }

                            // Team numbers are set last, after any alliance numbers.
                            this.MatchPlayViewModel.BlueStation1.TeamNumber = nextScheduleDetails.TeamNumberBlue1;
                            this.MatchPlayViewModel.BlueStation2.TeamNumber = nextScheduleDetails.TeamNumberBlue2;
                            this.MatchPlayViewModel.BlueStation3.TeamNumber = nextScheduleDetails.TeamNumberBlue3;
                            this.MatchPlayViewModel.RedStation1.TeamNumber = nextScheduleDetails.TeamNumberRed1;
                            this.MatchPlayViewModel.RedStation2.TeamNumber = nextScheduleDetails.TeamNumberRed2;
                            this.MatchPlayViewModel.RedStation3.TeamNumber = nextScheduleDetails.TeamNumberRed3;
                            break;
                        // Chooses the first row that is neither Played nor Cancelled and is on
                        // this console's field.
                        case "UpdateNextMatchIndex":
                            var nextMatchIndex = -1;
                            var index = 0;
                            foreach (var entityViewModel in this.scheduleViewModel.CurrentSchedule)
                            {
                                // For rows [Played, Cancelled, Scheduled on the other field,
                                // Scheduled here], the result is 3. When no row qualifies, the
                                // result is -1.
                                if (entityViewModel.MatchStatus != MatchStatusTypes.Played &&
                                    entityViewModel.MatchStatus != MatchStatusTypes.Cancelled &&
                                    entityViewModel.FieldType == this.currentFieldType)
                                {
                                    nextMatchIndex = index;
                                    break;
                                }
                                index++;
                            }

                            this.scheduleViewModel.SelectedIndex = nextMatchIndex;
                            break;
                    }
                    // The commands are refreshed after every property change of the schedule,
                    // including names the switch does not handle.
                    this.RaiseCanExecuteChanged();
                }
            }
        }

		/// <summary>
		/// Public handler for the play view model's changes. The sender must be a
		/// MatchPlayViewModel, or the cast throws. Ready toggles move between WaitingForMatchReady
		/// and WaitingForMatchStart, and bypass toggles are forwarded to the driver station
		/// service.
		/// </summary>
		public void matchPlayViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The cast assumes the handler is only attached to a MatchPlayViewModel.
            var matchPlayViewModel = (MatchPlayViewModel)sender;

            //This matchPlayController is obviously out of scope so we need to create our own.
            using (ILifetimeScope childScope = this.parentScope.BeginLifetimeScope())
            {
                switch (e.PropertyName)
                {
                    // Either alliance's ready toggle re-runs the check. Readiness moves forward
                    // from WaitingForMatchReady and back from WaitingForMatchStart, and other
                    // states only get restyled.
                    case "RedAllianceReady":
                    case "BlueAllianceReady":
                        if (this.MatchState == MatchStateType.WaitingForMatchReady)
                        {
                            if (AlliancesAndFieldReady())
                            {
                                //Now we are no longer waiting... we are in prestart
                                EnterWaitingForMatchStart();
                            }
                        }
                        else if (this.MatchState == MatchStateType.WaitingForMatchStart)
                        {
                            if (!AlliancesAndFieldReady())
                            {
                                //Now we are restarting prestart
                                EnterWaitingForMatchReady();
                            }
                        }
                        matchPlayViewModel.UpdateButtonStylesAndText(this.MatchState);
                        this.RaiseCanExecuteChanged();
                        break;
                    // The property name encodes the station, so each bypass change resolves the
                    // driver station service in a fresh child scope and sends that station's new
                    // flag.
                    case "Blue:Station1:IsBypassed":
                        childScope.Resolve<IDriverStationService>()
                            .SetIsBypassed(matchPlayViewModel.BlueStation1.Alliance, matchPlayViewModel.BlueStation1.Station,
                                matchPlayViewModel.BlueStation1.IsBypassed);
                        break;
                    case "Blue:Station2:IsBypassed":
                        childScope.Resolve<IDriverStationService>()
                            .SetIsBypassed(matchPlayViewModel.BlueStation2.Alliance, matchPlayViewModel.BlueStation2.Station,
                                matchPlayViewModel.BlueStation2.IsBypassed);
                        break;
                    case "Blue:Station3:IsBypassed":
                        childScope.Resolve<IDriverStationService>()
                            .SetIsBypassed(matchPlayViewModel.BlueStation3.Alliance, matchPlayViewModel.BlueStation3.Station,
                                matchPlayViewModel.BlueStation3.IsBypassed);
                        break;
                    case "Red:Station1:IsBypassed":
                        childScope.Resolve<IDriverStationService>()
                            .SetIsBypassed(matchPlayViewModel.RedStation1.Alliance, matchPlayViewModel.RedStation1.Station,
                                matchPlayViewModel.RedStation1.IsBypassed);
                        break;
                    case "Red:Station2:IsBypassed":
                        childScope.Resolve<IDriverStationService>()
                            .SetIsBypassed(matchPlayViewModel.RedStation2.Alliance, matchPlayViewModel.RedStation2.Station,
                                matchPlayViewModel.RedStation2.IsBypassed);
                        break;
                    case "Red:Station3:IsBypassed":
                        childScope.Resolve<IDriverStationService>()
                            .SetIsBypassed(matchPlayViewModel.RedStation3.Alliance, matchPlayViewModel.RedStation3.Station,
                                matchPlayViewModel.RedStation3.IsBypassed);
                        break;
                    // Any other property name is only logged.
                    default:
                        logger.LogDebug("matchPlayViewModel_PropertyChanged: " + e.PropertyName);
                        break;
                }
            }
        }

        /// <summary>
        /// Loads the card and network key data for one station from the participant cache. Cards
        /// are carried only where the level and, in playoffs, the alliance allow. A null team
        /// clears the station.
        /// </summary>
        public void CheckTeamNumber(AllianceType allianceParam, StationType stationParam, Int32? teamNumberParam)
        {
            // An alliance or station value outside these cases leaves stationViewModel null.
            IStationViewModel stationViewModel = null;
            switch (allianceParam)
            {
                case AllianceType.Blue:
                    switch (stationParam)
                    {
                        case StationType.Station1:
                            stationViewModel = this.MatchPlayViewModel.BlueStation1;
                            break;
                        case StationType.Station2:
                            stationViewModel = this.MatchPlayViewModel.BlueStation2;
                            break;
                        case StationType.Station3:
                            stationViewModel = this.MatchPlayViewModel.BlueStation3;
                            break;
                    }
                    break;
                case AllianceType.Red:
                    switch (stationParam)
                    {
                        case StationType.Station1:
                            stationViewModel = this.MatchPlayViewModel.RedStation1;
                            break;
                        case StationType.Station2:
                            stationViewModel = this.MatchPlayViewModel.RedStation2;
                            break;
                        case StationType.Station3:
                            stationViewModel = this.MatchPlayViewModel.RedStation3;
                            break;
                    }
                    break;
            }

            // With a team number, the station is changed only if the participant lookup succeeds.
            // A failed lookup leaves the card and key as they were.
            if (teamNumberParam.HasValue)
            {
                String wpaKey;
                WPAKeyStatusType? wpaKeyStatus;

                CardStatusType? cardCarry;
                CardStatusType? card;

                Int32? allianceNumber;

                // The lookup returns the key, its status, the carried card, the current card and
                // the team's alliance number through out parameters.
                if (this.dataService(this.currentFieldType, this.primaryFieldUri).GetEventParticipantStatus(
                    teamNumberParam.Value, out wpaKey, out wpaKeyStatus, out cardCarry, out card, out allianceNumber))
                {
                    if (allianceParam == AllianceType.Blue)
                    {
                        // Test mode and non-playoff levels always apply. In playoffs, the carry
                        // applies only when station 2 belongs to the team's alliance. With Blue2
                        // in alliance 3, a team in alliance 3 gets the card and a team in alliance
                        // 5 does not.
                        if (this.matchMode == MatchModeType.Test || CurrentLevel != TournamentLevel.Playoff ||
                            MatchPlayViewModel.BlueStation2.AllianceNumber == allianceNumber)
                        {
                            // Qualification uses cardCarry and Playoff uses card. None,
                            // Practice and other levels reset the card to None.
                            switch (CurrentLevel)
                            {
                                case TournamentLevel.Qualification:
                                    // A null card reads as the enum's zero value through
                                    // GetValueOrDefault.
                                    stationViewModel.CardCarry = cardCarry.GetValueOrDefault();
                                    break;
                                case TournamentLevel.Playoff:
                                    stationViewModel.CardCarry = card.GetValueOrDefault();
                                    break;
                                default:
                                    stationViewModel.CardCarry = CardStatusType.None;
                                    break;
                            }
                        }
                    }
                    else if (allianceParam == AllianceType.Red)
                    {
                        if (this.matchMode == MatchModeType.Test || CurrentLevel != TournamentLevel.Playoff ||
                            MatchPlayViewModel.RedStation2.AllianceNumber == allianceNumber)
                        {
                            switch (CurrentLevel)
                            {
                                case TournamentLevel.Qualification:
                                    stationViewModel.CardCarry = cardCarry.GetValueOrDefault();
                                    break;
                                case TournamentLevel.Playoff:
                                    stationViewModel.CardCarry = card.GetValueOrDefault();
                                    break;
                                default:
                                    stationViewModel.CardCarry = CardStatusType.None;
                                    break;
                            }
                        }
                    }

                    // The key and its status are set together, and a null key also clears the
                    // status.
                    if (wpaKey != null)
                    {
                        stationViewModel.WPAKey = wpaKey;
                        stationViewModel.WPAKeyStatus = wpaKeyStatus;
                    }
                    else
                    {
                        stationViewModel.WPAKey = null;
                        stationViewModel.WPAKeyStatus = null;
                    }
                }
            }
            else
            {
                // With no team, the station's key, status, carried card and current card are all
                // cleared.
                stationViewModel.WPAKey = null;
                stationViewModel.WPAKeyStatus = null;
                stationViewModel.CardCarry = CardStatusType.None;
                stationViewModel.Card = CardStatusType.None;
            }
        }

        /// <summary>
        /// Only the state changes, which also broadcasts it and disables the commands that need an
        /// event.
        /// </summary>
        private void EnterNoCurrentlyActiveEvent()
        {
            logger.LogInformation("MatchController EnterNoCurrentlyActiveEvent() Begin");

            this.MatchState = MatchStateType.NoCurrentlyActiveEvent;

            logger.LogInformation("MatchController EnterNoCurrentlyActiveEvent() End");
        }

        private void EnterNoCurrentlyActiveTournamentLevel()
        {
            logger.LogInformation("MatchController EnterNoCurrentlyActiveTournamentLevel() Begin");

            this.MatchState = MatchStateType.NoCurrentlyActiveTournamentLevel;

            logger.LogInformation("MatchController EnterNoCurrentlyActiveTournamentLevel() End");
        }

        //Click on Prestart
        private void EnterWaitingForPrestart()
        {
            // Leaving WaitingForPrestartTO stops the timeout countdown. The shared reset runs
            // before the state is set, so the broadcast reflects the reset view.
            logger.LogInformation("MatchController EnterWaitingForPrestart() Begin");

            //Turn off the timer
            if (this.MatchState == MatchStateType.WaitingForPrestartTO)
            {
                // The timer service is resolved in a throwaway child scope just to stop the
                // countdown.
                using (ILifetimeScope childScope = this.parentScope.BeginLifetimeScope())
                {
                    childScope.Resolve<IMatchTimerService>().Stop();
                }
                stopPlcTimeout();
            }

            // Runs on every entry, so the view, locks and permissions are reset even when coming
            // back from a cancelled match.
            WaitingForPrestartImp();

            this.MatchState = MatchStateType.WaitingForPrestart;

            logger.LogInformation("MatchController EnterWaitingForPrestart() End");
        }

        //Timed OUT Prestart
        private void EnterWaitingForPrestartTO()
        {
            // A timeout countdown starts only when coming from WaitingForPrestart. Cancelling back
            // from WaitingForMatchPreviewTO reaches here in another state, so the countdown that
            // is already running carries on.
            logger.LogInformation("MatchController EnterWaitingForPrestartTO() Begin");

            // Starts the countdown only when entering from WaitingForPrestart.
            if (this.MatchState == MatchStateType.WaitingForPrestart)
            {
                using (ILifetimeScope childScope = this.parentScope.BeginLifetimeScope())
                {
                    var matchTimerService = childScope.Resolve<IMatchTimerService>();
                    // Initialize takes the timeout length and the timeout warning time, with no
                    // match warnings. A zero tick in this state returns the console to
                    // WaitingForPrestart.
                    matchTimerService.Initialize(
                        this.timeoutTime,
                        null, //No Warning 1 needed
                        null, //No Warning 2 needed
                        this.timeoutWarning1Time);
                    //Start timer
                    matchTimerService.Start();
                }
                //Don't care if the timer fails to start or not right now

            }

            // The same prestart reset as the non-timeout entry, applied after the timer has
            // started.
            WaitingForPrestartImp();

            this.MatchState = MatchStateType.WaitingForPrestartTO;

            logger.LogInformation("MatchController EnterWaitingForPrestartTO() End");
        }

        /// <summary>
        /// Entered after a successful prestart, or when a preview timeout ends. Leaving
        /// WaitingForMatchPreviewTO stops the countdown, and the operator may now bypass teams and
        /// disqualify them.
        /// </summary>
        private void EnterWaitingForMatchPreview()
        {
            logger.LogInformation("MatchController EnterWaitingForMatchPreview() Begin");

            //Turn off the timer
            if (this.MatchState == MatchStateType.WaitingForMatchPreviewTO)
            {
                using (ILifetimeScope childScope = this.parentScope.BeginLifetimeScope())
                {
                    childScope.Resolve<IMatchTimerService>().Stop();
                }
                stopPlcTimeout();
            }

            // In playoffs only station 2 may be disqualified. At other levels, any station may be.
            if (this.MatchPlayViewModel != null)
            {
                //Bypass is still possible
                this.MatchPlayViewModel.TeamsCanBeBypassed = true;
                //DQ is still possible
                if (this.CurrentLevel == TournamentLevel.Playoff)
                {
                    this.MatchPlayViewModel.TeamsCanBeDQ_Station1and3 = false;
                    this.MatchPlayViewModel.TeamsCanBeDQ_Station2 = true;
                }
                else
                {
                    this.MatchPlayViewModel.TeamsCanBeDQ_Station1and3 = true;
                    this.MatchPlayViewModel.TeamsCanBeDQ_Station2 = true;
                }
            }

            this.MatchState = MatchStateType.WaitingForMatchPreview;

            logger.LogInformation("MatchController EnterWaitingForMatchPreview() End");
        }

        /// <summary>
        /// Starts the timeout countdown only when entering from WaitingForMatchPreview. A prestart
        /// that finishes in PrestartingTO arrives here with its countdown already running.
        /// </summary>
        private void EnterWaitingForMatchPreviewTO()
        {
            logger.LogInformation("MatchController EnterWaitingForMatchPreviewTO() Begin");

            //Only re-start timer if we are in Preview
            if (this.MatchState == MatchStateType.WaitingForMatchPreview)
            {
                // The countdown uses the same timeout and warning settings as the prestart
                // timeout.
                using (ILifetimeScope childScope = this.parentScope.BeginLifetimeScope())
                {
                    var matchTimerService = childScope.Resolve<IMatchTimerService>();

                    matchTimerService.Initialize(
                        this.timeoutTime,
                        null, //No Warning 1 needed
                        null, //No Warning 2 needed
                        this.timeoutWarning1Time);
                    //Start timer
                    matchTimerService.Start();
                }
                //Don't care if the timer fails to start or not right now

            }

            if (this.MatchPlayViewModel != null)
            {
                //Bypass is still possible
                this.MatchPlayViewModel.TeamsCanBeBypassed = true;
                //DQ is still possible
                if (this.CurrentLevel == TournamentLevel.Playoff)
                {
                    this.MatchPlayViewModel.TeamsCanBeDQ_Station1and3 = false;
                    this.MatchPlayViewModel.TeamsCanBeDQ_Station2 = true;
                }
                else
                {
                    this.MatchPlayViewModel.TeamsCanBeDQ_Station1and3 = true;
                    this.MatchPlayViewModel.TeamsCanBeDQ_Station2 = true;
                }
            }

            this.MatchState = MatchStateType.WaitingForMatchPreviewTO;

            logger.LogInformation("MatchController EnterWaitingForMatchPreviewTO() End");
        }

        /// <summary>
        /// Leaving WaitingForSetAudienceTO stops the countdown before the plain state is set.
        /// </summary>
        private void EnterWaitingForSetAudience()
        {
            logger.LogInformation("MatchController EnterWaitingForSetAudience() Begin");

            //Turn off the timer
            if (this.MatchState == MatchStateType.WaitingForSetAudienceTO)
            {
                // A countdown that reaches zero also returns here through MatchTimerChangedEvent.
                using (ILifetimeScope childScope = this.parentScope.BeginLifetimeScope())
                {
                    childScope.Resolve<IMatchTimerService>().Stop();
                }
                stopPlcTimeout();
            }

            this.MatchState = MatchStateType.WaitingForSetAudience;

            logger.LogInformation("MatchController EnterWaitingForSetAudience() End");
        }

        /// <summary>
        /// As with the other timeout entries, the countdown starts only from the plain state, here
        /// WaitingForSetAudience.
        /// </summary>
        private void EnterWaitingForSetAudienceTO()
        {
            logger.LogInformation("MatchController EnterWaitingForSetAudienceTO() Begin");

            if (this.MatchState == MatchStateType.WaitingForSetAudience)
            {
                using (ILifetimeScope childScope = this.parentScope.BeginLifetimeScope())
                {
                    var matchTimerService = childScope.Resolve<IMatchTimerService>();
                    matchTimerService.Initialize(
                        this.timeoutTime,
                        null, //No Warning 1 needed
                        null, //No Warning 2 needed
                        this.timeoutWarning1Time);
                    //Start timer
                    matchTimerService.Start();
                }
                //Don't care if the timer fails to start or not right now
            }

            this.MatchState = MatchStateType.WaitingForSetAudienceTO;

            logger.LogInformation("MatchController EnterWaitingForSetAudienceTO() End");
        }

        //Match Start or Cancel
        private void EnterWaitingForMatchStart()
        {
            // Entered only when both alliances report ready. The start command becomes enabled
            // through the setter's refresh.
            this.MatchState = MatchStateType.WaitingForMatchStart;
        }

        //Do not let match start... need to wait for alliances to indicate "ready" button
        private void EnterWaitingForMatchReady()
        {
            // The state is set first and then tested at once. If both alliances are already ready,
            // it passes straight through to WaitingForMatchStart, so two state changes are
            // broadcast.
            this.MatchState = MatchStateType.WaitingForMatchReady;
            // The readiness check is repeated here, so that alliances which signalled ready
            // earlier do not have to signal again.
            if (AlliancesAndFieldReady())
            {
                EnterWaitingForMatchStart();
            }
        }

        /// <summary>
        /// Leaving PrestartingTO stops the timeout countdown. Prestarting means the network
        /// prestart worker is running.
        /// </summary>
        private void EnterPrestarting()
        {
            //Turn off the timer
            if (this.MatchState == MatchStateType.PrestartingTO)
            {
                using (ILifetimeScope childScope = this.parentScope.BeginLifetimeScope())
                {
                    childScope.Resolve<IMatchTimerService>().Stop();
                }
                stopPlcTimeout();
            }

            this.MatchState = MatchStateType.Prestarting;
        }

        /// <summary>
        /// Used when a timeout is called while the prestart worker is still running.
        /// </summary>
        private void EnterPrestartingTO()
        {
            // The countdown starts only when coming from Prestart.
            if (this.MatchState == MatchStateType.Prestarting)
            {
                using (ILifetimeScope childScope = this.parentScope.BeginLifetimeScope())
                {
                    var matchTimerService = childScope.Resolve<IMatchTimerService>();
                    matchTimerService.Initialize(
                        this.timeoutTime,
                        null, //No Warning 1 needed
                        null, //No Warning 2 needed
                        this.timeoutWarning1Time);
                    //Start timer
                    matchTimerService.Start();
                }
            }

            this.MatchState = MatchStateType.PrestartingTO;
        }

        /// <summary>
        /// This sends a synthetic PLC status through the hub. It flags the ScoreReady and RefDone bits
        /// and sets both values true, so hub listeners get the same message a PLC would
        /// send when scoring and the referee are done.
        /// </summary>
        private async Task EnterWaitingForCommit()
        {
            // MatchTimerChangedEvent calls this without awaiting. The call returns at the first
            // await that has not completed, and the remaining steps finish later on the UI
            // context.
            var matchChangedData = new PLCMatchStatusChangedData();
            //fake that the PLC has sent us a score ready and a commit
            matchChangedData.MatchStatusChanged |= PLC_MATCH_STATUS_Type.ScoreReady;
            matchChangedData.ScoreReady = true;
            matchChangedData.MatchStatusChanged |= PLC_MATCH_STATUS_Type.RefDone;
            matchChangedData.RefDone = true;
            // The synthetic status goes out through the local hub with only the ScoreReady and
            // RefDone bits flagged.
            this.hubClient.PLC_MATCH_STATUS_Changed(matchChangedData);

            //Allow time for the UI stuff to happen
            await GameGenericMatchController.OnMatchOver();
            // The score becomes editable only after the game controller's match-over work
            // finishes, and before the state changes.
            GameGenericMatchController.ScoreIsEditable = true;

            // CanCommit and CanCardChange both need this state, so commit and card buttons enable
            // here.
            this.MatchState = MatchStateType.WaitingForCommit;

            // The field lights and access point buttons reopen while waiting for commit.
            if (this.MatchConfigurationViewModel != null)
            {
                this.MatchConfigurationViewModel.FieldCleanupLightsButtonIsEnabled = true;
                this.MatchConfigurationViewModel.FieldResetLightsButtonIsEnabled = true;
                this.MatchConfigurationViewModel.ClearAPButtonIsEnabled = true;
            }
        }

        private void EnterWaitingForPostResults()
        {
            // Enables both post-results commands through the setter's refresh.
            this.MatchState = MatchStateType.WaitingForPostResults;
        }

        private void EnterTournamentLevelComplete()
        {
            // Reached when no row is left to play, either when the views are prepared or after
            // results are posted.
            this.MatchState = MatchStateType.TournamentLevelComplete;
        }

        private void startPlcTimeout()
        {
        }

        private void stopPlcTimeout()
        {
        }

        /// <summary>
        /// Runs when the match is started. It withdraws bypass and DQ, clears game data at the
        /// stations and writes the match record. On success it waits gameSpecificDataTime before
        /// autonomous. On failure it cancels and returns to prestart after 1 second.
        /// </summary>
        private void EnterGameSpecificData()
        {
            logger.LogInformation("EnterGameSpecificData");

            this.MatchPlayViewModel.TeamsCanBeBypassed = false;
            this.MatchPlayViewModel.TeamsCanBeDQ_Station1and3 = false;
            this.MatchPlayViewModel.TeamsCanBeDQ_Station2 = false;

            // The station order is Blue 1 to 3 and then Red 1 to 3, the same order that
            // PrepareNetworkImp sends.
            List<IDriverStationConfig> driverStations = new List<IDriverStationConfig>()
            {
                this.MatchPlayViewModel.BlueStation1.DSConfig,
                this.MatchPlayViewModel.BlueStation2.DSConfig,
                this.MatchPlayViewModel.BlueStation3.DSConfig,
                this.MatchPlayViewModel.RedStation1.DSConfig,
                this.MatchPlayViewModel.RedStation2.DSConfig,
                this.MatchPlayViewModel.RedStation3.DSConfig
            };

            using (ILifetimeScope childScope = this.parentScope.BeginLifetimeScope())
            {
                // Stations are sent cleared game data before the match record is written.
                childScope.Resolve<IDriverStationService>().SendClearedGameSpecificData();
            }

            try
            {
                // insert match to db
                if (this.MatchMode == MatchModeType.Test)
                {
                    // Test matches use the overload that takes field configuration details and
                    // scores keyed by the empty Guid. The final false here differs from the true
                    // used during prestart.
                    this.dataService(this.currentFieldType, this.primaryFieldUri).InsertOrUpdateMatch(
                        this.settingsService.FieldType,
                        driverStations.ToArray(),
                        GameGenericMatchController.DefaultFieldConfigurationDetails,
                        GameGenericMatchController.GetDefaultScoreDetails(Guid.Empty),
                        false);
                }
                else
                {
                    // Play matches key the record and the default scores on the selected schedule
                    // row.
                    this.dataService(this.currentFieldType, this.primaryFieldUri).InsertOrUpdateMatch(
                        this.scheduleViewModel.SelectedItem.ScheduleDetailId,
                        this.settingsService.FieldType,
                        driverStations.ToArray(),
                        GameGenericMatchController.GetDefaultScoreDetails(this.scheduleViewModel.SelectedItem.ScheduleDetailId),
                        false);
                }
            }
            catch (Exception e)
            {
                // On failure the state is MatchCancelled, and the 1-second matchTransitionTimer
                // tick moves the console to WaitingForPrestart.
                this.MatchState = MatchStateType.MatchCancelled;
                messageBox.ShowError("Error while updating or inserting match record", e);
                this.matchTransitionTimer.Interval = 1000f; //Moves on after 1 second
                this.matchTransitionTimer.Enabled = true;
                return;
            }

            this.MatchState = MatchStateType.GameSpecificData;

            // A positive value such as 500 arms a half-second, one-shot wait before autonomous,
            // while zero starts autonomous at once.
            if (this.gameSpecificDataTime > 0)
            {
                gameSpecificDataTimer.Interval = gameSpecificDataTime;
                gameSpecificDataTimer.Enabled = true;
            }
            else
            {
                EnterMatchAuto();
            }
        }

        private void EnterMatchAuto()
        {
            // Starts autonomous: it sets the state, starts the driver stations and the timer,
            // stamps the start time, computes the cycle time, switches the video, marks the
            // schedule row and sends the ahead or behind text. It then lets the game controller
            // start and unfreezes scoring.
            logger.LogInformation("EnterMatchAuto");

            // The state is set before the stations start, so the broadcast goes out first.
            this.MatchState = MatchStateType.MatchAuto;

            using (ILifetimeScope childScope = this.parentScope.BeginLifetimeScope())
            {
                //Tell the Driver Stations that the match is starting
                childScope.Resolve<IDriverStationService>().MatchSegmentStart(true);

                // Start runs whatever the timer service was last initialised with. On the normal
                // path that is autoTime, set in OnSetAudienceDisplay.
                childScope.Resolve<IMatchTimerService>().Start();
            }

            // The auto start time is stamped in UTC on the record created during prestart.
            this.dataService(this.currentFieldType, this.primaryFieldUri).UpdateMatchAutoStart(this.CurrentMatchId, DateTime.UtcNow);

            //Only matches that have teams (e.g. not test) will have cycle times calculated.
            if (CurrentLevel != TournamentLevel.None)
            {
                //Calculate the cycle time           
                TimeSpan? lastCycleTime = this.dataService(this.currentFieldType, this.primaryFieldUri).UpdateMatchCycleTime(this.CurrentMatchId, CurrentLevel);
                // A computed cycle time is published to the local hub. A null result sends
                // nothing.
                if (lastCycleTime.HasValue)
                    this.hubClient.LastCycleTimeCalculated(lastCycleTime.Value);
            }

            //Auto to Teleop visual effects
            this.settingsService.VideoSwitchOption = VideoSwitchOptions.VideoAndScore;

            //Update for an Element State Image Change
            this.MatchPlayViewModel.UpdateButtonStylesAndText(this.MatchState);

            //Real matches
            if (this.MatchMode == MatchModeType.Play)
            {
                //Update the Schedule View
                this.scheduleViewModel.CurrentSchedule[this.scheduleViewModel.SelectedIndex].MatchStatus =
                    MatchStatusTypes.InProgress;

                //calculate schedule time
                var lastTimeCompleted = this.scheduleViewModel.CurrentSchedule
                    .Where(m => m.MatchStatus == MatchStatusTypes.Played || m.MatchStatus == MatchStatusTypes.InProgress)
                    .OrderByDescending(o => o.MatchNumber)
                    .FirstOrDefault()?.StartTime;

                // lastTimeCompleted is the scheduled start of the highest-numbered row that is
                // Played or InProgress. Because the current row was just marked InProgress, it is
                // usually this match's own start time.
                if (lastTimeCompleted.HasValue)
                {
                    string strTimeDifference = "";
                    // A positive difference means this match started after its slot. Example:
                    // scheduled at 10:00 and started at 10:07:30 gives 7.5 minutes.
                    TimeSpan timeDiff = DateTime.Now.Subtract(lastTimeCompleted.Value);

                    // Within one minute either way reads "On Time". A positive difference is
                    // "behind", and a negative one is "ahead".
                    if (Math.Abs(timeDiff.TotalMinutes) <= 1)
                        strTimeDifference = "On Time";
                    else
                    {
                        string strAheadOrBehind = (timeDiff.TotalMinutes > 0) ? "behind" : "ahead";

                        // From one hour up, the Hours and Minutes components are shown. For
                        // example, 1 h 25 m 40 s late reads "1h 25m behind", and 7.5 minutes late
                        // reads "7m behind".
                        if (Math.Abs(timeDiff.TotalHours) >= 1)
                        {
                            strTimeDifference = string.Format("{0:0}h {1:0}m {2}",
                                Math.Abs(timeDiff.Hours), Math.Abs(timeDiff.Minutes), strAheadOrBehind);
                        }
                        else
                        {
                            strTimeDifference = string.Format("{0}m {1}",
                                Math.Abs(timeDiff.Minutes), strAheadOrBehind);
                        }
                    }
                    // The same text goes to both the local hub and the field monitor hub.
                    this.hubClient.ScheduleAheadBehindChanged(strTimeDifference);
                    fieldMonitorHubClient.ScheduleAheadBehindChanged(strTimeDifference);
                }
            }

            GameGenericMatchController.OnMatchStart();

            RaiseCanExecuteChanged();

            // Scoring becomes editable again after the game controller has started the match.
            GameGenericMatchController.ScoreIsEditable = true;
        }

        private void EnterMatchTransition()
        {
            // Preloads the timer with teleop time and both warnings, then arms a one-shot pause
            // whose tick starts teleop. An autoTeleopTransitionTime of 3000 gives a 3-second
            // pause.
            logger.LogInformation("EnterMatchTransition");

            using (ILifetimeScope childScope = this.parentScope.BeginLifetimeScope())
            {
                // Initialize only preloads the timer. EnterMatchTeleop starts it.
                childScope.Resolve<IMatchTimerService>()
                    .Initialize(this.teleopTime, this.warning1Time, this.warning2Time, this.timeoutWarning1Time);
            }

            // Zero ticks in MatchTransition are ignored, so only matchTransitionTimer moves the
            // console on to teleop.
            this.MatchState = MatchStateType.MatchTransition;
            this.matchTransitionTimer.Interval = this.autoTeleopTransitionTime;
            this.matchTransitionTimer.Enabled = true;
        }

        private void EnterMatchTeleop()
        {
            // Starts teleop: it sets the state, starts the stations' second segment, starts the
            // timer preloaded during the transition and stamps the teleop start time.
            logger.LogInformation("EnterMatchTeleop");

            this.MatchState = MatchStateType.MatchTeleop;

            using (ILifetimeScope childScope = this.parentScope.BeginLifetimeScope())
            {
                // The false argument marks the teleop segment, where autonomous passed true.
                childScope.Resolve<IDriverStationService>().MatchSegmentStart(false);
                childScope.Resolve<IMatchTimerService>().Start();
            }

            // The teleop start time is stamped in UTC against CurrentMatchId.
            this.dataService(this.currentFieldType, this.primaryFieldUri).UpdateMatchTeleopStart(this.CurrentMatchId, DateTime.UtcNow);

            GameGenericMatchController.OnEnterMatchTeleop();
        }

        public void MatchTimerChangedEvent(ushort timeRemainingParam)
        {
            // Every tick updates the displayed time, whatever the state.
            if (this.MatchPlayViewModel != null)
            {
                this.MatchPlayViewModel.TimeLeft = timeRemainingParam;
            }
          
            // Only a zero tick moves the state. The countdown in use depends on the state: a
            // timeout in the TO states, and auto or teleop while the match runs.
            if (timeRemainingParam == 0)
            {
                switch (MatchState)
                {
                    // Zero ticks in the plain prestart and audience states, in transition and in
                    // WaitingForCommit do nothing.
                    case MatchStateType.WaitingForSetAudience:
                        break;
                    case MatchStateType.Prestarting:
                        break;

                    // An expired timeout returns the console to the matching plain state, and that
                    // entry also stops the countdown.
                    case MatchStateType.WaitingForPrestartTO:
                        EnterWaitingForPrestart();
                        break;
                    case MatchStateType.PrestartingTO:
                        EnterPrestarting();
                        break;
                    case MatchStateType.WaitingForSetAudienceTO:
                        EnterWaitingForSetAudience();
                        break;
                    case MatchStateType.WaitingForMatchPreviewTO:
                        EnterWaitingForMatchPreview();
                        break;

                    case MatchStateType.MatchAuto:
                        // The end of autonomous is stamped before the transition begins.
                        this.dataService(this.currentFieldType, this.primaryFieldUri).UpdateMatchAutoEnd(this.CurrentMatchId, DateTime.UtcNow);
                        EnterMatchTransition();
                        break;
                    case MatchStateType.MatchTransition:
                        break;
                    // At the end of teleop, the end time is stamped and match data saved before
                    // the commit step.
                    case MatchStateType.MatchTeleop:
                        this.dataService(this.currentFieldType, this.primaryFieldUri).UpdateMatchTeleopEnd(this.CurrentMatchId, DateTime.UtcNow);
                        using (ILifetimeScope childScope = this.parentScope.BeginLifetimeScope())
                        {
                            childScope.Resolve<IDriverStationService>().SaveMatchData(this.CurrentMatchId);
                        }

                        // The returned task is not awaited, so this handler returns before the
                        // game controller's match-over work completes.
                        EnterWaitingForCommit();

                        break;
                    case MatchStateType.WaitingForCommit:
                        break;
                }
            }
        }

        // Built as a state method
        private void gameSpecificDataTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // AutoReset defaults to true, so disabling the timer first turns each arming into a
            // single tick (a further tick, posted while the UI thread was busy, finds the state
            // moved on). The state is read again on the tick, and any state other than the two
            // below leaves the tick with nothing to do.
            this.gameSpecificDataTimer.Enabled = false;

            switch (this.MatchState)
            {
                // GameSpecificData is the normal case, where the wait is over and autonomous
                // starts.
                case MatchStateType.GameSpecificData:
                    this.EnterMatchAuto();
                    break;
                // Reached when the match is cancelled while this timer is armed. Both timers then
                // fire: this one returns the console to WaitingForPrestart, and the later
                // matchTransitionTimer tick finds that state and does nothing.
                case MatchStateType.MatchCancelled:
                    this.EnterWaitingForPrestart();
                    break;
            }
        }

        // Built as a state method
        private void matchTransitionTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Disabled first so that each arming gives exactly one tick. A late second tick finds
            // the state moved on.
            this.matchTransitionTimer.Enabled = false;

            switch (this.MatchState)
            {
                // The normal path after the auto-to-teleop pause.
                case MatchStateType.MatchTransition:
                    this.EnterMatchTeleop();
                    break;
                // Every cancel path arms this timer for 1 second, so the cancelled state is
                // visible briefly before prestart.
                case MatchStateType.MatchCancelled:
                    this.EnterWaitingForPrestart();
                    break;
            }
        }

        public void LockMatchController(bool lockMe)
        {
            // Locking disables the schedule and all configuration buttons during prestart and the
            // match. Unlocking, from WaitingForPrestartImp, enables them all again.
            if (lockMe)
            {
                if (this.scheduleViewModel != null)
                    this.scheduleViewModel.IsEnabled = false;

                if (this.MatchConfigurationViewModel != null)
                {
                    this.MatchConfigurationViewModel.IsEnabled = false;
                    this.MatchConfigurationViewModel.FieldCleanupLightsButtonIsEnabled = false;
                    this.MatchConfigurationViewModel.FieldResetLightsButtonIsEnabled = false;
                    this.MatchConfigurationViewModel.AwardsModeButtonIsEnabled = false;
                    this.MatchConfigurationViewModel.ClearAPButtonIsEnabled = false;
                }
            }
            else
            {
                // A null schedule view model, as in Test mode, is skipped.
                if (this.scheduleViewModel != null)
                    this.scheduleViewModel.IsEnabled = true;

                if (this.MatchConfigurationViewModel != null)
                {
                    this.MatchConfigurationViewModel.IsEnabled = true;
                    this.MatchConfigurationViewModel.FieldCleanupLightsButtonIsEnabled = true;
                    this.MatchConfigurationViewModel.FieldResetLightsButtonIsEnabled = true;
                    this.MatchConfigurationViewModel.AwardsModeButtonIsEnabled = true;
                    this.MatchConfigurationViewModel.ClearAPButtonIsEnabled = true;
                }
            }
        }

        private void OnPreStartOrCancel()
        {
            // Prestart half: it clears E-stop tags, runs the Play-mode schedule checks and the
            // non-standard time check, refreshes the E-stop bits, runs the playoff sublevel check
            // and the game veto, then locks the console. From there it either opens the team modal
            // or checks teams and starts the network worker.
            if (this.MatchState == MatchStateType.WaitingForPrestart ||
                this.MatchState == MatchStateType.WaitingForPrestartTO)
            {
                logger.LogInformation("Prestart");

                using (this.parentScope.BeginLifetimeScope())
                {
                    //Clear any setting ESTOP Sources
                    this.MatchPlayViewModel.RedStation1.EStopSource = "";
                    this.MatchPlayViewModel.RedStation2.EStopSource = "";
                    this.MatchPlayViewModel.RedStation3.EStopSource = "";
                    this.MatchPlayViewModel.BlueStation1.EStopSource = "";
                    this.MatchPlayViewModel.BlueStation2.EStopSource = "";
                    this.MatchPlayViewModel.BlueStation3.EStopSource = "";

                    // Play-mode checks stop on a cancelled match and ask before replaying a played
                    // match or playing a match scheduled for the other field.
                    if (this.MatchMode == MatchModeType.Play)
                    {
                        if (this.scheduleViewModel.SelectedItem.MatchStatus ==
                            MatchStatusTypes.Cancelled)
                        {
                            messageBox.ShowMessage("Match Canceled",
                                "This match has been canceled and does not need to be played.", MessageBoxButton.OK);
                            return;
                        }

                        if (this.scheduleViewModel.SelectedItem.MatchStatus ==
                            MatchStatusTypes.Played)
                        {
                            var result = messageBox.ShowWarning("Are you sure you want to replay " + this.MatchPlayViewModel.MatchDescription + "? \r\n\r\nThis cannot be undone, and the match will need to be run to completion.", MessageBoxButton.YesNo);
                            // Only an explicit No stops. A null result counts as going ahead.
                            if (result.HasValue && result.Value == MessageBoxResult.No)
                            {
                                return;
                            }
                        }

                        // The two field types are compared by value. A mismatch only warns and can
                        // be overridden.
                        if (this.scheduleViewModel.SelectedItem.FieldType != this.currentFieldType)
                        {
                            var result = messageBox.ShowWarning($"This match is scheduled for the {this.scheduleViewModel.SelectedItem.FieldType} field\r\n\r\nAre you sure you want to play the match on the {currentFieldType} field?", MessageBoxButton.YesNo);
                            if (result.HasValue && result.Value == MessageBoxResult.No)
                            {
                                return;
                            }
                        }
                    }
                    //Check for non-standard time

                    StringBuilder nonStandardTimeMessage = new StringBuilder();

                    // Each time that differs from its reference adds one line. For example, an
                    // auto time of 20 against a default of 15 yields that line plus the final
                    // question.
                    if (this.autoTime != this.settingsService.DefaultAutoTime)
                    {
                        nonStandardTimeMessage.AppendLine("Autonomous time is not set to default time.");
                    }
                    if (this.teleopTime != this.settingsService.DefaultTeleopTime)
                    {
                        nonStandardTimeMessage.AppendLine("Teleop period time is not set to default time.");
                    }
                    if (this.sensorDelayAuto != this.settingsService.SensorDelayAuto)
                    {
                        nonStandardTimeMessage.AppendLine("Auto Sensor Delay time is not set to default time.");
                    }
                    if (this.sensorDelayMatch != this.settingsService.SensorDelayMatch)
                    {
                        nonStandardTimeMessage.AppendLine("End Of Match Sensor Delay time is not set to default time.");
                    }

                    if (nonStandardTimeMessage.Length > 0)
                    {
                        nonStandardTimeMessage.AppendLine("Do you want to run the match with non-standard times?");

                        var result = messageBox.ShowWarning(nonStandardTimeMessage.ToString(), MessageBoxButton.YesNo);
                        // As with the replay question, only an explicit No stops the prestart.
                        if (result.HasValue && result == MessageBoxResult.No)
                        {
                            return;
                        }
                    }

                    //Verify all alliance stations are available
                    var plcData = new PLCEStopStatusChangedData();
                    //Blue Alliance
                    plcData.EStopStatusChanged |= PLC_ESTOP_STATUS_Type.BlueStation1;
                    // The flags accumulate across calls. The first message flags Blue1, the next
                    // Blue1|Blue2, and the last all six. EStopStatusValue is left at zero, so each
                    // message reports those stations as changed and not pressed.
                    this.hubClient.PLC_ESTOP_STATUS_Changed(plcData);

                    plcData.EStopStatusChanged |= PLC_ESTOP_STATUS_Type.BlueStation2;
                    this.hubClient.PLC_ESTOP_STATUS_Changed(plcData);

                    plcData.EStopStatusChanged |= PLC_ESTOP_STATUS_Type.BlueStation3;
                    this.hubClient.PLC_ESTOP_STATUS_Changed(plcData);

                    //Red Alliance
                    plcData.EStopStatusChanged |= PLC_ESTOP_STATUS_Type.RedStation1;
                    this.hubClient.PLC_ESTOP_STATUS_Changed(plcData);

                    plcData.EStopStatusChanged |= PLC_ESTOP_STATUS_Type.RedStation2;
                    this.hubClient.PLC_ESTOP_STATUS_Changed(plcData);

                    plcData.EStopStatusChanged |= PLC_ESTOP_STATUS_Type.RedStation3;
                    this.hubClient.PLC_ESTOP_STATUS_Changed(plcData);

                    //Allow Prestart with a DS E-Stopped
                    this.MatchPlayViewModel.BlueStation1.IsEStopPressed = false;
                    this.MatchPlayViewModel.BlueStation2.IsEStopPressed = false;
                    this.MatchPlayViewModel.BlueStation3.IsEStopPressed = false;
                    this.MatchPlayViewModel.RedStation1.IsEStopPressed = false;
                    this.MatchPlayViewModel.RedStation2.IsEStopPressed = false;
                    this.MatchPlayViewModel.RedStation3.IsEStopPressed = false;

                    StringBuilder strBld = new StringBuilder();
                    //Verify all alliance stations are available
                    if (this.MatchPlayViewModel.BlueStation1.IsEStopPressed ||
                        this.MatchPlayViewModel.BlueStation2.IsEStopPressed ||
                        this.MatchPlayViewModel.BlueStation3.IsEStopPressed)
                    {
                        strBld.Append("Blue Station(s):");
                        if (this.MatchPlayViewModel.BlueStation1.IsEStopPressed)
                            strBld.Append(" 1");
                        if (this.MatchPlayViewModel.BlueStation2.IsEStopPressed)
                            strBld.Append(" 2");
                        if (this.MatchPlayViewModel.BlueStation3.IsEStopPressed)
                            strBld.Append(" 3");
                        strBld.AppendLine();
                    }

                    if (this.MatchPlayViewModel.RedStation1.IsEStopPressed ||
                        this.MatchPlayViewModel.RedStation2.IsEStopPressed ||
                        this.MatchPlayViewModel.RedStation3.IsEStopPressed)
                    {
                        strBld.Append("Red Station(s):");
                        if (this.MatchPlayViewModel.RedStation1.IsEStopPressed)
                            strBld.Append(" 1");
                        if (this.MatchPlayViewModel.RedStation2.IsEStopPressed)
                            strBld.Append(" 2");
                        if (this.MatchPlayViewModel.RedStation3.IsEStopPressed)
                            strBld.Append(" 3");
                    }

                    if (strBld.Length > 0)
                    {
                        messageBox.ShowWarning("Reset the following E-Stops before you can Prestart: \r\n" + strBld.ToString(), MessageBoxButton.OK);
                        return;
                    }

                    // The sublevel check runs for playoff Play matches only. The static helper
                    // maps the alliance count and match number to a sublevel in Item1.
                    if (MatchMode == MatchModeType.Play && CurrentLevel == TournamentLevel.Playoff)
                    {
                        Tuple<PlayoffSublevel, Int32, Boolean, Int32, Int32, Boolean> sublevel =
                            RALVIDORStaticValues.WLTGame_MatchNumberAndPlayoffInfoToCurrentSublevelTiebreaksMaxMatches(
                                this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveNumberOfAlliances, MatchPlayViewModel.MatchNumber);

                        // Finals are never blocked by this check.
                        if (sublevel.Item1 != PlayoffSublevel.Final)
                        {
                            // previousStatus is the status of the match's own sublevel, despite
                            // the name.
                            LevelStatus previousStatus = this.dataService(this.currentFieldType, this.primaryFieldUri).GetPlayoffSublevelStatus(sublevel.Item1);

                            // A completed sublevel blocks a replay only when the next sublevel is
                            // past NotStarted and InProgress. A completed next sublevel, for
                            // example, blocks it.
                            if (previousStatus == LevelStatus.Completed)
                            {
                                LevelStatus nextStatus = LevelStatus.NotStarted;

                                // Octo-finals look at quarter-finals, quarter-finals at
                                // semi-finals, and semi-finals at the final. Any other value
                                // leaves NotStarted, which allows the match.
                                switch (sublevel.Item1)
                                {
                                    case PlayoffSublevel.OctoFinal:
                                        nextStatus = this.dataService(this.currentFieldType, this.primaryFieldUri).GetPlayoffSublevelStatus(PlayoffSublevel.QuarterFinal);
                                        break;
                                    case PlayoffSublevel.QuarterFinal:
                                        nextStatus = this.dataService(this.currentFieldType, this.primaryFieldUri).GetPlayoffSublevelStatus(PlayoffSublevel.SemiFinal);
                                        break;
                                    case PlayoffSublevel.SemiFinal:
                                        nextStatus = this.dataService(this.currentFieldType, this.primaryFieldUri).GetPlayoffSublevelStatus(PlayoffSublevel.Final);
                                        break;
                                }

                                if (nextStatus != LevelStatus.InProgress && nextStatus != LevelStatus.NotStarted)
                                {
                                    messageBox.ShowWarning("This match cannot be played because the next Playoff Sublevel has already begun.", MessageBoxButton.OK);
                                    return;
                                }
                            }
                            else if (previousStatus == LevelStatus.NoCurrentlySelectedEvent || previousStatus == LevelStatus.NotScheduled)
                            {
                                // A sublevel that is not scheduled, or with no event selected,
                                // blocks Prestart outright.
                                messageBox.ShowWarning("You cannot Pre-start this Match because it has not been scheduled or there is no Event active.", MessageBoxButton.OK);
                                return;
                            }
                        }
                    }

                    // In Play mode the game controller has the final veto, after all the generic
                    // checks.
                    if (MatchMode == MatchModeType.Play && !GameGenericMatchController.OKToPreStart())
                    {
                        return;
                    }

                    // The console is locked before either path below, so the schedule cannot move
                    // while the network is prepared.
                    LockMatchController(true);

                    if (this.MatchPlayViewModel != null)
                    {
                        //No teams can be Replaced now
                        this.MatchPlayViewModel.TeamsCanBeReplaced = false;
                        //Can only check head ref review when match is started
                        this.MatchPlayViewModel.HeadRefReview = false;
                    }

                    // Test, practice and four-team playoff matches go to the team modal and return
                    // without changing state or preparing the network here. The other Play matches
                    // have their fixed teams checked and start the worker.
                    if (this.MatchMode == MatchModeType.Test ||
                        (this.MatchMode == MatchModeType.Play && this.CurrentLevel == TournamentLevel.Practice) ||
                        (this.MatchMode == MatchModeType.Play && this.CurrentLevel == TournamentLevel.Playoff &&
                         this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveAllianceSelectionType == AllianceSelectionType.FourTeam))
                    {
                        this.ShowMatchPlayTeamsDoView(PrepareNetworkType.Initial);
                        return;
                    }

                    //Check all team numbers already entered
                    this.CheckTeamNumber(AllianceType.Blue, StationType.Station1, this.MatchPlayViewModel.BlueStation1.TeamNumber);
                    this.CheckTeamNumber(AllianceType.Blue, StationType.Station2, this.MatchPlayViewModel.BlueStation2.TeamNumber);
                    this.CheckTeamNumber(AllianceType.Blue, StationType.Station3, this.MatchPlayViewModel.BlueStation3.TeamNumber);
                    this.CheckTeamNumber(AllianceType.Red, StationType.Station1, this.MatchPlayViewModel.RedStation1.TeamNumber);
                    this.CheckTeamNumber(AllianceType.Red, StationType.Station2, this.MatchPlayViewModel.RedStation2.TeamNumber);
                    this.CheckTeamNumber(AllianceType.Red, StationType.Station3, this.MatchPlayViewModel.RedStation3.TeamNumber);

                    // The state shows that the worker is running, and the timeout variant keeps
                    // its countdown.
                    if (this.MatchState == MatchStateType.WaitingForPrestart)
                    {
                        this.MatchState = MatchStateType.Prestarting;
                    }
                    else if (this.MatchState == MatchStateType.WaitingForPrestartTO)
                    {
                        this.MatchState = MatchStateType.PrestartingTO;
                    }
                    // The worker's completion handler maps Prestarting to WaitingForMatchPreview
                    // and PrestartingTO to WaitingForMatchPreviewTO.
                    PrepareNetworkImp(PrepareNetworkType.Initial);
                }
            }
            else if (this.MatchState == MatchStateType.Prestarting ||
                    this.MatchState == MatchStateType.PrestartingTO ||
                    this.MatchState == MatchStateType.WaitingForMatchPreviewTO ||
                    this.MatchState == MatchStateType.WaitingForMatchPreview ||
                    this.MatchState == MatchStateType.WaitingForSetAudience ||
                    this.MatchState == MatchStateType.WaitingForSetAudienceTO ||
                    this.MatchState == MatchStateType.WaitingForMatchStart ||
                    this.MatchState == MatchStateType.WaitingForMatchReady )
            {
                // Cancel half. Prestarting states cancel at once, and the others ask for
                // confirmation first.
                logger.LogInformation("PrestartCancel");

                // can cancel without Yes
                if (this.MatchState != MatchStateType.Prestarting && this.MatchState != MatchStateType.PrestartingTO)
                {
                    // Declining the confirmation leaves the state unchanged and does not notify
                    // the game controller.
                    if (!messageBox.ShowAreYouSure("Are you sure you want to back out of Prestart?"))
                    {
                        return;
                    }
                }

                //If we are in the middle of running the prestart, we cannot cancel till that completes
                if (this.prestartBackgroundWorker.IsBusy)
                {
                    // A busy worker is asked to cancel. Its completion handler then steps the
                    // state back, so the state is not changed here.
                    this.prestartBackgroundWorker.CancelAsync();
                }
                else if (this.MatchState == MatchStateType.WaitingForSetAudience ||
                         this.MatchState == MatchStateType.WaitingForMatchPreview ||
                         this.MatchState == MatchStateType.WaitingForMatchReady ||
                         this.MatchState == MatchStateType.WaitingForMatchStart)
                {
                    // Plain waiting states go back to WaitingForPrestart.
                    EnterWaitingForPrestart();
                }
                else if (this.MatchState == MatchStateType.WaitingForSetAudienceTO ||
                         this.MatchState == MatchStateType.WaitingForMatchPreviewTO)
                {
                    // Timeout states go back to WaitingForPrestartTO. Because the state differs
                    // from WaitingForPrestart, the countdown that is already running continues.
                    EnterWaitingForPrestartTO();
                    this.MatchState = MatchStateType.WaitingForPrestartTO;
                }
                // The game controller is told about every cancel that passed the confirmation,
                // including one that only asked the worker to stop.
                GameGenericMatchController.OnPreStartCancel();
            }
        }

        /// <summary>
        /// Opens the team selection modal with valid team lists and initial numbers chosen by mode
        /// and level. The prepare type is passed on to its view model.
        /// </summary>
        private void ShowMatchPlayTeamsDoView(PrepareNetworkType prepareParam)
        {
            //We should have a Blue1 and red1    
            ILifetimeScope _childLifetimeScope = this.parentScope.BeginLifetimeScope();
            // The modal region is fetched once to add the view, and again by name to activate it.
            var view = this.regionManager.Regions["MainModalRegion"];

            ((IShellView)Application.Current.MainWindow).ShowModal = true;

            var matchPlayTeamsDoView =
                    _childLifetimeScope.Resolve<MatchPlayTeamsDo>();
            view.Add(matchPlayTeamsDoView, typeof(MatchPlayTeamsDo).FullName);

            //Configure the Teams Do View Here
            var vm = (MatchPlayTeamsDoViewModel)matchPlayTeamsDoView.DataContext;
            // The view model keeps the prepare type, which tells an initial prestart apart from a
            // network reset.
            vm.PrepareNetworkType = prepareParam;

            // In Test mode any team may be chosen. Current teams are prefilled only for a reset
            // with team changes, since an initial test starts blank.
            if (this.MatchMode == MatchModeType.Test)
            {
                List<Int32> validSelections = this.dataService(this.currentFieldType, this.primaryFieldUri).GetAllTeamNumbers();

                vm.FillValidBlueSelections(validSelections);
                vm.FillValidRedSelections(validSelections);

                //Doesn't make much sense to initialize with null
                if (prepareParam == PrepareNetworkType.ResetWithTeamChanges)
                {
                    vm.BlueStation1TeamNumber = this.MatchPlayViewModel.BlueStation1.TeamNumber;
                    vm.BlueStation2TeamNumber = this.MatchPlayViewModel.BlueStation2.TeamNumber;
                    vm.BlueStation3TeamNumber = this.MatchPlayViewModel.BlueStation3.TeamNumber;
                    vm.RedStation1TeamNumber = this.MatchPlayViewModel.RedStation1.TeamNumber;
                    vm.RedStation2TeamNumber = this.MatchPlayViewModel.RedStation2.TeamNumber;
                    vm.RedStation3TeamNumber = this.MatchPlayViewModel.RedStation3.TeamNumber;
                }
            }
            else if (this.MatchMode == MatchModeType.Play && CurrentLevel == TournamentLevel.Practice)
            {
                // Practice matches offer every team and prefill the current six.
                List<Int32> validSelections = this.dataService(this.currentFieldType, this.primaryFieldUri).GetAllTeamNumbers();

                vm.FillValidBlueSelections(validSelections);
                vm.FillValidRedSelections(validSelections);

                vm.BlueStation1TeamNumber = this.MatchPlayViewModel.BlueStation1.TeamNumber;
                vm.BlueStation2TeamNumber = this.MatchPlayViewModel.BlueStation2.TeamNumber;
                vm.BlueStation3TeamNumber = this.MatchPlayViewModel.BlueStation3.TeamNumber;
                vm.RedStation1TeamNumber = this.MatchPlayViewModel.RedStation1.TeamNumber;
                vm.RedStation2TeamNumber = this.MatchPlayViewModel.RedStation2.TeamNumber;
                vm.RedStation3TeamNumber = this.MatchPlayViewModel.RedStation3.TeamNumber;
            }
            else if (this.MatchMode == MatchModeType.Play && CurrentLevel == TournamentLevel.Playoff)
            {
                // Four-team playoffs offer each side only its own alliance's four members.
                Guid? eventId = this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveRALVIDOREventId;
                if (eventId != null)
                {
                    if (this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveAllianceSelectionType == AllianceSelectionType.FourTeam)
                    {
                        List<AllianceSelectionEventWizard> alliances = this.dataService(this.currentFieldType, this.primaryFieldUri).GetAllAlliances();

                        // Something would be really wrong if this bombs so we aren't going to check
                        Int32? blue2Alliance = this.dataService(this.currentFieldType, this.primaryFieldUri).GetAllianceNumberFromTeamNumber(this.MatchPlayViewModel.BlueStation2.TeamNumber.Value);
                        // The alliance list is indexed by alliance number minus one, so Blue2 in
                        // alliance 3 reads alliances[2].
                        AllianceSelectionEventWizard blueAllianceEventWizard2 = alliances[blue2Alliance.Value - 1];
                        vm.ValidBlueSelections.Clear();
                        vm.ValidBlueSelections.Add(blueAllianceEventWizard2.CaptainTeamNumberRaw);
                        vm.ValidBlueSelections.Add(blueAllianceEventWizard2.Round1TeamNumberRaw);
                        vm.ValidBlueSelections.Add(blueAllianceEventWizard2.Round2TeamNumberRaw);
                        vm.ValidBlueSelections.Add(blueAllianceEventWizard2.Round3TeamNumberRaw);

                        Int32? red2Alliance = this.dataService(this.currentFieldType, this.primaryFieldUri).GetAllianceNumberFromTeamNumber(this.MatchPlayViewModel.RedStation2.TeamNumber.Value);
                        AllianceSelectionEventWizard redAllianceEventWizard2 = alliances[red2Alliance.Value - 1];
                        vm.ValidRedSelections.Clear();
                        vm.ValidRedSelections.Add(redAllianceEventWizard2.CaptainTeamNumberRaw);
                        vm.ValidRedSelections.Add(redAllianceEventWizard2.Round1TeamNumberRaw);
                        vm.ValidRedSelections.Add(redAllianceEventWizard2.Round2TeamNumberRaw);
                        vm.ValidRedSelections.Add(redAllianceEventWizard2.Round3TeamNumberRaw);

                        vm.BlueStation1TeamNumber = this.MatchPlayViewModel.BlueStation1.TeamNumber;
                        vm.BlueStation2TeamNumber = this.MatchPlayViewModel.BlueStation2.TeamNumber;
                        vm.BlueStation3TeamNumber = this.MatchPlayViewModel.BlueStation3.TeamNumber;
                        vm.RedStation1TeamNumber = this.MatchPlayViewModel.RedStation1.TeamNumber;
                        vm.RedStation2TeamNumber = this.MatchPlayViewModel.RedStation2.TeamNumber;
                        vm.RedStation3TeamNumber = this.MatchPlayViewModel.RedStation3.TeamNumber;
                    }
                }
            }

            var something = this.regionManager.Regions["MainModalRegion"];
            // Activating the view shows the modal. The shell's ShowModal was set before the view
            // was added.
            something.Activate(matchPlayTeamsDoView);
        }

        /// <summary>
        /// Starts the prestart steps on a new background worker with progress and cancellation
        /// enabled. Busy is shown until the completion handler clears it.
        /// </summary>
        public void PrepareNetworkImp(PrepareNetworkType prepareParam)
        {
            prestartBackgroundWorker = new BackgroundWorker();
            prestartBackgroundWorker.WorkerReportsProgress = true;
            prestartBackgroundWorker.WorkerSupportsCancellation = true;
            prestartBackgroundWorker.DoWork += new DoWorkEventHandler(prestart_DoWork);
            prestartBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(prestart_RunWorkerCompleted);
            prestartBackgroundWorker.ProgressChanged += new ProgressChangedEventHandler(prestart_ProgressChanged);

            this.messageBox.ShowBusy(true);
            List<IDriverStationConfig> driverStations = new List<IDriverStationConfig>()
                {
                    this.MatchPlayViewModel.BlueStation1.DSConfig,
                    this.MatchPlayViewModel.BlueStation2.DSConfig,
                    this.MatchPlayViewModel.BlueStation3.DSConfig,
                    this.MatchPlayViewModel.RedStation1.DSConfig,
                    this.MatchPlayViewModel.RedStation2.DSConfig,
                    this.MatchPlayViewModel.RedStation3.DSConfig
                };
            // The six configs are passed as an array in Blue 1 to 3 then Red 1 to 3 order, which
            // prestart_DoWork reads back as its argument.
            prestartBackgroundWorker.RunWorkerAsync(driverStations.ToArray());
        }

        /// <summary>
        /// Returns the console to a prestarting state and runs the prestart steps again. On success
        /// it lands back in preview, so the preview and audience steps are repeated.
        /// </summary>
        private void OnResetNetwork()
        {
            // From WaitingForMatchStart, for example, the state becomes Prestarting and then
            // WaitingForMatchPreview when the worker succeeds.
            if (this.MatchState == MatchStateType.WaitingForMatchPreview ||
                this.MatchState == MatchStateType.WaitingForSetAudience ||
                this.MatchState == MatchStateType.WaitingForMatchReady ||
                this.MatchState == MatchStateType.WaitingForMatchStart)
            {
                this.MatchState = MatchStateType.Prestarting;
            }
            else if (this.MatchState == MatchStateType.WaitingForMatchPreviewTO ||
                     this.MatchState == MatchStateType.WaitingForSetAudienceTO)
            {
                this.MatchState = MatchStateType.PrestartingTO;
            }
            // Initial and Reset share the same steps in prestart_DoWork.
            PrepareNetworkImp(PrepareNetworkType.Reset);
        }

        /// <summary>
        /// Enabled from preview onward until the match starts.
        /// </summary>
        private Boolean CanResetNetwork()
        {
            return this.MatchState == MatchStateType.WaitingForMatchPreview ||
                   this.MatchState == MatchStateType.WaitingForMatchPreviewTO ||
                   this.MatchState == MatchStateType.WaitingForSetAudience ||
                   this.MatchState == MatchStateType.WaitingForSetAudienceTO ||
                   this.MatchState == MatchStateType.WaitingForMatchStart ||
                   this.MatchState == MatchStateType.WaitingForMatchReady;
        }

        private void OnResetNetworkWithTeamChange()
        {
            ShowMatchPlayTeamsDoView(PrepareNetworkType.ResetWithTeamChanges);
        }

        /// <summary>
        /// Allowed in the same cases where Prestart opens the team modal: Test, Practice, and
        /// four-team playoffs with an event.
        /// </summary>
        private Boolean CanResetNetworkWithTeamChange()
        {
            Boolean result = false;

            if (CanResetNetwork())
            {
                if (this.MatchMode == MatchModeType.Test)
                {
                    result = true;
                }
                else if (this.MatchMode == MatchModeType.Play && this.CurrentLevel == TournamentLevel.Practice)
                {
                    result = true;
                }
                else if (this.MatchMode == MatchModeType.Play && this.CurrentLevel == TournamentLevel.Playoff)
                {
                    Guid? eventId = this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveRALVIDOREventId;
                    if (eventId != null)
                    {
                        if (this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveAllianceSelectionType == AllianceSelectionType.FourTeam)
                        {
                            result = true;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Starts the match from WaitingForMatchStart. During game data, autonomous, transition or
        /// teleop it instead asks for confirmation and then aborts the match. Any other state
        /// throws, but CanMatchStartOrCancel allows exactly these states.
        /// </summary>
        private void OnMatchStartOrCancel()
        {
            //Match Go!
            if (this.MatchState == MatchStateType.WaitingForMatchStart)
            {
                logger.LogInformation("OnMatchStart");

                // Stations can be E-stopped from the moment the match starts.
                this.MatchPlayViewModel.TeamsCanBeEStopped = true;

                this.EnterGameSpecificData();
            }
            //Match Cancelled
            else if (this.MatchState == MatchStateType.GameSpecificData
                     || this.MatchState == MatchStateType.MatchAuto
                     || this.MatchState == MatchStateType.MatchTransition
                     || this.MatchState == MatchStateType.MatchTeleop )
            {
                logger.LogInformation("MatchCancel Clicked. Confirming with Operator");

                // Declining leaves the match running.
                if (messageBox.ShowAreYouSure("You are about to abort this match. Are you sure?"))
                {
                    logger.LogInformation("OnMatchCancelled");

                    using (ILifetimeScope childScope = this.parentScope.BeginLifetimeScope())
                    {
                        // The stations are stopped first, then the timer, and the data is saved
                        // while the scoped services exist.
                        var driverService = childScope.Resolve<IDriverStationService>();

                        //Send MatchSegmentStop to driver stations
                        driverService.MatchSegmentStop();

                        childScope.Resolve<IMatchTimerService>().Stop();

                        driverService.SaveMatchData(CurrentMatchId);
                    }

                    // The cancel time is stamped in UTC on the current record.
                    this.dataService(this.currentFieldType, this.primaryFieldUri).UpdateMatchCancelMatch(CurrentMatchId, DateTime.UtcNow);

                    //Reset the game generic controller
                    GameGenericMatchController.Reset();
                    this.MatchPlayViewModel.ResetScores();

                    //Tell generic controller that its time to cancel
                    GameGenericMatchController.OnMatchCancel();

                    // In Play mode the schedule row shows Aborted, and the 1-second timer then
                    // returns the console to WaitingForPrestart.
                    this.MatchState = MatchStateType.MatchCancelled;

                    if (this.MatchMode == MatchModeType.Play)
                    {
                        this.scheduleViewModel.CurrentSchedule[this.scheduleViewModel.SelectedIndex].MatchStatus =
                            MatchStatusTypes.Aborted;
                    }

                    this.matchTransitionTimer.Interval = 1000f; //Moves on after 1 second
                    this.matchTransitionTimer.Enabled = true;
                }
            }
            else
            {
                throw new RALVIDORException("Invalid state for OnMatchStartOrCancel");
            }
        }

        private void OnTimeOutWarning1()
        {
            GameGenericMatchController.OnTimeOutWarning1();
        }

        private void OnMatchTimerWarning1()
        {
            GameGenericMatchController.OnMatchTimerWarning1();
        }

        private void OnMatchTimerWarning2()
        {
            GameGenericMatchController.OnMatchTimerWarning2();
        }

        private void OnScoreReady()
        {
            // obsolete handled by game controller
        }

        private void OnRefDone()
        {
            // obsolete handled by game controller
        }

        /// <summary>
        /// Blanks the audience display, locks the awards button and moves to the audience step,
        /// keeping a timeout state if one is running.
        /// </summary>
        private void OnShowMatchPreview()
        {
            logger.LogInformation("OnShowMatchPreview");

            // Set audience display to blank
            this.settingsService.VideoSwitchOption = VideoSwitchOptions.Background;

            //do not allow matchConfigViewModel buttons to be pressed after
            //OnSetAudienceDisplay() command is executed.
            MatchConfigurationViewModel.AwardsModeButtonIsEnabled = false;

            // From WaitingForMatchStart or WaitingForMatchReady, which the command also allows,
            // this steps back to WaitingForSetAudience.
            if (this.MatchState == MatchStateType.WaitingForMatchPreviewTO)
            {
                EnterWaitingForSetAudienceTO();
            }
            else
            {
                EnterWaitingForSetAudience();
            }
        }

        /// <summary>
        /// Needs an active event. It stops any timeout countdown, preloads the timer with autoTime,
        /// disables the light buttons, shows video and score, and then waits for alliance ready.
        /// </summary>
        private void OnSetAudienceDisplay()
        {
            logger.LogInformation("OnSetAudience");

            Guid? eventId = this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveRALVIDOREventId;
            if (!eventId.HasValue)
            {
                logger.LogInformation("Cannot run a match without an event selected");
                messageBox.ShowError("There is no currently active event!", new Exception());
                return;
            }

            // Stop ends a countdown from a timeout state. Initialize then sets up autonomous
            // without warnings.
            using (ILifetimeScope childScope = this.parentScope.BeginLifetimeScope())
            {
                var matchTimerService = childScope.Resolve<IMatchTimerService>();

                // Stop preview timer
                matchTimerService.Stop();

                //Start a timer of auto (falls through)
                matchTimerService.Initialize(this.autoTime, null, null, null);
            }

            MatchConfigurationViewModel.FieldCleanupLightsButtonIsEnabled = false;
            MatchConfigurationViewModel.FieldResetLightsButtonIsEnabled = false;

            // We want to see our VideoScannerSwitcher
            this.settingsService.VideoSwitchOption = VideoSwitchOptions.VideoAndScore;

            // Move onto Waiting for Match Ready
            EnterWaitingForMatchReady();
        }

        /// <summary>
        /// Set by the comment modal, read when the game controller writes the score, and cleared to
        /// empty after each commit.
        /// </summary>
        public string CommitCommentString { private get; set; }

        /// <summary>
        /// Validates the score, then either opens the comment modal, when Play cards were issued or
        /// a comment was requested, or commits at once. The flag keeps both commit buttons disabled
        /// while this runs.
        /// </summary>
        private void OnCommitPrep(Boolean hasComments)
        {
            logger.LogInformation("Begin MatchCommit Prep");

            try
            {
                processingCommitCommand = true;
                commitCommand.RaiseCanExecuteChanged();
                commitCommandWithComment.RaiseCanExecuteChanged();

                //Validate Scoring
                string[] invalidMessages;

                // Invalid scores are listed one per line in a warning, and nothing is committed.
                if (!GameGenericMatchController.ScoringIsValid(out invalidMessages))
                {
                    // inform user of problem
                    var messageToShow = new StringBuilder();
                    messageToShow.AppendLine("Scores failed validation:");
                    foreach (var error in invalidMessages)
                    {
                        messageToShow.AppendLine(error);
                    }
                    messageToShow.AppendLine();
                    messageToShow.AppendLine("Errors must be corrected before scores can be committed.");

                    messageBox.ShowWarning(messageToShow.ToString(), MessageBoxButton.OK);

                    // do not commit
                    return;
                }

                // Issued cards force a comment only in Play mode.
                Boolean hasModifiedCards = false;
                if (MatchMode == MatchModeType.Play && MatchPlayViewModel != null)
                {
                    hasModifiedCards = MatchPlayViewModel.CardsHaveBeenIssued;
                }

                // if cards have been issued or comments were requested
                if (hasModifiedCards || hasComments)
                {
                    logger.LogInformation("MatchCommit Score was Edited, Prompting Comments");

                    // The modal scope is created once and reused, then disposed after the commit.
                    if (modalScope == null)
                    {
                        modalScope = parentScope.BeginLifetimeScope();
                    }

                    // An existing comment view is reused. Otherwise a new one is resolved from the
                    // modal scope.
                    var view = this.regionManager.Regions["MainModalRegion"];
                    var commitCommentView = view.GetView(typeof(CommitComment).FullName);

                    ((IShellView)Application.Current.MainWindow).ShowModal = true;

                    if (commitCommentView == null)
                    {
                        commitCommentView =
                            modalScope.Resolve<CommitComment>();
                        view.Add(commitCommentView, typeof(CommitComment).FullName);
                    }

                    this.regionManager.Regions["MainModalRegion"].Activate(commitCommentView);
                }
                else
                {
                    //proceed hand-in-hand with OnCommitImp()
                    OnCommitImp();
                }
            }
            finally
            {
                processingCommitCommand = false;
                commitCommand.RaiseCanExecuteChanged();
                commitCommandWithComment.RaiseCanExecuteChanged();

                //display a win or loss message...
                if (this.CurrentLevel == TournamentLevel.Playoff)
                {
                    // An empty string means no tie was broken. Any other text is shown as the
                    // reason.
                    string result = GameGenericMatchController.WinnerReasonIfTiedPlayoff(MatchPlayViewModel.MatchNumber);
                    if (result != string.Empty)
                    {
                        //tied... show reason
                        messageBox.ShowSuccess("Tie Broken", "A tie has been broken due to " + result);
                    }
                }
            }
            logger.LogInformation("End MatchCommit Prep");
        }

        private void OnCommit()
        {
            logger.LogInformation("Begin MatchCommit Prep");
            OnCommitPrep(false);
            logger.LogInformation("End MatchCommit Prep");
        }

        private void OnCommitWithComment()
        {
            logger.LogInformation("Begin MatchCommitWithComment Prep");
            OnCommitPrep(true);
            logger.LogInformation("End MatchCommitWithComment Prep");
        }

        /// <summary>
        /// Commits the score. It freezes scoring, writes the match view item with cards and the
        /// game's score, updates the schedule row, awaits the game's commit work, recalculates
        /// rankings outside Test mode, backs up on the primary in Play mode, and then moves to post
        /// results.
        /// </summary>
        public async void OnCommitImp()
        {
            logger.LogInformation("Begin MatchCommitImp");

            try
            {
                //Make Sure that GameGenericController doesn't allow the score to be editable
                GameGenericMatchController.ScoreIsEditable = false;

                // The flag keeps both commit buttons disabled until the finally block.
                processingCommitCommand = true;
                commitCommand.RaiseCanExecuteChanged();
                commitCommandWithComment.RaiseCanExecuteChanged();

                //Commit to database
                Guid? eventId = this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveRALVIDOREventId;
                // The level is read once here and used later for rankings.
                TournamentLevel currentLevel = TournamentLevel.None;
                if (eventId.HasValue)
                {
                    currentLevel = this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveTournamentLevel;
                }
                else
                {
                    // With no event the method throws before anything is written. The finally
                    // block still resets the flags, comment and modal scope, and the move to
                    // WaitingForPostResults is skipped.
                    throw new RALVIDORException("No currently selected event");
                }

                // The empty item is filled with the match id, the head referee review flag, the
                // game score and the six cards, in that order.
                var matchData = this.dataService(this.currentFieldType, this.primaryFieldUri).GetEmptyMatchModuleMatchViewItem();
                matchData.Value.MatchId = CurrentMatchId;
                matchData.Value.HeadRefReview = this.MatchPlayViewModel.HeadRefReview;

                //Updates the matchData with the scoring elements from whatever game we are running
                GameGenericMatchController.UpdateMatchScore(matchData.Value, CommitCommentString);

                // Cards are taken from the play view as they stand at commit.
                matchData.Value.CardBlue1 = this.MatchPlayViewModel.BlueStation1.Card;
                matchData.Value.CardBlue2 = this.MatchPlayViewModel.BlueStation2.Card;
                matchData.Value.CardBlue3 = this.MatchPlayViewModel.BlueStation3.Card;
                matchData.Value.CardRed1 = this.MatchPlayViewModel.RedStation1.Card;
                matchData.Value.CardRed2 = this.MatchPlayViewModel.RedStation2.Card;
                matchData.Value.CardRed3 = this.MatchPlayViewModel.RedStation3.Card;

                // A single update writes the whole match record.
                this.dataService(this.currentFieldType, this.primaryFieldUri).UpdateMatch(matchData);

                // In Play mode the selected row becomes Played, with both totals.
                if (this.MatchMode == MatchModeType.Play)
                {
                    this.scheduleViewModel.CurrentSchedule[this.scheduleViewModel.SelectedIndex].MatchStatus =
                        MatchStatusTypes.Played;
                    this.scheduleViewModel.CurrentSchedule[this.scheduleViewModel.SelectedIndex].FinalScoreBlue =
                        MatchPlayViewModel.BlueTotalScore;
                    this.scheduleViewModel.CurrentSchedule[this.scheduleViewModel.SelectedIndex].FinalScoreRed =
                        MatchPlayViewModel.RedTotalScore;
                }

                // now that scores are written, set up GameGenericMatch to handle a score change
                messageBox.ShowBusy(true);
                ((IShellView)Application.Current.MainWindow).ShowBusy = true;
                // OnCommit may return null. Only a real task is awaited.
                var commitTask = GameGenericMatchController.OnCommit();
                if (commitTask != null)
                {
                    await commitTask;
                }

                // Rankings use the level read at the start, the row's match number and the
                // selected schedule id.
                if (this.MatchMode != MatchModeType.Test)
                {
                    //Recalculate rankings
                    this.dataServiceRankings(currentFieldType, primaryFieldUri)
                        .UpdateMatchPlayDistrictRankings(currentLevel, this.scheduleViewModel.CurrentSchedule[this.scheduleViewModel.SelectedIndex].MatchNumber, this.CurrentScheduleId);
                }

                messageBox.ShowBusy(false);
                ((IShellView)Application.Current.MainWindow).ShowBusy = false;

                if (commitTask?.Exception != null)
                {
                    //we had an error...
                    messageBox.ShowError("Rankings could not be calculated!", commitTask.Exception);
                }

                //Incremental backup of local event data if a normal match is played
                if (this.currentFieldType == FieldTypes.Primary && this.MatchMode == MatchModeType.Play)
                {
                    // Any match that gets manually committed to, should do an event backup (not a system backup)
                    backupService.IncrementalBackupEventLocal();
                }
            }
            finally
            {
                // Runs on success and on failure, so both commit buttons re-enable and the comment
                // does not carry over to the next match.
                processingCommitCommand = false;
                CommitCommentString = string.Empty;
                commitCommand.RaiseCanExecuteChanged();
                commitCommandWithComment.RaiseCanExecuteChanged();

                if (modalScope != null)
                {
                    modalScope.Dispose();
                    modalScope = null;
                }
            }
            logger.LogInformation("End MatchCommitImp");

            // Reached only when the commit completes without throwing.
            this.EnterWaitingForPostResults();
        }

        private Boolean CanCommit()
        {
            Boolean result = false;
            if (!this.processingCommitCommand && this.MatchState == MatchStateType.WaitingForCommit)
            {
                result = true;
            }
            return result;
        }

        private void OnPostResults()
        {
            logger.LogInformation("MatchPostResults");

            this.PostResultsImp(false);
        }

        /// <summary>
        /// Optionally posts the result to the audience, stamps the post time and resets scores. It
        /// then returns a test console to prestart, or moves a Play console to the next row to be
        /// played and ends the level if none is left. Version warnings are cleared last.
        /// </summary>
        private void PostResultsImp(bool skipPostToAudienceParam)
        {
            logger.LogInformation("MatchPostResultsImp");

            // Skipping the audience post leaves both the video option and the hub message
            // untouched.
            if (!skipPostToAudienceParam)
            {
                // Tell Audience to Show Score
                this.settingsService.VideoSwitchOption = VideoSwitchOptions.MatchResult;

                AudienceShowMatchResult showFinalScoreObject = new AudienceShowMatchResult();
                showFinalScoreObject.MatchNumber = this.MatchPlayViewModel.MatchNumber;
                showFinalScoreObject.TournamentLevel = CurrentLevel;
                showFinalScoreObject.IsRepost = false;

                this.hubClient.AudienceShowMatchResult(showFinalScoreObject);
            }

            // The post time is stamped in either case.
            this.dataService(this.currentFieldType, this.primaryFieldUri).UpdateMatchPostMatch(CurrentMatchId, DateTime.UtcNow);

            // this should reset score on GGMC
            GameGenericMatchController.Reset();
            this.MatchPlayViewModel.ResetScores();

            //Check if we should continue taking matches
            if (this.MatchMode == MatchModeType.Test)
            {
                //We aren't going to go anywhere with the test
                EnterWaitingForPrestart();
            }
            else
            {
                // The search starts after the current row, so unplayed rows earlier in the
                // schedule are not revisited.
                Boolean foundNextAvailableMatch = false;
                //Go to next available match
                Int32 nextMatchIndex = this.scheduleViewModel.SelectedIndex;
                // The bound keeps nextMatchIndex within the rows. From index 4, with row 5 Played
                // and row 6 scheduled here, the result is 6.
                while (nextMatchIndex < this.scheduleViewModel.CurrentSchedule.Count() - 1)
                {
                    nextMatchIndex++;
                    if (this.scheduleViewModel.CurrentSchedule[nextMatchIndex].MatchStatus != MatchStatusTypes.Played
                        && this.scheduleViewModel.CurrentSchedule[nextMatchIndex].MatchStatus != MatchStatusTypes.Cancelled
                        && this.scheduleViewModel.CurrentSchedule[nextMatchIndex].FieldType == this.currentFieldType
                        )
                    {
                        foundNextAvailableMatch = true;
                        break;
                    }
                }
                if (foundNextAvailableMatch)
                {
                    // Found next match do not set index to -1
                    this.scheduleViewModel.SelectedIndex = nextMatchIndex;
                    EnterWaitingForPrestart();
                }
                else
                {
                    // With no row left, the selection is cleared and the level marked complete.
                    this.scheduleViewModel.SelectedIndex = -1;
                    this.EnterTournamentLevelComplete();
                }
                GameGenericMatchController.OnPostResults();
            }

            // All six version warnings are reset for the next match.
            if (this.StationStatusViewModel != null)
            {
                this.StationStatusViewModel.StationBlue1ShowVersionWarning = false;
                this.StationStatusViewModel.StationBlue2ShowVersionWarning = false;
                this.StationStatusViewModel.StationBlue3ShowVersionWarning = false;
                this.StationStatusViewModel.StationRed1ShowVersionWarning = false;
                this.StationStatusViewModel.StationRed2ShowVersionWarning = false;
                this.StationStatusViewModel.StationRed3ShowVersionWarning = false;
            }
        }

        private void OnPostResultsWithoutDisplay()
        {
            logger.LogInformation("MatchPostResultsWithoutDisplay");

            this.PostResultsImp(true);
        }

        private void OnTimeoutStartOrCancel()
        {
            this.TimeoutStartOrCancelPrep(false);
        }

        private void OnTimeoutStartWithoutDisplay()
        {
            this.TimeoutStartOrCancelPrep(true);
        }

        /// <summary>
        /// Cancelling, or any timeout outside playoffs, goes straight to the state change. Starting
        /// a playoff timeout opens a menu listing a field timeout (number 0) plus each alliance's
        /// status.
        /// </summary>
        private void TimeoutStartOrCancelPrep(bool skipAudienceDisplay)
        {
            // TimeoutInProgress covers the four timeout states.
            if (TimeoutInProgress || CurrentLevel != TournamentLevel.Playoff)
            {
                TimeoutStartOrCancelImp(skipAudienceDisplay);
                return;
            }

            logger.LogInformation("Playoff Timeout Started, Prompting Details");

            if (modalScope == null)
            {
                modalScope = parentScope.BeginLifetimeScope();
            }

            var view = this.regionManager.Regions["MainModalRegion"];

            ((IShellView)Application.Current.MainWindow).ShowModal = true;

            var timeoutMenuView = view.GetView(typeof(TimeoutMenu).FullName);

            if (timeoutMenuView == null)
            {
                timeoutMenuView =
                    modalScope.Resolve<TimeoutMenu>();
                view.Add(timeoutMenuView, typeof(TimeoutMenu).FullName);
            }

            // Each alliance status is copied into a new object before being added to the list.
            var vm = (TimeoutMenuViewModel)((FrameworkElement)timeoutMenuView).DataContext;

            // populate AllianceTimeoutStatus list; add field option
            ObservableCollection<AllianceTimeoutStatus> allianceTimeoutStatuses = new ObservableCollection<AllianceTimeoutStatus>()
            {
                new AllianceTimeoutStatus() {Name = "Field Timeout", Number = 0 }
            };

            foreach (AllianceTimeoutStatus status in this.dataService(this.currentFieldType, this.primaryFieldUri).TimeoutStatusPerAlliance())
            {
                var ats = new AllianceTimeoutStatus(status);
                allianceTimeoutStatuses.Add(ats);
            }

            // The menu receives the display choice, and what it triggers afterwards is up to that
            // menu.
            vm.AllianceTimeoutStatuses = allianceTimeoutStatuses;
            vm.SkipPostToAudience = skipAudienceDisplay;

            this.regionManager.Regions["MainModalRegion"].Activate(timeoutMenuView);
        }

        /// <summary>
        /// Starts a timeout in a plain waiting state or ends one in a TO state, and picks the
        /// matching video option. Any other state changes nothing except setting VideoOnly, unless
        /// the audience display is skipped.
        /// </summary>
        public void TimeoutStartOrCancelImp(bool skipPostToAudienceParam)
        {
            VideoSwitchOptions optionCached = VideoSwitchOptions.VideoOnly;

            //We are either starting or cancelling a timeout
            switch (this.MatchState)
            {
                // Starting a timeout shows the Timeout display, and each TO entry starts its
                // countdown.
                case MatchStateType.WaitingForPrestart:
                    startPlcTimeout();
                    EnterWaitingForPrestartTO();
                    optionCached = VideoSwitchOptions.Timeout;
                    break;
                case MatchStateType.Prestarting:
                    startPlcTimeout();
                    EnterPrestartingTO();
                    optionCached = VideoSwitchOptions.Timeout;
                    break;
                case MatchStateType.WaitingForSetAudience:
                    startPlcTimeout();
                    EnterWaitingForSetAudienceTO();
                    optionCached = VideoSwitchOptions.Timeout;
                    break;
                case MatchStateType.WaitingForMatchPreview:
                    startPlcTimeout();
                    EnterWaitingForMatchPreviewTO();
                    optionCached = VideoSwitchOptions.Timeout;
                    break;
                // Ending a timeout returns to the plain state with video only.
                case MatchStateType.WaitingForPrestartTO:
                    stopPlcTimeout();
                    EnterWaitingForPrestart();
                    optionCached = VideoSwitchOptions.VideoOnly;
                    break;
                case MatchStateType.PrestartingTO:
                    stopPlcTimeout();
                    EnterPrestarting();
                    optionCached = VideoSwitchOptions.VideoOnly;
                    break;
                case MatchStateType.WaitingForMatchPreviewTO:
                    stopPlcTimeout();
                    EnterWaitingForMatchPreview();
                    optionCached = VideoSwitchOptions.VideoOnly;
                    break;
                // Leaving the audience timeout restores the Background display that
                // OnShowMatchPreview set.
                case MatchStateType.WaitingForSetAudienceTO:
                    stopPlcTimeout();
                    EnterWaitingForSetAudience();
                    optionCached = VideoSwitchOptions.Background;
                    break;
            }

            // Keep the audience display on if the operator chooses not to change it
            if (!skipPostToAudienceParam)
            {
                // When skipped, the audience keeps its current display.
                this.settingsService.VideoSwitchOption = optionCached;
            }
        }

        private Boolean TimeoutInProgress => (this.MatchState == MatchStateType.WaitingForPrestartTO ||
                                                this.MatchState == MatchStateType.PrestartingTO ||
                                                this.MatchState == MatchStateType.WaitingForSetAudienceTO ||
                                                this.MatchState == MatchStateType.WaitingForMatchPreviewTO);

        /// <summary>
        /// Records the note against the current match number, or match 0 when there is no play
        /// view.
        /// </summary>
        public void InsertAllianceTimeoutNote(string allianceName)
        {
            var matchNumber = MatchPlayViewModel?.MatchNumber ?? 0;
            this.dataService(this.currentFieldType, this.primaryFieldUri).InsertAllianceTimeoutNote(allianceName, matchNumber);
        }

        private Boolean CanPostResults()
        {
            return this.MatchState == MatchStateType.WaitingForPostResults;
        }

        /// <summary>
        /// Prestarting states are not included, so timeouts start or end only in the waiting
        /// states.
        /// </summary>
        private Boolean CanTimeoutStartOrCancel()
        {
            return this.MatchState == MatchStateType.WaitingForPrestart ||
                   this.MatchState == MatchStateType.WaitingForPrestartTO ||
                   this.MatchState == MatchStateType.WaitingForMatchPreview ||
                   this.MatchState == MatchStateType.WaitingForMatchPreviewTO ||
                   this.MatchState == MatchStateType.WaitingForSetAudience ||
                   this.MatchState == MatchStateType.WaitingForSetAudienceTO;
        }

        /// <summary>
        /// Only the plain states qualify, so this command only starts a timeout. Ending one goes
        /// through the display command.
        /// </summary>
        private Boolean CanTimeoutStartWithoutDisplay()
        {
            return this.MatchState == MatchStateType.WaitingForPrestart ||
                   this.MatchState == MatchStateType.WaitingForMatchPreview ||
                   this.MatchState == MatchStateType.WaitingForSetAudience;
        }

        /// <summary>
        /// The XAML parameter must be a tuple of alliance and station. In playoffs, advancing one
        /// station's card copies it to all three stations of that alliance, while other levels
        /// change only that station.
        /// </summary>
        private void OnCardChange(object arg)
        {
            // cast Tuple Argument being passed in from xaml
            Tuple<AllianceType, StationType> Arg = (Tuple<AllianceType, StationType>)arg;

            if (CurrentLevel == TournamentLevel.Playoff)
            {
                //We won't allow individual cards for the second Round of play

                string stationTag = string.Format("{0:F}:{1:F}", Arg.Item1, Arg.Item2);

                // The F format writes enum names, so (Red, Station2) becomes "Red:Station2".
                switch (stationTag)
                {
                    // For example, clicking Red1 in a playoff advances its card, and Red2 and Red3
                    // take the same value.
                    case "Red:Station1":
                        this.MatchPlayViewModel.RedStation1.Card = this.MatchPlayViewModel.RedStation1.Card.Next();
                        this.MatchPlayViewModel.RedStation2.Card = this.MatchPlayViewModel.RedStation1.Card;
                        this.MatchPlayViewModel.RedStation3.Card = this.MatchPlayViewModel.RedStation1.Card;
                        break;
                    case "Red:Station2":
                        this.MatchPlayViewModel.RedStation2.Card = this.MatchPlayViewModel.RedStation2.Card.Next();
                        this.MatchPlayViewModel.RedStation1.Card = this.MatchPlayViewModel.RedStation2.Card;
                        this.MatchPlayViewModel.RedStation3.Card = this.MatchPlayViewModel.RedStation2.Card;
                        break;
                    case "Red:Station3":
                        this.MatchPlayViewModel.RedStation3.Card = this.MatchPlayViewModel.RedStation3.Card.Next();
                        this.MatchPlayViewModel.RedStation1.Card = this.MatchPlayViewModel.RedStation3.Card;
                        this.MatchPlayViewModel.RedStation2.Card = this.MatchPlayViewModel.RedStation3.Card;
                        break;
                    case "Blue:Station1":
                        this.MatchPlayViewModel.BlueStation1.Card = this.MatchPlayViewModel.BlueStation1.Card.Next();
                        this.MatchPlayViewModel.BlueStation2.Card = this.MatchPlayViewModel.BlueStation1.Card;
                        this.MatchPlayViewModel.BlueStation3.Card = this.MatchPlayViewModel.BlueStation1.Card;
                        break;
                    case "Blue:Station2":
                        this.MatchPlayViewModel.BlueStation2.Card = this.MatchPlayViewModel.BlueStation2.Card.Next();
                        this.MatchPlayViewModel.BlueStation1.Card = this.MatchPlayViewModel.BlueStation2.Card;
                        this.MatchPlayViewModel.BlueStation3.Card = this.MatchPlayViewModel.BlueStation2.Card;
                        break;
                    case "Blue:Station3":
                        this.MatchPlayViewModel.BlueStation3.Card = this.MatchPlayViewModel.BlueStation3.Card.Next();
                        this.MatchPlayViewModel.BlueStation1.Card = this.MatchPlayViewModel.BlueStation3.Card;
                        this.MatchPlayViewModel.BlueStation2.Card = this.MatchPlayViewModel.BlueStation3.Card;
                        break;
                }
            }
            else
            {
                string stationTag = string.Format("{0:F}:{1:F}", Arg.Item1, Arg.Item2);

                switch (stationTag)
                {
                    case "Red:Station1":
                        this.MatchPlayViewModel.RedStation1.Card = this.MatchPlayViewModel.RedStation1.Card.Next();
                        break;
                    case "Red:Station2":
                        this.MatchPlayViewModel.RedStation2.Card = this.MatchPlayViewModel.RedStation2.Card.Next();
                        break;
                    case "Red:Station3":
                        this.MatchPlayViewModel.RedStation3.Card = this.MatchPlayViewModel.RedStation3.Card.Next();
                        break;
                    case "Blue:Station1":
                        this.MatchPlayViewModel.BlueStation1.Card = this.MatchPlayViewModel.BlueStation1.Card.Next();
                        break;
                    case "Blue:Station2":
                        this.MatchPlayViewModel.BlueStation2.Card = this.MatchPlayViewModel.BlueStation2.Card.Next();
                        break;
                    case "Blue:Station3":
                        this.MatchPlayViewModel.BlueStation3.Card = this.MatchPlayViewModel.BlueStation3.Card.Next();
                        break;
                }
            }
        }

        /// <summary>
        /// When the loaded tab control's selected tab is titled "Status", the status view is
        /// prepared and each station row is marked as loading.
        /// </summary>
        private void OnTabControlLoaded(Object sourceParam)
        {
            TabControl t1 = sourceParam as TabControl;
            if (t1 != null)
            {
                TabItem currentlySelected = t1.SelectedItem as TabItem;

                if (currentlySelected != null)
                {
                    logger.LogTrace("Tab Control Loaded - Current Selection {0}", currentlySelected.Header);

                    // The header must be a string, or the cast throws.
                    if ((String)currentlySelected.Header == "Status")
                    {
                        this.PrepareViewStatus();

                        foreach (var fieldMonitorView in this.StationStatusViewModel.StationStatus)
                        {
                            fieldMonitorView.IsLoading = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the first item of the newly selected tabs. A "Status" tab prepares the status
        /// view and marks its rows as loading.
        /// </summary>
        private void OnTabSelectionChanged(IList changedParam)
        {
            try
            {
                // An empty list throws on index 0, which the catch below logs.
                TabItem currentlySelected = changedParam?[0] as TabItem;
                if (currentlySelected != null)
                {
                    logger.LogTrace("Tab Selection Changed {0}", currentlySelected.Header);

                    if ((String)currentlySelected.Header == "Status")
                    {
                        this.PrepareViewStatus();

                        foreach (var fieldMonitorView in this.StationStatusViewModel.StationStatus)
                        {
                            fieldMonitorView.IsLoading = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.LogError("OnTabSelectionChanged", e);
            }
        }

        /// <summary>
        /// Creates the station status view once and reuses it after that.
        /// </summary>
        private void PrepareViewStatus()
        {
            // status tab
            IRegion tabStatusRegion = this.regionManager.Regions["TabStatusRegion"];
            var statusView = tabStatusRegion.GetView(typeof(StationStatus).FullName);
            if (statusView == null)
            {
                // status
                statusView = new StationStatus();
                tabStatusRegion.Add(statusView, typeof(StationStatus).FullName);
            }
            tabStatusRegion.Activate(statusView);
        }

        /// <summary>
        /// Reports a station E-stop to the driver station service, tags the station's source as "S"
        /// and disables its E-stop button.
        /// </summary>
        private void OnEStopClick(object arg)
        {

            Tuple<AllianceType, StationType> Arg = (Tuple<AllianceType, StationType>)arg;

            using (ILifetimeScope childScope = this.parentScope.BeginLifetimeScope())
            {
                // The driver station service is told first, and the view is updated after.
                childScope.Resolve<IDriverStationService>().SetEStopHasBeenPressed(Arg.Item1, Arg.Item2);

                switch (Arg.Item1)
                {
                    case AllianceType.Red:
                        switch (Arg.Item2)
                        {
                            case StationType.Station1:
                                this.MatchPlayViewModel.RedStation1.EStopSource = "S";
                                this.MatchPlayViewModel.RedStation1.CanEStop = false;
                                break;

                            case StationType.Station2:
                                this.MatchPlayViewModel.RedStation2.EStopSource = "S";
                                this.MatchPlayViewModel.RedStation2.CanEStop = false;
                                break;

                            case StationType.Station3:
                                this.MatchPlayViewModel.RedStation3.EStopSource = "S";
                                this.MatchPlayViewModel.RedStation3.CanEStop = false;
                                break;
                        }
                        break;

                    case AllianceType.Blue:
                        switch (Arg.Item2)
                        {
                            case StationType.Station1:
                                this.MatchPlayViewModel.BlueStation1.EStopSource = "S";
                                this.MatchPlayViewModel.BlueStation1.CanEStop = false;
                                break;

                            case StationType.Station2:
                                this.MatchPlayViewModel.BlueStation2.EStopSource = "S";
                                this.MatchPlayViewModel.BlueStation2.CanEStop = false;
                                break;

                            case StationType.Station3:
                                this.MatchPlayViewModel.BlueStation3.EStopSource = "S";
                                this.MatchPlayViewModel.BlueStation3.CanEStop = false;
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Enabled through every prestart step. Play mode also needs a selected schedule row.
        /// </summary>
        private Boolean CanPreStartOrCancel()
        {
            Boolean result = false;

            if (this.MatchState == MatchStateType.WaitingForPrestart ||
                this.MatchState == MatchStateType.WaitingForPrestartTO ||
                this.MatchState == MatchStateType.Prestarting ||
                this.MatchState == MatchStateType.PrestartingTO ||
                this.MatchState == MatchStateType.WaitingForMatchPreview ||
                this.MatchState == MatchStateType.WaitingForMatchPreviewTO ||
                this.MatchState == MatchStateType.WaitingForSetAudience ||
                this.MatchState == MatchStateType.WaitingForSetAudienceTO ||
                this.MatchState == MatchStateType.WaitingForMatchReady ||
                this.MatchState == MatchStateType.WaitingForMatchStart)
            {
                // In Play mode this expects scheduleViewModel to exist, which PrepareViews
                // ensures.
                if (this.MatchMode == MatchModeType.Play)
                {
                    //need to make sure schedule is set
                    if (this.scheduleViewModel.SelectedItem == null)
                    {
                        return false;
                    }
                }
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Enabled exactly in the states that OnMatchStartOrCancel handles: WaitingForMatchStart
        /// for starting, and the running states for cancelling.
        /// </summary>
        private bool CanMatchStartOrCancel()
        {
            Boolean result = false;

            //Match Cancelled
            if (this.MatchState == MatchStateType.MatchAuto
                || this.MatchState == MatchStateType.MatchTransition
                || this.MatchState == MatchStateType.MatchTeleop
                || this.MatchState == MatchStateType.GameSpecificData)
            {
                result = true;
            }
            //Match Go!
            else if (this.MatchState == MatchStateType.WaitingForMatchStart)
            {
                result = true;
            }
            return result;
        }

        private Boolean CanShowMatchPreview()
        {
            return this.MatchState == MatchStateType.WaitingForMatchPreviewTO || this.MatchState == MatchStateType.WaitingForMatchPreview || this.MatchState == MatchStateType.WaitingForMatchStart || this.MatchState == MatchStateType.WaitingForMatchReady;
        }

        private Boolean CanSetAudienceDisplay()
        {
            return this.MatchState == MatchStateType.WaitingForSetAudience;
        }

        /// <summary>
        /// Cards can be changed only while waiting for commit.
        /// </summary>
        private Boolean CanCardChange(object arg)
        {
            return this.MatchState == MatchStateType.WaitingForCommit;
        }

        /// <summary>
        /// Station E-stops are possible only while the match runs.
        /// </summary>
        private Boolean CanEStopClick(object arg)
        {
            return this.MatchState == MatchStateType.MatchAuto ||
                   this.MatchState == MatchStateType.MatchTransition ||
                   this.MatchState == MatchStateType.MatchTeleop;
        }

        /// <summary>
        /// Refreshes all fourteen state-dependent commands. The two tab commands have no CanExecute
        /// test to refresh.
        /// </summary>
        private void RaiseCanExecuteChanged()
        {
            eStopCommand.RaiseCanExecuteChanged();
            cardCommand.RaiseCanExecuteChanged();
            preStartOrCancelCommand.RaiseCanExecuteChanged();
            resetNetworkCommand.RaiseCanExecuteChanged();
            resetNetworkWithTeamChangeCommand.RaiseCanExecuteChanged();
            setAudienceDisplayCommand.RaiseCanExecuteChanged();
            showMatchPreviewCommand.RaiseCanExecuteChanged();
            matchStartOrCancelCommand.RaiseCanExecuteChanged();
            commitCommand.RaiseCanExecuteChanged();
            commitCommandWithComment.RaiseCanExecuteChanged();
            postResultsCommand.RaiseCanExecuteChanged();
            postResultsWithoutDisplayCommand.RaiseCanExecuteChanged();
            timeoutStartOrCancelCommand.RaiseCanExecuteChanged();
            timeoutStartWithoutDisplayCommand.RaiseCanExecuteChanged();
        }

        public void RecalculateAllRankings()
        {
            this.GameGenericMatchController.RecalculateAllRankings();
        }

        /// <summary>
        /// Recalculates district rankings on a thread-pool task while busy is shown. The
        /// continuation clears busy and reports the result.
        /// </summary>
        public void RecalculateAllRankingsDistrict()
        {
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;

            // The scheduler captures the caller's context, so the continuation runs on the UI
            // thread.
            TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();

            Task.Factory.StartNew(() =>
            {
                this.dataServiceRankings(FieldType, primaryFieldUri).RecalculateAllDistrictRankingsAndData();
            }).ContinueWith(antecedent =>
            {
                messageBox.ShowBusy(false);
                ((IShellView)Application.Current.MainWindow).ShowBusy = false;
                if (antecedent.IsFaulted)
                {
                    // The inner exception is preferred because a faulted task wraps its error in
                    // an AggregateException.
                    messageBox.ShowError("Unable to recalculate the district rankings.", antecedent.Exception.InnerException ?? antecedent.Exception);
                }
                else
                {
                    messageBox.ShowSuccess("District Points Calculation", "Recalculation Completed");
                }
            }, System.Threading.CancellationToken.None, TaskContinuationOptions.None, uiScheduler);
        }

        public void ForceFieldCleanupLights()
        {
        }

        public void ForceFieldResetLights()
        {
        }

        public void AwardsMode()
        {
            this.GameGenericMatchController.OnAwardsMode();
        }

        public void ClearAP()
        {
        }

        private void clearap_DoWork(object sender, DoWorkEventArgs args)
        {
        }

        private void clearap_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            // The work is complete, tell the operator
            messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowSuccess("Process Complete", "Access Point has been cleared!");
        }

        /// <summary>
        /// Runs on the worker thread. It walks the prestart steps in enum order, checking for
        /// cancellation before each one. MatchDBSave writes the record and sets CurrentMatchId, and
        /// SendDisabledDTO pushes the station configs. An exception ends the worker and reaches the
        /// completion handler as Error.
        /// </summary>
        private void prestart_DoWork(object sender, DoWorkEventArgs args)
        {
            logger.LogDebug("prestart_DoWork");

            //Note this does not run on the UI thread
            IDriverStationConfig[] stationConfigs = args.Argument as IDriverStationConfig[];
            // The sender is the worker that raised this event, and its CancellationPending flag is
            // read before each step.
            BackgroundWorker worker = sender as BackgroundWorker;

            using (ILifetimeScope childScope = this.parentScope.BeginLifetimeScope())
            {
                List<Task> taskVar = new List<Task>();

                // A cancel request stops at the next step boundary. Work done by earlier steps,
                // such as the match record, stays in place.
                for (PrestartSteps step = PrestartSteps.Nothing; step <= PrestartSteps.PrestartComplete; step++)
                {
                    //Cancel our background task and get out of here
                    if (worker.CancellationPending == true)
                    {
                        args.Cancel = true;
                        break;
                    }

                    logger.LogDebug("Begin Processing {0}", step);
                    switch (step)
                    {
                        case PrestartSteps.Nothing:
                            break;
                        // The final true flag differs from the false used when the match starts.
                        case PrestartSteps.MatchDBSave:
                            Tuple<Guid, int> matchIdPlusPlayNumber = null;

                            if (this.MatchMode == MatchModeType.Test)
                            {
                                matchIdPlusPlayNumber = this.dataService(this.currentFieldType, this.primaryFieldUri).InsertOrUpdateMatch(
                                    this.settingsService.FieldType,
                                    stationConfigs,
                                    GameGenericMatchController.DefaultFieldConfigurationDetails,
                                    GameGenericMatchController.GetDefaultScoreDetails(Guid.Empty),
                                    true);
                            }
                            else
                            {
                                matchIdPlusPlayNumber = this.dataService(this.currentFieldType, this.primaryFieldUri).InsertOrUpdateMatch(
                                    this.scheduleViewModel.SelectedItem.ScheduleDetailId,
                                    this.settingsService.FieldType,
                                    stationConfigs,
                                    GameGenericMatchController.GetDefaultScoreDetails(this.scheduleViewModel.SelectedItem.ScheduleDetailId),
                                    true);
                            }

                            // Item1 of the returned pair is the match id used for all later
                            // writes, and Item2 is the play number shown in the view.
                            this.CurrentMatchId = matchIdPlusPlayNumber.Item1;
                            if (MatchPlayViewModel != null)
                            {
                                MatchPlayViewModel.PlayNumber = matchIdPlusPlayNumber.Item2;
                            }

                            // The game controller's prestart runs on this worker thread.
                            GameGenericMatchController.OnPreStart();
                            break;
                        case PrestartSteps.SendDisabledDTO:
                            taskVar.Clear();
                            taskVar.Add(
                                Task.Run(() =>
                                {
                                    return childScope.Resolve<IDriverStationService>().DriverStations = stationConfigs;
                                })
                                );
                            // WaitAll blocks the worker until the assignment finishes. An
                            // exception inside it comes out as an AggregateException.
                            Task.WaitAll(taskVar.ToArray());
                            break;
                        case PrestartSteps.SendDriverStationActive:
                            break;
                        case PrestartSteps.SendMatchBeginTCP:
                            break;
                        case PrestartSteps.SendSegmentStartTCP:
                            break;
                        case PrestartSteps.DistanceAndHeight:
                            break;
                        case PrestartSteps.RegenerateDriverStationList:
                            break;
                        case PrestartSteps.CheckWirelessStatus:
                            break;
                        case PrestartSteps.CheckDriverStationStatus:
                            break;
                        case PrestartSteps.GenerateDriverStationReport:
                            break;
                        case PrestartSteps.PutMonitorResultsToDB:
                            break;
                        case PrestartSteps.GenerateVersionReports:
                            break;
                        case PrestartSteps.PutVersionResultsToDB:
                            break;
                        case PrestartSteps.UpdateFTACOnTimeVersion:
                            break;
                        case PrestartSteps.UpdateFTAPLCOnTimeVersion:
                            break;
                        case PrestartSteps.UpdateFTAPLCContactorClosed:
                            break;
                        case PrestartSteps.CheckAccesPoints:
                            break;
                        case PrestartSteps.PrestartComplete:
                            break;
                    }
                    logger.LogDebug("End Processing {0}", step);
                }
            }
        }

        private void CheckGameSpecificData(RALVIDOR.Contract.Interfaces.IGameSpecificGenericPLCService serviceParam)
        {
        }

        /// <summary>
        /// Runs after the worker ends. Cancel and error return to the matching WaitingForPrestart
        /// state, and success moves to the matching preview state. A state other than Prestarting
        /// or PrestartingTO is left alone.
        /// </summary>
        private void prestart_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            // The work is complete, tell the operator
            logger.LogDebug("prestart_RunWorkerCompleted");

            // Busy is cleared before any error box or state change.
            this.messageBox.ShowBusy(false);
            ((IShellView)Application.Current.MainWindow).ShowBusy = false;

            if (args.Cancelled == true)
            {
                logger.LogDebug("prestart_Cancelled");
                // Back out to next best screen
                if (this.MatchState == MatchStateType.Prestarting)
                {
                    EnterWaitingForPrestart();
                }
                else if (this.MatchState == MatchStateType.PrestartingTO)
                {
                    // The prestart timeout's countdown keeps running, because the state is
                    // PrestartingTO rather than WaitingForPrestart.
                    EnterWaitingForPrestartTO();
                }
            }
            else if (args.Error != null)
            {
                logger.LogDebug("prestart_Error");
                this.messageBox.ShowError("An error occurred while attempting to prestart.", args.Error);
                // Back out to next best screen
                if (this.MatchState == MatchStateType.Prestarting)
                {
                    EnterWaitingForPrestart();
                }
                else if (this.MatchState == MatchStateType.PrestartingTO)
                {
                    EnterWaitingForPrestartTO();
                }
            }
            else
            {
                logger.LogDebug("prestart_Success");
                // Got to the preStartScreen proper
                if (this.MatchState == MatchStateType.Prestarting)
                {
                    // Success advances to preview, where bypass and DQ become available.
                    EnterWaitingForMatchPreview();
                }
                else if (this.MatchState == MatchStateType.PrestartingTO)
                {
                    EnterWaitingForMatchPreviewTO();
                }
            }
        }

        private void prestart_ProgressChanged(object sender, ProgressChangedEventArgs args)
        {
            logger.LogDebug("prestart_ProgressChanged");
        }

        private Boolean AlliancesAndFieldReady()
        {
            return AlliancesReady() && FieldReady();
        }

        /// <summary>
        /// Both alliance ready flags must be set. Without a play view, the result is false.
        /// </summary>
        private Boolean AlliancesReady()
        {
            Boolean result = false;

            if (MatchPlayViewModel != null)
            {
                if (MatchPlayViewModel.BlueAllianceReady &&
                    MatchPlayViewModel.RedAllianceReady)
                {
                    result = true;
                }
            }

            return result;
        }

        private Boolean FieldReady()
        {
            return true;
        }

        public MatchModeType MatchMode
        {
            get
            {
                return this.matchMode;
            }
            set
            {
                logger.LogDebug($"MatchMode changing from {this.matchMode} to {value}");
                this.matchMode = value;
            }
        }

        /// <summary>
        /// An unchanged value does nothing. A new value is broadcast to the FTA, field monitor and
        /// local hubs before it is stored, and is then used to restyle the play view and refresh
        /// the commands.
        /// </summary>
        public MatchStateType MatchState
        {
            get
            {
                return this.matchState;
            }
            set
            {
                if (this.matchState != value)
                {
                    logger.LogDebug($"MatchState changing from {this.matchState} to {value}");
                    MatchStatusInfo matchStatusInfo = null;
                    // Without a play view model, peers receive level None with match and play
                    // number zero instead of the live values.
                    if (MatchPlayViewModel != null)
                    {
                        // The level is read live from the system service, so a test match
                        // broadcasts the active level rather than CurrentLevel's None.
                        matchStatusInfo = new MatchStatusInfo(value, systemService(currentFieldType, primaryFieldUri).CurrentlyActiveTournamentLevel,
                            MatchPlayViewModel.MatchNumber, MatchPlayViewModel.PlayNumber);
                    }
                    else
                    {
                        matchStatusInfo = new MatchStatusInfo(value, TournamentLevel.None, 0, 0);
                    }
                    this.ftaHubClient.MatchStatusInfoChanged(matchStatusInfo);
                    this.fieldMonitorHubClient.MatchStatusInfoChanged(matchStatusInfo);
                    this.hubClient.MatchStatusInfoChanged(matchStatusInfo);

                    // The field changes only after all three broadcasts, so anything reading
                    // MatchState during them still sees the old value.
                    this.matchState = value;

                    if (this.MatchPlayViewModel != null)
                    {
                        this.MatchPlayViewModel.UpdateButtonStylesAndText(this.matchState);
                    }
                    RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Runs the managed cleanup and suppresses finalization, since nothing is left for the
        /// finalizer to do.
        /// </summary>
        public void Dispose()
        {
            // Calls the protected version that expects a True
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        ~MatchController()
        {
            // Calls the protected version that expects a False
            Dispose(false);
        }

        /// <summary>
        /// Only the disposing path removes hub subscriptions. The finalizer path touches no managed
        /// objects, which may already be finalized.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                PrimaryFieldHubClientDisposeHandlers();
                SecondaryFieldHubClientDisposeHandlers();
                HubClientDisposeHandlers();
                FieldMonitorHubClientDisposeHandlers();
                FTAHubClientDisposeHandlers();
            }
        }
    }
}
