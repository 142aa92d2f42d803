using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Autofac;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Regions;
using RALVIDOR.Audience.Module.GameSpecific;
using RALVIDOR.Audience.Module.GameSpecific.controls;
using RALVIDOR.Audience.Module.GameSpecific.ViewModels;
using RALVIDOR.Audience.Module.GameSpecific.Views;
using RALVIDOR.Audience.Module.ViewModels;
using RALVIDOR.Audience.Module.Views;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Interfaces;

namespace RALVIDOR.Audience.Module.Controllers
{
    /// <summary>
    /// Central controller of the audience display. It follows the infrastructure hub (video switch,
    /// match status and timer, match results, awards, alliance selection, schedule) and puts the
    /// matching screen, filled from the audience REST services, into the shell's display regions.
    /// It also runs the configuration window, whose tabs are saved per machine through the settings
    /// service.
    /// </summary>
    public class AudienceController : IAudienceController
    {
        private readonly IInfrastructureHubClient hubClient;
        private readonly IRegionManager regionManager;
        private readonly IAudienceShellController shellController;
        private readonly ISettingsDataService settingsService;
        private readonly ISystemBaseDataService systemBaseDataService;
        private readonly IAudienceDataService audienceDataService;
        private readonly IAudienceGameSpecificDataService gameSpecificDataService;
        private readonly IAudienceOBSService obsService;
        private readonly IGameGenericAudienceController gameController;
        private readonly ILifetimeScope scope;
        private readonly ILogger logger;
        private readonly ILogger<AudienceConfigViewModel> configLogger;

        private readonly RTSHeaderViewModel header = new RTSHeaderViewModel();
        private readonly RTSHeaderViewModel timeoutHeader = new RTSHeaderViewModel();
        private VideoSwitchOptions currentOption = VideoSwitchOptions.Background;
        private MatchStatusInfo matchStatus;
        private ushort matchTime;
        private AudienceShowMatchResult lastResult;
        private AudienceShowAwardAssignment lastAward;
        private vlcControlPersistentData vlcPersistentData;

        private AudienceConfig configView;
        private AudienceConfig_GeneralViewModel generalViewModel;
        private AudienceConfig_GraphicsViewModel graphicsViewModel;
        private AudienceConfig_VideoViewModel videoViewModel;
        private AudienceConfig_NDIViewModel ndiViewModel;

        public AudienceController(IInfrastructureHubClient hubClientParam, IRegionManager regionManagerParam, IAudienceShellController shellControllerParam,
            ISettingsDataService settingsServiceParam, ISystemBaseDataService systemBaseDataServiceParam, IAudienceDataService audienceDataServiceParam,
            IAudienceGameSpecificDataService gameSpecificDataServiceParam, ISoundService soundServiceParam, IAudienceOBSService obsServiceParam,
            IGameGenericAudienceController gameControllerParam, ILifetimeScope scopeParam, ILogger<AudienceController> loggerParam,
            ILogger<AudienceConfigViewModel> configLoggerParam)
        {
            hubClient = hubClientParam;
            regionManager = regionManagerParam;
            shellController = shellControllerParam;
            settingsService = settingsServiceParam;
            systemBaseDataService = systemBaseDataServiceParam;
            audienceDataService = audienceDataServiceParam;
            gameSpecificDataService = gameSpecificDataServiceParam;
            SoundService = soundServiceParam;
            obsService = obsServiceParam;
            gameController = gameControllerParam;
            scope = scopeParam;
            logger = loggerParam;
            configLogger = configLoggerParam;
            CheckForUpdatesCommand = new DelegateCommand(() => CheckVersion(true));
        }

        public ISoundService SoundService { get; set; }

        public ICommand CheckForUpdatesCommand { get; }

        private IAudienceShellViewModel ShellViewModel => shellController.AudienceShellViewModel;

        private AudienceDisplayRegionType Regions => ShellViewModel.AudienceDisplayRegions;

        /// <summary>
        /// Starts the game-specific controller, subscribes to the hub, adds the Ctrl+Shift+C shortcut
        /// for the configuration window and shows the screen the video switch currently selects.
        /// </summary>
        public void Initialize()
        {
            gameController.Initialize();
            HubClientRegisterHandlers();
            Application.Current.MainWindow.InputBindings.Add(new KeyBinding(new DelegateCommand(OpenConfiguration), Key.C, ModifierKeys.Control | ModifierKeys.Shift));
            try
            {
                CheckVersion(false);
                matchStatus = audienceDataService.GetMatchStatusInfo(null);
                ShowVideoSwitch(settingsService.VideoSwitchOption);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "AudienceController.Initialize");
                ShellViewModel.RestAPIErrorVisibility = Visibility.Visible;
            }
        }

