using Autofac;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Common.Contract.Interfaces.ViewItems;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using RALVIDOR.GameSpecific.Module.Match.ViewModels;
using RALVIDOR.Infrastructure;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Windows;

namespace RALVIDOR.GameSpecific.Module.Match.Controllers
{
    /// <summary>
    /// Match-screen controller for this game. It turns field hub events into alliance scoring,
    /// game-detail and match-play view updates, applies thresholds at prestart, and starts ranking
    /// updates on commit or on request.
    /// </summary>
    public class GameSpecificMatchController : GameSpecificControllerBase, IGameSpecificMatchController
    {
        GameSpecificDetailsViewModel gameSpecificDetailsViewModel;
        private ILifetimeScope parentScope;

        public IMatchController MatchController { get; set; }

        public string GameSpecificDetailsTabHeader
        {
            get
            {
                return "Game Details";
            }
        }
        public Visibility GameSpecificDetailsTabVisibility { get { return Visibility.Visible; } }

        /// <summary>
        /// Both timestamps start at the earliest DateTime, so the first score update for each
        /// alliance is always accepted by the order check in RedScoreChanged and BlueScoreChanged.
        /// </summary>
        DateTime lastTimeStampRed = new DateTime().ToUniversalTime();
        DateTime lastTimeStampBlue = new DateTime().ToUniversalTime();

        /// <summary>
        /// The hub handlers are registered in the constructor, so events can arrive before
        /// PrepareViews has created any view model. That is why every handler checks the view
        /// models for null.
        /// </summary>
        public GameSpecificMatchController(ILifetimeScope scopeParam,
            Func<FieldTypes, Uri, ISystemBaseDataService> systemServiceParam, 
            Func<FieldTypes, Uri, IMatchDataService> dataServiceParam, 
            Func<FieldTypes, Uri, IRankingsDataService> dataServiceRankingsParam, 
            Func<FieldTypes, Uri, RALVIDOR.GameSpecific.S2022.Interfaces.IMatchGameSpecificDataService> dataServiceGameSpecificParam,
            Contract.Interfaces.ISettingsWithNotifyDataService settingsServiceParam,
            IMessageBoxService messageBoxServiceParam, IInfrastructureHubClient hubClientParam, RALVIDOR.GameSpecific.S2022.Interfaces.IGameSpecificHubClient gameSpecificHubClientParam,
            IGameScoreCalculator gameScoreCalculatorParam,
            IRegionManager regionManagerParam, ILogger<GameSpecificMatchController> loggerParam)
            : base(systemServiceParam, dataServiceParam, dataServiceRankingsParam, dataServiceGameSpecificParam, settingsServiceParam, messageBoxServiceParam, hubClientParam, gameSpecificHubClientParam, gameScoreCalculatorParam, regionManagerParam, loggerParam)
        {
            this.parentScope = scopeParam;
            this.HubClientRegisterHandlers();
            GameSpecificHubClientRegisterHandlers();
        }

        public void Initialize()
        {
        }

        public void Close()
        {
        }

        private void GameSpecificHubClientDisposeHandlers()
        {
        }

        private void GameSpecificHubClientRegisterHandlers()
        {
            // Each hub callback is marshalled to the WPF dispatcher because the handlers write to
            // view-model properties bound to the UI.
            this.gameSpecificHubClient.Hub.On<RALVIDOR.GameSpecific.S2022.ScoringElementChangedData>("BlueScoringElementsChanged", data => System.Windows.Application.Current.Dispatcher.InvokeAsync(() => this.BlueScoringElementChanged(data)));
            this.gameSpecificHubClient.Hub.On<RALVIDOR.GameSpecific.S2022.ScoringElementChangedData>("RedScoringElementsChanged", data => System.Windows.Application.Current.Dispatcher.InvokeAsync(() => this.RedScoringElementChanged(data)));

            this.gameSpecificHubClient.Hub.On<RALVIDOR.GameSpecific.S2022.PLCIOStatusChangedData_GameSpecific>("PLC_IO_STATUS_GAMESPECIFIC_Changed", data => System.Windows.Application.Current.Dispatcher.InvokeAsync(() => this.OnPLCIOStatusChanged_GameSpecific(data)));
            this.gameSpecificHubClient.Hub.On<RALVIDOR.GameSpecific.S2022.HardwareErrorsChangedData>("HardwareErrors_Changed", data => System.Windows.Application.Current.Dispatcher.InvokeAsync(() => this.HardwareErrors_Changed(data)));
            this.gameSpecificHubClient.Hub.On<RALVIDOR.GameSpecific.S2022.ManualScoreChanged>("ManualScoreChanged", data => System.Windows.Application.Current.Dispatcher.InvokeAsync(() => this.ManualScoreChanged(data)));
            this.gameSpecificHubClient.Hub.On<RALVIDOR.GameSpecific.S2022.GameDetailsChangedData>("GameDetailsChanged", data => System.Windows.Application.Current.Dispatcher.InvokeAsync(() => this.GameDetails_Changed(data)));

            // Score changes use a blocking Dispatcher.Invoke rather than InvokeAsync. The hub
            // callback waits until the UI has applied the update, and any failure is caught and
            // logged instead of escaping into the hub client.
            this.gameSpecificHubClient.Hub.On<RALVIDOR.GameSpecific.S2022.ScoreChangedData>("BlueScoreChanged", data =>
            {
                try
                {
                    logger.LogTrace("On.BlueScoreChanged {0}", data);
                    System.Windows.Application.Current.Dispatcher.Invoke(() => this.BlueScoreChanged(data));
                }
                catch (Exception e)
                {
                    logger.LogError("Error On.BlueScoreChanged", e);
                }
            });
            this.gameSpecificHubClient.Hub.On<RALVIDOR.GameSpecific.S2022.ScoreChangedData>("RedScoreChanged", data =>
            {
                try
                {
                    logger.LogTrace("On.RedScoreChanged {0}", data);
                    System.Windows.Application.Current.Dispatcher.Invoke(() => this.RedScoreChanged(data));
                }
                catch (Exception e)
                {
                    logger.LogError("Error On.RedScoreChanged", e);
                }
            });
        }

        private void HubClientDisposeHandlers()
        {
        }

        private void HubClientRegisterHandlers()
        {
            this.hubClient.Hub.On<Contract.PLCMatchStatusChangedData>("PLC_MATCH_STATUS_Changed", data => System.Windows.Application.Current.Dispatcher.InvokeAsync(() => this.PLCMatchStatusChanged(data)));
            this.hubClient.Hub.On<RALVIDOR.Common.Base.Enums.SystemConfigKey>("SystemConfigValueChanged", data => System.Windows.Application.Current.Dispatcher.InvokeAsync(() => this.SystemConfigValueChangedEvent(data)));
        }

        /// <summary>
        /// Returns a winning reason only when both alliances have equal total points. Otherwise it
        /// returns an empty string.
        /// </summary>
        public string WinnerReasonIfTiedPlayoff(int matchNumberParam)
        {
            string winningReason = String.Empty;
            S2022.Enums.PlayoffTiebreakType specificPlayoffWinner_unused = S2022.Enums.PlayoffTiebreakType.AllIdenticalInAllCategories;
            // This flag is set for quarterfinal matches that fall below the first overtime match, or
            // when no overtime range exists (lower bound 0). It is also set whenever eight
            // alliances are active.
            bool bTiebreak_Inclusion_EvenNumArg = false;// even number of alliances
            var currentNumberOfAlliances = systemService(currentFieldType, primaryFieldUri).CurrentlyActiveNumberOfAlliances;

            var rangeOfMatchesWithOvertime = Common.Base.RALVIDORStaticValues.WLTGame_GetInclusiveMatchRangeForOvertimeMatches(currentNumberOfAlliances);
            var playoffSublevelInfo = Common.Base.RALVIDORStaticValues.WLTGame_MatchNumberAndPlayoffInfoToCurrentSublevelTiebreaksMaxMatches(currentNumberOfAlliances, matchNumberParam);
            // The nested if has no braces, so only the inner lower-limit check is governed by the
            // quarterfinal test.
            if (playoffSublevelInfo.Item1 == PlayoffSublevel.QuarterFinal)// qfinal sublevel
                if ((matchNumberParam < rangeOfMatchesWithOvertime.Item1) || rangeOfMatchesWithOvertime.Item1 == 0)// lower limit check
                    bTiebreak_Inclusion_EvenNumArg = true;
            if (systemService(currentFieldType, primaryFieldUri).CurrentlyActiveNumberOfAlliances == PlayoffSizeTypes.EightAlliance)
                bTiebreak_Inclusion_EvenNumArg = true;

            // get the winning score if it's tied:
            if (MatchScoreObject.BlueAllianceScore.TotalPoints == MatchScoreObject.RedAllianceScore.TotalPoints)
            {
                // The tiebreak helper writes the reason through the ref parameter. The tiebreak
                // type it also returns is not read afterwards.
                GameSpecific.S2022.DeterminePlayoffWinner.DeterminePlayoffMatchWinnerIncludingTiebreakers(
                    ref winningReason, ref specificPlayoffWinner_unused, bTiebreak_Inclusion_EvenNumArg, MatchScoreObject.RedAllianceScore, MatchScoreObject.BlueAllianceScore);
            }
            return winningReason;
        }

        public bool OKToPreStart()
        {
            return true;
        }

        /// <summary>
        /// Resets the referee and score-ready flags, then pushes team numbers and the effective
        /// thresholds into the calculator and views before the match starts.
        /// </summary>
        public void OnPreStart()
        {
            // Both flags are cleared so that OnRefDone and OnScoreReady from the previous match do
            // not carry into this one.
            this.gameScoreCalculator.RefDone = false;
            this.gameScoreCalculator.ScoreReady = false;

            if (BlueAllianceScoringViewModel != null)
            {
                // The real team number is used when present. Otherwise the test team number is
                // used, so field tests still label each robot.
                this.BlueAllianceScoringViewModel.RobotScoring1.RobotTeamNumber = System.Convert.ToString(this.MatchController.MatchPlayViewModel.BlueStation1.TeamNumber ?? this.MatchController.MatchPlayViewModel.BlueStation1.TestTeamNumber);
                this.BlueAllianceScoringViewModel.RobotScoring2.RobotTeamNumber = System.Convert.ToString(this.MatchController.MatchPlayViewModel.BlueStation2.TeamNumber ?? this.MatchController.MatchPlayViewModel.BlueStation2.TestTeamNumber);
                this.BlueAllianceScoringViewModel.RobotScoring3.RobotTeamNumber = System.Convert.ToString(this.MatchController.MatchPlayViewModel.BlueStation3.TeamNumber ?? this.MatchController.MatchPlayViewModel.BlueStation3.TestTeamNumber);

                // Cargo bonus progress is shown only at the Qualification level.
                this.BlueAllianceScoringViewModel.ShowCargoBonusProgress = systemService(currentFieldType, primaryFieldUri).CurrentlyActiveTournamentLevel == TournamentLevel.Qualification;
            }
            if (RedAllianceScoringViewModel != null)
            {
                // The red side is mirrored. RobotScoring1 shows station 3 and RobotScoring3 shows
                // station 1. UpdateScoringElement reads the Station values set here to route
                // endgame entries to the correct robot.
                this.RedAllianceScoringViewModel.RobotScoring1.RobotTeamNumber = System.Convert.ToString(this.MatchController.MatchPlayViewModel.RedStation3.TeamNumber ?? this.MatchController.MatchPlayViewModel.RedStation3.TestTeamNumber);
                this.RedAllianceScoringViewModel.RobotScoring1.Station = StationType.Station3;
                this.RedAllianceScoringViewModel.RobotScoring2.RobotTeamNumber = System.Convert.ToString(this.MatchController.MatchPlayViewModel.RedStation2.TeamNumber ?? this.MatchController.MatchPlayViewModel.RedStation2.TestTeamNumber);
                this.RedAllianceScoringViewModel.RobotScoring3.RobotTeamNumber = System.Convert.ToString(this.MatchController.MatchPlayViewModel.RedStation1.TeamNumber ?? this.MatchController.MatchPlayViewModel.RedStation1.TestTeamNumber);
                this.RedAllianceScoringViewModel.RobotScoring3.Station = StationType.Station1;

                this.RedAllianceScoringViewModel.ShowCargoBonusProgress = systemService(currentFieldType, primaryFieldUri).CurrentlyActiveTournamentLevel == TournamentLevel.Qualification;
            }

            // && binds tighter than ||. The editable branch runs when the mode is Qualification
            // and the level is Practice, or when the mode is Field in any case.
            if (this.MatchController.MatchMode == MatchModeType.Play &&
                 systemService(currentFieldType, primaryFieldUri).CurrentlyActiveTournamentLevel == Common.Base.Enums.TournamentLevel.Practice ||
                this.MatchController.MatchMode == MatchModeType.Test)
            {
                // This property is used without a null check, so PrepareViews must have run first.
                this.GameSpecificDetailsViewModel.GameSpecificDetailsAreEditable = true;
            }

            int CargoBonusLongThresh = this.settingsService.DefaultThreshold_CargoBonus_Long;
            int CargoAutoThresh = this.settingsService.DefaultThreshold_CargoAuto;
            int CargoBonusShortThresh = this.settingsService.DefaultThreshold_CargoBonus_Short;
            bool lowerMotorPulse = this.settingsService.DefaultLowerMotorPulse;
            bool upperMotorPulse = this.settingsService.DefaultUpperMotorPulse;
            int pulseDurationOn = this.settingsService.DefaultPulseDurationOn;
            int pulseDurationOff = this.settingsService.DefaultPulseDurationOff;
            int fieldTestMotorOnTime = this.settingsService.DefaultFieldTestMotorDuration;
            // An integer override replaces the default only when it is greater than zero. A null
            // or 0 override keeps the default; for example, an override of 0 with a default of 20
            // leaves 20.
            if ((this.settingsService.OverrideThresholdCargoBonusLong ?? 0) > 0)
            {
                CargoBonusLongThresh = (this.settingsService.OverrideThresholdCargoBonusLong ?? 0);
            }
            if ((this.settingsService.OverrideThresholdCargoAuto ?? 0) > 0)
            {
                CargoAutoThresh = (this.settingsService.OverrideThresholdCargoAuto ?? 0);
            }
            if ((this.settingsService.OverrideThresholdCargoBonusShort ?? 0) > 0)
            {
                CargoBonusShortThresh = (this.settingsService.OverrideThresholdCargoBonusShort ?? 0);
            }
            // The motor pulse overrides apply whenever they are non-null, so an override of false
            // replaces a default of true.
            if (this.settingsService.OverrideLowerMotorPulse != null)
            {
                lowerMotorPulse = (this.settingsService.OverrideLowerMotorPulse ?? default(bool));
            }
            if (this.settingsService.OverrideUpperMotorPulse != null)
            {
                upperMotorPulse = (this.settingsService.OverrideUpperMotorPulse ?? default(bool));
            }
            if ((this.settingsService.OverridePulseDurationOn ?? 0) > 0)
            {
                pulseDurationOn = (this.settingsService.OverridePulseDurationOn ?? default(int));
            }
            if ((this.settingsService.OverridePulseDurationOff ?? 0) > 0)
            {
                pulseDurationOff = (this.settingsService.OverridePulseDurationOff ?? default(int));
            }
            if ((this.settingsService.OverrideFieldTestMotorDuration ?? 0) > 0)
            {
                fieldTestMotorOnTime = (this.settingsService.OverrideFieldTestMotorDuration ?? default(int));
            }
            // The calculator gets the thresholds even when the views do not exist yet, so scoring
            // uses the effective values from prestart onward.
            this.gameScoreCalculator.CargoAutoThreshold = CargoAutoThresh;
            this.gameScoreCalculator.CargoBonusLongThreshold = CargoBonusLongThresh;
            this.gameScoreCalculator.CargoBonusShortThreshold = CargoBonusShortThresh;
            if (this.BlueAllianceScoringViewModel != null)
            {
                this.BlueAllianceScoringViewModel.CargoBonusLongThreshold = CargoBonusLongThresh;
                this.BlueAllianceScoringViewModel.AutoCargoThreshold = CargoAutoThresh;
                this.BlueAllianceScoringViewModel.CargoBonusShortThreshold = CargoBonusShortThresh;
            }
            if (this.RedAllianceScoringViewModel != null)
            {
                this.RedAllianceScoringViewModel.CargoBonusLongThreshold = CargoBonusLongThresh;
                this.RedAllianceScoringViewModel.AutoCargoThreshold = CargoAutoThresh;
                this.RedAllianceScoringViewModel.CargoBonusShortThreshold = CargoBonusShortThresh;
            }
            if (gameSpecificDetailsViewModel != null)
            {
                // The details view shows the auto cargo threshold under the name QuintetThreshold.
                gameSpecificDetailsViewModel.QuintetThreshold = CargoAutoThresh;
                gameSpecificDetailsViewModel.CargoBonusThresholdShort = CargoBonusShortThresh;
                gameSpecificDetailsViewModel.CargoBonusThresholdLong = CargoBonusLongThresh;
                gameSpecificDetailsViewModel.AutoTime = this.settingsService.AutoTime;
                gameSpecificDetailsViewModel.TeleopTime = this.settingsService.TeleopTime;
                gameSpecificDetailsViewModel.TimeoutTime = this.settingsService.TimeoutTime;
                gameSpecificDetailsViewModel.AutoScoringDelay = this.settingsService.SensorDelayAuto;
                gameSpecificDetailsViewModel.TeleopScoringDelay = this.settingsService.SensorDelayMatch;
                // Unlike the integer thresholds above, these display values take any non-null
                // override as is.
                gameSpecificDetailsViewModel.UsingManualScoring = (this.settingsService.OverrideUsingManualScoring ?? this.settingsService.DefaultUsingManualScoring);
                gameSpecificDetailsViewModel.UpperMotorMode = ((this.settingsService.OverrideUpperMotorPulse ?? this.settingsService.DefaultUpperMotorPulse) ? "Pulse" : "Constant");
                gameSpecificDetailsViewModel.LowerMotorMode = ((this.settingsService.OverrideLowerMotorPulse ?? this.settingsService.DefaultLowerMotorPulse) ? "Pulse" : "Constant");
                // A non-null pulse override of 0 is shown here as 0. The local pulseDurationOn and
                // pulseDurationOff would have kept the default in that case.
                gameSpecificDetailsViewModel.PulseOnDuration = this.settingsService.OverridePulseDurationOn ?? this.settingsService.DefaultPulseDurationOn;
                gameSpecificDetailsViewModel.PulseOffDuration = this.settingsService.OverridePulseDurationOff ?? this.settingsService.DefaultPulseDurationOff;
            }
        }

