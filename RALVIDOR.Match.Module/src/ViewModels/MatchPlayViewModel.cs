/*
 * Backs a match-play screen by holding two alliances of three station view models, plus the match
 * number, scores, readiness and card flags, and button labels and styles that a view binds to. The
 * constructor registers the instance with the match controller and attaches the controller's
 * handler to its own PropertyChanged, so every property set here also reaches the controller.
 * Nearly every command is taken directly from the controller. The public methods map a match state
 * to button labels, styles and drop-down enablement, and clear station flags, team numbers and
 * scores. Each nested StationViewModel reports when its readiness changes, and the parent turns
 * that into alliance-level ready notifications and forwards bypass changes under a composite
 * property name.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using Microsoft.Extensions.Logging;
using Prism.Mvvm;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace RALVIDOR.Match.Module.ViewModels
{
    /// <summary>
    /// Bindable view model that aggregates six station view models and mirrors controller state as
    /// bindable properties; most state changes are pushed in through its public setters and
    /// methods.
    /// </summary>
    public class MatchPlayViewModel : BindableBase, IMatchPlayViewModel
    {
        /// <summary>
        /// Button labels. UpdateButtonStylesAndText switches each button between its start label
        /// and its cancel label, and the backing fields below start on the start labels.
        /// </summary>
        static readonly string PRESTART_START = "Prestart";
        static readonly string PRESTART_START_ENTERTEAMS = "Prestart Enter Teams";
        static readonly string PRESTART_CANCEL = "Prestart Cancel";
        static readonly string MATCH_START = "Match Start";
        static readonly string MATCH_CANCEL = "Abort Match";
        static readonly string TIMEOUT_START = "Timeout Start";
        static readonly string TIMEOUT_CANCEL = "Timeout Cancel";

        #region Commands
        /// <summary>
        /// All commands except EventCommand are the controller's own command instances, copied in
        /// the constructor; their CanExecute is read by UpdateButtonStylesAndText to enable the
        /// drop-down buttons.
        /// </summary>
        public ICommand PreStartOrCancelCommand { get; private set; }
        public ICommand MatchStartOrCancelCommand { get; private set; }
        public ICommand ShowMatchPreviewCommand { get; private set; }
        public ICommand SetAudienceDisplayCommand { get; private set; }
        public ICommand CommitCommand { get; private set; }
        public ICommand CommitCommandWithComment { get; private set; }
        public ICommand PostResultsCommand { get; private set; }
        public ICommand PostResultsWithoutDisplayCommand { get; private set; }
        public ICommand TimeoutStartOrCancelCommand { get; private set; }
        public ICommand TimeoutStartWithoutDisplayCommand { get; private set; }
        public ICommand CardCommand { get; private set; }
        public ICommand EStopCommand { get; private set; }
        public ICommand EventCommand { get; private set; }
        public ICommand TabControlLoadedCommand { get; private set; }
        public ICommand TabSelectionChangedCommand { get; private set; }
        public ICommand ResetNetworkCommand { get; private set; }
        public ICommand ResetNetworkWithTeamChangeCommand { get; private set; }
        #endregion

        #region Stations
        /// <summary>
        /// Station view models, assigned only in the two-parameter constructor; the private setters
        /// keep any other code from replacing them after their PropertyChanged handlers are
        /// attached.
        /// </summary>
        public IStationViewModel BlueStation1 { get; private set; }
        public IStationViewModel BlueStation2 { get; private set; }
        public IStationViewModel BlueStation3 { get; private set; }
        public IStationViewModel RedStation1 { get; private set; }
        public IStationViewModel RedStation2 { get; private set; }
        public IStationViewModel RedStation3 { get; private set; }
        #endregion

        #region Properties
        /// <summary>
        /// Read-through to the controller's game-specific controller with no backing field, so this
        /// class raises no change notification when that value changes.
        /// </summary>
        public string GameSpecificDetailsTabHeader
        {
            get
            {
                return controller.GameGenericMatchController.GameSpecificDetailsTabHeader;
            }
        }

        public Visibility GameSpecificDetailsTabVisibility
        {
            get
            {
                return controller.GameGenericMatchController.GameSpecificDetailsTabVisibility;
            }
        }

        private bool teamsCanBeReplaced;
        public bool TeamsCanBeReplaced
        {
            get { return teamsCanBeReplaced; }
            set { SetProperty(ref teamsCanBeReplaced, value); }
        }

        /// <summary>
        /// Separate disqualify permissions for stations 1 and 3 versus station 2; this class only
        /// stores them for binding.
        /// </summary>
        private bool teamsCanBeDQ_Station1and3;
        public bool TeamsCanBeDQ_Station1and3
        {
            get { return teamsCanBeDQ_Station1and3; }
            set { SetProperty(ref teamsCanBeDQ_Station1and3, value); }
        }

        private bool teamsCanBeDQ_Station2;
        public bool TeamsCanBeDQ_Station2
        {
            get { return teamsCanBeDQ_Station2; }
            set { SetProperty(ref teamsCanBeDQ_Station2, value); }
        }

        private bool teamsCanBeBypassed;
        public bool TeamsCanBeBypassed
        {
            get { return teamsCanBeBypassed; }
            set { SetProperty(ref teamsCanBeBypassed, value); }
        }

        /// <summary>
        /// Setting this also copies the value to CanEStop on all six stations, so it relies on the
        /// stations existing; only the two-parameter constructor creates them.
        /// </summary>
        private bool teamsCanBeEStopped;
        public bool TeamsCanBeEStopped
        {
            get { return teamsCanBeEStopped; }
            set
            {
                // Per-station CanEStop is assigned even when SetProperty reports no change, so the
                // stations are resynchronised on every set.
                SetProperty(ref teamsCanBeEStopped, value);

                BlueStation1.CanEStop = value;
                BlueStation2.CanEStop = value;
                BlueStation3.CanEStop = value;
                RedStation1.CanEStop = value;
                RedStation2.CanEStop = value;
                RedStation3.CanEStop = value;
            }
        }

        /// <summary>
        /// Collapsed by default; the backing field is named differently from the property but is
        /// used only here.
        /// </summary>
        private Visibility debugTagVisibility = Visibility.Collapsed;
        public Visibility DebugTabVisibility
        {
            get { return debugTagVisibility; }
            set { SetProperty(ref debugTagVisibility, value); }
        }

        /// <summary>
        /// Plain bindable values with no validation; any integer, including negatives, is stored as
        /// given.
        /// </summary>
        private int timeLeft;
        public int TimeLeft
        {
            get { return timeLeft; }
            set { SetProperty(ref timeLeft, value); }
        }

        private int matchNumber;
        public int MatchNumber
        {
            get { return matchNumber; }
            set { SetProperty(ref matchNumber, value); }
        }

        private string matchDescription;
        public string MatchDescription
        {
            get { return matchDescription; }
            set { SetProperty(ref matchDescription, value); }
        }

        private int playNumber;
        public int PlayNumber
        {
            get { return playNumber; }
            set { SetProperty(ref playNumber, value); }
        }

        /// <summary>
        /// Each set writes a trace log entry before SetProperty runs, so repeated identical values
        /// are logged even though no change notification follows.
        /// </summary>
        private int blueTotalScore;
        public int BlueTotalScore
        {
            get { return blueTotalScore; }
            set
            {
                logger.LogTrace("BlueTotalScore: {0}", value);

                SetProperty(ref blueTotalScore, value);
            }
        }

        private int redTotalScore;
        public int RedTotalScore
        {
            get { return redTotalScore; }
            set
            {
                logger.LogTrace("RedTotalScore: {0}", value);

                SetProperty(ref redTotalScore, value);
            }
        }

        /// <summary>
        /// Computed with no backing field. A change is announced only by Station_PropertyChanged
        /// when a station of this alliance raises IsReady, so views stay current without polling.
        /// </summary>
        public bool BlueAllianceReady { get => BlueStation1.IsReady && BlueStation2.IsReady && BlueStation3.IsReady; }
        public bool RedAllianceReady { get => RedStation1.IsReady && RedStation2.IsReady && RedStation3.IsReady; }
        
        private bool scoreReady;
        public bool ScoreReady
        {
            get { return scoreReady; }
            set { SetProperty(ref scoreReady, value); }
        }

        /// <summary>
        /// True when any of the six stations has a card other than None; only Card counts here, not
        /// CardCarry.
        /// </summary>
        public bool CardsHaveBeenIssued
        {
            get { return BlueAllianceHasCard || RedAllianceHasCard; }
        }

        public bool RedAllianceHasCard
        {
            get { return RedStation1.Card != CardStatusType.None ||
                    RedStation2.Card != CardStatusType.None ||
                    RedStation3.Card != CardStatusType.None; }
        }
        public bool BlueAllianceHasCard
        {
            get { return BlueStation1.Card != CardStatusType.None ||
                 BlueStation2.Card != CardStatusType.None ||
                 BlueStation3.Card != CardStatusType.None; }
        }

        private bool refDone;
        public bool RefDone
        {
            get { return refDone; }
            set { SetProperty(ref refDone, value); }
        }

        private bool headRefReview;
        public bool HeadRefReview
        {
            get { return headRefReview; }
            set
            {
                SetProperty(ref headRefReview, value);
            }
        }

        /// <summary>
        /// Starts on the normal prestart label; UpdateButtonStylesAndText later picks the test-mode
        /// label when the controller is in test mode.
        /// </summary>
        private string preStartButtonText = PRESTART_START;
        public string PreStartButtonText
        {
            get { return preStartButtonText; }
            set { SetProperty(ref preStartButtonText, value); }
        }

        private FCUIButtonStyleType preStartButtonStyle;
        public FCUIButtonStyleType PreStartButtonStyle
        {
            get { return preStartButtonStyle; }
            set { SetProperty(ref preStartButtonStyle, value); }
        }

        private bool preStartDropDownButtonIsEnabled;
        public bool PreStartDropDownButtonIsEnabled
        {
            get { return preStartDropDownButtonIsEnabled; }
            set { SetProperty(ref preStartDropDownButtonIsEnabled, value); }
        }

        private FCUIButtonStyleType setAudienceDisplayButtonStyle;
        public FCUIButtonStyleType SetAudienceDisplayButtonStyle
        {
            get { return setAudienceDisplayButtonStyle; }
            set { SetProperty(ref setAudienceDisplayButtonStyle, value); }
        }

        private string matchStartButtonText = MATCH_START;
        public string MatchStartButtonText
        {
            get { return matchStartButtonText; }
            set { SetProperty(ref matchStartButtonText, value); }
        }

        private FCUIButtonStyleType matchStartButtonStyle;
        public FCUIButtonStyleType MatchStartButtonStyle
        {
            get { return matchStartButtonStyle; }
            set { SetProperty(ref matchStartButtonStyle, value); }
        }

        private FCUIButtonStyleType matchPreviewButtonStyle;
        public FCUIButtonStyleType MatchPreviewButtonStyle
        {
            get { return matchPreviewButtonStyle; }
            set { SetProperty(ref matchPreviewButtonStyle, value); }
        }

        private FCUIButtonStyleType commitButtonStyle;
        public FCUIButtonStyleType CommitButtonStyle
        {
            get { return commitButtonStyle; }
            set { SetProperty(ref commitButtonStyle, value); }
        }

        private bool commitDropDownButtonIsEnabled;
        public bool CommitDropDownButtonIsEnabled
        {
            get { return commitDropDownButtonIsEnabled; }
            set { SetProperty(ref commitDropDownButtonIsEnabled, value); }
        }

        private bool postResultsDropDownButtonIsEnabled;
        public bool PostResultsDropDownButtonIsEnabled
        {
            get { return postResultsDropDownButtonIsEnabled; }
            set { SetProperty(ref postResultsDropDownButtonIsEnabled, value); }
        }

        private string timeoutButtonText = TIMEOUT_START;
        public string TimeoutButtonText
        {
            get { return timeoutButtonText; }
            set { SetProperty(ref timeoutButtonText, value); }
        }

        private bool timeoutDropDownButtonIsEnabled;
        public bool TimeoutDropDownButtonIsEnabled
        {
            get { return timeoutDropDownButtonIsEnabled; }
            set { SetProperty(ref timeoutDropDownButtonIsEnabled, value); }
        }

        /// <summary>
        /// Controller and logger are null when the parameterless constructor is used, so members
        /// that touch them need the two-parameter constructor.
        /// </summary>
        private IMatchController controller;
        ILogger logger;
        #endregion Properties

        #region Public methods
        /// <summary>
        /// Parameterless constructor leaves the stations, commands, controller and logger unset.
        /// </summary>
        public MatchPlayViewModel()
        {
        }

        /// <summary>
        /// Wiring order: the controller gets a reference to this instance and a subscription to its
        /// PropertyChanged before any station exists, so station-driven notifications raised later
        /// all reach the controller.
        /// </summary>
        public MatchPlayViewModel(IMatchController controllerParam, ILogger<MatchPlayViewModel> loggerParam)
        {
            logger = loggerParam;
            controller = controllerParam;

            // Back-reference lets the controller push state into this view model directly.
            controller.MatchPlayViewModel = this;
            this.PropertyChanged += controller.matchPlayViewModel_PropertyChanged;

            // Each station shares the controller and logger, and its PropertyChanged is routed to
            // Station_PropertyChanged so alliance readiness and bypass changes surface at this
            // level.
            BlueStation1 = new StationViewModel(AllianceType.Blue, StationType.Station1, controller, logger);
            BlueStation1.PropertyChanged += Station_PropertyChanged;
            BlueStation2 = new StationViewModel(AllianceType.Blue, StationType.Station2, controller, logger);
            BlueStation2.PropertyChanged += Station_PropertyChanged;
            BlueStation3 = new StationViewModel(AllianceType.Blue, StationType.Station3, controller, logger);
            BlueStation3.PropertyChanged += Station_PropertyChanged;
            RedStation1 = new StationViewModel(AllianceType.Red, StationType.Station1, controller, logger);
            RedStation1.PropertyChanged += Station_PropertyChanged;
            RedStation2 = new StationViewModel(AllianceType.Red, StationType.Station2, controller, logger);
            RedStation2.PropertyChanged += Station_PropertyChanged;
            RedStation3 = new StationViewModel(AllianceType.Red, StationType.Station3, controller, logger);
            RedStation3.PropertyChanged += Station_PropertyChanged;

            // The only command created here; view lifecycle events arrive as a string parameter.
            EventCommand = new Prism.Commands.DelegateCommand<string>(OnEventCommand);

            TabSelectionChangedCommand = controllerParam.TabSelectionChangedCommand;
            TabControlLoadedCommand = controllerParam.TabControlLoadedCommand;
            CardCommand = controllerParam.CardCommand;
            EStopCommand = controllerParam.EStopCommand;
            PreStartOrCancelCommand = controllerParam.PreStartOrCancelCommand;
            ResetNetworkCommand = controllerParam.ResetNetworkCommand;
            ResetNetworkWithTeamChangeCommand = controllerParam.ResetNetworkWithTeamChangeCommand;
            MatchStartOrCancelCommand = controllerParam.MatchStartOrCancelCommand;
            ShowMatchPreviewCommand = controllerParam.ShowMatchPreviewCommand;
            SetAudienceDisplayCommand = controllerParam.SetAudienceDisplayCommand;
            CommitCommand = controllerParam.CommitCommand;
            // Read from the field rather than the parameter; both refer to the same controller at
            // this point.
            CommitCommandWithComment = controller.CommitCommandWithComment;
            PostResultsCommand = controllerParam.PostResultsCommand;
            PostResultsWithoutDisplayCommand = controllerParam.PostResultsWithoutDisplayCommand;
            TimeoutStartOrCancelCommand = controllerParam.TimeoutStartOrCancelCommand;
            TimeoutStartWithoutDisplayCommand = controllerParam.TimeoutStartWithoutDisplayCommand;
        }

        /// <summary>
        /// Logs the three known lifecycle names at trace level, then notifies the controller after
        /// the switch regardless of which name arrived; an unrecognised name is not logged but
        /// still reaches the controller.
        /// </summary>
        private void OnEventCommand(string param)
        {
            switch (param)
            {
                case "Initialized":
                    logger.LogTrace($"OnEventCommand {param}");
                    break;
                case "Loaded":
                    logger.LogTrace($"OnEventCommand {param}");
                    break;
                case "Unloaded":
                    logger.LogTrace($"OnEventCommand {param}");
                    break;
            }

            controller.OnMatchPlayViewLoaded();
        }

        /// <summary>
        /// The sender is cast to the concrete StationViewModel, so it must be one of the stations
        /// created in the constructor.
        /// </summary>
        void Station_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            StationViewModel station = (StationViewModel)sender;
            switch (e.PropertyName)
            {
                // A station's IsReady change becomes a change of the matching alliance's computed
                // ready property, which re-reads all three stations.
                case "IsReady":
                    switch (station.Alliance)
                    {
                        case AllianceType.Red:
                            RaisePropertyChanged("RedAllianceReady");
                            break;
                        case AllianceType.Blue:
                            RaisePropertyChanged("BlueAllianceReady");
                            break;
                    }
                    break;
                // For example, Blue station 2 produces the property name
                // "Blue:Station2:IsBypassed", which the controller's handler receives through this
                // object's PropertyChanged.
                case "IsBypassed":
                    // forward the event up
                    OnPropertyChanged($"{station.Alliance}:{station.Station}:{e.PropertyName}");
                    break;
            }
        }

        /// <summary>
        /// Maps a match state to button labels and styles through five independent switches, then
        /// refreshes drop-down enablement. Example: WaitingForMatchStart gives the prestart cancel
        /// label with ExceptionFlow, clears ScoreReady and RefDone, shows Match Start with
        /// AlternateFlow and an ExceptionFlow preview button, and shows Timeout Start;
        /// CommitButtonStyle is left unchanged.
        /// </summary>
        public void UpdateButtonStylesAndText(MatchStateType param)
        {
            switch (param)
            {
                // Every prestart-related waiting state, including the timeout variants, turns the
                // prestart button into a cancel button and clears the score and referee flags.
                case MatchStateType.Prestarting:
                case MatchStateType.PrestartingTO:
                case MatchStateType.WaitingForSetAudience:
                case MatchStateType.WaitingForSetAudienceTO:
                case MatchStateType.WaitingForMatchReady:
                case MatchStateType.WaitingForMatchStart:
                case MatchStateType.WaitingForMatchPreview:
                case MatchStateType.WaitingForMatchPreviewTO:
                    PreStartButtonText = PRESTART_CANCEL;
                    PreStartButtonStyle = FCUIButtonStyleType.ExceptionFlow;
                    ScoreReady = false;
                    RefDone = false;
                    break;
                default:
                    // Outside prestart the label depends on the controller's match mode; Test mode
                    // shows the enter-teams variant.
                    PreStartButtonText = controller.MatchMode == RALVIDOR.Base.Enums.MatchModeType.Test ? PRESTART_START_ENTERTEAMS : PRESTART_START;
                    PreStartButtonStyle = FCUIButtonStyleType.PrimaryFlow;
                    break;
            }

            switch (param)
            {
                // Game-specific data and the auto, transition and teleop phases offer an abort;
                // every other state offers a start.
                case MatchStateType.GameSpecificData:
                case MatchStateType.MatchAuto:
                case MatchStateType.MatchTransition:
                case MatchStateType.MatchTeleop:
                    MatchStartButtonText = MATCH_CANCEL;
                    MatchStartButtonStyle = FCUIButtonStyleType.PrimaryFlowHazard;
                    break;
                default:
                    MatchStartButtonText = MATCH_START;
                    MatchStartButtonStyle = FCUIButtonStyleType.AlternateFlow;
                    break;
            }

            // Only these four states set the preview style; in all other states the preview button
            // keeps whatever style it had last.
            switch (param)
            {
                case MatchStateType.WaitingForMatchReady:
                case MatchStateType.WaitingForMatchStart:
                    MatchPreviewButtonStyle = FCUIButtonStyleType.ExceptionFlow;
                    break;
                case MatchStateType.WaitingForMatchPreview:
                case MatchStateType.WaitingForMatchPreviewTO:
                    MatchPreviewButtonStyle = FCUIButtonStyleType.PrimaryFlow;
                    break;
            }

            switch (param)
            {
                // Only the three TO waiting states show the timeout cancel label; PrestartingTO is
                // not among them and falls to the start label.
                case MatchStateType.WaitingForPrestartTO:
                case MatchStateType.WaitingForSetAudienceTO:
                case MatchStateType.WaitingForMatchPreviewTO:
                    TimeoutButtonText = TIMEOUT_CANCEL;
                    break;
                default:
                    TimeoutButtonText = TIMEOUT_START;
                    break;
            }

            // Commit style is set only in WaitingForCommit and is otherwise left as it was.
            switch (param)
            {
                case MatchStateType.WaitingForCommit:
                    CommitButtonStyle = FCUIButtonStyleType.PrimaryFlow;
                    break;
            }

            // Enablement reads the controller commands' CanExecute at call time, so it reflects
            // controller state as of this call and is not refreshed on its own later.
            PreStartDropDownButtonIsEnabled = PreStartOrCancelCommand.CanExecute(null);
            CommitDropDownButtonIsEnabled = CommitCommand.CanExecute(null);
            PostResultsDropDownButtonIsEnabled = PostResultsCommand.CanExecute(null);
            TimeoutDropDownButtonIsEnabled = TimeoutStartOrCancelCommand.CanExecute(null);
        }

        /// <summary>
        /// A null team number makes each station display its test team label in gray and makes
        /// DSConfig fall back to the test team number.
        /// </summary>
        public void ResetTeamNumbers()
        {
            BlueStation1.TeamNumber = null;
            BlueStation2.TeamNumber = null;
            BlueStation3.TeamNumber = null;
            RedStation1.TeamNumber = null;
            RedStation2.TeamNumber = null;
            RedStation3.TeamNumber = null;
        }

        /// <summary>
        /// Reset robot states when leaving prestart
        /// </summary>
        public void ResetStations()
        {
            // Clears bypass, disqualification, card and e-stop on each station; CardCarry, link
            // and status values are left as they are.
            ResetStation(BlueStation1);
            ResetStation(BlueStation2);
            ResetStation(BlueStation3);
            ResetStation(RedStation1);
            ResetStation(RedStation2);
            ResetStation(RedStation3);

            // Turning this off also pushes CanEStop = false to all six stations.
            TeamsCanBeEStopped = false;
        }

        public void ResetScores()
        {
            BlueTotalScore = 0;
            RedTotalScore = 0;
        }

        /// <summary>
        /// Bypass is cleared before disqualification; clearing disqualification never re-sets
        /// bypass, because the IsDisqualified setter forces bypass only when it becomes true.
        /// </summary>
        private void ResetStation(IStationViewModel stationParam)
        {
            stationParam.IsBypassed = false;
            stationParam.IsDisqualified = false;
            stationParam.Card = CardStatusType.None;
            stationParam.IsEStopPressed = false;
        }
        #endregion

        /// <summary>
        /// Per-station state for one alliance position: team identity, link and driver-station
        /// status, bypass, disqualification, cards and e-stop. Readiness is derived from these and
        /// announced only when it actually changes.
        /// </summary>
        public class StationViewModel : BindableBase, IStationViewModel
        {
            #region Properties

            private IMatchController controller;
            ILogger logger;

            /// <summary>
            /// Black while a real team number is set, gray while a test team label is shown.
            /// </summary>
            private Brush foreground = Brushes.Black;

            private string teamNumberDisplay;
            private int? teamNumber;

            MonitorStatusType monitorStatus;

            bool isBypassed;
            bool isDisqualified;

            /// <summary>
            /// Card feeds CardsHaveBeenIssued on the parent, while CardCarry is what DSConfig
            /// passes on to the driver-station configuration.
            /// </summary>
            CardStatusType cardCarry;
            CardStatusType card;

            WPAKeyStatusType? wpaKeyStatus;
            /// <summary>
            /// DSLinkActive is stored separately from LinkActive; only LinkActive takes part in
            /// IsReady and CanBeEnabled.
            /// </summary>
            bool dSLinkActive;

            bool isEStopPressed;
            bool isEStopped;
            string eStopSource;
            bool canEStop;

            bool linkActive;

            bool isEnabled;
            bool isAuto;

            DSStationStatus stationStatus;

            string error;
            #endregion

            #region Public Methods
            /// <summary>
            /// Alliance and station fix the test team number and the composite name used when
            /// bypass changes are forwarded.
            /// </summary>
            public StationViewModel(AllianceType allianceParam, StationType stationParam, IMatchController controllerParam, ILogger loggerParam)
            {
                controller = controllerParam;
                logger = loggerParam;

                this.Alliance = allianceParam;
                this.Station = stationParam;
            }
            #endregion

            #region Properties
            #region Description_Properties
            public AllianceType Alliance { get; set; }
            public StationType Station { get; set; }
            public string WPAKey { get; set; }
            public int? AllianceNumber { get; set; }
            public MonitorStatusType MonitorStatus { get { return monitorStatus; } set { SetProperty(ref monitorStatus, value); } }
            #endregion Description_Properties

            #region Link_Properties

            /// <summary>
            /// Bypass wins over everything, then a pressed e-stop blocks readiness, then an active
            /// link with Good status is required. Example: bypassed with the e-stop pressed is
            /// ready; not bypassed, link active but status not Good is not ready.
            /// </summary>
            public bool IsReady
            {
                get
                {
                    if (IsBypassed)
                    {
                        return true;
                    }

                    if (IsEStopPressed)
                    {
                        return false;
                    }

                    if (LinkActive && StationStatus == DSStationStatus.Good)
                    {
                        return true;
                    }

                    return false;
                }
            }

            /// <summary>
            /// Unlike IsReady, a bypassed station can never be enabled, and station status is not
            /// checked. Example: link active, not bypassed, e-stop released gives true even when
            /// status is not Good.
            /// </summary>
            public bool CanBeEnabled
            {
                get
                {
                    if (IsEStopPressed)
                    {
                        return false;
                    }

                    if (IsBypassed)
                    {
                        return false;
                    }

                    if (LinkActive)
                    {
                        return true;
                    }

                    return false;
                }
            }

            public string TeamNumberDisplay
            {
                get { return teamNumberDisplay; }
                set { SetProperty(ref teamNumberDisplay, value); }
            }

            public Brush Foreground
            {
                get { return foreground; }
                set { SetProperty(ref foreground, value); }
            }

            /// <summary>
            /// Stores the value without raising a notification for TeamNumber itself; only
            /// TeamNumberDisplay and Foreground announce the change.
            /// </summary>
            public int? TeamNumber
            {
                get { return teamNumber; }
                set
                {
                    teamNumber = value;
                    if (teamNumber != null)
                    {
                        TeamNumberDisplay = TeamNumber.Value.ToString();
                        Foreground = Brushes.Black;
                    }
                    else
                    {
                        // With no team assigned, the display shows the test team number derived
                        // from alliance, station and the controller's test robot group.
                        TeamNumberDisplay = $"Test {TestTeamNumber}";
                        Foreground = Brushes.Gray;
                    }
                }
            }

            /// <summary>
            /// Blue stations 1 to 3 map to 1 to 3 and Red stations 1 to 3 to 4 to 6, then the
            /// controller's test robot group adds 10 to 50. Example: Red station 2 in group 21_26
            /// gives 5 + 20 = 25; any other group adds nothing, giving 1 to 6.
            /// </summary>
            public int TestTeamNumber
            {
                get
                {
                    // Stays 0 for an alliance or station value not listed, so the result is then
                    // just the group offset.
                    int teamNum = 0;

                    switch (Alliance)
                    {
                        case AllianceType.Red:
                            switch (Station)
                            {
                                case StationType.Station1:
                                    teamNum = 4;
                                    break;
                                case StationType.Station2:
                                    teamNum = 5;
                                    break;
                                case StationType.Station3:
                                    teamNum = 6;
                                    break;
                            }
                            break;
                        case AllianceType.Blue:
                            switch (Station)
                            {
                                case StationType.Station1:
                                    teamNum = 1;
                                    break;
                                case StationType.Station2:
                                    teamNum = 2;
                                    break;
                                case StationType.Station3:
                                    teamNum = 3;
                                    break;
                            }
                            break;
                    }

                    // Read on every access, so a change of the controller's group shows up the
                    // next time this property is read.
                    switch (controller.TestRobotsGroup)
                    {
                        case TestRobotsGroupType.TestRobotsGroup11_16:
                            teamNum += 10;
                            break;
                        case TestRobotsGroupType.TestRobotsGroup21_26:
                            teamNum += 20;
                            break;
                        case TestRobotsGroupType.TestRobotsGroup31_36:
                            teamNum += 30;
                            break;
                        case TestRobotsGroupType.TestRobotsGroup41_46:
                            teamNum += 40;
                            break;
                        case TestRobotsGroupType.TestRobotsGroup51_56:
                            teamNum += 50;
                            break;
                        default:
                            break;
                    }

                    return teamNum;
                }
            }

            /// <summary>
            /// Readiness is captured before the change and compared after it, so IsReady is raised
            /// only when bypass actually flips readiness. Example: with the e-stop pressed,
            /// bypassing turns IsReady from false to true and raises it; with a good link it stays
            /// true and nothing extra is raised.
            /// </summary>
            public bool IsBypassed
            {
                get { return isBypassed; }
                set
                {
                    bool preValue = IsReady;
                    if (SetProperty(ref isBypassed, value))
                    {
                        if (preValue != IsReady)
                        {
                            RaisePropertyChanged("IsReady");
                        }
                    }
                }
            }

            /// <summary>
            /// Becoming disqualified forces bypass on; clearing disqualification leaves bypass as
            /// it is, so it must be cleared separately.
            /// </summary>
            public bool IsDisqualified
            {
                get { return isDisqualified; }
                set
                {
                    SetProperty(ref isDisqualified, value);

                    if (isDisqualified)
                    {
                        IsBypassed = true;
                    }
                }
            }

            public CardStatusType CardCarry
            {
                get { return cardCarry; }
                set { SetProperty(ref cardCarry, value); }
            }

            public CardStatusType Card
            {
                get { return card; }
                set { SetProperty(ref card, value); }
            }
            
            public WPAKeyStatusType? WPAKeyStatus
            {
                get { return wpaKeyStatus; }
                set { SetProperty(ref wpaKeyStatus, value); }
            }

            public bool DSLinkActive
            {
                get { return dSLinkActive; }
                set { SetProperty(ref dSLinkActive, value); }
            }
            #endregion Link_Properties

            #region ESTOP_Properties

            /// <summary>
            /// Same before-and-after readiness comparison as IsBypassed; while bypassed, pressing
            /// the e-stop does not change IsReady and raises nothing extra.
            /// </summary>
            public bool IsEStopPressed
            {
                get { return isEStopPressed; }
                set
                {
                    bool preValue = IsReady;
                    if (SetProperty(ref isEStopPressed, value))
                    {
                        if (preValue != IsReady)
                        {
                            OnPropertyChanged(() => IsReady);
                        }
                    }
                }
            }

            public bool IsEStopped
            {
                get { return isEStopped; }
                set { SetProperty(ref isEStopped, value); }
            }

            public string EStopSource
            {
                get { return eStopSource; }
                set { SetProperty(ref eStopSource, value); }
            }
            #endregion ESTOP_Properties

            #region Match_Control_Properties
            public bool CanEStop
            {
                get { return canEStop; }
                set { SetProperty(ref canEStop, value); }
            }

            public void EStop(string source)
            {
            }

            /// <summary>
            /// Raises IsReady only when the link change flips readiness, for example a link drop on
            /// a station whose status is Good.
            /// </summary>
            public bool LinkActive
            {
                get { return linkActive; }
                set
                {
                    bool preValue = IsReady;
                    if (SetProperty(ref linkActive, value))
                    {
                        if (preValue != IsReady)
                        {
                            RaisePropertyChanged("IsReady");
                        }
                    }
                }
            }

            /// <summary>
            /// Unlike the other readiness inputs, any real change of status raises IsReady without
            /// checking whether readiness actually changed.
            /// </summary>
            public DSStationStatus StationStatus
            {
                get { return stationStatus; }
                set
                {
                    if (SetProperty(ref stationStatus, value))
                    {
                        RaisePropertyChanged("IsReady");
                    }
                }
            }

            public bool IsEnabled
            {
                get { return isEnabled; }
                set { SetProperty(ref isEnabled, value); }
            }

            public bool IsAuto
            {
                get { return isAuto; }
                set { SetProperty(ref isAuto, value); }
            }
            #endregion Match_Control_Properties
            
            /// <summary>
            /// Builds a new configuration object on every read from current values. With no team
            /// number it uses the test team number, marks it as a test robot and builds the key
            /// from a fixed prefix and that number; a real team with an empty WPAKey gets the same
            /// kind of key. Example: unassigned Blue station 3 in group 11_16 yields team 13.
            /// </summary>
            public IDriverStationConfig DSConfig
            {
                get {
                    int team = 0;
                    bool testTeam = false;
                    string wpakey = string.Empty;

                    if(TeamNumber == null)
                    {
                        testTeam = true;
                        team = TestTeamNumber;
                        wpakey = $"ZZZZZZZ{team}";
                    }
                    else
                    {
                        team = TeamNumber.Value;
                        if(string.IsNullOrEmpty(WPAKey))
                        {
                            wpakey = $"ZZZZZZZ{team}";
                        }
                        else
                        {
                            wpakey = WPAKey;
                        }
                    }

                    DriverStationConfig dsCfg = new DriverStationConfig
                    {
                        Alliance = Alliance,
                        Station = Station,
                        TeamNumber = team,
                        WPAKey = wpakey,
                        IsBypassed = IsBypassed,
                        IsDisqualified = IsDisqualified,
                        IsTestRobot = testTeam,
                        CardCarry = CardCarry,
                    };

                    // A null key status leaves the configuration's own default for WPAKeyStatus in
                    // place.
                    if(WPAKeyStatus != null)
                    {
                        dsCfg.WPAKeyStatus = WPAKeyStatus.Value;
                    }

                    return dsCfg;
                }
            }

            public string Error
            {
                get { return error; }
                set { SetProperty(ref error, value); }
            }
            #endregion

        }

    }
}