        private void HubClientRegisterHandlers()
        {
            // Hub callbacks arrive off the UI thread; every one is queued to the dispatcher.
            hubClient.Hub.On<SystemConfigKey>(nameof(IInfrastructureEvents.SystemConfigValueChanged), data => OnUi(() => SystemConfigValueChanged(data)));
            hubClient.Hub.On<AudienceShowMatchResult>(nameof(IInfrastructureEvents.AudienceShowMatchResult), data => OnUi(() => ShowMatchResult(data)));
            hubClient.Hub.On<AudienceShowAwardAssignment>(nameof(IInfrastructureEvents.AudienceShowAwardAssignment), data => OnUi(() => ShowAwardAssignment(data)));
            hubClient.Hub.On<AllianceSelectionChange>(nameof(IInfrastructureEvents.AllianceSelectionChanged), data => OnUi(() => AllianceSelectionChanged(data)));
            hubClient.Hub.On<MatchStatusInfo>(nameof(IInfrastructureEvents.MatchStatusInfoChanged), data => OnUi(() => MatchStatusInfoChanged(data)));
            hubClient.Hub.On<ushort>(nameof(IInfrastructureEvents.MatchTimerChanged), data => OnUi(() => MatchTimerChanged(data)));
            hubClient.Hub.On(nameof(IInfrastructureEvents.MatchTimerWarning1), () => OnUi(() => MatchTimerWarning(1)));
            hubClient.Hub.On(nameof(IInfrastructureEvents.MatchTimerWarning2), () => OnUi(() => MatchTimerWarning(2)));
            hubClient.Hub.On<bool>(nameof(IInfrastructureEvents.ScheduleChanged), data => OnUi(() => ScheduleChanged()));
        }