        public void OnPreStartCancel()
        {
        }

        public void OnMatchStart()
        {
        }

        /// <summary>
        /// A cancelled match makes the game details editable again. Like OnPreStart, this assumes
        /// PrepareViews has set the details view model.
        /// </summary>
        public void OnMatchCancel()
        {
            this.GameSpecificDetailsViewModel.GameSpecificDetailsAreEditable = true;
        }

        public void OnEnterMatchTeleop()
        {
        }

        public void OnMatchTimerWarning1()
        {
        }

        public void OnMatchTimerWarning2()
        {
        }

        public void OnTimeOutWarning1()
        {
        }


        public async System.Threading.Tasks.Task OnMatchOver()
        {
        }

        /// <summary>
        /// Setting ScoreReady before recalculating means the totals that are sent already reflect
        /// the ready state.
        /// </summary>
        public void OnScoreReady()
        {
            gameScoreCalculator.ScoreReady = true;

            // CalculateTotalPoints must run before SendScoreChangedData for each alliance,
            // otherwise the previous total would be broadcast.
            this.gameScoreCalculator.BlueAllianceScoreCalculator.CalculateTotalPoints();
            this.gameScoreCalculator.BlueAllianceScoreCalculator.SendScoreChangedData();

            this.gameScoreCalculator.RedAllianceScoreCalculator.CalculateTotalPoints();
            this.gameScoreCalculator.RedAllianceScoreCalculator.SendScoreChangedData();
        }

        /// <summary>
        /// Only resends the data for the new RefDone flag. Totals are not recalculated here.
        /// </summary>
        public void OnRefDone()
        {
            gameScoreCalculator.RefDone = true;

            this.gameScoreCalculator.BlueAllianceScoreCalculator.SendScoreChangedData();
            this.gameScoreCalculator.RedAllianceScoreCalculator.SendScoreChangedData();
        }

