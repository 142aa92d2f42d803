/*
 * Drives the match review screen and its score-edit dialog. It loads stored results on a
 * background task into a list view model. For the selected match it opens an editor that seeds
 * both alliance scoring view models and the shared score calculator from the newest score record.
 * It saves edits by appending a new score record and handing the database and ranking updates to a
 * background worker. Reviewed red and blue score messages from the hub are marshalled to the UI
 * dispatcher and pushed into the alliance view models, dropping any message older than the last
 * one accepted for that alliance. Two child lifetime scopes, one for the review list and one for
 * the editor, own the resolved views and are disposed when those views close; the alliance loaded
 * callbacks are what copy the stored score into the calculator that SaveEditMatch later reads.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Autofac;
using Autofac.Features.OwnedInstances;
using Prism.Regions;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Base.Helpers;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Interfaces.ViewItems;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.Module.Enums;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using RALVIDOR.GameSpecific.Module.Match.Views;
using RALVIDOR.GameSpecific.Module.Match.ViewModels;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using RALVIDOR.Common.Base;
using RALVIDOR.Infrastructure;
using RALVIDOR.Base.Enums;

namespace RALVIDOR.GameSpecific.Module.Match.Controllers
{
    /// <summary>
    /// Members such as dataService, systemService, gameScoreCalculator, regionManager, logger, the
    /// alliance view models and the loaded flags are not declared here, so they come from
    /// GameSpecificControllerBase.
    /// </summary>
    public class GameSpecificReviewController : GameSpecificControllerBase, IGameSpecificReviewController
    {
        /// <summary>
        /// Editor view model, taken from the GameScoringReview view's DataContext when
        /// ShowEditMatch first creates that view in the current edit scope; the score-changed
        /// handlers null-check it because messages can arrive before any editor exists.
        /// </summary>
        private GameScoringReviewViewModel gameScoringReviewViewModel;

        //Match Review
        private MatchReviewViewModel matchReviewViewModel;

        /// <summary>
        /// Scope from which both child scopes are begun.
        /// </summary>
        private ILifetimeScope parentScope;
        /// <summary>
        /// Owns the MatchReview view and its view model; created lazily by OnOpenMatchReview and
        /// disposed by Close.
        /// </summary>
        private ILifetimeScope matchReviewChildScope;
        /// <summary>
        /// Owns the editor and the alliance scoring views resolved by ShowEditMatch; disposed by
        /// CancelEditMatch and Close, so the editor resolved after a cancel or save comes from a
        /// new scope.
        /// </summary>
        private ILifetimeScope matchEditChildScope;
        /// <summary>
        /// Message box service used for the busy state around the save worker; the constructor
        /// stores the same instance it passes to the base.
        /// </summary>
        private IMessageBoxService messageBox;

        public IMatchReviewController MatchReviewController { get; set; }

        public GameSpecificReviewController(
            ILifetimeScope parentScopeParam,
            Func<FieldTypes, Uri, ISystemBaseDataService> systemServiceParam,
            Func<FieldTypes, Uri, IMatchDataService> dataServiceParam,
            Func<FieldTypes, Uri, IRankingsDataService> dataServiceRankingsParam,
            Func<FieldTypes, Uri, IMatchGameSpecificDataService> dataServiceGameSpecificParam,
            ISettingsWithNotifyDataService settingsServiceParam,
            IMessageBoxService messageBoxServiceParam,
            IInfrastructureHubClient hubClientParam,
            IGameSpecificHubClient gameSpecificHubClientParam,
            IGameScoreCalculator gameScoreCalculatorParam,
            IRegionManager regionManagerParam,
            ILogger<GameSpecificReviewController> loggerParam)
            : base(systemServiceParam, dataServiceParam, dataServiceRankingsParam, dataServiceGameSpecificParam, settingsServiceParam, messageBoxServiceParam, hubClientParam, gameSpecificHubClientParam, gameScoreCalculatorParam, regionManagerParam, loggerParam)
        {
            // Both per-alliance high-water marks start at the default DateTime, far earlier than
            // any real message time, so the first reviewed score message for each alliance is
            // accepted.
            lastTimeStampRed = default(DateTime).ToUniversalTime();
            lastTimeStampBlue = default(DateTime).ToUniversalTime();
            parentScope = parentScopeParam;
            hubClient = hubClientParam;
            gameSpecificHubClient = gameSpecificHubClientParam;

            messageBox = messageBoxServiceParam;

            // Handlers are registered once per controller instance, at construction, so score
            // messages can arrive before any review view exists; the handlers null-check the view
            // models they touch.
            HubClientRegisterHandlers();
            GameSpecificHubClientRegisterHandlers();

            // Puts the shared calculator into review mode for the lifetime of this controller.
            gameScoreCalculator.InReview = true;
        }

        private void GameSpecificHubClientDisposeHandlers()
        {
        }

        private void GameSpecificHubClientRegisterHandlers()
        {
            // GameSpecific
            this.gameSpecificHubClient.Hub.On<ScoreChangedData>("BlueScoreReviewChanged", (data) =>
                System.Windows.Application.Current.Dispatcher.InvokeAsync((Action)(() => this.BlueScoreChanged(data))));

            this.gameSpecificHubClient.Hub.On<ScoreChangedData>("RedScoreReviewChanged", (data) =>
                System.Windows.Application.Current.Dispatcher.InvokeAsync((Action)(() => this.RedScoreChanged(data))));
        }

        private void HubClientDisposeHandlers()
        {
        }

        private void HubClientRegisterHandlers()
        {
            // Regular Events
            this.hubClient.Hub.On<SystemConfigKey>("SystemConfigValueChanged", (data) =>
                System.Windows.Application.Current.Dispatcher.InvokeAsync((Action)(() => this.SystemConfigValueChangedEvent(data))));
        }

        public void Close()
        {
            // Removes the review list view from the main region if it is there, then disposes both
            // child scopes so everything they resolved is released; the fields are nulled so the
            // next open or edit begins new scopes.
            var region = this.regionManager.Regions["MainRegion"];
            var view = region.GetView(typeof(MatchReview).FullName);
            if (view != null)
            {
                region.Remove(view);
            }

            if (matchReviewChildScope != null)
            {
                matchReviewChildScope.Dispose();
                matchReviewChildScope = null;
            }
            if (matchEditChildScope != null)
            {
                matchEditChildScope.Dispose();
                matchEditChildScope = null;
            }
            // Requests a full garbage collection after the scopes are disposed.
            GC.Collect();
        }

        public void Initialize()
        {
        }

        public void OnOpenMatchReview(int initialIndex = 0)
        {
            // The scope survives repeated opens and is created only when absent, that is on the
            // first open or after Close.
            if (matchReviewChildScope == null)
            {
                matchReviewChildScope = parentScope.BeginLifetimeScope();
            }

            var region = this.regionManager.Regions["MainRegion"];
            // An existing view is reused, so the view model and its PropertyChanged subscription
            // are set up only once per scope; after a save, the reload call lands here and only
            // refreshes data.
            MatchReview view = (MatchReview)region.GetView(typeof(MatchReview).FullName);
            if (view == null)
            {
                view = matchReviewChildScope.Resolve<MatchReview>();
                region.Add(view, typeof(MatchReview).FullName);
                matchReviewViewModel = (MatchReviewViewModel)view.DataContext;
                matchReviewViewModel.PropertyChanged += matchReviewViewModel_PropertyChanged;
            }

            // Busy indicators are raised here and lowered in the continuation whether or not the
            // load failed.
            messageBoxService.ShowBusy(true);
            ((IShellView)(Application.Current.MainWindow)).ShowBusy = true;
            // Captured on the calling thread so the continuation runs there; this needs a
            // synchronization context, so the method must be called from the UI thread.
            TaskScheduler tsFromCurrentThread = TaskScheduler.FromCurrentSynchronizationContext();
            Task<ObservableCollection<MatchReviewDetailViewModel>>.Factory
                .StartNew(() =>
                {
                    // Runs on a pool thread; a null result from GetCurrentResults gives an empty
                    // collection rather than an error.
                    var credentials = dataService(currentFieldType, primaryFieldUri).GetCurrentResults();
                    ObservableCollection<MatchReviewDetailViewModel> outcomes = new ObservableCollection<MatchReviewDetailViewModel>();
                    if (credentials != null)
                    {
                        foreach (var credentialOwned in credentials)
                        {
                            // Each owned item's Value is copied into a plain detail view model and
                            // its owner is disposed straight after, so no owned data service item
                            // outlives this loop.
                            var credential = credentialOwned.Value;

                            // The stored score history is a serialized array of score records that
                            // is turned back into a list here; SaveEditMatch writes it with the
                            // matching ToByteArray call.
                            var item = new MatchReviewDetailViewModel
                            {
                                MatchId = credential.MatchId,
                                DayNumber = credential.DayNumber,
                                Description = credential.Description,
                                RALVIDOREventId = credential.RALVIDOREventId,
                                MatchNumber = credential.MatchNumber,
                                ScheduleDetailId = credential.ScheduleDetailId,
                                ActualStartTime = credential.ActualStartTime,
                                TeamNumberBlue1 = credential.TeamNumberBlue1,
                                CardBlue1 = credential.CardBlue1,
                                IsDisqualifiedBlue1 = credential.IsDisqualifiedBlue1,
                                TeamNumberBlue2 = credential.TeamNumberBlue2,
                                CardBlue2 = credential.CardBlue2,
                                IsDisqualifiedBlue2 = credential.IsDisqualifiedBlue2,
                                TeamNumberBlue3 = credential.TeamNumberBlue3,
                                CardBlue3 = credential.CardBlue3,
                                IsDisqualifiedBlue3 = credential.IsDisqualifiedBlue3,
                                TeamNumberRed1 = credential.TeamNumberRed1,
                                CardRed1 = credential.CardRed1,
                                IsDisqualifiedRed1 = credential.IsDisqualifiedRed1,
                                TeamNumberRed2 = credential.TeamNumberRed2,
                                CardRed2 = credential.CardRed2,
                                IsDisqualifiedRed2 = credential.IsDisqualifiedRed2,
                                TeamNumberRed3 = credential.TeamNumberRed3,
                                CardRed3 = credential.CardRed3,
                                IsDisqualifiedRed3 = credential.IsDisqualifiedRed3,
                                TournamentLevel = credential.TournamentLevel,
                                Scores = SerializationHelper.FromByteArray<ScoreRecordGeneric<MatchScore>[]>(credential.ScoreDetails).ToList(),
                            };

                            outcomes.Add(item);
                            credentialOwned.Dispose();
                        }
                    }
                    return outcomes;
                })
                .ContinueWith((Task<ObservableCollection<MatchReviewDetailViewModel>> antecedent) =>
                {
                    // A faulted load leaves the previous CurrentResults in place and reports the
                    // aggregated exception after the busy state is cleared.
                    if (antecedent.Exception == null)
                    {
                        matchReviewViewModel.CurrentResults = antecedent.Result;
                    }
                    messageBoxService.ShowBusy(false);
                    ((IShellView)(Application.Current.MainWindow)).ShowBusy = false;
                    if (antecedent.Exception != null)
                    {
                        messageBoxService.ShowError("Could not open Match Review!", antecedent.Exception);
                    }
                    // focus on match specified by index
                    else if (initialIndex > 0)
                    {
                        // Only positive indices are applied, so an initialIndex of 0 leaves
                        // SelectedIndex untouched; the index refers to the new collection, for
                        // example a save of the match at index 4 reloads and reselects index 4.
                        matchReviewViewModel.SelectedIndex = (initialIndex);
                    }
                }, CancellationToken.None, TaskContinuationOptions.None, tsFromCurrentThread);

            // Activation happens right away, before the background load finishes, so the view
            // first shows whatever results it held until the continuation replaces them.
            region.Activate(view);
        }

        private void matchReviewViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only logs the name of each changed property.
            logger.LogInformation("MatchReviewViewModel property changed {0}", e.PropertyName);
        }

        public void ShowEditMatch()
        {
            // Set by the playoff checks below and used to warn once the editor is open; the shell
            // is put into modal mode next, and CancelEditMatch switches it back.
            bool readOnlyMode = false;

            ((IShellView)(Application.Current.MainWindow)).ShowModal = true;

            if (matchEditChildScope == null)
            {
                matchEditChildScope = parentScope.BeginLifetimeScope();
            }

            // The editor view is found by its type-name key and created only if absent, so
            // gameScoringReviewViewModel keeps pointing at the view model of the view in the
            // region.
            var region = this.regionManager.Regions["MainModalRegion"];
            GameScoringReview view = (GameScoringReview)region.GetView(typeof(GameScoringReview).FullName);
            if (view == null)
            {
                view = matchEditChildScope.Resolve<GameScoringReview>();
                region.Add(view, typeof(GameScoringReview).FullName);
                this.gameScoringReviewViewModel = (GameScoringReviewViewModel)view.DataContext;
            }
            region.Activate(view);

            var blueRegion = this.regionManager.Regions["BlueAllianceScoringReview"];
            // Both alliance panels use the same AllianceScoring view type, so the key appends Blue
            // or Red to tell the two instances apart in their regions.
            AllianceScoring blueView = (AllianceScoring)blueRegion.GetView(typeof(AllianceScoring).FullName + "Blue");
            if (blueView == null)
            {
                // The factory takes the controller type, and Review is passed for this screen;
                // Alliance is set after resolving so each view model knows which side it shows.
                var allianceScoringFactory = matchEditChildScope.Resolve<Func<GameControllerType, AllianceScoring>>();
               
                blueView = allianceScoringFactory(GameControllerType.Review);
                blueRegion.Add(blueView, typeof(AllianceScoring).FullName + "Blue");
                this.BlueAllianceScoringViewModel = (AllianceScoringViewModel)blueView.DataContext;
                this.BlueAllianceScoringViewModel.Alliance = AllianceType.Blue;
            }

            var redRegion = this.regionManager.Regions["RedAllianceScoringReview"];
            AllianceScoring redView = (AllianceScoring)redRegion.GetView(typeof(AllianceScoring).FullName + "Red");
            if (redView == null)
            {
                var allianceScoringFactory = matchEditChildScope.Resolve<Func<GameControllerType, AllianceScoring>>();
                redView = allianceScoringFactory(GameControllerType.Review);
                redRegion.Add(redView, typeof(AllianceScoring).FullName + "Red");
                this.RedAllianceScoringViewModel = (AllianceScoringViewModel)redView.DataContext;
                this.RedAllianceScoringViewModel.Alliance = AllianceType.Red;
            }

            // SelectedItem must be non-null here; CanEditMatch reports exactly that condition.
            var title = matchReviewViewModel.SelectedItem;
            this.BlueAllianceScoringViewModel.InReview = this.RedAllianceScoringViewModel.InReview = true;
           
            //set readonly mode if this is a playoff in a FP or BP
            if (this.matchReviewViewModel.SelectedItem.TournamentLevel == TournamentLevel.Playoff)
            {
                // The lookup turns the active alliance count and match number into a tuple, and
                // only Item1, the playoff sublevel of the match, is used here; a match that maps
                // to PlayoffOutOfTournament skips all read-only checks.
                Tuple<PlayoffSublevel, int, bool, int, int, bool> playoffMatchSummary =
                    RALVIDORStaticValues.WLTGame_MatchNumberAndPlayoffInfoToCurrentSublevelTiebreaksMaxMatches(systemService(currentFieldType, primaryFieldUri).CurrentlyActiveNumberOfAlliances,
                    title.MatchNumber);
                if (playoffMatchSummary.Item1 != PlayoffSublevel.PlayoffOutOfTournament)
                {
                    // Trace: a QuarterFinal match with QuarterFinal InProgress and SemiFinal
                    // InProgress becomes read-only, and with SemiFinal Completed or NotScheduled
                    // it stays editable. If its own sublevel is NotScheduled or NotStarted, the
                    // match is read-only; any other own status, such as Completed, leaves it
                    // editable.
                    var status = dataService(currentFieldType, primaryFieldUri).GetPlayoffSublevelStatus(playoffMatchSummary.Item1);
                    // If the match's own sublevel is still InProgress, the match becomes read-only only
                    // when the sublevel after it is in a state other than Completed or
                    // Waiting. For a Final match, the state checked is that of
                    // PlayoffOutOfTournament.
                    if (status == LevelStatus.InProgress)  //future sublevel
                    {
                        // Starts at NotScheduled, so a sublevel not listed in the switch counts as
                        // not begun and the match stays editable.
                        LevelStatus statusOfActiveSublevel = LevelStatus.NotScheduled;
                        switch (playoffMatchSummary.Item1)
                        {
                            case PlayoffSublevel.QuarterFinal:
                                statusOfActiveSublevel = dataService(currentFieldType, primaryFieldUri).GetPlayoffSublevelStatus(PlayoffSublevel.SemiFinal);
                                break;
                            case PlayoffSublevel.SemiFinal:
                                statusOfActiveSublevel = dataService(currentFieldType, primaryFieldUri).GetPlayoffSublevelStatus(PlayoffSublevel.Final);
                                break;
                            case PlayoffSublevel.Final:
                                statusOfActiveSublevel = dataService(currentFieldType, primaryFieldUri).GetPlayoffSublevelStatus(PlayoffSublevel.PlayoffOutOfTournament);
                                break;
                        }

                        if (statusOfActiveSublevel != LevelStatus.Completed && statusOfActiveSublevel != LevelStatus.NotScheduled)  // round not over yet
                        {
                            gameScoringReviewViewModel.IsReadOnly = true;
                            readOnlyMode = true;
                        }
                    }
                    else if (status == LevelStatus.NotScheduled || status == LevelStatus.NotStarted)
                    {
                        gameScoringReviewViewModel.IsReadOnly = true;
                        readOnlyMode = true;

                    }
                }
            }
            // Both alliance calculators are cleared before the editor opens;
            // OnBlueScoringViewModelLoaded and OnRedScoringViewModelLoaded load the stored score
            // back into them.
            gameScoreCalculator.BlueAllianceScoreCalculator.Reset();
            gameScoreCalculator.RedAllianceScoreCalculator.Reset();
            // Editing, hub and link flags are forced on in both modes; read-only mode is carried
            // only by gameScoringReviewViewModel.IsReadOnly.
            this.BlueAllianceScoringViewModel.ScoreIsEditable = this.RedAllianceScoringViewModel.ScoreIsEditable = true;
            this.RedAllianceScoringViewModel.HubAccOnline = this.BlueAllianceScoringViewModel.HubAccOnline = true;
            this.RedAllianceScoringViewModel.LinkIoStatus = this.BlueAllianceScoringViewModel.LinkIoStatus = true;
            
            // OnOpen is called only after every view model and flag above has been set.
            gameScoringReviewViewModel.OnOpen();

            // The same warning text is shown for both read-only cases above.
            if (readOnlyMode)
            {
                messageBoxService.ShowWarning("This match is read-only because the next Playoff Sublevel has already begun.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Copies one stored alliance score into an alliance scoring view model: fouls and
        /// adjustment, per-robot taxi and hangar entry, phase point totals, goal totals, hub cargo
        /// counts and bonus flags.
        /// </summary>
        private void AllianceScoreToViewModel(IAllianceScoringViewModel viewModel, AllianceScore allianceScore)
        {
            viewModel.AdjustPoints = allianceScore.AdjustPoints;
            viewModel.FoulCount = allianceScore.FoulCount;
            viewModel.TechFoulCount = allianceScore.TechFoulCount;

            // Stored AutoLine maps to the view model's Taxi and EndgameEntry to HangarEntry; the
            // calculator seeding below uses the same pairing.
            viewModel.RobotScoring1.Taxi = allianceScore.Robot1.AutoLine;
            viewModel.RobotScoring1.HangarEntry = allianceScore.Robot1.EndgameEntry;

            viewModel.RobotScoring2.Taxi = allianceScore.Robot2.AutoLine;
            viewModel.RobotScoring2.HangarEntry = allianceScore.Robot2.EndgameEntry;

            viewModel.RobotScoring3.Taxi = allianceScore.Robot3.AutoLine;
            viewModel.RobotScoring3.HangarEntry = allianceScore.Robot3.EndgameEntry;

            viewModel.AutoPoints = allianceScore.AutoPoints;
            viewModel.AutoCargoPoints = allianceScore.AutoCargoPoints;
            viewModel.AutoTaxiPoints = allianceScore.AutoTaxiPoints;

            viewModel.TeleopPoints = allianceScore.TeleopPoints;
            viewModel.TeleopCargoPoints = allianceScore.TeleopCargoPoints;
            // EndgamePoints feed TeleopHangarPoints, the same mapping UpdateAllianceScore uses for
            // hub messages.
            viewModel.TeleopHangarPoints = allianceScore.EndgamePoints;

            viewModel.GoalScoring_Auto.Cargo_Lower = allianceScore.Auto_Cargo_Lower_Total;
            viewModel.GoalScoring_Auto.Cargo_Upper = allianceScore.Auto_Cargo_Upper_Total;
            viewModel.GoalScoring_Teleop.Cargo_Lower = allianceScore.Teleop_Cargo_Lower_Total;
            viewModel.GoalScoring_Teleop.Cargo_Upper = allianceScore.Teleop_Cargo_Upper_Total;

            // The displayed hub counts are match totals per hub position, the sum of auto and
            // teleop; for example auto lower near 2 and teleop lower near 3 give a lower near of
            // 5.
            viewModel.HubCargoCounts = new HubCargoCounts()
            {
                Lower = new HubLevel()
                {
                    Near = allianceScore.AutoCargo.Lower.Near + allianceScore.TeleopCargo.Lower.Near,
                    Far = allianceScore.AutoCargo.Lower.Far + allianceScore.TeleopCargo.Lower.Far,
                    Blue = allianceScore.AutoCargo.Lower.Blue + allianceScore.TeleopCargo.Lower.Blue,
                    Red = allianceScore.AutoCargo.Lower.Red + allianceScore.TeleopCargo.Lower.Red,
                    Total = allianceScore.AutoCargo.Lower.Total + allianceScore.TeleopCargo.Lower.Total,
                },
                Upper = new HubLevel()
                {
                    Near = allianceScore.AutoCargo.Upper.Near + allianceScore.TeleopCargo.Upper.Near,
                    Far = allianceScore.AutoCargo.Upper.Far + allianceScore.TeleopCargo.Upper.Far,
                    Blue = allianceScore.AutoCargo.Upper.Blue + allianceScore.TeleopCargo.Upper.Blue,
                    Red = allianceScore.AutoCargo.Upper.Red + allianceScore.TeleopCargo.Upper.Red,
                    Total = allianceScore.AutoCargo.Upper.Total + allianceScore.TeleopCargo.Upper.Total,
                }
            };

            viewModel.AutoCargoAchieved = allianceScore.AutoCargoAchieved;
            viewModel.HangarBonusRankingPointAchieved = allianceScore.HangarBonusRankingPointAchieved;
            viewModel.CargoBonusRankingPointAchieved = allianceScore.CargoBonusRankingPointAchieved;

            // Runs after the counts and totals above are set, so the derived totals use the loaded
            // values.
            viewModel.CalculateCargoCountTotals();

            // Whether cargo bonus progress shows depends on the system's currently active
            // tournament level, not on the level of the reviewed match.
            viewModel.ShowCargoBonusProgress = (systemService(currentFieldType, primaryFieldUri).CurrentlyActiveTournamentLevel == TournamentLevel.Qualification);
        }

        /// <summary>
        /// Seeds an alliance calculator with the stored inputs (robot flags, goal totals, cargo
        /// counts, fouls and adjustment) so later recalculation starts from the saved score;
        /// derived points are not copied and come from CalculateTotalPoints.
        /// </summary>
        private void AllianceScoreToAllianceScoreCalculator(AllianceScore allianceScore, IAllianceScoreCalculator allianceScoreCalculator)
        {
            allianceScoreCalculator.Robot1AutoLine = allianceScore.Robot1.AutoLine;
            allianceScoreCalculator.Robot2AutoLine = allianceScore.Robot2.AutoLine;
            allianceScoreCalculator.Robot3AutoLine = allianceScore.Robot3.AutoLine;

            allianceScoreCalculator.Robot1EndGameEntry = allianceScore.Robot1.EndgameEntry;
            allianceScoreCalculator.Robot2EndGameEntry = allianceScore.Robot2.EndgameEntry;
            allianceScoreCalculator.Robot3EndGameEntry = allianceScore.Robot3.EndgameEntry;

            allianceScoreCalculator.Auto_Cargo_Lower = allianceScore.Auto_Cargo_Lower_Total;
            allianceScoreCalculator.Auto_Cargo_Upper = allianceScore.Auto_Cargo_Upper_Total;
            allianceScoreCalculator.Teleop_Cargo_Lower = allianceScore.Teleop_Cargo_Lower_Total;
            allianceScoreCalculator.Teleop_Cargo_Upper = allianceScore.Teleop_Cargo_Upper_Total;

            allianceScoreCalculator.AutoCargoCounts = allianceScore.AutoCargo;
            allianceScoreCalculator.TeleopCargoCounts = allianceScore.TeleopCargo;
            // Match cargo counts are passed as stored, while AllianceScoreToViewModel sums auto
            // and teleop itself.
            allianceScoreCalculator.MatchTotalCargoCounts = allianceScore.MatchCargoCounts;
            allianceScoreCalculator.AdjustPoints = allianceScore.AdjustPoints;
            allianceScoreCalculator.FoulCount = allianceScore.FoulCount;
            allianceScoreCalculator.TechFoulCount = allianceScore.TechFoulCount;
        }

        /// <summary>
        /// Validates the edited scores, writes cards, disqualifications and a new score record into
        /// a fresh match item and into the selected list entry, then hands the item to a background
        /// worker for the database and ranking updates.
        /// </summary>
        public async void SaveEditMatch()
        {
            //check scoring for errors
            string[] scoringErrors;
            // The manual scoring override from settings decides the validation mode, and a null
            // setting is treated as false.
            if (gameScoreCalculator.ScoringIsValid(out scoringErrors, RedAllianceScoringViewModel, BlueAllianceScoringViewModel, settingsService.OverrideUsingManualScoring ?? settingsService.OverrideUsingManualScoring ?? default(bool)) == false)
            {
                // On failure every error is listed in one warning and nothing is saved or changed.
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Scores failed validation:");

                foreach (var error in scoringErrors)
                {
                    sb.AppendLine(error);
                }
                sb.AppendLine();
                sb.AppendLine("Errors must be corrected before scores can be committed.");
                messageBoxService.ShowWarning(sb.ToString(), MessageBoxButton.OK);
                return;
            }

            var scores = matchReviewViewModel.SelectedItem.Scores;

            // Owned item from the data service; it goes to saveEditMatch_DoWork as the worker
            // argument.
            var modelItem = dataService(currentFieldType, primaryFieldUri).GetEmptyMatchModuleMatchViewItem();

            //enter scores
            modelItem.Value.MatchId = matchReviewViewModel.SelectedItem.MatchId;
            // In playoffs the station 2 card and disqualification are applied to all three
            // stations of each alliance, which matches the editor disabling stations 1 and 3 for
            // playoff matches; each value is also written back to the selected list item so the
            // list shows it before the reload.
            if (matchReviewViewModel.SelectedItem.TournamentLevel == TournamentLevel.Playoff)
            {
                modelItem.Value.CardBlue2 = (CardStatusType)(gameScoringReviewViewModel.CardBlue2);
                matchReviewViewModel.SelectedItem.CardBlue2 = modelItem.Value.CardBlue2;
                modelItem.Value.CardBlue1 = (CardStatusType)(gameScoringReviewViewModel.CardBlue2);
                matchReviewViewModel.SelectedItem.CardBlue1 = modelItem.Value.CardBlue2;
                modelItem.Value.CardBlue3 = (CardStatusType)(gameScoringReviewViewModel.CardBlue2);
                matchReviewViewModel.SelectedItem.CardBlue3 = modelItem.Value.CardBlue2;
                modelItem.Value.CardRed2 = (CardStatusType)(gameScoringReviewViewModel.CardRed2);
                matchReviewViewModel.SelectedItem.CardRed2 = modelItem.Value.CardRed2;
                modelItem.Value.CardRed1 = (CardStatusType)(gameScoringReviewViewModel.CardRed2);
                matchReviewViewModel.SelectedItem.CardRed1 = modelItem.Value.CardRed2;
                modelItem.Value.CardRed3 = (CardStatusType)(gameScoringReviewViewModel.CardRed2);
                matchReviewViewModel.SelectedItem.CardRed3 = modelItem.Value.CardRed2;

                modelItem.Value.IsDisqualifiedBlue2 = gameScoringReviewViewModel.IsDisqualifiedBlue2;
                matchReviewViewModel.SelectedItem.IsDisqualifiedBlue2 = modelItem.Value.IsDisqualifiedBlue2;
                modelItem.Value.IsDisqualifiedBlue1 = gameScoringReviewViewModel.IsDisqualifiedBlue2;
                matchReviewViewModel.SelectedItem.IsDisqualifiedBlue1 = modelItem.Value.IsDisqualifiedBlue2;
                modelItem.Value.IsDisqualifiedBlue3 = gameScoringReviewViewModel.IsDisqualifiedBlue2;
                matchReviewViewModel.SelectedItem.IsDisqualifiedBlue3 = modelItem.Value.IsDisqualifiedBlue2;
                modelItem.Value.IsDisqualifiedRed2 = gameScoringReviewViewModel.IsDisqualifiedRed2;
                matchReviewViewModel.SelectedItem.IsDisqualifiedRed2 = modelItem.Value.IsDisqualifiedRed2;
                modelItem.Value.IsDisqualifiedRed1 = gameScoringReviewViewModel.IsDisqualifiedRed2;
                matchReviewViewModel.SelectedItem.IsDisqualifiedRed1 = modelItem.Value.IsDisqualifiedRed2;
                modelItem.Value.IsDisqualifiedRed3 = gameScoringReviewViewModel.IsDisqualifiedRed2;
                matchReviewViewModel.SelectedItem.IsDisqualifiedRed3 = modelItem.Value.IsDisqualifiedRed2;
            }
            else
            {
                // At other levels each station's card and disqualification are copied on their
                // own.
                modelItem.Value.CardBlue1 = (CardStatusType)(gameScoringReviewViewModel.CardBlue1);
                matchReviewViewModel.SelectedItem.CardBlue1 = modelItem.Value.CardBlue1;
                modelItem.Value.CardBlue2 = (CardStatusType)(gameScoringReviewViewModel.CardBlue2);
                matchReviewViewModel.SelectedItem.CardBlue2 = modelItem.Value.CardBlue2;
                modelItem.Value.CardBlue3 = (CardStatusType)(gameScoringReviewViewModel.CardBlue3);
                matchReviewViewModel.SelectedItem.CardBlue3 = modelItem.Value.CardBlue3;
                modelItem.Value.CardRed1 = (CardStatusType)(gameScoringReviewViewModel.CardRed1);
                matchReviewViewModel.SelectedItem.CardRed1 = modelItem.Value.CardRed1;
                modelItem.Value.CardRed2 = (CardStatusType)(gameScoringReviewViewModel.CardRed2);
                matchReviewViewModel.SelectedItem.CardRed2 = modelItem.Value.CardRed2;
                modelItem.Value.CardRed3 = (CardStatusType)(gameScoringReviewViewModel.CardRed3);
                matchReviewViewModel.SelectedItem.CardRed3 = modelItem.Value.CardRed3;

                modelItem.Value.IsDisqualifiedBlue1 = gameScoringReviewViewModel.IsDisqualifiedBlue1;
                matchReviewViewModel.SelectedItem.IsDisqualifiedBlue1 = modelItem.Value.IsDisqualifiedBlue1;
                modelItem.Value.IsDisqualifiedBlue2 = gameScoringReviewViewModel.IsDisqualifiedBlue2;
                matchReviewViewModel.SelectedItem.IsDisqualifiedBlue2 = modelItem.Value.IsDisqualifiedBlue2;
                modelItem.Value.IsDisqualifiedBlue3 = gameScoringReviewViewModel.IsDisqualifiedBlue3;
                matchReviewViewModel.SelectedItem.IsDisqualifiedBlue3 = modelItem.Value.IsDisqualifiedBlue3;
                modelItem.Value.IsDisqualifiedRed1 = gameScoringReviewViewModel.IsDisqualifiedRed1;
                matchReviewViewModel.SelectedItem.IsDisqualifiedRed1 = modelItem.Value.IsDisqualifiedRed1;
                modelItem.Value.IsDisqualifiedRed2 = gameScoringReviewViewModel.IsDisqualifiedRed2;
                matchReviewViewModel.SelectedItem.IsDisqualifiedRed2 = modelItem.Value.IsDisqualifiedRed2;
                modelItem.Value.IsDisqualifiedRed3 = gameScoringReviewViewModel.IsDisqualifiedRed3;
                matchReviewViewModel.SelectedItem.IsDisqualifiedRed3 = modelItem.Value.IsDisqualifiedRed3;
            }

            // Card and disqualification changes come first, then score changes, and either may be
            // empty; for example "A" and "B" give "AB" with no separator, and an empty first part
            // with "B" gives "B".
            var cardsDqDiffs = CardsDqViewModel.CardDqDifferences(gameScoringReviewViewModel.CurrentCardsDq, gameScoringReviewViewModel.OriginalCardsDqState);
            // Compares the calculator's current score with the newest stored score of the selected
            // match.
            var scoreDiffs = S2022.MatchScore.MatchScoreDifferences(MatchScoreObject, matchReviewViewModel.SelectedItem.MostRecentScoreDetail);
            var differencesString = string.IsNullOrEmpty(cardsDqDiffs) ? scoreDiffs :
                (string.IsNullOrEmpty(scoreDiffs) ? cardsDqDiffs :
                cardsDqDiffs + scoreDiffs);
            // The timestamp is stored in UTC; OnScoringViewModelLoaded converts only the clones to
            // local time for display.
            var scoreRecord = new ScoreRecordGeneric<MatchScore>
            {
                ScoreDetail = MatchScoreObject,
                Differences = differencesString,
                Timestamp = DateTime.UtcNow,
                Comment = gameScoringReviewViewModel.CommentOnEdit
            };

            // The new record is appended to the selected item's history, so each save adds one
            // record and earlier records are kept.
            scores.Add(scoreRecord);

            // The whole history, including the new record, is serialized back into ScoreDetails;
            // the alliance auto, foul and total points from the calculator's score are stored
            // alongside it.
            modelItem.Value.ScoreDetails = SerializationHelper.ToByteArray<ScoreRecordGeneric<MatchScore>[]>(scores.ToArray());
            modelItem.Value.BlueAutoScore = MatchScoreObject.BlueAllianceScore.AutoPoints;
            modelItem.Value.BluePenalty = MatchScoreObject.BlueAllianceScore.FoulPoints;
            modelItem.Value.BlueScore = MatchScoreObject.BlueAllianceScore.TotalPoints;
            modelItem.Value.RedAutoScore = MatchScoreObject.RedAllianceScore.AutoPoints;
            modelItem.Value.RedPenalty = MatchScoreObject.RedAllianceScore.FoulPoints;
            modelItem.Value.RedScore = MatchScoreObject.RedAllianceScore.TotalPoints;

            matchReviewViewModel.SelectedItem.Scores = scores;

            //do database updates in background thread
            BackgroundWorker saveEditMatchWorker = new BackgroundWorker();
            // DoWork runs on a pool thread, and RunWorkerCompleted is raised through the
            // synchronization context current when RunWorkerAsync is called (the UI thread here),
            // so the completion handler can touch views.
            saveEditMatchWorker.DoWork += saveEditMatch_DoWork;
            saveEditMatchWorker.RunWorkerCompleted += saveEditMatch_RunWorkerCompleted;
            // The busy state raised here is lowered in saveEditMatch_RunWorkerCompleted.
            messageBox.ShowBusy(true);
            ((IShellView)(Application.Current.MainWindow)).ShowBusy = true;
            saveEditMatchWorker.RunWorkerAsync(modelItem);
        }

        /// <summary>
        /// Runs on the worker thread. Practice saves only the match, qualification also updates
        /// qualification rankings, and playoffs also update playoff rankings for the match's
        /// sublevel; district rankings are then updated for every level, including levels the
        /// switch does not list.
        /// </summary>
        public void saveEditMatch_DoWork(object sender, DoWorkEventArgs e)
        {
            Owned<IMatchModuleMatchViewItem> modelItem = e.Argument as Owned<IMatchModuleMatchViewItem>;
            //update database
            TournamentLevel tournamentLevel = systemService(currentFieldType, primaryFieldUri).CurrentlyActiveTournamentLevel;
            switch (tournamentLevel)
            {
                case TournamentLevel.Practice:
                    dataService(currentFieldType, primaryFieldUri).UpdateMatchReview(modelItem);
                    break;
                case TournamentLevel.Qualification:
                    dataService(currentFieldType, primaryFieldUri).UpdateMatchReview(modelItem);
                    // Reads the selected list item from the worker thread to get the schedule
                    // detail id.
                    dataServiceGameSpecific(currentFieldType, primaryFieldUri).UpdateQualificationRankings(matchReviewViewModel.SelectedItem.ScheduleDetailId);
                    break;
                case TournamentLevel.Playoff:
                    dataService(currentFieldType, primaryFieldUri).UpdateMatchReview(modelItem);
                    int matchNumber = matchReviewViewModel.SelectedItem.MatchNumber;
                    // Same lookup as in ShowEditMatch; Item1 is the sublevel of the reviewed
                    // match.
                    var newReviewMatchSummary = RALVIDORStaticValues.WLTGame_MatchNumberAndPlayoffInfoToCurrentSublevelTiebreaksMaxMatches(systemService(currentFieldType, primaryFieldUri).CurrentlyActiveNumberOfAlliances, matchNumber);

                    // This maps the computed sublevel one-to-one onto itself. Any value outside
                    // the four listed cases falls back to QuarterFinal.
                    PlayoffSublevel reviewSublevel = PlayoffSublevel.QuarterFinal;
                    switch (newReviewMatchSummary.Item1)
                    {
                        case PlayoffSublevel.QuarterFinal:
                            reviewSublevel = PlayoffSublevel.QuarterFinal;
                            break;
                        case PlayoffSublevel.SemiFinal:
                            reviewSublevel = PlayoffSublevel.SemiFinal;
                            break;
                        case PlayoffSublevel.Final:
                            reviewSublevel = PlayoffSublevel.Final;
                            break;
                        case PlayoffSublevel.PlayoffOutOfTournament:
                            reviewSublevel = PlayoffSublevel.PlayoffOutOfTournament;
                            break;
                    }
                    dataServiceGameSpecific(currentFieldType, primaryFieldUri).UpdatePlayoffRankings(reviewSublevel, matchReviewViewModel.SelectedItem.ScheduleDetailId);
                    break;
            }

            // Runs after the switch for every tournament level.
            dataServiceRankings(currentFieldType, primaryFieldUri).UpdateMatchPlayDistrictRankings(tournamentLevel, matchReviewViewModel.SelectedItem.MatchNumber, matchReviewViewModel.SelectedItem.ScheduleDetailId);
        }

        /// <summary>
        /// Reloads the review list at the current selection so it reflects the saved data, clears
        /// the busy state, reports any worker exception and closes the editor; the editor closes
        /// whether the save succeeded or failed.
        /// </summary>
        public void saveEditMatch_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // SelectedIndex is read before the reload; OnOpenMatchReview does not reapply an index
            // of 0.
            OnOpenMatchReview(matchReviewViewModel.SelectedIndex);

            ((IShellView)(Application.Current.MainWindow)).ShowBusy = false;
            messageBox.ShowBusy(false);
            if (e.Error != null)
            {
                messageBoxService.ShowError("Could not save Match edit!", e.Error);
            }

            this.CancelEditMatch();
        }

        public void AudienceShowMatchResult(TournamentLevel tournamentlevelParam, int matchNumberParam)
        {
            // Sends the given match result to the audience display, flagged as a repost.
            this.hubClient.AudienceShowMatchResult(new AudienceShowMatchResult() { TournamentLevel = tournamentlevelParam, MatchNumber = matchNumberParam, IsRepost = true });
        }

        /// <summary>
        /// Editing is allowed only once the review list view model exists and has a selected match.
        /// </summary>
        public bool CanEditMatch()
        {
            bool outcome = false;
            if (matchReviewViewModel?.SelectedItem != null)
                return true;
            return outcome;
        }

        /// <summary>
        /// Leaves modal mode, removes the editor view and disposes the edit scope; the next
        /// ShowEditMatch begins a new scope and resolves a new editor.
        /// </summary>
        public void CancelEditMatch()
        {
            ((IShellView)(Application.Current.MainWindow)).ShowModal = false;
          
            var region = this.regionManager.Regions["MainModalRegion"];
            var view = region.GetView(typeof(GameScoringReview).FullName);
            if (view != null)
            {
                region.Remove(view);
            }
            if (matchEditChildScope != null)
            {
                matchEditChildScope.Dispose();
                matchEditChildScope = null;
            }
        }

        /// <summary>
        /// Current score as built by the shared calculator; it follows the edits because the
        /// alliance scoring handlers forward each change into the calculators.
        /// </summary>
        public MatchScore MatchScoreObject
        {
            get
            {
                return gameScoreCalculator.MatchScoreObject;
            }
        }

        /// <summary>
        /// Text listing changes between the calculator's current score and the selected match's
        /// newest stored score; SaveEditMatch builds the same comparison.
        /// </summary>
        public string ScoreDifferences
        {
            get
            {
                return MatchScore.MatchScoreDifferences(MatchScoreObject, matchReviewViewModel.SelectedItem.MostRecentScoreDetail);
            }
        }

        /// <summary>
        /// Only a FieldType change is handled. It updates currentFieldType, which every service
        /// factory call in this class passes, so later loads and saves use the new field type.
        /// </summary>
        private void SystemConfigValueChangedEvent(SystemConfigKey param)
        {
            switch (param)
            {
                case SystemConfigKey.FieldType:
                    currentFieldType = settingsService.FieldType;
                    break;
            }
        }

        /// <summary>
        /// Per-alliance timestamp of the last accepted score message.
        /// </summary>
        private DateTime lastTimeStampRed;
        private DateTime lastTimeStampBlue;

        private void RedScoreChanged(ScoreChangedData scoreDataParam)
        {
            // Strictly older messages are logged and dropped, and an equal timestamp is accepted;
            // for example, after a message at 10:00:05 one at 10:00:04 is ignored and another at
            // 10:00:05 is applied.
            if(this.lastTimeStampRed > scoreDataParam.TimeStamp)
            {
                logger.LogError("Red ScoreChangeData out of order");
                return;                  
            }
            this.lastTimeStampRed = scoreDataParam.TimeStamp;
            logger.LogTrace("RedScoreChanged: {0}", scoreDataParam);

            // The alliance view model may not exist yet, since the handlers are registered at
            // construction.
            if (this.RedAllianceScoringViewModel != null)
                UpdateAllianceScore(this.RedAllianceScoringViewModel, scoreDataParam);

            if (this.gameScoringReviewViewModel != null)
            {
                gameScoringReviewViewModel.RedTotalPoints = scoreDataParam.TotalPoints;
            }
        }

        private void BlueScoreChanged(ScoreChangedData scoreDataParam)
        {
            if (this.lastTimeStampBlue > scoreDataParam.TimeStamp)
            {
                logger.LogError("Blue ScoreChangeData out of order");
                return;
            }
            this.lastTimeStampBlue = scoreDataParam.TimeStamp;
            logger.LogTrace("BlueScoreChanged: {0}", scoreDataParam);

            if (this.BlueAllianceScoringViewModel != null)
                UpdateAllianceScore(this.BlueAllianceScoringViewModel, scoreDataParam);

            if (this.gameScoringReviewViewModel != null)
            {
                gameScoringReviewViewModel.BlueTotalPoints = scoreDataParam.TotalPoints;
            }
        }


        /// <summary>
        /// Forwards each change on the red alliance view model to the red calculator. Once red has
        /// loaded and no reset is in progress, it recomputes and sends a total: foul and tech foul
        /// counts entered on red trigger the blue total, and every other property triggers red.
        /// </summary>
        protected void RedAllianceScoringChanged(object sender, PropertyChangedEventArgs e)
        {
            AllianceScoringViewModel viewModel = (AllianceScoringViewModel)sender;
            if (viewModel != null)
            {
                AllianceScoringChanged((AllianceScoringViewModel)viewModel, gameScoreCalculator.RedAllianceScoreCalculator, e.PropertyName);

                // During a reset, or before the red view model has loaded, changes are only
                // forwarded, not recomputed or sent.
                if (performingReset == false && RedScoringViewModelLoaded)
                {
                    // if the changed property was a foul/techfoul, send the other alliance
                    switch (e.PropertyName)
                    {
                        case "FoulCount":
                        case "TechFoulCount":
                            gameScoreCalculator.BlueAllianceScoreCalculator.CalculateTotalPoints();
                            gameScoreCalculator.BlueAllianceScoreCalculator.SendScoreChangedData();
                            break;
                        default:
                            gameScoreCalculator.RedAllianceScoreCalculator.CalculateTotalPoints();
                            gameScoreCalculator.RedAllianceScoreCalculator.SendScoreChangedData();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of RedAllianceScoringChanged with the alliances swapped: blue foul and tech foul
        /// count changes recompute and send the red total.
        /// </summary>
        protected void BlueAllianceScoringChanged(object sender, PropertyChangedEventArgs e)
        {
            AllianceScoringViewModel viewModel = (AllianceScoringViewModel)sender;
            if (viewModel != null)
            {
                AllianceScoringChanged((AllianceScoringViewModel)viewModel, gameScoreCalculator.BlueAllianceScoreCalculator, e.PropertyName);

                if (performingReset == false && BlueScoringViewModelLoaded)
                {
                    // if the changed property was a foul/techfoul, send the other alliance
                    switch (e.PropertyName)
                    {
                        case "FoulCount":
                        case "TechFoulCount":
                            gameScoreCalculator.RedAllianceScoreCalculator.CalculateTotalPoints();
                            gameScoreCalculator.RedAllianceScoreCalculator.SendScoreChangedData();
                            break;
                        default:
                            gameScoreCalculator.BlueAllianceScoreCalculator.CalculateTotalPoints();
                            gameScoreCalculator.BlueAllianceScoreCalculator.SendScoreChangedData();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the point totals and bonus flags from a score message into a view model; counts
        /// and per-robot inputs are not touched.
        /// </summary>
        private static void UpdateAllianceScore(IAllianceScoringViewModel vmParam, ScoreChangedData dataParam)
        {
            vmParam.AutoPoints = dataParam.AutoPoints;
            vmParam.AutoCargoPoints = dataParam.AutoCargoPoints;
            vmParam.AutoTaxiPoints = dataParam.AutoTaxiPoints;

            vmParam.TeleopPoints = dataParam.TeleopPoints;
            vmParam.TeleopCargoPoints = dataParam.TeleopCargoPoints;
            vmParam.TeleopHangarPoints = dataParam.EndgamePoints;

            vmParam.CargoBonusRankingPointAchieved = dataParam.CargoBonusRankingPointAchieved;
            vmParam.HangarBonusRankingPointAchieved = dataParam.HangarBonusRankingPointAchieved;

            vmParam.FoulPoints = dataParam.FoulPoints;
            vmParam.AdjustPoints = dataParam.AdjustPoints;

        }

        /// <summary>
        /// Fills the blue panel with team numbers and the newest stored blue score, seeds the blue
        /// calculator and marks blue as loaded. It subscribes to changes only after that, so the
        /// loading assignments do not trigger recalculation. Whichever alliance loads second
        /// recomputes both totals.
        /// </summary>
        public void OnBlueScoringViewModelLoaded()
        {
            this.logger.LogInformation("Begin: OnBlueScoringViewModelLoaded");
            if (this.BlueAllianceScoringViewModel != null)
            {
                // Needs a selected match with a score history, since MostRecentScoreDetail
                // supplies the stored score.
                MatchReviewDetailViewModel item = this.matchReviewViewModel.SelectedItem;

                this.BlueAllianceScoringViewModel.RobotScoring1.RobotTeamNumber = item.TeamNumberBlue1.ToString();
                this.BlueAllianceScoringViewModel.RobotScoring2.RobotTeamNumber = item.TeamNumberBlue2.ToString();
                this.BlueAllianceScoringViewModel.RobotScoring3.RobotTeamNumber = item.TeamNumberBlue3.ToString();

                this.AllianceScoreToViewModel(this.BlueAllianceScoringViewModel, item.MostRecentScoreDetail.BlueAllianceScore);
                this.AllianceScoreToAllianceScoreCalculator(item.MostRecentScoreDetail.BlueAllianceScore, this.gameScoreCalculator.BlueAllianceScoreCalculator);

                this.BlueScoringViewModelLoaded = true;

                this.BlueAllianceScoringViewModel.PropertyChanged += this.BlueAllianceScoringChanged;

                // True only on the second of the two alliance loaded callbacks.
                if(this.BlueScoringViewModelLoaded && this.RedScoringViewModelLoaded)
                {
                    this.logger.LogInformation("SendScoreChangedData: OnBlueScoringViewModelLoaded");
                    this.gameScoreCalculator.BlueAllianceScoreCalculator.CalculateTotalPoints();
                    this.gameScoreCalculator.RedAllianceScoreCalculator.CalculateTotalPoints();
                }

            }
            this.logger.LogInformation("End: OnBlueScoringViewModelLoaded");
        }

        /// <summary>
        /// Red counterpart of OnBlueScoringViewModelLoaded in the same order: populate, seed the
        /// calculator, set the flag, subscribe, then recompute both once both have loaded.
        /// </summary>
        public void OnRedScoringViewModelLoaded()
        {
            this.logger.LogInformation("Begin: OnRedScoringViewModelLoaded");
            if (this.RedAllianceScoringViewModel != null)
            {
                MatchReviewDetailViewModel item = this.matchReviewViewModel.SelectedItem;

                this.RedAllianceScoringViewModel.RobotScoring1.RobotTeamNumber = item.TeamNumberRed1.ToString();
                this.RedAllianceScoringViewModel.RobotScoring2.RobotTeamNumber = item.TeamNumberRed2.ToString();
                this.RedAllianceScoringViewModel.RobotScoring3.RobotTeamNumber = item.TeamNumberRed3.ToString();

                this.AllianceScoreToViewModel(this.RedAllianceScoringViewModel, item.MostRecentScoreDetail.RedAllianceScore);
                this.AllianceScoreToAllianceScoreCalculator(item.MostRecentScoreDetail.RedAllianceScore, this.gameScoreCalculator.RedAllianceScoreCalculator);
                
                this.RedScoringViewModelLoaded = true;

                this.RedAllianceScoringViewModel.PropertyChanged += this.RedAllianceScoringChanged;

                if (this.BlueScoringViewModelLoaded && this.RedScoringViewModelLoaded)
                {
                    this.logger.LogInformation("SendScoreChangedData: OnRedScoringViewModelLoaded");
                    this.gameScoreCalculator.BlueAllianceScoreCalculator.CalculateTotalPoints();
                    this.gameScoreCalculator.RedAllianceScoreCalculator.CalculateTotalPoints();
                }
                
            }
            this.logger.LogInformation("End: OnRedScoringViewModelLoaded");
        }

        /// <summary>
        /// Fills the editor view model from the selected match: team numbers, cards,
        /// disqualifications, totals and a local-time copy of the score history. It also records
        /// the original cards and disqualifications for SaveEditMatch to diff against.
        /// </summary>
        public override void OnScoringViewModelLoaded()
        {
            base.OnScoringViewModelLoaded();

            var item = this.matchReviewViewModel.SelectedItem;

            // Snapshot of cards and disqualifications at open; SaveEditMatch compares the edited
            // state with it.
            var orig = new CardsDqViewModel();

            this.gameScoringReviewViewModel.MatchNumber = item.MatchNumber;
            this.gameScoringReviewViewModel.TeamNumberBlue1 = item.TeamNumberBlue1;
            // Cards are held as ints in the editor and cast back to CardStatusType in
            // SaveEditMatch.
            this.gameScoringReviewViewModel.CardBlue1 = (int)item.CardBlue1;
            orig.CardBlue1 = (int)item.CardBlue1;
            this.gameScoringReviewViewModel.IsDisqualifiedBlue1 = item.IsDisqualifiedBlue1;
            orig.IsDisqualifiedBlue1 = item.IsDisqualifiedBlue1;
            this.gameScoringReviewViewModel.TeamNumberBlue2 = item.TeamNumberBlue2;
            this.gameScoringReviewViewModel.CardBlue2 = (int)item.CardBlue2;
            orig.CardBlue2 = (int)item.CardBlue2;
            this.gameScoringReviewViewModel.IsDisqualifiedBlue2 = item.IsDisqualifiedBlue2;
            orig.IsDisqualifiedBlue2 = item.IsDisqualifiedBlue2;
            this.gameScoringReviewViewModel.TeamNumberBlue3 = item.TeamNumberBlue3;
            this.gameScoringReviewViewModel.CardBlue3 = (int)item.CardBlue3;
            orig.CardBlue3 = (int)item.CardBlue3;
            this.gameScoringReviewViewModel.IsDisqualifiedBlue3 = item.IsDisqualifiedBlue3;
            orig.IsDisqualifiedBlue3 = item.IsDisqualifiedBlue3;
            this.gameScoringReviewViewModel.TeamNumberRed1 = item.TeamNumberRed1;
            this.gameScoringReviewViewModel.CardRed1 = (int)item.CardRed1;
            orig.CardRed1 = (int)item.CardRed1;
            this.gameScoringReviewViewModel.IsDisqualifiedRed1 = item.IsDisqualifiedRed1;
            orig.IsDisqualifiedRed1 = item.IsDisqualifiedRed1;
            this.gameScoringReviewViewModel.TeamNumberRed2 = item.TeamNumberRed2;
            this.gameScoringReviewViewModel.CardRed2 = (int)item.CardRed2;
            orig.CardRed2 = (int)item.CardRed2;
            this.gameScoringReviewViewModel.IsDisqualifiedRed2 = item.IsDisqualifiedRed2;
            orig.IsDisqualifiedRed2 = item.IsDisqualifiedRed2;
            this.gameScoringReviewViewModel.TeamNumberRed3 = item.TeamNumberRed3;
            this.gameScoringReviewViewModel.CardRed3 = (int)item.CardRed3;
            orig.CardRed3 = (int)item.CardRed3;
            this.gameScoringReviewViewModel.IsDisqualifiedRed3 = item.IsDisqualifiedRed3;
            orig.IsDisqualifiedRed3 = item.IsDisqualifiedRed3;

            this.gameScoringReviewViewModel.OriginalCardsDqState = orig;

            this.gameScoringReviewViewModel.TourneyLevel = item.TournamentLevel;

            // Playoff matches disable stations 1 and 3, so only the station 2 card and
            // disqualification are edited; SaveEditMatch copies those to every station.
            if (item.TournamentLevel == TournamentLevel.Playoff)
            {
                this.gameScoringReviewViewModel.Stations1and3Enabled = false;
            }
            else
            {
                this.gameScoringReviewViewModel.Stations1and3Enabled = true;
            }

            // Totals start from the stored final scores and are replaced as score messages arrive.
            gameScoringReviewViewModel.RedTotalPoints = item.RedFinalScore;
            gameScoringReviewViewModel.BlueTotalPoints = item.BlueFinalScore;

            // Local functions that deep-copy a score record down to the hub levels, so the
            // timestamp conversion below and edits in the editor leave the selected item's records
            // unchanged.
            ScoreRecordGeneric<MatchScore> Clone(ScoreRecordGeneric<MatchScore> score)
            {
                return new ScoreRecordGeneric<MatchScore>
                {
                    Comment = score.Comment,
                    Differences = score.Differences,
                    Timestamp = score.Timestamp,
                    ScoreDetail = CloneMatchScore(score.ScoreDetail)
                };
            }
            MatchScore CloneMatchScore(MatchScore matchScore)
            {
                return new MatchScore
                {
                    CargoAutoThreshold = matchScore.CargoAutoThreshold,
                    CargoBonusLongThreshold = matchScore.CargoBonusLongThreshold,
                    CargoBonusShortThreshold = matchScore.CargoBonusShortThreshold,
                    BlueAllianceScore = CloneAllianceScore(matchScore.BlueAllianceScore),
                    RedAllianceScore = CloneAllianceScore(matchScore.RedAllianceScore),
                };
            }
            // Only the fields named here are copied into the new AllianceScore.
            AllianceScore CloneAllianceScore(AllianceScore x)
            {
                return new AllianceScore
                {
                    AdjustPoints = x.AdjustPoints,
                    AutoCargoAchieved = x.AutoCargoAchieved,
                    AutoCargoPoints = x.AutoCargoPoints,
                    AutoPoints = x.AutoPoints,
                    AutoTaxiPoints = x.AutoTaxiPoints,
                    CargoBonusRankingPointAchieved = x.CargoBonusRankingPointAchieved,
                    EndgamePoints = x.EndgamePoints, 
                    FoulCount = x.FoulCount, 
                    FoulPoints = x.FoulPoints, 
                    HangarBonusRankingPointAchieved = x.HangarBonusRankingPointAchieved, 
                    TechFoulCount = x.TechFoulCount, 
                    TeleopCargoPoints = x.TeleopCargoPoints,
                    TeleopPoints = x.TeleopPoints, 
                    TotalPoints = x.TotalPoints, 
                    Robot1 = CloneRobot(x.Robot1), 
                    Robot2 = CloneRobot(x.Robot2), 
                    Robot3 = CloneRobot(x.Robot3),
                    AutoCargo = CloneHubCargoCounts(x.AutoCargo),
                    TeleopCargo = CloneHubCargoCounts(x.TeleopCargo)
                };
            }
            AllianceScore.RobotType CloneRobot(AllianceScore.RobotType robot)
            {
                return new AllianceScore.RobotType
                {
                    AutoLine = robot.AutoLine, 
                    EndgameEntry = robot.EndgameEntry
                };
            }
            HubCargoCounts CloneHubCargoCounts(HubCargoCounts hubCargoCounts)
            {
                return new HubCargoCounts
                {
                    Lower = CloneLevel(hubCargoCounts.Lower),
                    Upper = CloneLevel(hubCargoCounts.Upper)
                };
            }
            HubLevel CloneLevel(HubLevel hubLevel)
            {
                return new HubLevel
                {
                    Blue = hubLevel.Blue, 
                    Far = hubLevel.Far, 
                    Near = hubLevel.Near, 
                    Red = hubLevel.Red, 
                    Total = hubLevel.Total
                };
            }
            // The cloned history assigned here is replaced by outputList at the end of this
            // method. The list the editor ends up with holds these clones, not the original
            // records.
            this.gameScoringReviewViewModel.Scores =
                item.Scores.Select(x => Clone(x)).ToList(); // keep a copy of the score history since we are going to modify it when the user edits the score

            // The newest record by timestamp supplies the cargo thresholds for both alliance view
            // models and the calculator. The null check on the two view models does not change
            // during the loop, so either the newest record sets the thresholds or, if either view
            // model is missing, none do.
            bool alreadyFoundLatestSummary = false;
            // The history comes out newest first.
            var outputList = new List<ScoreRecordGeneric<MatchScore>>();
            foreach(var sr in this.gameScoringReviewViewModel.Scores.OrderByDescending(x => x.Timestamp))
            {
                if (alreadyFoundLatestSummary == false)
                {
                    if (this.BlueAllianceScoringViewModel != null && this.RedAllianceScoringViewModel != null)
                    {
                        this.BlueAllianceScoringViewModel.CargoBonusLongThreshold = this.RedAllianceScoringViewModel.CargoBonusLongThreshold = this.gameScoreCalculator.CargoBonusLongThreshold = sr.ScoreDetail.CargoBonusLongThreshold;
                        this.BlueAllianceScoringViewModel.AutoCargoThreshold = this.RedAllianceScoringViewModel.AutoCargoThreshold = this.gameScoreCalculator.CargoAutoThreshold = sr.ScoreDetail.CargoAutoThreshold;
                        this.BlueAllianceScoringViewModel.CargoBonusShortThreshold = this.RedAllianceScoringViewModel.CargoBonusShortThreshold = this.gameScoreCalculator.CargoBonusShortThreshold = sr.ScoreDetail.CargoBonusShortThreshold;
                        alreadyFoundLatestSummary = true;
                    }
                }
                // Converts each history entry's timestamp to local time in place for display. The
                // entries are the clones made just above, so the records on the selected item
                // keep their stored UTC times.
                sr.Timestamp = sr.Timestamp.ToLocalTime();
                outputList.Add(sr);
            }
            gameScoringReviewViewModel.Scores = outputList;
        }

        /// <summary>
        /// Marks the blue specific-details view model as loaded once it exists.
        /// </summary>
        public void OnBlueSpecificDetailsViewModelLoaded()
        {
            this.logger.LogInformation("Begin: OnBlueSpecificDetailsViewModelLoaded");
            if (this.BlueAllianceSpecificDetailsViewModel != null)
            {
                OnSpecificDetailsViewModelLoaded(this.BlueAllianceSpecificDetailsViewModel);
                this.BlueSpecificDetailsViewModelLoaded = true;
            }
            this.logger.LogInformation("End: OnBlueSpecificDetailsViewModelLoaded");
        }

        /// <summary>
        /// Red counterpart of OnBlueSpecificDetailsViewModelLoaded.
        /// </summary>
        public void OnRedSpecificDetailsViewModelLoaded()
        {
            this.logger.LogInformation("Begin: OnRedSpecificDetailsViewModelLoaded");
            if (this.RedAllianceSpecificDetailsViewModel != null)
            {
                OnSpecificDetailsViewModelLoaded(this.RedAllianceSpecificDetailsViewModel);
                this.RedSpecificDetailsViewModelLoaded = true;
            }
            this.logger.LogInformation("End: OnRedSpecificDetailsViewModelLoaded");
        }

        private static void OnSpecificDetailsViewModelLoaded(IAllianceSpecificDetailsViewModel vmParam)
        {
        }
    }
}