        private void OnUi(Action action)
        {
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    logger.LogError(ex, "AudienceController hub message");
                    ShellViewModel.RestAPIErrorVisibility = Visibility.Visible;
                }
            });
        }

        #region Hub messages

        public void SystemConfigValueChanged(SystemConfigKey keyParam)
        {
            switch (keyParam)
            {
                case SystemConfigKey.VideoSwitchOption:
                    ShowVideoSwitch(settingsService.VideoSwitchOption);
                    break;
                // The shell controller has already read the new layout values; the screen is rebuilt with them.
                case SystemConfigKey.RealTimeScoringDisplayType:
                case SystemConfigKey.RealTimeScoringHorizontalFlipSelector:
                case SystemConfigKey.RealTimeScoringVerticalPositionSelector:
                case SystemConfigKey.AudienceAwardDisplayStyle:
                case SystemConfigKey.AudienceBackgroundStyle:
                case SystemConfigKey.BackgroundVideoMessage:
                    ShowVideoSwitch(currentOption);
                    break;
                case SystemConfigKey.AudienceOBSIntegrationEnabled:
                case SystemConfigKey.AudienceOBSIntegrationAddress:
                case SystemConfigKey.AudienceOBSIntegrationPassword:
                    ShellViewModel.OBSIntegrationEnabled = settingsService.GetAudienceOBSIntegrationEnabled(shellController.MachineName);
                    ShellViewModel.OBSIntegrationAddress = settingsService.GetAudienceOBSIntegrationAddress(shellController.MachineName);
                    ShellViewModel.OBSIntegrationPassword = settingsService.GetAudienceOBSIntegrationPassword(shellController.MachineName);
                    obsService.CheckConfiguration();
                    break;
            }
        }

        public void ShowMatchResult(AudienceShowMatchResult showParam)
        {
            lastResult = showParam;
            ShowVideoSwitch(VideoSwitchOptions.MatchResult);
        }

        public void ShowAwardAssignment(AudienceShowAwardAssignment showParam)
        {
            lastAward = showParam;
            ShowVideoSwitch(VideoSwitchOptions.AwardAssignment);
        }

        public void AllianceSelectionChanged(AllianceSelectionChange changeParam)
        {
            foreach (IRegion region in regionManager.Regions)
            {
                foreach (FrameworkElement view in region.ActiveViews.OfType<FrameworkElement>())
                {
                    if (view.DataContext is AllianceHybridViewModel hybrid)
                    {
                        hybrid.Change = changeParam;
                    }
                    else if (view.DataContext is AlliancePairingOctofinalViewModel octofinal)
                    {
                        octofinal.Change = changeParam;
                    }
                }
            }
        }

        public void MatchStatusInfoChanged(MatchStatusInfo statusParam)
        {
            bool newMatch = matchStatus == null || matchStatus.Level != statusParam.Level || matchStatus.MatchNumber != statusParam.MatchNumber;
            matchStatus = statusParam;
            if (newMatch && (currentOption == VideoSwitchOptions.MatchPreview || currentOption == VideoSwitchOptions.VideoAndScore))
            {
                ShowVideoSwitch(currentOption);
            }
            UpdateTimerViews();
        }

        public void MatchTimerChanged(ushort timeLeftParam)
        {
            matchTime = timeLeftParam;
            timeoutHeader.MatchDescription = "Timeout " + (matchTime / 60) + ":" + (matchTime % 60).ToString("D2");
            UpdateTimerViews();
        }

        private void MatchTimerWarning(int warning)
        {
            foreach (FrameworkElement view in ActiveViews())
            {
                switch (view)
                {
                    case TimerBar timerBar when warning == 1:
                        timerBar.MatchTimer1Warning();
                        break;
                    case RTSContainer container:
                        if (warning == 1) container.MatchTimer1Warning(); else container.MatchTimer2Warning();
                        break;
                    case RTSContainerFlipped flipped:
                        if (warning == 1) flipped.MatchTimer1Warning(); else flipped.MatchTimer2Warning();
                        break;
                }
            }
        }

        private void ScheduleChanged()
        {
            if (currentOption == VideoSwitchOptions.MatchPreview || currentOption == VideoSwitchOptions.VideoAndScore)
            {
                ShowVideoSwitch(currentOption);
            }
        }

        /// <summary>
        /// Passes state and time to the timer bars; before the match starts the time is 888, which
        /// resets them.
        /// </summary>
        private void UpdateTimerViews()
        {
            MatchStateType state = matchStatus?.MatchState ?? MatchStateType.NoCurrentlyActiveEvent;
            ushort time = state < MatchStateType.MatchAuto ? (ushort)888 : matchTime;
            foreach (FrameworkElement view in ActiveViews())
            {
                if (view.DataContext is RTSContainerViewModel rts)
                {
                    rts.MatchTime = matchTime;
                    rts.MatchState = state;
                }
                switch (view)
                {
                    case TimerBar timerBar:
                        timerBar.AudienceControllerEntryPoint(state, time, ShellViewModel.AutoTime, ShellViewModel.TeleopTime);
                        break;
                    case RTSContainer container:
                        container.AudienceControllerEntryPoint(state, time, ShellViewModel.AutoTime, ShellViewModel.TeleopTime);
                        break;
                    case RTSContainerFlipped flipped:
                        flipped.AudienceControllerEntryPoint(state, time, ShellViewModel.AutoTime, ShellViewModel.TeleopTime);
                        break;
                }
            }
        }

        private IEnumerable<FrameworkElement> ActiveViews()
        {
            return regionManager.Regions.SelectMany(r => r.ActiveViews.OfType<FrameworkElement>()).ToList();
        }

        #endregion

        #region Screens

        /// <summary>
        /// Clears every region and shows the screen for the option, then tells OBS.
        /// </summary>
        public void ShowVideoSwitch(VideoSwitchOptions optionParam)
        {
            currentOption = optionParam;
            Regions.killAllViews();
            string eventName = systemBaseDataService.CurrentlyActiveEventName;
            header.EventDescription = eventName;
            timeoutHeader.EventDescription = eventName;
            if (matchStatus != null)
            {
                header.MatchDescription = AudienceConvertersViewModel.GetMatchDisplayString(matchStatus.Level, matchStatus.MatchNumber, 0,
                    systemBaseDataService.CurrentlyActiveNumberOfAlliances, systemBaseDataService.CurrentlyActiveTournamentType);
            }

            switch (optionParam)
            {
                case VideoSwitchOptions.MatchPreview:
                    ShowMatch(matchStatus?.Level ?? TournamentLevel.None, matchStatus?.MatchNumber ?? 0, false);
                    break;
                case VideoSwitchOptions.MatchResult:
                    ShowMatch(lastResult?.TournamentLevel ?? matchStatus?.Level ?? TournamentLevel.None, lastResult?.MatchNumber ?? matchStatus?.MatchNumber ?? 0, true);
                    break;
                case VideoSwitchOptions.VideoAndScore:
                    ShowRealTimeScore();
                    break;
                case VideoSwitchOptions.VideoOnly:
                    Show<TimerBar>(Regions.MainHeaderRegion, header).beWideScreen(ShellViewModel.ScreenDisplay);
                    break;
                case VideoSwitchOptions.Rankings:
                case VideoSwitchOptions.Alliance:
                case VideoSwitchOptions.AllianceHybrid:
                case VideoSwitchOptions.AvailableTeams:
                    ShowAlliances(optionParam, eventName);
                    break;
                case VideoSwitchOptions.Bracket:
                    ShowBracket(eventName);
                    break;
                case VideoSwitchOptions.Timeout:
                    MatchTimerChanged(matchTime);
                    Show<Title>(Regions.MainRegionAll, timeoutHeader);
                    break;
                case VideoSwitchOptions.Award:
                case VideoSwitchOptions.AwardAssignment:
                    ShowAward(eventName);
                    break;
                case VideoSwitchOptions.WifiReminder:
                    Show<WiFiReminder>(Regions.MainRegionAll, null);
                    break;
                default:
                    ShowBackground(eventName);
                    break;
            }
            UpdateTimerViews();

            obsService.CurrentVideoSwitch = optionParam;
            obsService.DisplayOpened(optionParam);
        }

        private TView Show<TView>(string regionName, object dataContext) where TView : FrameworkElement
        {
            TView view = scope.Resolve<TView>();
            view.DataContext = dataContext;
            IRegion region = regionManager.Regions[regionName];
            region.Add(view);
            region.Activate(view);
            return view;
        }

        /// <summary>
        /// Match preview (teams only) or match result (teams, scores and the result animation) for one match.
        /// </summary>
        private void ShowMatch(TournamentLevel level, int matchNumber, bool result)
        {
            AudienceBaseData data = audienceDataService.GetBase(null, level, matchNumber);
            List<AudienceGameSpecific> scores = result ? gameSpecificDataService.GetGameSpecific(null, level, matchNumber) : null;
            AudienceGameSpecific red = scores?.FirstOrDefault(s => s.Alliance == AllianceType.Red);
            AudienceGameSpecific blue = scores?.FirstOrDefault(s => s.Alliance == AllianceType.Blue);
            AnimationRenderingType rendering = ShellViewModel.AnimationRenderingSelector;
            string animation = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Animations",
                "MatchResult_" + (red?.Won == true ? "Red" : blue?.Won == true ? "Blue" : "Tie") + ".mp4");
            if (result && rendering == AnimationRenderingType.MinimizeCPUUsage)
            {
                vlcPersistentData = vlcPersistentData == null ? new vlcControlPersistentData() : vlcPersistentData.PrepareForNextUse();
            }

            if (level == TournamentLevel.Playoff)
            {
                var viewModel = new MatchResultPlayoffViewModel
                {
                    AnimationFile = animation, AnimationRenderingOption = rendering, vlcPersistentData = vlcPersistentData,
                    RedTeams = data?.PlayoffTeams?.Where(t => t.Alliance == AllianceType.Red).OrderBy(t => t.Station).ToList(),
                    BlueTeams = data?.PlayoffTeams?.Where(t => t.Alliance == AllianceType.Blue).OrderBy(t => t.Station).ToList(),
                    RedScore = red, BlueScore = blue
                };
                if (result) Show<MatchResultPlayoff>(Regions.MainRegionAll, viewModel);
                else Show<MatchPreviewPlayoffs>(Regions.MainRegionAll, viewModel);
            }
            else
            {
                var viewModel = new MatchResultQualViewModel
                {
                    AnimationFile = animation, AnimationRenderingOption = rendering, vlcPersistentData = vlcPersistentData,
                    RedTeams = data?.RegularTeams?.Where(t => t.Alliance == AllianceType.Red).OrderBy(t => t.Station).ToList(),
                    BlueTeams = data?.RegularTeams?.Where(t => t.Alliance == AllianceType.Blue).OrderBy(t => t.Station).ToList(),
                    RedScore = red, BlueScore = blue
                };
                if (result) Show<MatchResultQual>(Regions.MainRegionAll, viewModel);
                else Show<MatchPreviewQuals>(Regions.MainRegionAll, viewModel);
            }
        }

        /// <summary>
        /// Real-time score of the current match: the full-width score bar (flipped when red is on the
        /// right) with its header, or the web layout with the timer bar below it.
        /// </summary>
        private void ShowRealTimeScore()
        {
            bool web = ShellViewModel.RealTimeScoringDisplayType == RealTimeScoringDisplayType.CenterThird;
            RTSContainerViewModel viewModel = web ? new RTSWebStreamViewModel { EventDescription = header.EventDescription, MatchDescription = header.MatchDescription } : new RTSContainerViewModel();
            if (matchStatus != null)
            {
                AudienceBaseData data = audienceDataService.GetBase(null, matchStatus.Level, matchStatus.MatchNumber);
                if (matchStatus.Level == TournamentLevel.Playoff)
                {
                    viewModel.Alliances = audienceDataService.GetAlliances();
                    viewModel.TeamDataPlayoff = data;
                }
                else
                {
                    viewModel.TeamDataQual = data;
                }
                viewModel.MatchState = matchStatus.MatchState;
            }
            viewModel.MatchTime = matchTime;
            if (gameController is IGameSpecificAudienceController gameSpecific && gameSpecific.ScoreData != null)
            {
                viewModel.RedScores = gameSpecific.ScoreData.RedScore;
                viewModel.BlueScores = gameSpecific.ScoreData.BlueScore;
                viewModel.RedScoringElements = gameSpecific.ScoreData.RedScoringElements ?? new ScoringElementChangedData();
                viewModel.BlueScoringElements = gameSpecific.ScoreData.BlueScoringElements ?? new ScoringElementChangedData();
                viewModel.RefUnderReviewVisibility = gameSpecific.ScoreData.RefUnderReviewVisibility;
            }
            viewModel.PrepareToActivate();
            header.PrepareToActivate();

            if (web)
            {
                Show<AltMatchScoreContainer>(Regions.MainRTSRegion, new AltMatchScoreContainerViewModel());
                Show<RTSWebStream>(Regions.MatchScoreRegion, viewModel);
                Show<TimerBar>(Regions.TimerBarRegion, header).beWideScreen(ShellViewModel.ScreenDisplay);
            }
            else
            {
                if (ShellViewModel.RealTimeScoringHorizontalFlipSelector == RealTimeScoringHorizontalFlipSelectorType.RedOnRight)
                    Show<RTSContainerFlipped>(Regions.MainRTSRegion, viewModel);
                else
                    Show<RTSContainer>(Regions.MainRTSRegion, viewModel);
                Show<RTSHeader>(Regions.MainRTSHeaderRegion, header);
            }
        }

        /// <summary>
        /// Alliance selection screens: the board with the teams still available, the final pairings,
        /// or the rankings alone (available teams with no alliances).
        /// </summary>
        private void ShowAlliances(VideoSwitchOptions optionParam, string eventName)
        {
            List<AudienceAlliance> alliances = (optionParam == VideoSwitchOptions.Rankings ? null : audienceDataService.GetAlliances()) ?? new List<AudienceAlliance>();
            int allianceCount = (int)systemBaseDataService.CurrentlyActiveNumberOfAlliances;
            bool fourTeam = systemBaseDataService.CurrentlyActiveAllianceSelectionType == AllianceSelectionType.FourTeam;

            if (optionParam == VideoSwitchOptions.Alliance && allianceCount > 8)
            {
                Show<AlliancePairingOctofinal>(Regions.MainRegionAll, new AlliancePairingOctofinalViewModel { EventDescription = eventName, Alliances = alliances });
                return;
            }

            AllianceHybridViewModel viewModel;
            if (optionParam == VideoSwitchOptions.Alliance) viewModel = new AlliancePairingViewModel();
            else if (optionParam != VideoSwitchOptions.AllianceHybrid) viewModel = new AvailableTeamsViewModel();
            else if (fourTeam && allianceCount == 6) viewModel = new AllianceHybrid4Team6AllianceViewModel();
            else if (fourTeam) viewModel = new AllianceHybrid4TeamViewModel();
            else viewModel = new AllianceHybridViewModel();

            viewModel.EventDescription = eventName;
            viewModel.IsCMPEvent = fourTeam;
            viewModel.ShowChroma = ShellViewModel.AllianceHybridShowChromaTypeSelector == AllianceHybridShowChromaType.ShowChroma;
            viewModel.Teams = audienceDataService.GetQualRankings();
            viewModel.Alliances = alliances;
            // A null change recomputes the available teams from the alliances just set.
            viewModel.Change = null;
            if (optionParam == VideoSwitchOptions.Rankings)
            {
                viewModel.AvailableTeams = viewModel.Teams?.OrderBy(t => t.Rank);
            }
            viewModel.PrepareToActivate();

            switch (viewModel)
            {
                case AlliancePairingViewModel _:
                    Show<AlliancePairing>(Regions.MainRegionAll, viewModel);
                    break;
                case AvailableTeamsViewModel _:
                    Show<AvailableTeams>(Regions.MainRegionAll, viewModel);
                    break;
                case AllianceHybrid4Team6AllianceViewModel _:
                    Show<AllianceHybrid4Team6Alliance>(Regions.MainRegionAll, viewModel);
                    break;
                case AllianceHybrid4TeamViewModel _:
                    Show<AllianceHybrid4Team>(Regions.MainRegionAll, viewModel);
                    break;
                default:
                    Show<AllianceHybrid>(Regions.MainRegionAll, viewModel);
                    break;
            }
        }

        /// <summary>
        /// Playoff bracket sized by the number of alliances.
        /// </summary>
        private void ShowBracket(string eventName)
        {
            AudienceBracket bracket = audienceDataService.GetBracket();
            switch (systemBaseDataService.CurrentlyActiveNumberOfAlliances)
            {
                case PlayoffSizeTypes.SixteenAlliance:
                    var octofinal = new BracketOctofinalViewModel { EventDescription = eventName, Bracket = bracket };
                    octofinal.PrepareToActivate();
                    Show<BracketOctofinal>(Regions.MainRegionAll, octofinal);
                    break;
                case PlayoffSizeTypes.FourAlliance:
                    var semifinal = new BracketSemiFinalViewModel { EventDescription = eventName, Bracket = bracket };
                    Show<BracketSemiFinal>(Regions.MainRegionAll, semifinal);
                    break;
                case PlayoffSizeTypes.TwoAlliance:
                    var final = new BracketFinalViewModel { EventDescription = eventName, Bracket = bracket };
                    final.PrepareToActivate();
                    Show<BracketFinal>(Regions.MainRegionAll, final);
                    break;
                default:
                    var quarterfinal = new BracketQuarterfinalViewModel { EventDescription = eventName, Bracket = bracket };
                    Show<BracketQuarterfinal>(Regions.MainRegionAll, quarterfinal);
                    break;
            }
        }

        private void ShowAward(string eventName)
        {
            var viewModel = new AwardAssignmentChromaViewModel { EventDescription = eventName };
            if (lastAward != null)
            {
                viewModel.AwardInfo = audienceDataService.GetAwardInfo(lastAward.RALVIDORAwardId, lastAward.Series);
                viewModel.RevealWinner = lastAward.RevealWinner;
            }
            if (ShellViewModel.AudienceAwardDisplayStyleSelector == AudienceAwardDisplayType.WebView)
                Show<AwardAssignmentWeb>(Regions.MainRegion, viewModel);
            else
                Show<AwardAssignmentChroma>(Regions.MainRegionAll, viewModel);
        }

        /// <summary>
        /// Background: the ranking display, or the event name with the background message when one is set.
        /// </summary>
        private void ShowBackground(string eventName)
        {
            if (ShellViewModel.AudienceBackgroundStyle == AudienceVideoBackgroundType.RankingDisplay)
            {
                ShowAlliances(VideoSwitchOptions.Rankings, eventName);
                return;
            }
            bool hasMessage = !string.IsNullOrEmpty(ShellViewModel.BackgroundVideoMessage);
            var viewModel = new AudienceBackgroundViewModel
            {
                EventDescription = eventName,
                TextMessage = ShellViewModel.BackgroundVideoMessage,
                TextMessageVisibility = hasMessage ? Visibility.Visible : Visibility.Collapsed,
                LogoAndEventNameVisibility = hasMessage ? Visibility.Collapsed : Visibility.Visible,
                ImageBackgroundVisibility = Visibility.Collapsed,
                ImageGameLogoVisibility = Visibility.Collapsed
            };
            viewModel.PrepareToActivate();
            Show<AudienceBackground>(Regions.MainRegionAll, viewModel);
        }

        /// <summary>
        /// Compares this display's version with the server's; the mismatch banner follows the result.
        /// </summary>
        private void CheckVersion(bool tellUser)
        {
            string serverVersion = audienceDataService.GetRALVIDORVersion();
            string ownVersion = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).FileVersion;
            bool mismatch = !string.IsNullOrEmpty(serverVersion) && serverVersion != ownVersion;
            ShellViewModel.RALVIDORVersionMismatchErrorVisibility = mismatch ? Visibility.Visible : Visibility.Hidden;
            if (tellUser)
            {
                MessageBox.Show(mismatch
                    ? $"RALVIDOR is at version {serverVersion} and this Audience Display at {ownVersion}. Install the Audience Display of version {serverVersion}."
                    : $"The Audience Display is at the version of RALVIDOR ({ownVersion}).", "Check for Updates");
            }
        }

        #endregion

        #region Configuration

        private void OpenConfiguration()
        {
            try
            {
                ShowConfiguration();
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "AudienceController.OpenConfiguration");
                ShellViewModel.RestAPIErrorVisibility = Visibility.Visible;
            }
            configView = null;
        }

        private void ShowConfiguration()
        {
            generalViewModel = new AudienceConfig_GeneralViewModel(this, configLogger);
            graphicsViewModel = new AudienceConfig_GraphicsViewModel(this, configLogger);
            videoViewModel = new AudienceConfig_VideoViewModel(this, configLogger);
            ndiViewModel = new AudienceConfig_NDIViewModel(this, configLogger);
            configView = new AudienceConfig { Owner = Application.Current.MainWindow, DataContext = new AudienceConfigViewModel(this) };
            configView.tabGeneral.DataContext = generalViewModel;
            configView.tabGraphics.DataContext = graphicsViewModel;
            configView.tabVideo.DataContext = videoViewModel;
            configView.tabSounds.DataContext = new AudienceConfig_SoundsViewModel(this, configLogger);
            configView.tabShortcuts.DataContext = new AudienceConfig_ShortcutsViewModel();
            configView.tabNDI.DataContext = ndiViewModel;
            onTabActivate_AudienceConfig_Generic();
            onTabActivate_AudienceConfig_Graphics();
            onTabActivate_AudienceConfig_Video();
            LoadNDIConfiguration();
            configView.ShowDialog();
        }

        public void onTabActivate_AudienceConfig_Generic()
        {
            if (generalViewModel == null) return;
            generalViewModel.LanguageSelector = Contract.Globalization.GetCultureFromLanguage(settingsService.GetLanguageSelector(shellController.MachineName));
            generalViewModel.ScreenDisplay = settingsService.GetScreenDisplay(shellController.MachineName);
        }

        public void onTabActivate_AudienceConfig_Graphics()
        {
            if (graphicsViewModel == null) return;
            string machine = shellController.MachineName;
            graphicsViewModel.BackgroundStyleSelection = settingsService.GetAudienceBackgroundStyle(machine);
            graphicsViewModel.BackgroundGreenScreenColor = settingsService.GetBackgroundGreenScreenColor(machine);
            graphicsViewModel.AllianceHybridShowChromaTypeSelector = settingsService.GetAllianceHybridShowChromaTypeSelector(machine);
            graphicsViewModel.RealTimeScoringDisplayChoice = settingsService.GetRealTimeScoringDisplayType(machine);
            graphicsViewModel.RealTimeScoringHorizontalFlipSelector = settingsService.GetRealTimeScoringHorizontalFlipSelector(machine);
            graphicsViewModel.RealTimeScoringVerticalPositionSelector = settingsService.GetRealTimeScoringVerticalPositionSelector(machine);
            graphicsViewModel.ChampionshipIsCenterScreen = settingsService.GetAudienceCmpIsCenterScreen(machine);
            graphicsViewModel.AwardDisplayStyleSelector = settingsService.GetAudienceAwardDisplayType(machine);
            graphicsViewModel.DeterminePresetValue();
        }

        public void onTabActivate_AudienceConfig_Video()
        {
            if (videoViewModel == null) return;
            string machine = shellController.MachineName;
            videoViewModel.AnimationRenderingSelector = settingsService.GetAnimationRenderingType(machine);
            videoViewModel.OBSIntegrationEnabled = settingsService.GetAudienceOBSIntegrationEnabled(machine);
            videoViewModel.OBSIntegrationAddress = settingsService.GetAudienceOBSIntegrationAddress(machine);
            videoViewModel.OBSIntegrationPassword = settingsService.GetAudienceOBSIntegrationPassword(machine);
        }

        /// <summary>
        /// The sounds tab plays through SoundService and has nothing to load.
        /// </summary>
        public void onTabActivate_AudienceConfig_Sounds()
        {
        }

        /// <summary>
        /// The shortcuts tab only lists the shortcuts.
        /// </summary>
        public void onTabActivate_AudienceConfig_Shortcuts()
        {
        }

        private void LoadNDIConfiguration()
        {
            string machine = shellController.MachineName;
            ndiViewModel.NDIModeTypeChoice = settingsService.GetNDIModeType(machine);
            ndiViewModel.NDIFrameGrabMsIntervalValue = settingsService.GetNDIFrameGrabMsInterval(machine);
            ndiViewModel.NDIFrameRateNumeratorValue = settingsService.GetNDIFrameRateNumerator(machine);
        }

        /// <summary>
        /// Saves every tab for this machine; the settings service announces each change, and the shell
        /// and this controller then apply it. The window closes unless the OBS address is invalid.
        /// </summary>
        public void SaveConfiguration()
        {
            if (configView == null) return;
            if (!videoViewModel.OBSIntegrationIsValid)
            {
                MessageBox.Show(configView, "The OBS address must be a ws:// or wss:// address.", "Audience Display Configuration");
                return;
            }
            string machine = shellController.MachineName;
            if (generalViewModel.LanguageSelector != null && generalViewModel.PossibleLanguageSelectorChoices.TryGetValue(generalViewModel.LanguageSelector, out string language))
            {
                settingsService.SetLanguageSelector(machine, language);
            }
            settingsService.SetScreenDisplay(machine, generalViewModel.ScreenDisplay);

            settingsService.SetAudienceBackgroundStyle(machine, graphicsViewModel.BackgroundStyleSelection);
            settingsService.SetBackgroundGreenScreenColor(machine, graphicsViewModel.BackgroundGreenScreenColor);
            settingsService.SetAllianceHybridShowChromaTypeSelector(machine, graphicsViewModel.AllianceHybridShowChromaTypeSelector);
            settingsService.SetRealTimeScoringDisplayType(machine, graphicsViewModel.RealTimeScoringDisplayChoice);
            settingsService.SetRealTimeScoringHorizontalFlipSelector(machine, graphicsViewModel.RealTimeScoringHorizontalFlipSelector);
            settingsService.SetRealTimeScoringVerticalPositionSelector(machine, graphicsViewModel.RealTimeScoringVerticalPositionSelector);
            settingsService.SetAudienceCmpIsCenterScreen(machine, graphicsViewModel.ChampionshipIsCenterScreen);
            settingsService.SetAudienceAwardDisplayType(machine, graphicsViewModel.AwardDisplayStyleSelector);

            settingsService.SetAnimationRenderingType(machine, videoViewModel.AnimationRenderingSelector);
            settingsService.SetAudienceOBSIntegrationEnabled(machine, videoViewModel.OBSIntegrationEnabled);
            settingsService.SetAudienceOBSIntegrationAddress(machine, videoViewModel.OBSIntegrationAddress);
            settingsService.SetAudienceOBSIntegrationPassword(machine, videoViewModel.OBSIntegrationPassword);

            settingsService.SetNDIModeType(machine, ndiViewModel.NDIModeTypeChoice);
            settingsService.SetNDIFrameGrabMsInterval(machine, ndiViewModel.NDIFrameGrabMsIntervalValue);
            settingsService.SetNDIFrameRateNumerator(machine, ndiViewModel.NDIFrameRateNumeratorValue);
            configView.DialogResult = true;
        }

        public void AudienceConfig_GeneralViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// The preset follows the award, scoring and championship choices.
        /// </summary>
        public void AudienceConfig_GraphicsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(AudienceConfig_GraphicsViewModel.AwardDisplayStyleSelector)
                || e.PropertyName == nameof(AudienceConfig_GraphicsViewModel.RealTimeScoringDisplayChoice)
                || e.PropertyName == nameof(AudienceConfig_GraphicsViewModel.ChampionshipIsCenterScreen))
            {
                ((AudienceConfig_GraphicsViewModel)sender).DeterminePresetValue();
            }
        }

        public void AudienceConfig_VideoViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        public void AudienceConfig_NDIViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        #endregion

        public void Close()
        {
            configView?.Close();
        }

        public void Dispose()
        {
            vlcPersistentData?.MediaPlayerObject?.Dispose();
            vlcPersistentData?.LibVLCObject?.Dispose();
        }
    }
}