        /// <summary>
        /// Returns null when the match mode is not Qualification. Callers must accept a null task.
        /// </summary>
        public System.Threading.Tasks.Task OnCommit()
        {
            System.Threading.Tasks.Task task = null;
            if (MatchController.MatchMode == MatchModeType.Play)
            {
                // The tournament level and match number are read on the calling thread before the
                // task starts, so the background work uses the values as they were at commit.
                var tournamentLevel = this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveTournamentLevel;
                var matchNumber = dataService(this.currentFieldType, this.primaryFieldUri).GetCurrentMatchAndPlayNumber(this.currentFieldType).Item2;
                task = System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    // Only the Qualification and Playoff levels update rankings. Other levels
                    // finish without doing anything.
                    switch (tournamentLevel)
                    {
                        case TournamentLevel.Qualification:
                            this.dataServiceGameSpecific(this.currentFieldType, this.primaryFieldUri).UpdateQualificationRankings(this.MatchController.CurrentScheduleId);
                            break;
                        case TournamentLevel.Playoff:

                            // The match number and the number of active alliances determine which
                            // playoff sublevel's rankings are updated. A sublevel outside OctoFinal
                            // to Final updates nothing.
                            switch(RALVIDOR.Common.Base.RALVIDORStaticValues.WLTGame_MatchNumberAndPlayoffInfoToCurrentSublevelTiebreaksMaxMatches(this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveNumberOfAlliances, matchNumber).Item1)
                            {
                                case PlayoffSublevel.OctoFinal:
                                    this.dataServiceGameSpecific(this.currentFieldType, this.primaryFieldUri).UpdatePlayoffRankings(PlayoffSublevel.OctoFinal, this.MatchController.CurrentScheduleId);
                                    break;
                                case PlayoffSublevel.QuarterFinal:
                                    this.dataServiceGameSpecific(this.currentFieldType, this.primaryFieldUri).UpdatePlayoffRankings(PlayoffSublevel.QuarterFinal, this.MatchController.CurrentScheduleId);
                                    break;
                                case PlayoffSublevel.SemiFinal:
                                    this.dataServiceGameSpecific(this.currentFieldType, this.primaryFieldUri).UpdatePlayoffRankings(PlayoffSublevel.SemiFinal, this.MatchController.CurrentScheduleId);
                                    break;
                                case PlayoffSublevel.Final:
                                    this.dataServiceGameSpecific(this.currentFieldType, this.primaryFieldUri).UpdatePlayoffRankings(PlayoffSublevel.Final, this.MatchController.CurrentScheduleId);
                                    break;
                            }
                            // Playoff commits notify the hub that the schedule changed, because
                            // the playoff rankings can affect later matches. Qualification commits
                            // do not send this notice.
                            this.hubClient.ScheduleChanged(false);
                            break;
                    }
                });
            }
            return task;
        }

        public void OnPostResults()
        {
            var currentScheduleId = this.MatchController.CurrentScheduleId;
        }

        /// <summary>
        /// Asks for confirmation, then recalculates rankings on a BackgroundWorker while the busy
        /// indicators are shown. Levels other than Qualification and Playoff only show a message.
        /// </summary>
        public void RecalculateAllRankings()
        {
            var curLevel = this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveTournamentLevel;
            if (curLevel == TournamentLevel.Qualification) {
                if (this.messageBoxService.ShowAreYouSure("All Qualification rankings will be re-calculated. This may take a moment. Proceed?"))
                {
                    var recalcRankWorker = new System.ComponentModel.BackgroundWorker();
                    recalcRankWorker.DoWork += this.recalcQualRanksWorker_DoWork;
                    recalcRankWorker.RunWorkerCompleted += this.recalcRanksWorker_RunWorkerCompleted;
                    // The busy indicators are turned on here and cleared only in
                    // recalcRanksWorker_RunWorkerCompleted, so both workers must use that
                    // completion handler.
                    this.messageBoxService.ShowBusy(true);
                    ((IShellView)System.Windows.Application.Current.MainWindow).ShowBusy = true;
                    recalcRankWorker.RunWorkerAsync();
                }
            } else if (curLevel == TournamentLevel.Playoff)
            {
                // The playoff sublevel is read once here and passed to the worker as an argument,
                // so the worker does not query it again.
                var curPlayoffSublevel = this.dataService(this.currentFieldType, this.primaryFieldUri).GetPlayoffCurrentSublevel();
                if (this.messageBoxService.ShowAreYouSure(string.Format("All Playoff rankings (for the matches in the {0}s) will be re-calculated. This may take a moment. Proceed?", curPlayoffSublevel)))
                {
                    Tuple<PlayoffSublevel> workerArgs_PlayoffLevel = Tuple.Create(curPlayoffSublevel);
                    var recalcRankWorker = new System.ComponentModel.BackgroundWorker();
                    recalcRankWorker.DoWork += this.recalcPlayoffRanksWorker_DoWork;
                    recalcRankWorker.RunWorkerCompleted += this.recalcRanksWorker_RunWorkerCompleted;
                    this.messageBoxService.ShowBusy(true);
                    ((IShellView)System.Windows.Application.Current.MainWindow).ShowBusy = true;
                    recalcRankWorker.RunWorkerAsync(workerArgs_PlayoffLevel);
                }
            }
            else
            {
                this.messageBoxService.ShowMessage("Option Unavailable",
                    "Rankings cannot be recalculated, because the currently active tournament level " +
                    String.Format("is not Qualification or Playoff. Currently active tournament level is {0}.", curLevel),
                    System.Windows.MessageBoxButton.OK);
            }
        }
        /// <summary>
        /// Worker result codes: 1 means qualification rankings succeeded, 5 means there is no
        /// active event. The playoff worker adds 6, 2, 3 and 4 for OctoFinal to Final.
        /// </summary>
        private void recalcQualRanksWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var result = 1; //success
            var eventId = this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveRALVIDOREventId;
            // Without an active event id, no recalculation is attempted and the result reports
            // failure.
            if (eventId != null) {
                this.dataServiceGameSpecific(this.currentFieldType, this.primaryFieldUri).RecalcAllQualificationRankings();
            }
            else
            {
                result = 5; //fail
            }
            e.Result = result;
        }
        private void recalcPlayoffRanksWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var result = 1; //success
            var eventId = this.systemService(this.currentFieldType, this.primaryFieldUri).CurrentlyActiveRALVIDOREventId;
            // The argument must be the Tuple<PlayoffSublevel> passed by RecalculateAllRankings.
            Tuple<PlayoffSublevel> workerArgs = e.Argument as Tuple<PlayoffSublevel>;
            if (eventId != null)
            {
                this.dataServiceGameSpecific(this.currentFieldType, this.primaryFieldUri).RecalcAllPlayoffRankings(workerArgs.Item1);
                // If the sublevel is none of OctoFinal to Final, the recalculation still runs but
                // the result stays 1. The completion message then names Qualification.
                if (workerArgs.Item1 == PlayoffSublevel.OctoFinal) 
                    result = 6;
                else if (workerArgs.Item1 == PlayoffSublevel.QuarterFinal)
                    result = 2;
                else if (workerArgs.Item1 == PlayoffSublevel.SemiFinal)
                    result = 3;
                else if (workerArgs.Item1 == PlayoffSublevel.Final)
                    result = 4;
            }
            else
            {
                result = 5; //fail
            }
            e.Result = result;
        }


        /// <summary>
        /// Runs on the UI thread after either worker finishes. It clears the busy indicators first,
        /// then shows the message that matches the result code.
        /// </summary>
        private void recalcRanksWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs args)
        {
            this.messageBoxService.ShowBusy(false);
            ((IShellView)System.Windows.Application.Current.MainWindow).ShowBusy = false;
            logger.LogTrace("recalcRanksWorker_RunWorkerCompleted");
            if (args.Error != null)
            {
                logger.LogError(args.Error, "Error recalculating rankings");
                this.messageBoxService.ShowWarning("Could not recalculate rankings because an error occurred.", System.Windows.MessageBoxButton.OK);
                return;
            }
            // The cast to int assumes the worker set e.Result to one of the codes above.
            var argsResult = (int)args.Result;
            if (argsResult == 1)//success
            {
                this.messageBoxService.ShowSuccess("Rankings Recalculated", "The recalculation of Qualification rankings is complete.");
            } 
            else if (argsResult == 2)
            {
                this.messageBoxService.ShowSuccess("Rankings Recalculated", "The recalculation of Quarterfinal Playoff rankings is complete.");
            } 
            else if (argsResult == 3)
            {
                this.messageBoxService.ShowSuccess("Rankings Recalculated", "The recalculation of Semifinal Playoff rankings is complete.");
            } 
            else if (argsResult == 4)
            {
                this.messageBoxService.ShowSuccess("Rankings Recalculated", "The recalculation of Finals Playoff rankings is complete.");
            }
            else if (argsResult == 6)
            {
                this.messageBoxService.ShowSuccess("Rankings Recalculated", "The recalculation of Octofinal Playoff rankings is complete.");
            }
            else if (argsResult == 5){  //fail
                this.messageBoxService.ShowWarning("Could not recalculate rankings because there is no active event.", System.Windows.MessageBoxButton.OK);
            }
        }

        public void OnAwardsMode()
        {
        }

        public byte[] DefaultFieldConfigurationDetails
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the stored score for a match that has no scores yet. It holds the default
        /// thresholds, empty alliance scores and a single record commented "Initial".
        /// </summary>
        public byte[] GetDefaultScoreDetails(Guid scheduleIdParam)
        {
            var defaultScore = new GameSpecific.S2022.MatchScore()
            {
                CargoBonusLongThreshold = this.settingsService.DefaultThreshold_CargoBonus_Long,
                CargoAutoThreshold = this.settingsService.DefaultThreshold_CargoAuto,
                CargoBonusShortThreshold = this.settingsService.DefaultThreshold_CargoBonus_Short,
                BlueAllianceScore = new GameSpecific.S2022.AllianceScore(),
                RedAllianceScore = new GameSpecific.S2022.AllianceScore()
            };
            var dataSet = new List<ScoreRecordGeneric<GameSpecific.S2022.MatchScore>>();
            var newRecord = new ScoreRecordGeneric<GameSpecific.S2022.MatchScore>()
            {
                ScoreDetail = defaultScore,
                Timestamp = DateTime.UtcNow,
                Comment = "Initial"
            };
            dataSet.Add(newRecord);


            // The record is serialized as an array, even with one entry, because score details are
            // stored as a list of records.
            return RALVIDOR.Common.Base.Helpers.SerializationHelper.ToByteArray<ScoreRecordGeneric<GameSpecific.S2022.MatchScore>[]>(dataSet.ToArray());
        }

        /// <summary>
        /// Creates each region view once and reuses it on later calls. Only the first creation
        /// captures the view models and sets their alliance.
        /// </summary>
        public void PrepareViews()
        {
            var tabRegion_0 = this.regionManager.Regions["TabScoreRegion"];
            var view_0 = (GameSpecific.Module.Match.Views.GameScoring)tabRegion_0.GetView(typeof(GameSpecific.Module.Match.Views.GameScoring).FullName);

            if (view_0 == null)
            {
                view_0 = this.parentScope.Resolve<GameSpecific.Module.Match.Views.GameScoring>();
                tabRegion_0.Add(view_0, typeof(GameSpecific.Module.Match.Views.GameScoring).FullName);
            }

            tabRegion_0.Activate(view_0);

            var region3 = this.regionManager.Regions["BlueAllianceScoring"];
            // Both alliances use the same AllianceScoring view type, so the "Blue" and "Red"
            // suffixes keep the two region keys distinct.
            var view3 = (GameSpecific.Module.Match.Views.AllianceScoring)region3.GetView(typeof(GameSpecific.Module.Match.Views.AllianceScoring).FullName + "Blue");
            if (view3 == null)
            {
                view3 = this.parentScope.Resolve<Func<RALVIDOR.GameSpecific.Module.Enums.GameControllerType, GameSpecific.Module.Match.Views.AllianceScoring>>()(RALVIDOR.GameSpecific.Module.Enums.GameControllerType.Match);
                region3.Add(view3, typeof(GameSpecific.Module.Match.Views.AllianceScoring).FullName + "Blue");

                // The alliance view models are taken from the view's DataContext, so the view must
                // have its view model attached when it is resolved.
                this.BlueAllianceScoringViewModel = (GameSpecific.Module.Match.ViewModels.AllianceScoringViewModel)view3.DataContext;
                this.BlueAllianceScoringViewModel.Alliance = AllianceType.Blue;
            }

            var region4 = this.regionManager.Regions["RedAllianceScoring"];
            var view4 = (GameSpecific.Module.Match.Views.AllianceScoring)region4.GetView(typeof(GameSpecific.Module.Match.Views.AllianceScoring).FullName + "Red");
            if (view4 == null)
            {
                view4 = this.parentScope.Resolve<Func<RALVIDOR.GameSpecific.Module.Enums.GameControllerType, GameSpecific.Module.Match.Views.AllianceScoring>>()(RALVIDOR.GameSpecific.Module.Enums.GameControllerType.Match);
                region4.Add(view4, typeof(GameSpecific.Module.Match.Views.AllianceScoring).FullName + "Red");

                this.RedAllianceScoringViewModel = (GameSpecific.Module.Match.ViewModels.AllianceScoringViewModel)view4.DataContext;
                this.RedAllianceScoringViewModel.Alliance = AllianceType.Red;
            }
            // From here on, both alliance view models must exist, so the Blue and Red regions must
            // be registered.
            this.BlueAllianceScoringViewModel.RobotScoring1.RobotTeamNumber = System.Convert.ToString(this.MatchController.MatchPlayViewModel.BlueStation1.TeamNumber ?? this.MatchController.MatchPlayViewModel.BlueStation1.TestTeamNumber);
            this.BlueAllianceScoringViewModel.RobotScoring2.RobotTeamNumber = System.Convert.ToString(this.MatchController.MatchPlayViewModel.BlueStation2.TeamNumber ?? this.MatchController.MatchPlayViewModel.BlueStation2.TestTeamNumber);
            this.BlueAllianceScoringViewModel.RobotScoring3.RobotTeamNumber = System.Convert.ToString(this.MatchController.MatchPlayViewModel.BlueStation3.TeamNumber ?? this.MatchController.MatchPlayViewModel.BlueStation3.TestTeamNumber);
            // The handler is added on every PrepareViews call, including calls that reuse existing
            // views.
            this.BlueAllianceScoringViewModel.PropertyChanged += this.BlueAllianceScoringChanged;
            this.BlueAllianceScoringViewModel.ShowCargoBonusProgress = systemService(currentFieldType, primaryFieldUri).CurrentlyActiveTournamentLevel == TournamentLevel.Qualification;

            this.RedAllianceScoringViewModel.RobotScoring1.RobotTeamNumber = System.Convert.ToString(this.MatchController.MatchPlayViewModel.RedStation3.TeamNumber ?? this.MatchController.MatchPlayViewModel.RedStation3.TestTeamNumber);
            this.RedAllianceScoringViewModel.RobotScoring1.Station = StationType.Station3;
            this.RedAllianceScoringViewModel.RobotScoring2.RobotTeamNumber = System.Convert.ToString(this.MatchController.MatchPlayViewModel.RedStation2.TeamNumber ?? this.MatchController.MatchPlayViewModel.RedStation2.TestTeamNumber);
            this.RedAllianceScoringViewModel.RobotScoring3.RobotTeamNumber = System.Convert.ToString(this.MatchController.MatchPlayViewModel.RedStation1.TeamNumber ?? this.MatchController.MatchPlayViewModel.RedStation1.TestTeamNumber);
            this.RedAllianceScoringViewModel.RobotScoring3.Station = StationType.Station1;

            this.RedAllianceScoringViewModel.PropertyChanged += this.RedAllianceScoringChanged;
            this.RedAllianceScoringViewModel.ShowCargoBonusProgress = systemService(currentFieldType, primaryFieldUri).CurrentlyActiveTournamentLevel == TournamentLevel.Qualification;

            var regionForSpecificDetails = this.regionManager.Regions["TabGameSpecificDetailsRegion"];
            var viewForSpecificDetails = (GameSpecific.Module.Match.Views.GameSpecificDetails)regionForSpecificDetails.GetView(typeof(GameSpecific.Module.Match.Views.GameSpecificDetails).FullName);
            if (viewForSpecificDetails is null)
            {
                //create instance of the GameSpecificDetails user control
                viewForSpecificDetails = this.parentScope.Resolve<GameSpecific.Module.Match.Views.GameSpecificDetails>();
                //add the user control to the tabregion...this will act as the "displaywindow" where we can inject content
                regionForSpecificDetails.Add(viewForSpecificDetails, typeof(GameSpecific.Module.Match.Views.GameSpecificDetails).FullName);
                //also grab the viewmodel
                gameSpecificDetailsViewModel = (GameSpecificDetailsViewModel)viewForSpecificDetails.DataContext;
                // The details view model gets a reference back to this controller.
                gameSpecificDetailsViewModel.GameSpecificController = this;
                this.GameSpecificDetailsViewModel = gameSpecificDetailsViewModel;
            }
            regionForSpecificDetails.Activate(viewForSpecificDetails);
        }

        private void matchReviewViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            logger.LogInformation("MatchReviewViewModel property changed {0}", e.PropertyName);
        }

        /// <summary>
        /// Write-only. It forwards editability to whichever alliance views exist.
        /// </summary>
        public bool ScoreIsEditable
        {
            set
            {
                if (this.BlueAllianceScoringViewModel != null)
                {
                    this.BlueAllianceScoringViewModel.ScoreIsEditable = value;
                }
                if (this.RedAllianceScoringViewModel != null)
                {
                    this.RedAllianceScoringViewModel.ScoreIsEditable = value;
                }
            }
        }

        /// <summary>
        /// Throws if either alliance view model is missing, because it reads both without null
        /// checks.
        /// </summary>
        public bool ScoreEditedBeforeCommit => this.BlueAllianceScoringViewModel.AllianceScoreEditedBeforeCommit || this.RedAllianceScoringViewModel.AllianceScoreEditedBeforeCommit;

        public S2022.MatchScore MatchScoreObject
        {
            get
            {
                return gameScoreCalculator.MatchScoreObject;
            }
        }

        /// <summary>
        /// Only a change to the field type is acted on. Other config keys are ignored.
        /// </summary>
        private void SystemConfigValueChangedEvent(SystemConfigKey param)
        {
            if (param == SystemConfigKey.FieldType)
            {
                this.currentFieldType = this.settingsService.FieldType;
            }
        }

        /// <summary>
        /// Only the foul counts whose change bits are set are copied. Each alliance view model is
        /// checked separately.
        /// </summary>
        private void PLCMatchStatusChanged(Contract.PLCMatchStatusChangedData param)
        {
            if ((param.MatchStatusChanged & PLC_MATCH_STATUS_Type.BlueFouls) > 0 && this.BlueAllianceScoringViewModel != null)
            {
                this.BlueAllianceScoringViewModel.FoulCount = param.BlueFouls;
            }
            if ((param.MatchStatusChanged & PLC_MATCH_STATUS_Type.BlueFoulsTech) > 0 && this.BlueAllianceScoringViewModel != null)
            {
                this.BlueAllianceScoringViewModel.TechFoulCount = param.BlueFoulsTech;
            }
            if ((param.MatchStatusChanged & PLC_MATCH_STATUS_Type.RedFouls) > 0 && this.RedAllianceScoringViewModel != null)
            {
                this.RedAllianceScoringViewModel.FoulCount = param.RedFouls;
            }
            if ((param.MatchStatusChanged & PLC_MATCH_STATUS_Type.RedFoulsTech) > 0 && this.RedAllianceScoringViewModel != null)
            {
                this.RedAllianceScoringViewModel.TechFoulCount = param.RedFoulsTech;
            }
        }

        /// <summary>
        /// Manual scoring events are ignored unless manual scoring is enabled, either by the
        /// override or, when the override is null, by the default.
        /// </summary>
        private void ManualScoreChanged(S2022.ManualScoreChanged dataParam)
        {
            if (!(this.settingsService.OverrideUsingManualScoring ?? this.settingsService.DefaultUsingManualScoring))
            {
                return;
            }
            // only worry about the following if it is Auto or Teleop (not Preset, end or postresult)
            if (this.MatchController.MatchState == MatchStateType.GameSpecificData || this.MatchController.MatchState == MatchStateType.MatchAuto || this.MatchController.MatchState == MatchStateType.MatchTeleop)
            {
                // The sensor colour is the opposite of the alliance credited, so a Blue reading
                // adds to Red's counts.
                if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Blue)//its for RED alliance
                {
                    switch (dataParam.ExitType)
                    {
                        case S2022.Enums.HubExitType.NearExit:
                            this.RedAllianceScoringViewModel.HubCargoCounts.Upper.Near++;
                            break;
                        case S2022.Enums.HubExitType.FarExit:
                            this.RedAllianceScoringViewModel.HubCargoCounts.Upper.Far++;
                            break;
                        case S2022.Enums.HubExitType.BlueExit:
                            this.RedAllianceScoringViewModel.HubCargoCounts.Upper.Blue++;
                            break;
                        case S2022.Enums.HubExitType.RedExit:
                            this.RedAllianceScoringViewModel.HubCargoCounts.Upper.Red++;
                            break;
                        case S2022.Enums.HubExitType.LowerHub_NearExit:
                            this.RedAllianceScoringViewModel.HubCargoCounts.Lower.Near++;
                            break;
                        case S2022.Enums.HubExitType.LowerHub_FarExit:
                            this.RedAllianceScoringViewModel.HubCargoCounts.Lower.Far++;
                            break;
                        case S2022.Enums.HubExitType.LowerHub_BlueExit:
                            this.RedAllianceScoringViewModel.HubCargoCounts.Lower.Blue++;
                            break;
                        case S2022.Enums.HubExitType.LowerHub_RedExit:
                            this.RedAllianceScoringViewModel.HubCargoCounts.Lower.Red++;
                            break;
                    }
                }
                else if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Red)
                {
                    switch (dataParam.ExitType)
                    {
                        case S2022.Enums.HubExitType.NearExit:
                            this.BlueAllianceScoringViewModel.HubCargoCounts.Upper.Near++;
                            break;
                        case S2022.Enums.HubExitType.FarExit:
                            this.BlueAllianceScoringViewModel.HubCargoCounts.Upper.Far++;
                            break;
                        case S2022.Enums.HubExitType.BlueExit:
                            this.BlueAllianceScoringViewModel.HubCargoCounts.Upper.Blue++;
                            break;
                        case S2022.Enums.HubExitType.RedExit:
                            this.BlueAllianceScoringViewModel.HubCargoCounts.Upper.Red++;
                            break;
                        case S2022.Enums.HubExitType.LowerHub_NearExit:
                            this.BlueAllianceScoringViewModel.HubCargoCounts.Lower.Near++;
                            break;
                        case S2022.Enums.HubExitType.LowerHub_FarExit:
                            this.BlueAllianceScoringViewModel.HubCargoCounts.Lower.Far++;
                            break;
                        case S2022.Enums.HubExitType.LowerHub_BlueExit:
                            this.BlueAllianceScoringViewModel.HubCargoCounts.Lower.Blue++;
                            break;
                        case S2022.Enums.HubExitType.LowerHub_RedExit:
                            this.BlueAllianceScoringViewModel.HubCargoCounts.Lower.Red++;
                            break;
                    }
                }
            }

            //upper totals
            switch (dataParam.ExitType)
            {
                case S2022.Enums.HubExitType.NearExit:
                case S2022.Enums.HubExitType.FarExit:
                case S2022.Enums.HubExitType.BlueExit:
                case S2022.Enums.HubExitType.RedExit:
                    if (this.MatchController.MatchState == MatchStateType.GameSpecificData || this.MatchController.MatchState == MatchStateType.MatchAuto)
                    {
                        if(dataParam.ColorType == S2022.Enums.ColorSensorColorType.Blue) //its for RED alliance
                        {
                            this.RedAllianceScoringViewModel.GoalScoring_Auto.Cargo_Upper++;
                        } else if(dataParam.ColorType == S2022.Enums.ColorSensorColorType.Red) //its for BLUE alliance
                        {
                            this.BlueAllianceScoringViewModel.GoalScoring_Auto.Cargo_Upper++;
                        }
                    }
                    else if (this.MatchController.MatchState == MatchStateType.MatchTeleop)
                    {
                        if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Blue) //its for RED alliance
                        {
                            this.RedAllianceScoringViewModel.GoalScoring_Teleop.Cargo_Upper++;
                        }
                        else if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Red) //its for BLUE alliance
                        {
                            this.BlueAllianceScoringViewModel.GoalScoring_Teleop.Cargo_Upper++;
                        }
                    }
                    break;
            }
            //now lower totals
            switch (dataParam.ExitType)
            {
                case S2022.Enums.HubExitType.LowerHub_NearExit:
                case S2022.Enums.HubExitType.LowerHub_FarExit:
                case S2022.Enums.HubExitType.LowerHub_BlueExit:
                case S2022.Enums.HubExitType.LowerHub_RedExit:
                    if (this.MatchController.MatchState == MatchStateType.GameSpecificData || this.MatchController.MatchState == MatchStateType.MatchAuto)
                    {
                        if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Blue) //its for RED alliance
                        {
                            this.RedAllianceScoringViewModel.GoalScoring_Auto.Cargo_Lower++;
                        }
                        else if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Red) //its for BLUE alliance
                        {
                            this.BlueAllianceScoringViewModel.GoalScoring_Auto.Cargo_Lower++;
                        }
                    }
                    else if (this.MatchController.MatchState == MatchStateType.MatchTeleop)
                    {
                        if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Blue) //its for RED alliance
                        {
                            this.RedAllianceScoringViewModel.GoalScoring_Teleop.Cargo_Lower++;
                        }
                        else if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Red) //its for BLUE alliance
                        {
                            this.BlueAllianceScoringViewModel.GoalScoring_Teleop.Cargo_Lower++;
                        }
                    }
                    break;
            }
            // The per-exit manual counts in the details view are split into auto and teleop using
            // the same state rule. A null details view model would throw here.
            switch (dataParam.ExitType)
            {
                case S2022.Enums.HubExitType.NearExit:
                    if (this.MatchController.MatchState == MatchStateType.GameSpecificData || this.MatchController.MatchState == MatchStateType.MatchAuto)
                    {
                        if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Blue)//its for RED alliance
                        {
                            this.gameSpecificDetailsViewModel.UpperHubStatusInfo.NearExitStatus.ManualRedCargo_Auto++;
                        }
                        else if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Red)//its for BLUE alliance
                        {
                            this.gameSpecificDetailsViewModel.UpperHubStatusInfo.NearExitStatus.ManualBlueCargo_Auto++;
                        }
                    }
                    else if (this.MatchController.MatchState == MatchStateType.MatchTeleop)
                    {
                        if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Blue)//its for RED alliance
                        {
                            this.gameSpecificDetailsViewModel.UpperHubStatusInfo.NearExitStatus.ManualRedCargo_Teleop++;
                        }
                        else if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Red)//its for BLUE alliance
                        {
                            this.gameSpecificDetailsViewModel.UpperHubStatusInfo.NearExitStatus.ManualBlueCargo_Teleop++;
                        }
                    }
                    break;
                case S2022.Enums.HubExitType.FarExit:
                    if (this.MatchController.MatchState == MatchStateType.GameSpecificData || this.MatchController.MatchState == MatchStateType.MatchAuto)
                    {
                        if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Blue)//its for RED alliance
                        {
                            this.gameSpecificDetailsViewModel.UpperHubStatusInfo.FarExitStatus.ManualRedCargo_Auto++;
                        }
                        else if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Red)//its for BLUE alliance
                        {
                            this.gameSpecificDetailsViewModel.UpperHubStatusInfo.FarExitStatus.ManualBlueCargo_Auto++;
                        }
                    }
                    else if (this.MatchController.MatchState == MatchStateType.MatchTeleop)
                    {
                        if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Blue)//its for RED alliance
                        {
                            this.gameSpecificDetailsViewModel.UpperHubStatusInfo.FarExitStatus.ManualRedCargo_Teleop++;
                        }
                        else if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Red)//its for BLUE alliance
                        {
                            this.gameSpecificDetailsViewModel.UpperHubStatusInfo.FarExitStatus.ManualBlueCargo_Teleop++;
                        }
                    }
                    break;
                case S2022.Enums.HubExitType.BlueExit:
                    if (this.MatchController.MatchState == MatchStateType.GameSpecificData || this.MatchController.MatchState == MatchStateType.MatchAuto)
                    {
                        if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Blue)//its for RED alliance
                        {
                            this.gameSpecificDetailsViewModel.UpperHubStatusInfo.BlueExitStatus.ManualRedCargo_Auto++;
                        }
                        else if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Red)//its for BLUE alliance
                        {
                            this.gameSpecificDetailsViewModel.UpperHubStatusInfo.BlueExitStatus.ManualBlueCargo_Auto++;
                        }
                    }
                    else if (this.MatchController.MatchState == MatchStateType.MatchTeleop)
                    {
                        if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Blue)//its for RED alliance
                        {
                            this.gameSpecificDetailsViewModel.UpperHubStatusInfo.BlueExitStatus.ManualRedCargo_Teleop++;
                        }
                        else if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Red)//its for BLUE alliance
                        {
                            this.gameSpecificDetailsViewModel.UpperHubStatusInfo.BlueExitStatus.ManualBlueCargo_Teleop++;
                        }
                    }
                    break;
                case S2022.Enums.HubExitType.RedExit:
                    if (this.MatchController.MatchState == MatchStateType.GameSpecificData || this.MatchController.MatchState == MatchStateType.MatchAuto)
                    {
                        if(dataParam.ColorType == S2022.Enums.ColorSensorColorType.Blue)//its for RED alliance
                        {
                            this.gameSpecificDetailsViewModel.UpperHubStatusInfo.RedExitStatus.ManualRedCargo_Auto++;
                        }
                        else if(dataParam.ColorType == S2022.Enums.ColorSensorColorType.Red)//its for BLUE alliance
                        {
                            this.gameSpecificDetailsViewModel.UpperHubStatusInfo.RedExitStatus.ManualBlueCargo_Auto++;
                        }
                    } else if(this.MatchController.MatchState == MatchStateType.MatchTeleop)
                    {
                        if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Blue)//its for RED alliance
                        {
                            this.gameSpecificDetailsViewModel.UpperHubStatusInfo.RedExitStatus.ManualRedCargo_Teleop++;
                        }
                        else if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Red)//its for BLUE alliance
                        {
                            this.gameSpecificDetailsViewModel.UpperHubStatusInfo.RedExitStatus.ManualBlueCargo_Teleop++;
                        }
                    }
                    break;
                case S2022.Enums.HubExitType.LowerHub_NearExit:
                    if (this.MatchController.MatchState == MatchStateType.GameSpecificData || this.MatchController.MatchState == MatchStateType.MatchAuto)
                    {
                        if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Blue)//its for RED alliance
                        {
                            this.gameSpecificDetailsViewModel.LowerHubStatusInfo.NearExitStatus.ManualRedCargo_Auto++;
                        }
                        else if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Red)//its for BLUE alliance
                        {
                            this.gameSpecificDetailsViewModel.LowerHubStatusInfo.NearExitStatus.ManualBlueCargo_Auto++;
                        }
                    }
                    else if (this.MatchController.MatchState == MatchStateType.MatchTeleop)
                    {
                        if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Blue)//its for RED alliance
                        {
                            this.gameSpecificDetailsViewModel.LowerHubStatusInfo.NearExitStatus.ManualRedCargo_Teleop++;
                        }
                        else if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Red)//its for BLUE alliance
                        {
                            this.gameSpecificDetailsViewModel.LowerHubStatusInfo.NearExitStatus.ManualBlueCargo_Teleop++;
                        }
                    }
                    break;
                case S2022.Enums.HubExitType.LowerHub_FarExit:
                    if (this.MatchController.MatchState == MatchStateType.GameSpecificData || this.MatchController.MatchState == MatchStateType.MatchAuto)
                    {
                        if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Blue)//its for RED alliance
                        {
                            this.gameSpecificDetailsViewModel.LowerHubStatusInfo.FarExitStatus.ManualRedCargo_Auto++;
                        }
                        else if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Red)//its for BLUE alliance
                        {
                            this.gameSpecificDetailsViewModel.LowerHubStatusInfo.FarExitStatus.ManualBlueCargo_Auto++;
                        }
                    }
                    else if (this.MatchController.MatchState == MatchStateType.MatchTeleop)
                    {
                        if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Blue)//its for RED alliance
                        {
                            this.gameSpecificDetailsViewModel.LowerHubStatusInfo.FarExitStatus.ManualRedCargo_Teleop++;
                        }
                        else if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Red)//its for BLUE alliance
                        {
                            this.gameSpecificDetailsViewModel.LowerHubStatusInfo.FarExitStatus.ManualBlueCargo_Teleop++;
                        }
                    }
                    break;
                case S2022.Enums.HubExitType.LowerHub_BlueExit:
                    if (this.MatchController.MatchState == MatchStateType.GameSpecificData || this.MatchController.MatchState == MatchStateType.MatchAuto)
                    {
                        if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Blue)//its for RED alliance
                        {
                            this.gameSpecificDetailsViewModel.LowerHubStatusInfo.BlueExitStatus.ManualRedCargo_Auto++;
                        }
                        else if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Red)//its for BLUE alliance
                        {
                            this.gameSpecificDetailsViewModel.LowerHubStatusInfo.BlueExitStatus.ManualBlueCargo_Auto++;
                        }
                    }
                    else if (this.MatchController.MatchState == MatchStateType.MatchTeleop)
                    {
                        if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Blue)//its for RED alliance
                        {
                            this.gameSpecificDetailsViewModel.LowerHubStatusInfo.BlueExitStatus.ManualRedCargo_Teleop++;
                        }
                        else if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Red)//its for BLUE alliance
                        {
                            this.gameSpecificDetailsViewModel.LowerHubStatusInfo.BlueExitStatus.ManualBlueCargo_Teleop++;
                        }
                    }
                    break;
                case S2022.Enums.HubExitType.LowerHub_RedExit:
                    if (this.MatchController.MatchState == MatchStateType.GameSpecificData || this.MatchController.MatchState == MatchStateType.MatchAuto)
                    {
                        if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Blue)//its for RED alliance
                        {
                            this.gameSpecificDetailsViewModel.LowerHubStatusInfo.RedExitStatus.ManualRedCargo_Auto++;
                        }
                        else if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Red)//its for BLUE alliance
                        {
                            this.gameSpecificDetailsViewModel.LowerHubStatusInfo.RedExitStatus.ManualBlueCargo_Auto++;
                        }
                    }
                    else if (this.MatchController.MatchState == MatchStateType.MatchTeleop)
                    {
                        if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Blue)//its for RED alliance
                        {
                            this.gameSpecificDetailsViewModel.LowerHubStatusInfo.RedExitStatus.ManualRedCargo_Teleop++;
                        }
                        else if (dataParam.ColorType == S2022.Enums.ColorSensorColorType.Red)//its for BLUE alliance
                        {
                            this.gameSpecificDetailsViewModel.LowerHubStatusInfo.RedExitStatus.ManualBlueCargo_Teleop++;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Updates are dropped when their timestamp is older than the last accepted one. An equal
        /// timestamp is still accepted.
        /// </summary>
        private void RedScoreChanged(S2022.ScoreChangedData scoreDataParam)
        {
            if (this.lastTimeStampRed > scoreDataParam.TimeStamp)
            {
                logger.LogError("Red ScoreChangeData out of order");
                return;
            }
            else
            {
                this.lastTimeStampRed = scoreDataParam.TimeStamp;
            }
            logger.LogTrace("RedScoreChanged: {0}", scoreDataParam);
            if (this.RedAllianceScoringViewModel != null)
            {
                this.UpdateAllianceScore(this.RedAllianceScoringViewModel, scoreDataParam);
            }
            // The match-play total is updated even when the red scoring view does not exist yet.
            if (this.MatchController?.MatchPlayViewModel is not null)
            {
                this.MatchController.MatchPlayViewModel.RedTotalScore = scoreDataParam.TotalPoints;
            }
        }

        private void BlueScoreChanged(S2022.ScoreChangedData scoreDataParam)
        {
            if (this.lastTimeStampBlue > scoreDataParam.TimeStamp)
            {
                logger.LogError("Blue ScoreChangeData out of order");
                return;
            }
            else
            {
                this.lastTimeStampBlue = scoreDataParam.TimeStamp;
            }
            logger.LogTrace("BlueScoreChanged: {0}", scoreDataParam);
            if (this.BlueAllianceScoringViewModel != null)
            {
                this.UpdateAllianceScore(this.BlueAllianceScoringViewModel, scoreDataParam);
            }
            if (this.MatchController?.MatchPlayViewModel is not null)
            {
                this.MatchController.MatchPlayViewModel.BlueTotalScore = scoreDataParam.TotalPoints;
            }
        }

        private void RedScoringElementChanged(S2022.ScoringElementChangedData param)
        {//Red
            // Outside the scoring states, only updates that include a motor-state change get
            // through, so the motor status lights keep working after the match ends.
            if (DoProcessScoringElementChanged(MatchController.MatchState) ||
                (param.ScoringElementChanged & (S2022.Enums.ScoringElementChangeType.State_MotorLow)) > 0 ||
                (param.ScoringElementChanged & (S2022.Enums.ScoringElementChangeType.State_MotorHigh)) > 0)
            { //these first 2 are for status lights on the GameScoring screen.  You want them to be updated even when the match is over.
                if (this.RedAllianceScoringViewModel != null)
                {
                    logger.LogTrace("RedScoringElementChanged");
                    UpdateScoringElement(this.RedAllianceScoringViewModel, this.gameScoreCalculator.RedAllianceScoreCalculator, param, logger);
                }
                
                if (this.RedAllianceSpecificDetailsViewModel != null)
                {
                    logger.LogTrace("RedScoringElementChanged");
                    // The details view model is cast with as. If it is not an
                    // AllianceSpecificDetailsViewModel, null is passed on.
                    UpdateScoringDetailElement(this.RedAllianceSpecificDetailsViewModel as AllianceSpecificDetailsViewModel, param, logger);
                }
            }
            else
            {
                logger.LogTrace("RedScoringElementChanged discarded {0}", MatchController.MatchState);
            }
        }

        private void BlueScoringElementChanged(S2022.ScoringElementChangedData param)
        {//Blue
            if (DoProcessScoringElementChanged(MatchController.MatchState) || 
                (param.ScoringElementChanged & (S2022.Enums.ScoringElementChangeType.State_MotorLow)) > 0 || 
                (param.ScoringElementChanged & (S2022.Enums.ScoringElementChangeType.State_MotorHigh)) > 0)
            { //these first 2 are for status lights on the GameScoring screen.  You want them to be updated even when the match is over.
                if (this.BlueAllianceScoringViewModel != null)
                {
                    logger.LogTrace("BlueScoringElementChanged");
                    UpdateScoringElement(this.BlueAllianceScoringViewModel, this.gameScoreCalculator.BlueAllianceScoreCalculator, param, logger);
                }
                
                if (this.BlueAllianceSpecificDetailsViewModel != null)
                {
                    logger.LogTrace("BlueScoringElementChanged");
                    UpdateScoringDetailElement(this.BlueAllianceSpecificDetailsViewModel as AllianceSpecificDetailsViewModel, param, logger);
                }
            }
            else
            {
                logger.LogTrace("BlueScoringElementChanged discarded {0}", MatchController.MatchState);
            }
        }

        /// <summary>
        /// Accepts the states from Preset through the endgame states. Any other state causes
        /// scoring element updates without motor bits to be discarded.
        /// </summary>
        private bool DoProcessScoringElementChanged(MatchStateType state)
        {
            if (state == MatchStateType.WaitingForMatchStart ||
                state == MatchStateType.GameSpecificData ||
                state == MatchStateType.MatchAuto ||
                state == MatchStateType.MatchTransition ||
                state == MatchStateType.MatchTeleop)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// In-season checks credit the bonus in any state once the thresholds are reached.
        /// </summary>
        private void InSeasonCheckCargoBonusCompleteness(AllianceType allianceParam, IAllianceScoreCalculator calcParam, IAllianceScoringViewModel scoringParam)
        {
            //this assumes cargo bonus can be achieved any time during auto, tele and end-game
            //The current logic allows us to get bonus whenver we get to these thresolds
            this.CheckCargoBonusCompleteness(allianceParam, calcParam, scoringParam);
        }
        private void InSeasonCheckAutoCargoCompleteness(AllianceType allianceParam, IAllianceScoreCalculator calcParam, IAllianceScoringViewModel scoringParam)
        {
            //this assumes auto cargo bonus can be achieved any time during auto, tele and end-game
            //The current logic allows us to get it whenver we get to these thresolds
            this.CheckAutoCargoCompleteness(allianceParam, calcParam, scoringParam);
        }
        /// <summary>
        /// Off-season checks run only in Teleop or Teleop_Last30.
        /// </summary>
        private void OffSeasonCheckCargoBonusCompleteness(AllianceType allianceParam, IAllianceScoreCalculator calcParam, IAllianceScoringViewModel scoringParam)
        {
            if (MatchController.MatchState == MatchStateType.MatchTeleop)
            {  //during matchplay as opposed to other states like presets and match previews, etc
                this.CheckCargoBonusCompleteness(allianceParam, calcParam, scoringParam);
            }
        }
        private void OffSeasonCheckAutoCargoCompleteness(AllianceType allianceParam, IAllianceScoreCalculator calcParam, IAllianceScoringViewModel scoringParam)
        {
            if (MatchController.MatchState == MatchStateType.MatchTeleop)
            {//during matchplay as opposed to other states like presets and match previews, etc
                this.CheckAutoCargoCompleteness(allianceParam, calcParam, scoringParam);
            }
        }

        protected void RedAllianceScoringChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // While a reset is in progress, property changes are not forwarded to the calculator,
            // so bulk resets do not trigger a broadcast for each property.
            if (!this.performingReset)
            {
                var scoring = (AllianceScoringViewModel)sender;
                if (scoring != null)
                {
                    GameSpecificControllerBase.AllianceScoringChanged(scoring, this.gameScoreCalculator.RedAllianceScoreCalculator, e.PropertyName);
                    switch (e.PropertyName)
                    {
                        // Fouls committed by one alliance award points to the other, so a red foul
                        // change recalculates and resends Blue's score.
                        case nameof(IAllianceScoringViewModel.FoulCount):
                        case nameof(IAllianceScoringViewModel.TechFoulCount):
                            //we want to recalc and send data for BLUE in case of Foul/Tech Foul
                            this.gameScoreCalculator.BlueAllianceScoreCalculator.CalculateTotalPoints();//this must happen before SendScoreChangedData
                            this.gameScoreCalculator.BlueAllianceScoreCalculator.SendScoreChangedData();
                            break;
                        default:
                            this.gameScoreCalculator.RedAllianceScoreCalculator.CalculateTotalPoints();//this must happen before SendScoreChangedData
                            this.gameScoreCalculator.RedAllianceScoreCalculator.SendScoreChangedData();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors RedAllianceScoringChanged. A blue foul change updates Red's score.
        /// </summary>
        protected void BlueAllianceScoringChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (!this.performingReset)
            {
                var scoring = (AllianceScoringViewModel)sender;
                if (scoring != null)
                {
                    GameSpecificControllerBase.AllianceScoringChanged(scoring, this.gameScoreCalculator.BlueAllianceScoreCalculator, e.PropertyName);
                    switch (e.PropertyName)
                    {
                        case nameof(IAllianceScoringViewModel.FoulCount):
                        case nameof(IAllianceScoringViewModel.TechFoulCount):
                            //we want to recalc and send data for RED in case of Foul/Tech Foul
                            this.gameScoreCalculator.RedAllianceScoreCalculator.CalculateTotalPoints();//this must happen before SendScoreChangedData
                            this.gameScoreCalculator.RedAllianceScoreCalculator.SendScoreChangedData();
                            break;
                        default:
                            this.gameScoreCalculator.BlueAllianceScoreCalculator.CalculateTotalPoints();//this must happen before SendScoreChangedData
                            this.gameScoreCalculator.BlueAllianceScoreCalculator.SendScoreChangedData();
                            break;
                    }
                }
            }
        }

        private void UpdateAllianceScore(IAllianceScoringViewModel vmParam, S2022.ScoreChangedData dataParam)
        {
            vmParam.AutoPoints = dataParam.AutoPoints;
            vmParam.AutoCargoPoints = dataParam.AutoCargoPoints;
            vmParam.AutoTaxiPoints = dataParam.AutoTaxiPoints;
            vmParam.TeleopPoints = dataParam.TeleopPoints;
            vmParam.TeleopCargoPoints = dataParam.TeleopCargoPoints;
            // The endgame points from the hub are shown as hangar points.
            vmParam.TeleopHangarPoints = dataParam.EndgamePoints;
            vmParam.AutoCargoAchieved = dataParam.AutoCargoAchieved;
            // The bonus threshold depends on whether auto cargo was achieved. For example, with
            // short 18 and long 20, it shows 18 when AutoCargoAchieved is true and 20 otherwise.
            vmParam.CargoBonusThreshold = vmParam.AutoCargoAchieved ? vmParam.CargoBonusShortThreshold : vmParam.CargoBonusLongThreshold;
            vmParam.CargoBonusRankingPointAchieved = dataParam.CargoBonusRankingPointAchieved;
            vmParam.HangarBonusRankingPointAchieved = dataParam.HangarBonusRankingPointAchieved;
            vmParam.FoulPoints = dataParam.FoulPoints;
        }

        /// <summary>
        /// Applies only the fields whose change bits are set. The cargo counts from the hub are
        /// cumulative, so each value replaces the old one rather than being added to it.
        /// </summary>
        public static void UpdateScoringElement(IAllianceScoringViewModel vmParam, IAllianceScoreCalculator calc, S2022.ScoringElementChangedData dataParam, ILogger loggerParam)
        {
            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.Auto_Balls_Total_Low))
            {
                loggerParam.LogTrace(String.Format("Cargo Auto Lower: {0}", dataParam.Auto_Balls_Total_Low));
                vmParam.GoalScoring_Auto.Cargo_Lower = dataParam.Auto_Balls_Total_Low;
            }
            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.Auto_Balls_Total_High))
            {
                loggerParam.LogTrace(String.Format("Cargo Auto Upper: {0}", dataParam.Auto_Balls_Total_High));
                vmParam.GoalScoring_Auto.Cargo_Upper = dataParam.Auto_Balls_Total_High;
            }
            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.Teleop_Balls_Total_Low))
            {
                loggerParam.LogTrace(String.Format("Cargo Teleop Lower: {0}", dataParam.Teleop_Balls_Total_Low));
                vmParam.GoalScoring_Teleop.Cargo_Lower = dataParam.Teleop_Balls_Total_Low;
            }
            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.Teleop_Balls_Total_High))
            {
                loggerParam.LogTrace(String.Format("Cargo Teleop Upper: {0}", dataParam.Teleop_Balls_Total_High));
                vmParam.GoalScoring_Teleop.Cargo_Upper = dataParam.Teleop_Balls_Total_High;
            }

            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.Auto_Balls_High_Near))
            {
                // A count that drops or goes negative is logged as an error but still applied, so
                // the hub's value always wins.
                if (dataParam.Auto_Balls_High_Near < 0 || dataParam.Auto_Balls_High_Near < calc.AutoCargoCounts.Upper.Near)
                    loggerParam.LogError(String.Format("Auto_Balls_High_Near - New: {0} Old: {1}", dataParam.Auto_Balls_High_Near, calc.AutoCargoCounts.Upper.Near));
                loggerParam.LogTrace(String.Format("Cargo Upper Near: {0}", dataParam.Auto_Balls_High_Near));
                calc.AutoCargoCounts.Upper.Near = dataParam.Auto_Balls_High_Near;
                // Each exit's display and match total combine auto and teleop counts. For example,
                // 3 in auto and 5 in teleop gives 8.
                vmParam.HubCargoCounts.Upper.Near = calc.AutoCargoCounts.Upper.Near + calc.TeleopCargoCounts.Upper.Near;
                calc.MatchTotalCargoCounts.Upper.Near = calc.AutoCargoCounts.Upper.Near + calc.TeleopCargoCounts.Upper.Near;
            }
            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.Auto_Balls_High_Blue))
            {
                if (dataParam.Auto_Balls_High_Blue < 0 || dataParam.Auto_Balls_High_Blue < calc.AutoCargoCounts.Upper.Blue)
                    loggerParam.LogError(String.Format("Auto_Balls_High_Blue - New: {0} Old: {1}", dataParam.Auto_Balls_High_Blue, calc.AutoCargoCounts.Upper.Blue));
                loggerParam.LogTrace(String.Format("Cargo Upper Blue: {0}", dataParam.Auto_Balls_High_Blue));
                calc.AutoCargoCounts.Upper.Blue = dataParam.Auto_Balls_High_Blue;
                vmParam.HubCargoCounts.Upper.Blue = calc.AutoCargoCounts.Upper.Blue + calc.TeleopCargoCounts.Upper.Blue;
                calc.MatchTotalCargoCounts.Upper.Blue = calc.AutoCargoCounts.Upper.Blue + calc.TeleopCargoCounts.Upper.Blue;
            }
            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.Auto_Balls_High_Red))
            {
                if (dataParam.Auto_Balls_High_Red < 0 || dataParam.Auto_Balls_High_Red < calc.AutoCargoCounts.Upper.Red)
                    loggerParam.LogError(String.Format("Auto_Balls_High_Red - New: {0} Old: {1}", dataParam.Auto_Balls_High_Red, calc.AutoCargoCounts.Upper.Red));
                loggerParam.LogTrace(String.Format("Cargo Upper Red: {0}", dataParam.Auto_Balls_High_Red));
                calc.AutoCargoCounts.Upper.Red = dataParam.Auto_Balls_High_Red;
                vmParam.HubCargoCounts.Upper.Red = calc.AutoCargoCounts.Upper.Red + calc.TeleopCargoCounts.Upper.Red;
                calc.MatchTotalCargoCounts.Upper.Red = calc.AutoCargoCounts.Upper.Red + calc.TeleopCargoCounts.Upper.Red;
            }
            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.Auto_Balls_High_Far))
            {
                if (dataParam.Auto_Balls_High_Far < 0 || dataParam.Auto_Balls_High_Far < calc.AutoCargoCounts.Upper.Far)
                    loggerParam.LogError(String.Format("Auto_Balls_High_Far - New: {0} Old: {1}", dataParam.Auto_Balls_High_Far, calc.AutoCargoCounts.Upper.Far));
                loggerParam.LogTrace(String.Format("Cargo Upper Far: {0}", dataParam.Auto_Balls_High_Far));
                calc.AutoCargoCounts.Upper.Far = dataParam.Auto_Balls_High_Far;
                vmParam.HubCargoCounts.Upper.Far = calc.AutoCargoCounts.Upper.Far + calc.TeleopCargoCounts.Upper.Far;
                calc.MatchTotalCargoCounts.Upper.Far = calc.AutoCargoCounts.Upper.Far + calc.TeleopCargoCounts.Upper.Far;
            }

            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.Teleop_Balls_High_Near))
            {
                if (dataParam.Teleop_Balls_High_Near < 0 || dataParam.Teleop_Balls_High_Near < calc.TeleopCargoCounts.Upper.Near)
                    loggerParam.LogError(String.Format("Teleop_Balls_High_Near - New: {0} Old: {1}", dataParam.Teleop_Balls_High_Near, calc.TeleopCargoCounts.Upper.Near));
                loggerParam.LogTrace(String.Format("Teleop Cargo Upper Near: {0}", dataParam.Teleop_Balls_High_Near));
                calc.TeleopCargoCounts.Upper.Near = dataParam.Teleop_Balls_High_Near;
                vmParam.HubCargoCounts.Upper.Near = calc.AutoCargoCounts.Upper.Near + calc.TeleopCargoCounts.Upper.Near;
                calc.MatchTotalCargoCounts.Upper.Near = calc.AutoCargoCounts.Upper.Near + calc.TeleopCargoCounts.Upper.Near;
            }
            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.Teleop_Balls_High_Far))
            {
                if (dataParam.Teleop_Balls_High_Far < 0 || dataParam.Teleop_Balls_High_Far < calc.TeleopCargoCounts.Upper.Far)
                    loggerParam.LogError(String.Format("Teleop_Balls_High_Far - New: {0} Old: {1}", dataParam.Teleop_Balls_High_Far, calc.TeleopCargoCounts.Upper.Far));
                loggerParam.LogTrace(String.Format("Teleop Cargo Upper Far: {0}", dataParam.Teleop_Balls_High_Far));
                calc.TeleopCargoCounts.Upper.Far = dataParam.Teleop_Balls_High_Far;
                vmParam.HubCargoCounts.Upper.Far = calc.AutoCargoCounts.Upper.Far + calc.TeleopCargoCounts.Upper.Far;
                calc.MatchTotalCargoCounts.Upper.Far = calc.AutoCargoCounts.Upper.Far + calc.TeleopCargoCounts.Upper.Far;
            }
            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.Teleop_Balls_High_Blue))
            {
                if (dataParam.Teleop_Balls_High_Blue < 0 || dataParam.Teleop_Balls_High_Blue < calc.TeleopCargoCounts.Upper.Blue)
                    loggerParam.LogError(String.Format("Teleop_Balls_High_Blue - New: {0} Old: {1}", dataParam.Teleop_Balls_High_Blue, calc.TeleopCargoCounts.Upper.Blue));
                loggerParam.LogTrace(String.Format("Teleop Cargo Upper Blue: {0}", dataParam.Teleop_Balls_High_Blue));
                calc.TeleopCargoCounts.Upper.Blue = dataParam.Teleop_Balls_High_Blue;
                vmParam.HubCargoCounts.Upper.Blue = calc.AutoCargoCounts.Upper.Blue + calc.TeleopCargoCounts.Upper.Blue;
                calc.MatchTotalCargoCounts.Upper.Blue = calc.AutoCargoCounts.Upper.Blue + calc.TeleopCargoCounts.Upper.Blue;
            }
            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.Teleop_Balls_High_Red))
            {
                if (dataParam.Teleop_Balls_High_Red < 0 || dataParam.Teleop_Balls_High_Red < calc.TeleopCargoCounts.Upper.Red)
                    loggerParam.LogError(String.Format("Teleop_Balls_High_Red - New: {0} Old: {1}", dataParam.Teleop_Balls_High_Red, calc.TeleopCargoCounts.Upper.Red));
                loggerParam.LogTrace(String.Format("Teleop Cargo Upper Red: {0}", dataParam.Teleop_Balls_High_Red));
                calc.TeleopCargoCounts.Upper.Red = dataParam.Teleop_Balls_High_Red;
                vmParam.HubCargoCounts.Upper.Red = calc.AutoCargoCounts.Upper.Red + calc.TeleopCargoCounts.Upper.Red;
                calc.MatchTotalCargoCounts.Upper.Red = calc.AutoCargoCounts.Upper.Red + calc.TeleopCargoCounts.Upper.Red;
            }

            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.Auto_Balls_Low_Near))
            {
                if (dataParam.Auto_Balls_Low_Near < 0 || dataParam.Auto_Balls_Low_Near < calc.AutoCargoCounts.Lower.Near)
                    loggerParam.LogError(String.Format("Auto_Balls_Low_Near - New: {0} Old: {1}", dataParam.Auto_Balls_Low_Near, calc.AutoCargoCounts.Lower.Near));
                loggerParam.LogTrace(String.Format("Cargo Lower Near: {0}", dataParam.Auto_Balls_Low_Near));
                calc.AutoCargoCounts.Lower.Near = dataParam.Auto_Balls_Low_Near;
                vmParam.HubCargoCounts.Lower.Near = calc.AutoCargoCounts.Lower.Near + calc.TeleopCargoCounts.Lower.Near;
                calc.MatchTotalCargoCounts.Lower.Near = calc.AutoCargoCounts.Lower.Near + calc.TeleopCargoCounts.Lower.Near;
            }
            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.Auto_Balls_Low_Blue))
            {
                if (dataParam.Auto_Balls_Low_Blue < 0 || dataParam.Auto_Balls_Low_Blue < calc.AutoCargoCounts.Lower.Blue)
                    loggerParam.LogError(String.Format("Auto_Balls_Low_Blue - New: {0} Old: {1}", dataParam.Auto_Balls_Low_Blue, calc.AutoCargoCounts.Lower.Blue));
                loggerParam.LogTrace(String.Format("Cargo Lower Blue: {0}", dataParam.Auto_Balls_Low_Blue));
                calc.AutoCargoCounts.Lower.Blue = dataParam.Auto_Balls_Low_Blue;
                vmParam.HubCargoCounts.Lower.Blue = calc.AutoCargoCounts.Lower.Blue + calc.TeleopCargoCounts.Lower.Blue;
                calc.MatchTotalCargoCounts.Lower.Blue = calc.AutoCargoCounts.Lower.Blue + calc.TeleopCargoCounts.Lower.Blue;
            }
            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.Auto_Balls_Low_Red))
            {
                if (dataParam.Auto_Balls_Low_Red < 0 || dataParam.Auto_Balls_Low_Red < calc.AutoCargoCounts.Lower.Red)
                    loggerParam.LogError(String.Format("Auto_Balls_Low_Red - New: {0} Old: {1}", dataParam.Auto_Balls_Low_Red, calc.AutoCargoCounts.Lower.Red));
                loggerParam.LogTrace(String.Format("Cargo Lower Red: {0}", dataParam.Auto_Balls_Low_Red));
                calc.AutoCargoCounts.Lower.Red = dataParam.Auto_Balls_Low_Red;
                vmParam.HubCargoCounts.Lower.Red = calc.AutoCargoCounts.Lower.Red + calc.TeleopCargoCounts.Lower.Red;
                calc.MatchTotalCargoCounts.Lower.Red = calc.AutoCargoCounts.Lower.Red + calc.TeleopCargoCounts.Lower.Red;
            }
            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.Auto_Balls_Low_Far))
            {
                if (dataParam.Auto_Balls_Low_Far < 0 || dataParam.Auto_Balls_Low_Far < calc.AutoCargoCounts.Lower.Far)
                    loggerParam.LogError(String.Format("Auto_Balls_Low_Far - New: {0} Old: {1}", dataParam.Auto_Balls_Low_Far, calc.AutoCargoCounts.Lower.Far));
                loggerParam.LogTrace(String.Format("Cargo Lower Far: {0}", dataParam.Auto_Balls_Low_Far));
                calc.AutoCargoCounts.Lower.Far = dataParam.Auto_Balls_Low_Far;
                vmParam.HubCargoCounts.Lower.Far = calc.AutoCargoCounts.Lower.Far + calc.TeleopCargoCounts.Lower.Far;
                calc.MatchTotalCargoCounts.Lower.Far = calc.AutoCargoCounts.Lower.Far + calc.TeleopCargoCounts.Lower.Far;
            }

            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.Teleop_Balls_Low_Near))
            {
                if (dataParam.Teleop_Balls_Low_Near < 0 || dataParam.Teleop_Balls_Low_Near < calc.TeleopCargoCounts.Lower.Near)
                    loggerParam.LogError(String.Format("Teleop_Balls_Low_Near - New: {0} Old: {1}", dataParam.Teleop_Balls_Low_Near, calc.TeleopCargoCounts.Lower.Near));
                loggerParam.LogTrace(String.Format("Teleop Cargo Lower Near: {0}", dataParam.Teleop_Balls_Low_Near));
                calc.TeleopCargoCounts.Lower.Near = dataParam.Teleop_Balls_Low_Near;
                vmParam.HubCargoCounts.Lower.Near = calc.AutoCargoCounts.Lower.Near + calc.TeleopCargoCounts.Lower.Near;
                calc.MatchTotalCargoCounts.Lower.Near = calc.AutoCargoCounts.Lower.Near + calc.TeleopCargoCounts.Lower.Near;
            }
            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.Teleop_Balls_Low_Far))
            {
                if (dataParam.Teleop_Balls_Low_Far < 0 || dataParam.Teleop_Balls_Low_Far < calc.TeleopCargoCounts.Lower.Far)
                    loggerParam.LogError(String.Format("Teleop_Balls_Low_Far - New: {0} Old: {1}", dataParam.Teleop_Balls_Low_Far, calc.TeleopCargoCounts.Lower.Far));
                loggerParam.LogTrace(String.Format("Teleop Cargo Lower Far: {0}", dataParam.Teleop_Balls_Low_Far));
                calc.TeleopCargoCounts.Lower.Far = dataParam.Teleop_Balls_Low_Far;
                vmParam.HubCargoCounts.Lower.Far = calc.AutoCargoCounts.Lower.Far + calc.TeleopCargoCounts.Lower.Far;
                calc.MatchTotalCargoCounts.Lower.Far = calc.AutoCargoCounts.Lower.Far + calc.TeleopCargoCounts.Lower.Far;
            }
            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.Teleop_Balls_Low_Blue))
            {
                if (dataParam.Teleop_Balls_Low_Blue < 0 || dataParam.Teleop_Balls_Low_Blue < calc.TeleopCargoCounts.Lower.Blue)
                    loggerParam.LogError(String.Format("Teleop_Balls_Low_Blue - New: {0} Old: {1}", dataParam.Teleop_Balls_Low_Blue, calc.TeleopCargoCounts.Lower.Blue));
                loggerParam.LogTrace(String.Format("Teleop Cargo Lower Blue: {0}", dataParam.Teleop_Balls_Low_Blue));
                calc.TeleopCargoCounts.Lower.Blue = dataParam.Teleop_Balls_Low_Blue;
                vmParam.HubCargoCounts.Lower.Blue = calc.AutoCargoCounts.Lower.Blue + calc.TeleopCargoCounts.Lower.Blue;
                calc.MatchTotalCargoCounts.Lower.Blue = calc.AutoCargoCounts.Lower.Blue + calc.TeleopCargoCounts.Lower.Blue;
            }
            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.Teleop_Balls_Low_Red))
            {
                if (dataParam.Teleop_Balls_Low_Red < 0 || dataParam.Teleop_Balls_Low_Red < calc.TeleopCargoCounts.Lower.Red)
                    loggerParam.LogError(String.Format("Teleop_Balls_Low_Red - New: {0} Old: {1}", dataParam.Teleop_Balls_Low_Red, calc.TeleopCargoCounts.Lower.Red));
                loggerParam.LogTrace(String.Format("Teleop Cargo Lower Red: {0}", dataParam.Teleop_Balls_Low_Red));
                calc.TeleopCargoCounts.Lower.Red = dataParam.Teleop_Balls_Low_Red;
                vmParam.HubCargoCounts.Lower.Red = calc.AutoCargoCounts.Lower.Red + calc.TeleopCargoCounts.Lower.Red;
                calc.MatchTotalCargoCounts.Lower.Red = calc.AutoCargoCounts.Lower.Red + calc.TeleopCargoCounts.Lower.Red;
            }

            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.AutoLine_Robot1))
            {
                loggerParam.LogTrace("Robot 1 Taxi: {0}", dataParam.AutoLine_Robot1);
                vmParam.RobotScoring1.Taxi = dataParam.AutoLine_Robot1;
            }
            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.Endgame_Robot1))
            {
                loggerParam.LogTrace("Robot 1 Hangar Referee: {0}", dataParam.Endgame_Robot1);
                // Robot1 endgame data belongs to station 1. On the mirrored red side, station 1 is
                // shown in RobotScoring3.
                if (vmParam.RobotScoring1.Station == StationType.Station1)
                {
                    vmParam.RobotScoring1.HangarEntry = dataParam.Endgame_Robot1;
                }
                else
                {
                    vmParam.RobotScoring3.HangarEntry = dataParam.Endgame_Robot1;
                }
            }

            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.AutoLine_Robot2))
            {
                loggerParam.LogTrace("Robot 2 Taxi: {0}", dataParam.AutoLine_Robot2);
                vmParam.RobotScoring2.Taxi = dataParam.AutoLine_Robot2;
            }
            if ((dataParam.ScoringElementChanged & S2022.Enums.ScoringElementChangeType.Endgame_Robot2) > 0)
            {
                loggerParam.LogTrace("Robot 2 Hangar Referee: {0}", dataParam.Endgame_Robot2);
                vmParam.RobotScoring2.HangarEntry = dataParam.Endgame_Robot2;
            }

            if (dataParam.ScoringElementChanged.HasFlag(S2022.Enums.ScoringElementChangeType.AutoLine_Robot3))
            {
                loggerParam.LogTrace("Robot 3 Taxi: {0}", dataParam.AutoLine_Robot3);
                vmParam.RobotScoring3.Taxi = dataParam.AutoLine_Robot3;
            }
            if ((dataParam.ScoringElementChanged & S2022.Enums.ScoringElementChangeType.Endgame_Robot3) > 0)
            {
                loggerParam.LogTrace("Robot 3 Hangar Referee: {0}", dataParam.Endgame_Robot3);
                // Robot3 endgame data belongs to station 3. On the mirrored red side, station 3 is
                // shown in RobotScoring1.
                if (vmParam.RobotScoring3.Station == StationType.Station3)
                {
                    vmParam.RobotScoring3.HangarEntry = dataParam.Endgame_Robot3;
                }
                else
                {
                    vmParam.RobotScoring1.HangarEntry = dataParam.Endgame_Robot3;
                }
            }
        }
        /// <summary>
        /// Only motor on/off state is copied into the details view. All other bits are ignored
        /// here.
        /// </summary>
        private static void UpdateScoringDetailElement(AllianceSpecificDetailsViewModel vmParam, S2022.ScoringElementChangedData dataParam, ILogger loggerParam)
        {
            if ((dataParam.ScoringElementChanged & S2022.Enums.ScoringElementChangeType.State_MotorLow) > 0)
            {
                loggerParam.LogTrace(String.Format("Low Motor Details: {0}", dataParam.State_MotorLowOn));
                vmParam.LowMotorOn = dataParam.State_MotorLowOn;
            }
            if ((dataParam.ScoringElementChanged & S2022.Enums.ScoringElementChangeType.State_MotorHigh) > 0)
            {
                loggerParam.LogTrace(String.Format("High Motor Details: {0}", dataParam.State_MotorHighOn));
                vmParam.HighMotorOn = dataParam.State_MotorHighOn;
            }
        }

        public override void OnScoringViewModelLoaded()
        {
            base.OnScoringViewModelLoaded();
        }

        public void OnBlueScoringViewModelLoaded()
        {
            logger.LogInformation("Begin: OnBlueScoringViewModelLoaded");
            if (BlueAllianceScoringViewModel != null)
            {
                OnScoringViewModelLoaded(BlueAllianceScoringViewModel, gameScoreCalculator.BlueAllianceScoreCalculator);
                BlueScoringViewModelLoaded = true;

                // Whichever alliance view model loads second sends both scores, so the first
                // broadcast includes both alliances.
                if (BlueScoringViewModelLoaded && RedScoringViewModelLoaded)
                {
                    logger.LogInformation("SendScoreChangedData: OnBlueScoringViewModelLoaded");
                    gameScoreCalculator.RedAllianceScoreCalculator.CalculateTotalPoints(); //this must happen before SendScoreChangedData
                    gameScoreCalculator.RedAllianceScoreCalculator.SendScoreChangedData();
                    gameScoreCalculator.BlueAllianceScoreCalculator.CalculateTotalPoints(); //this must happen before SendScoreChangedData
                    gameScoreCalculator.BlueAllianceScoreCalculator.SendScoreChangedData();
                }
                // Hardware errors are requested after each load so the error lights show the
                // current state without waiting for a change.
                gameSpecificHubClient.HardwareErrors_RequestUpdate();
            }
            logger.LogInformation("End: OnBlueScoringViewModelLoaded");
        }

        public void OnRedScoringViewModelLoaded()
        {
            logger.LogInformation("Begin: OnRedScoringViewModelLoaded");
            if (RedAllianceScoringViewModel != null)
            {
                OnScoringViewModelLoaded(RedAllianceScoringViewModel, gameScoreCalculator.RedAllianceScoreCalculator);
                RedScoringViewModelLoaded = true;

                if (BlueScoringViewModelLoaded && RedScoringViewModelLoaded)
                {
                    logger.LogInformation("SendScoreChangedData: OnRedScoringViewModelLoaded");
                    // This path sends without recalculating totals first, unlike the blue path.
                    gameScoreCalculator.RedAllianceScoreCalculator.SendScoreChangedData();
                    gameScoreCalculator.BlueAllianceScoreCalculator.SendScoreChangedData();
                }
                gameSpecificHubClient.HardwareErrors_RequestUpdate();
            }
            logger.LogInformation("End: OnRedScoringViewModelLoaded");
        }

        /// <summary>
        /// Seeds the calculator from the values already in the view, so totals computed after a
        /// reload match what is displayed.
        /// </summary>
        private static void OnScoringViewModelLoaded(IAllianceScoringViewModel vmParam, IAllianceScoreCalculator calcParam)
        {
            calcParam.Robot1AutoLine = vmParam.RobotScoring1.Taxi;
            calcParam.Robot2AutoLine = vmParam.RobotScoring2.Taxi;
            calcParam.Robot3AutoLine = vmParam.RobotScoring3.Taxi;
            calcParam.Robot1EndGameEntry = vmParam.RobotScoring1.HangarEntry;
            calcParam.Robot2EndGameEntry = vmParam.RobotScoring2.HangarEntry;
            calcParam.Robot3EndGameEntry = vmParam.RobotScoring3.HangarEntry;
            calcParam.MatchTotalCargoCounts = vmParam.HubCargoCounts;
            calcParam.Auto_Cargo_Lower = vmParam.GoalScoring_Auto.Cargo_Lower;
            calcParam.Auto_Cargo_Upper = vmParam.GoalScoring_Auto.Cargo_Upper;
            calcParam.Teleop_Cargo_Lower = vmParam.GoalScoring_Teleop.Cargo_Lower;
            calcParam.Teleop_Cargo_Upper = vmParam.GoalScoring_Teleop.Cargo_Upper;
            calcParam.AdjustPoints = vmParam.AdjustPoints;
            calcParam.FoulCount = vmParam.FoulCount;
            calcParam.TechFoulCount = vmParam.TechFoulCount;
        }

        private void OnPLCIOStatusChanged_GameSpecific(S2022.PLCIOStatusChangedData_GameSpecific statusChanged)
        {
            try
            {
                // IO lamp changes are applied only when both alliance views exist, because each
                // status is written to both.
                if (BlueAllianceScoringViewModel != null && RedAllianceScoringViewModel != null)
                {
                    if ((statusChanged.IOStatusChanged & S2022.Enums.IOStatusChange.AccLamp_Online) > 0)
                    {
                        // The chained assignment gives both alliances the same value. Only the
                        // bits marked as changed are updated.
                        BlueAllianceScoringViewModel.HubAccOnline = RedAllianceScoringViewModel.HubAccOnline = (statusChanged.IOStatusValue & S2022.Enums.IOStatusChange.AccLamp_Online) > 0;
                    }
                    if ((statusChanged.IOStatusChanged & S2022.Enums.IOStatusChange.OppHub1Lamp_Online) > 0)
                    {
                        RedAllianceScoringViewModel.HubBlueFarMiniSccOnline = BlueAllianceScoringViewModel.HubBlueFarMiniSccOnline = (statusChanged.IOStatusValue & S2022.Enums.IOStatusChange.OppHub1Lamp_Online) > 0;
                    }
                    if ((statusChanged.IOStatusChanged & S2022.Enums.IOStatusChange.OppHub2Lamp_Online) > 0)
                    {
                        BlueAllianceScoringViewModel.HubRedNearMiniSccOnline = RedAllianceScoringViewModel.HubRedNearMiniSccOnline = (statusChanged.IOStatusValue & S2022.Enums.IOStatusChange.OppHub2Lamp_Online) > 0;
                    }
                    if ((statusChanged.IOStatusChanged & S2022.Enums.IOStatusChange.ExitHardware_Online) > 0)
                    {
                        BlueAllianceScoringViewModel.LinkIoStatus = RedAllianceScoringViewModel.LinkIoStatus = (statusChanged.IOStatusValue & S2022.Enums.IOStatusChange.ExitHardware_Online) > 0;
                    }
                }
            }
            catch(Exception e)
            {
                logger.LogError("Error processing OnPLCIOStatusChanged_GameSpecific", e);
            }
        }

        private void HardwareErrors_Changed(S2022.HardwareErrorsChangedData statusChanged)
        {
            try
            {
                // Also uses gameSpecificDetailsViewModel without a null check, so the details view
                // must have been created too.
                if (this.BlueAllianceScoringViewModel != null && this.RedAllianceScoringViewModel != null)
                {
                    var upperErrors = (statusChanged.Error_ColorSensor_High_Blue || statusChanged.Error_ColorSensor_High_Far || statusChanged.Error_ColorSensor_High_Near || statusChanged.Error_ColorSensor_High_Red ||
                                            statusChanged.Error_CsFault_High_Blue || statusChanged.Error_CsFault_High_Far || statusChanged.Error_CsFault_High_Near || statusChanged.Error_CsFault_High_Red ||
                                            statusChanged.Error_SensorA_High_Blue || statusChanged.Error_SensorA_High_Far || statusChanged.Error_SensorA_High_Near || statusChanged.Error_SensorA_High_Red ||
                                            statusChanged.Error_SensorB_High_Blue || statusChanged.Error_SensorB_High_Far || statusChanged.Error_SensorB_High_Near || statusChanged.Error_SensorB_High_Red);
                    var lowerErrors = (statusChanged.Error_ColorSensor_Low_Blue || statusChanged.Error_ColorSensor_Low_Far || statusChanged.Error_ColorSensor_Low_Near || statusChanged.Error_ColorSensor_Low_Red ||
                                            statusChanged.Error_CsFault_Low_Blue || statusChanged.Error_CsFault_Low_Far || statusChanged.Error_CsFault_Low_Near || statusChanged.Error_CsFault_Low_Red ||
                                            statusChanged.Error_SensorA_Low_Blue || statusChanged.Error_SensorA_Low_Far || statusChanged.Error_SensorA_Low_Near || statusChanged.Error_SensorA_Low_Red ||
                                            statusChanged.Error_SensorB_Low_Blue || statusChanged.Error_SensorB_Low_Far || statusChanged.Error_SensorB_Low_Near || statusChanged.Error_SensorB_Low_Red);
                    this.BlueAllianceScoringViewModel.HubErrorStatus = this.RedAllianceScoringViewModel.HubErrorStatus = lowerErrors || upperErrors;

                    // The message is rebuilt from empty on every event. For example, with only
                    // upper changes it reads "Upper Hub sensor errors. Go to Field Test for
                    // details."
                    this.BlueAllianceScoringViewModel.HubErrorStatusMessage = this.RedAllianceScoringViewModel.HubErrorStatusMessage = "";
                    if ((statusChanged.HardwareErrorsChanged & (S2022.Enums.SensorHardwareErrors.Error_SensorA_High_Blue |
                                S2022.Enums.SensorHardwareErrors.Error_SensorA_High_Far |
                                S2022.Enums.SensorHardwareErrors.Error_SensorA_High_Near |
                                S2022.Enums.SensorHardwareErrors.Error_SensorA_High_Red |
                                S2022.Enums.SensorHardwareErrors.Error_SensorB_High_Blue |
                                S2022.Enums.SensorHardwareErrors.Error_SensorB_High_Far |
                                S2022.Enums.SensorHardwareErrors.Error_SensorB_High_Near |
                                S2022.Enums.SensorHardwareErrors.Error_SensorB_High_Red |
                                S2022.Enums.SensorHardwareErrors.Error_ColorSensor_High_Blue |
                                S2022.Enums.SensorHardwareErrors.Error_ColorSensor_High_Far |
                                S2022.Enums.SensorHardwareErrors.Error_ColorSensor_High_Near |
                                S2022.Enums.SensorHardwareErrors.Error_ColorSensor_High_Red |
                                S2022.Enums.SensorHardwareErrors.Error_CsFault_High_Blue |
                                S2022.Enums.SensorHardwareErrors.Error_CsFault_High_Far |
                                S2022.Enums.SensorHardwareErrors.Error_CsFault_High_Near |
                                S2022.Enums.SensorHardwareErrors.Error_CsFault_High_Red)) > 0)
                    {
                        this.BlueAllianceScoringViewModel.HubUpperErrors = this.RedAllianceScoringViewModel.HubUpperErrors = upperErrors;
                        this.BlueAllianceScoringViewModel.HubErrorStatusMessage = this.RedAllianceScoringViewModel.HubErrorStatusMessage = this.RedAllianceScoringViewModel.HubErrorStatusMessage + "Upper Hub sensor errors. ";
                    }
                    if ((statusChanged.HardwareErrorsChanged & (S2022.Enums.SensorHardwareErrors.Error_SensorA_Low_Blue |
                                S2022.Enums.SensorHardwareErrors.Error_SensorA_Low_Far |
                                S2022.Enums.SensorHardwareErrors.Error_SensorA_Low_Near |
                                S2022.Enums.SensorHardwareErrors.Error_SensorA_Low_Red |
                                S2022.Enums.SensorHardwareErrors.Error_SensorB_Low_Blue |
                                S2022.Enums.SensorHardwareErrors.Error_SensorB_Low_Far |
                                S2022.Enums.SensorHardwareErrors.Error_SensorB_Low_Near |
                                S2022.Enums.SensorHardwareErrors.Error_SensorB_Low_Red |
                                S2022.Enums.SensorHardwareErrors.Error_ColorSensor_Low_Blue |
                                S2022.Enums.SensorHardwareErrors.Error_ColorSensor_Low_Far |
                                S2022.Enums.SensorHardwareErrors.Error_ColorSensor_Low_Near |
                                S2022.Enums.SensorHardwareErrors.Error_ColorSensor_Low_Red |
                                S2022.Enums.SensorHardwareErrors.Error_CsFault_Low_Blue |
                                S2022.Enums.SensorHardwareErrors.Error_CsFault_Low_Far |
                                S2022.Enums.SensorHardwareErrors.Error_CsFault_Low_Near |
                                S2022.Enums.SensorHardwareErrors.Error_CsFault_Low_Red)) > 0)
                    {
                        this.BlueAllianceScoringViewModel.HubLowerErrors = this.RedAllianceScoringViewModel.HubLowerErrors = lowerErrors;
                        this.BlueAllianceScoringViewModel.HubErrorStatusMessage = this.RedAllianceScoringViewModel.HubErrorStatusMessage = this.RedAllianceScoringViewModel.HubErrorStatusMessage + "Lower Hub sensor errors. ";
                    }
                    // The suffix is added on every event, so the message is never empty after this
                    // line.
                    this.BlueAllianceScoringViewModel.HubErrorStatusMessage = this.RedAllianceScoringViewModel.HubErrorStatusMessage = this.RedAllianceScoringViewModel.HubErrorStatusMessage + "Go to Field Test for details.";

                    // A miscount flag is true when any of its four exits reports a count above
                    // zero.
                    var upperMiscounts = statusChanged.Error_Miscount_High_Blue > 0 || statusChanged.Error_Miscount_High_Red > 0 || statusChanged.Error_Miscount_High_Far > 0 || statusChanged.Error_Miscount_High_Near > 0;
                    var lowerMiscounts = statusChanged.Error_Miscount_Low_Blue > 0 || statusChanged.Error_Miscount_Low_Red > 0 || statusChanged.Error_Miscount_Low_Far > 0 || statusChanged.Error_Miscount_Low_Near > 0;
                    this.gameSpecificDetailsViewModel.UpperHubAnyMiscounts = upperMiscounts;
                    this.gameSpecificDetailsViewModel.LowerHubAnyMiscounts = lowerMiscounts;
                    if ((statusChanged.HardwareErrorsChanged & S2022.Enums.SensorHardwareErrors.Error_Miscount_High_Blue) > 0)
                    {
                        this.gameSpecificDetailsViewModel.CargoMiscounts.Upper.Blue = statusChanged.Error_Miscount_High_Blue;
                    }
                    if ((statusChanged.HardwareErrorsChanged & S2022.Enums.SensorHardwareErrors.Error_Miscount_High_Red) > 0)
                    {
                        this.gameSpecificDetailsViewModel.CargoMiscounts.Upper.Red = statusChanged.Error_Miscount_High_Red;
                    }
                    if ((statusChanged.HardwareErrorsChanged & S2022.Enums.SensorHardwareErrors.Error_Miscount_High_Far) > 0)
                    {
                        this.gameSpecificDetailsViewModel.CargoMiscounts.Upper.Far = statusChanged.Error_Miscount_High_Far;
                    }
                    if ((statusChanged.HardwareErrorsChanged & S2022.Enums.SensorHardwareErrors.Error_Miscount_High_Near) > 0)
                    {
                        this.gameSpecificDetailsViewModel.CargoMiscounts.Upper.Near = statusChanged.Error_Miscount_High_Near;
                    }
                    if ((statusChanged.HardwareErrorsChanged & S2022.Enums.SensorHardwareErrors.Error_Miscount_Low_Blue) > 0)
                    {
                        this.gameSpecificDetailsViewModel.CargoMiscounts.Lower.Blue = statusChanged.Error_Miscount_Low_Blue;
                    }
                    if ((statusChanged.HardwareErrorsChanged & S2022.Enums.SensorHardwareErrors.Error_Miscount_Low_Red) > 0)
                    {
                        this.gameSpecificDetailsViewModel.CargoMiscounts.Lower.Red = statusChanged.Error_Miscount_Low_Red;
                    }
                    if ((statusChanged.HardwareErrorsChanged & S2022.Enums.SensorHardwareErrors.Error_Miscount_Low_Far) > 0)
                    {
                        this.gameSpecificDetailsViewModel.CargoMiscounts.Lower.Far = statusChanged.Error_Miscount_Low_Far;
                    }
                    if ((statusChanged.HardwareErrorsChanged & S2022.Enums.SensorHardwareErrors.Error_Miscount_Low_Near) > 0)
                    {
                        this.gameSpecificDetailsViewModel.CargoMiscounts.Lower.Near = statusChanged.Error_Miscount_Low_Near;
                    }
                }
            }
            catch (Exception e)
            {
                logger.LogError("Error processing HardwareErrors_Changed", e);
            }
        }

        private void GameDetails_Changed(S2022.GameDetailsChangedData statusChanged)
        {
            try
            {
                // Raw counts are dropped until the details view exists. Unlike scoring elements,
                // they are not stored in the calculator before then.
                if (this.gameSpecificDetailsViewModel == null)
                    return;

                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Auto_Balls_Raw_High_Near) > 0)
                {
                    // Raw counts are cumulative. A decrease is logged but still stored.
                    if (statusChanged.Auto_Balls_Raw_High_Near < 0 || statusChanged.Auto_Balls_Raw_High_Near < this.gameScoreCalculator.RawCargoCounts_Auto.Upper.Near)
                        this.logger.LogError(String.Format("Auto_Balls_Raw_High_Near - New: {0}, Old: {1}", statusChanged.Auto_Balls_Raw_High_Near, this.gameScoreCalculator.RawCargoCounts_Auto.Upper.Near));
                    this.gameScoreCalculator.RawCargoCounts_Auto.Upper.Near = statusChanged.Auto_Balls_Raw_High_Near;
                    this.gameSpecificDetailsViewModel.UpperHubStatusInfo.NearExitStatus.RawCount_Auto = statusChanged.Auto_Balls_Raw_High_Near;
                }
                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Auto_Balls_Raw_High_Far) > 0)
                {
                    if (statusChanged.Auto_Balls_Raw_High_Far < 0 || statusChanged.Auto_Balls_Raw_High_Far < this.gameScoreCalculator.RawCargoCounts_Auto.Upper.Far)
                        this.logger.LogError(String.Format("Auto_Balls_Raw_High_Far - New: {0}, Old: {1}", statusChanged.Auto_Balls_Raw_High_Far, this.gameScoreCalculator.RawCargoCounts_Auto.Upper.Far));
                    this.gameScoreCalculator.RawCargoCounts_Auto.Upper.Far = statusChanged.Auto_Balls_Raw_High_Far;
                    this.gameSpecificDetailsViewModel.UpperHubStatusInfo.FarExitStatus.RawCount_Auto = statusChanged.Auto_Balls_Raw_High_Far;
                }
                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Auto_Balls_Raw_High_Blue) > 0)
                {
                    if (statusChanged.Auto_Balls_Raw_High_Blue < 0 || statusChanged.Auto_Balls_Raw_High_Blue < this.gameScoreCalculator.RawCargoCounts_Auto.Upper.Blue)
                        this.logger.LogError(String.Format("Auto_Balls_Raw_High_Blue - New: {0}, Old: {1}", statusChanged.Auto_Balls_Raw_High_Blue, this.gameScoreCalculator.RawCargoCounts_Auto.Upper.Blue));
                    this.gameScoreCalculator.RawCargoCounts_Auto.Upper.Blue = statusChanged.Auto_Balls_Raw_High_Blue;
                    this.gameSpecificDetailsViewModel.UpperHubStatusInfo.BlueExitStatus.RawCount_Auto = statusChanged.Auto_Balls_Raw_High_Blue;
                }
                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Auto_Balls_Raw_High_Red) > 0)
                {
                    if (statusChanged.Auto_Balls_Raw_High_Red < 0 || statusChanged.Auto_Balls_Raw_High_Red < this.gameScoreCalculator.RawCargoCounts_Auto.Upper.Red)
                        this.logger.LogError(String.Format("Auto_Balls_Raw_High_Red - New: {0}, Old: {1}", statusChanged.Auto_Balls_Raw_High_Red, this.gameScoreCalculator.RawCargoCounts_Auto.Upper.Red));
                    this.gameScoreCalculator.RawCargoCounts_Auto.Upper.Red = statusChanged.Auto_Balls_Raw_High_Red;
                    this.gameSpecificDetailsViewModel.UpperHubStatusInfo.RedExitStatus.RawCount_Auto = statusChanged.Auto_Balls_Raw_High_Red;
                }

                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Auto_Balls_Raw_Low_Near) > 0)
                {
                    if (statusChanged.Auto_Balls_Raw_Low_Near < 0 || statusChanged.Auto_Balls_Raw_Low_Near < this.gameScoreCalculator.RawCargoCounts_Auto.Lower.Near)
                        this.logger.LogError(String.Format("Auto_Balls_Raw_Low_Near - New: {0}, Old: {1}", statusChanged.Auto_Balls_Raw_Low_Near, this.gameScoreCalculator.RawCargoCounts_Auto.Lower.Near));
                    this.gameScoreCalculator.RawCargoCounts_Auto.Lower.Near = statusChanged.Auto_Balls_Raw_Low_Near;
                    this.gameSpecificDetailsViewModel.LowerHubStatusInfo.NearExitStatus.RawCount_Auto = statusChanged.Auto_Balls_Raw_Low_Near;
                }
                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Auto_Balls_Raw_Low_Far) > 0)
                {
                    if (statusChanged.Auto_Balls_Raw_Low_Far < 0 || statusChanged.Auto_Balls_Raw_Low_Far < this.gameScoreCalculator.RawCargoCounts_Auto.Lower.Far)
                        this.logger.LogError(String.Format("Auto_Balls_Raw_Low_Far - New: {0}, Old: {1}", statusChanged.Auto_Balls_Raw_Low_Far, this.gameScoreCalculator.RawCargoCounts_Auto.Lower.Far));
                    this.gameScoreCalculator.RawCargoCounts_Auto.Lower.Far = statusChanged.Auto_Balls_Raw_Low_Far;
                    this.gameSpecificDetailsViewModel.LowerHubStatusInfo.FarExitStatus.RawCount_Auto = statusChanged.Auto_Balls_Raw_Low_Far;
                }
                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Auto_Balls_Raw_Low_Blue) > 0)
                {
                    if (statusChanged.Auto_Balls_Raw_Low_Blue < 0 || statusChanged.Auto_Balls_Raw_Low_Blue < this.gameScoreCalculator.RawCargoCounts_Auto.Lower.Blue)
                        this.logger.LogError(String.Format("Auto_Balls_Raw_Low_Blue - New: {0}, Old: {1}", statusChanged.Auto_Balls_Raw_Low_Blue, this.gameScoreCalculator.RawCargoCounts_Auto.Lower.Blue));
                    this.gameScoreCalculator.RawCargoCounts_Auto.Lower.Blue = statusChanged.Auto_Balls_Raw_Low_Blue;
                    this.gameSpecificDetailsViewModel.LowerHubStatusInfo.BlueExitStatus.RawCount_Auto = statusChanged.Auto_Balls_Raw_Low_Blue;
                }
                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Auto_Balls_Raw_Low_Red) > 0)
                {
                    if (statusChanged.Auto_Balls_Raw_Low_Red < 0 || statusChanged.Auto_Balls_Raw_Low_Red < this.gameScoreCalculator.RawCargoCounts_Auto.Lower.Red)
                        this.logger.LogError(String.Format("Auto_Balls_Raw_Low_Red - New: {0}, Old: {1}", statusChanged.Auto_Balls_Raw_Low_Red, this.gameScoreCalculator.RawCargoCounts_Auto.Lower.Red));
                    this.gameScoreCalculator.RawCargoCounts_Auto.Lower.Red = statusChanged.Auto_Balls_Raw_Low_Red;
                    this.gameSpecificDetailsViewModel.LowerHubStatusInfo.RedExitStatus.RawCount_Auto = statusChanged.Auto_Balls_Raw_Low_Red;
                }

                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Teleop_Balls_Raw_High_Near) > 0)
                {
                    if (statusChanged.Teleop_Balls_Raw_High_Near < 0 || statusChanged.Teleop_Balls_Raw_High_Near < this.gameScoreCalculator.RawCargoCounts_Teleop.Upper.Near)
                        this.logger.LogError(String.Format("Teleop_Balls_Raw_High_Near - New: {0}, Old: {1}", statusChanged.Teleop_Balls_Raw_High_Near, this.gameScoreCalculator.RawCargoCounts_Teleop.Upper.Near));
                    this.gameScoreCalculator.RawCargoCounts_Teleop.Upper.Near = statusChanged.Teleop_Balls_Raw_High_Near;
                    this.gameSpecificDetailsViewModel.UpperHubStatusInfo.NearExitStatus.RawCount_Teleop = statusChanged.Teleop_Balls_Raw_High_Near;
                }
                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Teleop_Balls_Raw_High_Far) > 0)
                {
                    if (statusChanged.Teleop_Balls_Raw_High_Far < 0 || statusChanged.Teleop_Balls_Raw_High_Far < this.gameScoreCalculator.RawCargoCounts_Teleop.Upper.Far)
                        this.logger.LogError(String.Format("Teleop_Balls_Raw_High_Far - New: {0}, Old: {1}", statusChanged.Teleop_Balls_Raw_High_Far, this.gameScoreCalculator.RawCargoCounts_Teleop.Upper.Far));
                    this.gameScoreCalculator.RawCargoCounts_Teleop.Upper.Far = statusChanged.Teleop_Balls_Raw_High_Far;
                    this.gameSpecificDetailsViewModel.UpperHubStatusInfo.FarExitStatus.RawCount_Teleop = statusChanged.Teleop_Balls_Raw_High_Far;
                }
                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Teleop_Balls_Raw_High_Blue) > 0)
                {
                    if (statusChanged.Teleop_Balls_Raw_High_Blue < 0 || statusChanged.Teleop_Balls_Raw_High_Blue < this.gameScoreCalculator.RawCargoCounts_Teleop.Upper.Blue)
                        this.logger.LogError(String.Format("Teleop_Balls_Raw_High_Blue - New: {0}, Old: {1}", statusChanged.Teleop_Balls_Raw_High_Blue, this.gameScoreCalculator.RawCargoCounts_Teleop.Upper.Blue));
                    this.gameScoreCalculator.RawCargoCounts_Teleop.Upper.Blue = statusChanged.Teleop_Balls_Raw_High_Blue;
                    this.gameSpecificDetailsViewModel.UpperHubStatusInfo.BlueExitStatus.RawCount_Teleop = statusChanged.Teleop_Balls_Raw_High_Blue;
                }
                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Teleop_Balls_Raw_High_Red) > 0)
                {
                    if (statusChanged.Teleop_Balls_Raw_High_Red < 0 || statusChanged.Teleop_Balls_Raw_High_Red < this.gameScoreCalculator.RawCargoCounts_Teleop.Upper.Red)
                        this.logger.LogError(String.Format("Teleop_Balls_Raw_High_Red - New: {0}, Old: {1}", statusChanged.Teleop_Balls_Raw_High_Red, this.gameScoreCalculator.RawCargoCounts_Teleop.Upper.Red));
                    this.gameScoreCalculator.RawCargoCounts_Teleop.Upper.Red = statusChanged.Teleop_Balls_Raw_High_Red;
                    this.gameSpecificDetailsViewModel.UpperHubStatusInfo.RedExitStatus.RawCount_Teleop = statusChanged.Teleop_Balls_Raw_High_Red;
                }

                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Teleop_Balls_Raw_Low_Near) > 0)
                {
                    if (statusChanged.Teleop_Balls_Raw_Low_Near < 0 || statusChanged.Teleop_Balls_Raw_Low_Near < this.gameScoreCalculator.RawCargoCounts_Teleop.Lower.Near)
                        this.logger.LogError(String.Format("Teleop_Balls_Raw_Low_Near - New: {0}, Old: {1}", statusChanged.Teleop_Balls_Raw_Low_Near, this.gameScoreCalculator.RawCargoCounts_Teleop.Lower.Near));
                    this.gameScoreCalculator.RawCargoCounts_Teleop.Lower.Near = statusChanged.Teleop_Balls_Raw_Low_Near;
                    this.gameSpecificDetailsViewModel.LowerHubStatusInfo.NearExitStatus.RawCount_Teleop = statusChanged.Teleop_Balls_Raw_Low_Near;
                }
                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Teleop_Balls_Raw_Low_Far) > 0)
                {
                    if (statusChanged.Teleop_Balls_Raw_Low_Far < 0 || statusChanged.Teleop_Balls_Raw_Low_Far < this.gameScoreCalculator.RawCargoCounts_Teleop.Lower.Far)
                        this.logger.LogError(String.Format("Teleop_Balls_Raw_Low_Far - New: {0}, Old: {1}", statusChanged.Teleop_Balls_Raw_Low_Far, this.gameScoreCalculator.RawCargoCounts_Teleop.Lower.Far));
                    this.gameScoreCalculator.RawCargoCounts_Teleop.Lower.Far = statusChanged.Teleop_Balls_Raw_Low_Far;
                    this.gameSpecificDetailsViewModel.LowerHubStatusInfo.FarExitStatus.RawCount_Teleop = statusChanged.Teleop_Balls_Raw_Low_Far;
                }
                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Teleop_Balls_Raw_Low_Blue) > 0)
                {
                    if (statusChanged.Teleop_Balls_Raw_Low_Blue < 0 || statusChanged.Teleop_Balls_Raw_Low_Blue < this.gameScoreCalculator.RawCargoCounts_Teleop.Lower.Blue)
                        this.logger.LogError(String.Format("Teleop_Balls_Raw_Low_Blue - New: {0}, Old: {1}", statusChanged.Teleop_Balls_Raw_Low_Blue, this.gameScoreCalculator.RawCargoCounts_Teleop.Lower.Blue));
                    this.gameScoreCalculator.RawCargoCounts_Teleop.Lower.Blue = statusChanged.Teleop_Balls_Raw_Low_Blue;
                    this.gameSpecificDetailsViewModel.LowerHubStatusInfo.BlueExitStatus.RawCount_Teleop = statusChanged.Teleop_Balls_Raw_Low_Blue;
                }
                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Teleop_Balls_Raw_Low_Red) > 0)
                {
                    if (statusChanged.Teleop_Balls_Raw_Low_Red < 0 || statusChanged.Teleop_Balls_Raw_Low_Red < this.gameScoreCalculator.RawCargoCounts_Teleop.Lower.Red)
                        this.logger.LogError(String.Format("Teleop_Balls_Raw_Low_Red - New: {0}, Old: {1}", statusChanged.Teleop_Balls_Raw_Low_Red, this.gameScoreCalculator.RawCargoCounts_Teleop.Lower.Red));
                    this.gameScoreCalculator.RawCargoCounts_Teleop.Lower.Red = statusChanged.Teleop_Balls_Raw_Low_Red;
                    this.gameSpecificDetailsViewModel.LowerHubStatusInfo.RedExitStatus.RawCount_Teleop = statusChanged.Teleop_Balls_Raw_Low_Red;
                }

                // Miscount values are replaced without any order check.
                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Miscount_High_Near) > 0)
                {
                    this.gameScoreCalculator.Miscounts.Upper.Near = statusChanged.Miscount_High_Near;
                    this.gameSpecificDetailsViewModel.UpperHubStatusInfo.NearExitStatus.Sensor_Miscounts = statusChanged.Miscount_High_Near;
                }
                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Miscount_High_Far) > 0)
                {
                    this.gameScoreCalculator.Miscounts.Upper.Far = statusChanged.Miscount_High_Far;
                    this.gameSpecificDetailsViewModel.UpperHubStatusInfo.FarExitStatus.Sensor_Miscounts = statusChanged.Miscount_High_Far;
                }
                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Miscount_High_Blue) > 0)
                {
                    this.gameScoreCalculator.Miscounts.Upper.Blue = statusChanged.Miscount_High_Blue;
                    this.gameSpecificDetailsViewModel.UpperHubStatusInfo.BlueExitStatus.Sensor_Miscounts = statusChanged.Miscount_High_Blue;
                }
                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Miscount_High_Red) > 0)
                {
                    this.gameScoreCalculator.Miscounts.Upper.Red = statusChanged.Miscount_High_Red;
                    this.gameSpecificDetailsViewModel.UpperHubStatusInfo.RedExitStatus.Sensor_Miscounts = statusChanged.Miscount_High_Red;
                }

                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Miscount_Low_Near) > 0)
                {
                    this.gameScoreCalculator.Miscounts.Lower.Near = statusChanged.Miscount_Low_Near;
                    this.gameSpecificDetailsViewModel.LowerHubStatusInfo.NearExitStatus.Sensor_Miscounts = statusChanged.Miscount_Low_Near;
                }
                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Miscount_Low_Far) > 0)
                {
                    this.gameScoreCalculator.Miscounts.Lower.Far = statusChanged.Miscount_Low_Far;
                    this.gameSpecificDetailsViewModel.LowerHubStatusInfo.FarExitStatus.Sensor_Miscounts = statusChanged.Miscount_Low_Far;
                }
                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Miscount_Low_Blue) > 0)
                {
                    this.gameScoreCalculator.Miscounts.Lower.Blue = statusChanged.Miscount_Low_Blue;
                    this.gameSpecificDetailsViewModel.LowerHubStatusInfo.BlueExitStatus.Sensor_Miscounts = statusChanged.Miscount_Low_Blue;
                }
                if ((statusChanged.GameDetailsChanged & S2022.Enums.GameDetailsChangeType.Miscount_Low_Red) > 0)
                {
                    this.gameScoreCalculator.Miscounts.Lower.Red = statusChanged.Miscount_Low_Red;
                    this.gameSpecificDetailsViewModel.LowerHubStatusInfo.RedExitStatus.Sensor_Miscounts = statusChanged.Miscount_Low_Red;
                }
            }
            catch (Exception e)
            {
                logger.LogError("Error processing GameDetails_Changed", e);
            }
        }

        /// <summary>
        /// Overwrites the stored score details with a single record holding the current score. The
        /// comment is prefixed "Edited Initial: " when one is given, otherwise it is just
        /// "Initial".
        /// </summary>
        public void UpdateMatchScore(IMatchModuleMatchViewItem matchViewParam, string comment)
        {
            var scoreRecords = new List<ScoreRecordGeneric<GameSpecific.S2022.MatchScore>>();

            string prefix = (!string.IsNullOrEmpty(comment)) ? "Edited Initial: " + comment : "Initial";

            var record = new ScoreRecordGeneric<RALVIDOR.GameSpecific.S2022.MatchScore>()
            {
                ScoreDetail = this.MatchScoreObject,
                Timestamp = DateTime.UtcNow,
                Comment = prefix
            };
            scoreRecords.Add(record);
            matchViewParam.ScoreDetails = Common.Base.Helpers.SerializationHelper.ToByteArray(scoreRecords.ToArray());
            // The summary fields are copied from the same score object that was serialized above,
            // so they match the stored details.
            matchViewParam.BlueAutoScore = this.MatchScoreObject.BlueAllianceScore.AutoPoints;
            matchViewParam.BluePenalty = this.MatchScoreObject.BlueAllianceScore.FoulPoints;
            matchViewParam.BlueScore = this.MatchScoreObject.BlueAllianceScore.TotalPoints;
            matchViewParam.RedAutoScore = this.MatchScoreObject.RedAllianceScore.AutoPoints;
            matchViewParam.RedPenalty = this.MatchScoreObject.RedAllianceScore.FoulPoints;
            matchViewParam.RedScore = this.MatchScoreObject.RedAllianceScore.TotalPoints;
        }

        public void OnBlueSpecificDetailsViewModelLoaded()
        {
            logger.LogInformation("Begin: OnBlueSpecificDetailsViewModelLoaded");
            if (BlueAllianceSpecificDetailsViewModel != null)
            {
                OnSpecificDetailsViewModelLoaded(BlueAllianceSpecificDetailsViewModel);
                BlueSpecificDetailsViewModelLoaded = true;
            }

            logger.LogInformation("End: OnBlueSpecificDetailsViewModelLoaded");
        }
        public void OnRedSpecificDetailsViewModelLoaded()
        {
            logger.LogInformation("Begin: OnRedSpecificDetailsViewModelLoaded");
            if (RedAllianceSpecificDetailsViewModel != null)
            {
                OnSpecificDetailsViewModelLoaded(RedAllianceSpecificDetailsViewModel);
                RedSpecificDetailsViewModelLoaded = true;
            }

            logger.LogInformation("End: OnRedSpecificDetailsViewModelLoaded");
        }

        private static void OnSpecificDetailsViewModelLoaded(IAllianceSpecificDetailsViewModel vmParam)
        {
            //don't have anything for 2022  S2022
        }
    }
}
