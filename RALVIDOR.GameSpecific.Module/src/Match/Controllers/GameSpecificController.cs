/*
 * Connects the game-specific scoring logic to the match screens. Hub messages about scores,
 * scoring elements, field plates, fouls and config changes are marshalled onto the WPF dispatcher
 * and copied into the red and blue view models. PrepareViews creates or reuses the Prism region
 * views and takes their view models, and the pre-start, match-start, scoring and editing members
 * dereference those view models, so it must run first. Edits in the alliance view models flow back
 * to the score calculator, whose MatchScoreObject feeds tie-break reasons and serialized score
 * records. Ranking updates run off the UI thread, as a task on commit or as a BackgroundWorker
 * behind a busy indicator.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Interop;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Contract.Interfaces.ViewItems;
using Microsoft.Practices.Prism.Regions;
using RALVIDOR.GameSpecific.Module.Match.ViewModels;
using RALVIDOR.GameSpecific.Module.Match.Views;
using Autofac;
using System.Windows;
using System.ComponentModel;
using RALVIDOR.Common.Contract;
using RALVIDOR.GameSpecific.S2018;
using RALVIDOR.GameSpecific.S2018.Enums;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using Microsoft.Extensions.Logging;
using System.Linq;
using System.Threading.Tasks;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Base;
using RALVIDOR.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.DataModel;
using RALVIDOR.GameSpecific.S2018.Interfaces;
using RALVIDOR.Infrastructure;
using System.IO;

namespace RALVIDOR.GameSpecific.Module.Match.Controllers
{
    /// <summary>
    /// Implements both controller interfaces on top of GameSpecificControllerBase. The services,
    /// hub clients, score calculator, region manager, logger, alliance view model properties,
    /// loaded flags and performingReset used below are inherited rather than declared here.
    /// </summary>
    public class GameSpecificController : GameSpecificControllerBase, IGameSpecificController, IGameGenericController
    {
        /// <summary>
        /// Set only when PrepareViews creates the details view, from that view's DataContext. The
        /// same instance is also stored in the inherited GameSpecificDetailsViewModel property,
        /// which the other handlers read.
        /// </summary>
        GameSpecificDetailsViewModel gameSpecificDetailsViewModel;
        /// <summary>
        /// Autofac scope that PrepareViews resolves new view instances from. Each resolved view
        /// brings its own view model through its DataContext.
        /// </summary>
        ILifetimeScope parentScope;

        /// <summary>
        /// Newest accepted score-message timestamps, one per alliance, used to drop score messages
        /// that arrive out of order. Each starts at or near the earliest DateTime value, so the
        /// first message is always accepted. Nothing in this class moves them back, so every later
        /// message must carry a timestamp no earlier than the newest one accepted.
        /// </summary>
        DateTime lastTimeStampRed = new DateTime().ToUniversalTime();
        DateTime lastTimeStampBlue = new DateTime().ToUniversalTime();

        /// <summary>
        /// Assigned from outside after construction. Many members here read MatchMode, MatchState,
        /// CurrentScheduleId and MatchPlayViewModel from it without a null check, so it must be set
        /// before matches are run.
        /// </summary>
        public IMatchController MatchController { get; set; }

        /// <summary>
        /// Fixed header text and visibility for the game details tab, which is always shown as a
        /// tab.
        /// </summary>
        public string GameSpecificDetailsTabHeader => "Game Details";

        public Visibility GameSpecificDetailsTabVisibility => Visibility.Visible;

        /// <summary>
        /// Write-only pass-through: the plate-state string goes straight to the score calculator
        /// and is not kept in this class.
        /// </summary>
        public string GameSpecificData { set { gameScoreCalculator.AlliancePlateStates = value; } }

        /// <summary>
        /// The services arrive as factories taking a field type and a Uri, so each call site picks
        /// the service for the current field type and the primary field. The base constructor
        /// stores them before the hub handlers are registered, because those handlers use the hub
        /// clients held by the base.
        /// </summary>
        public GameSpecificController(ILifetimeScope scopeParam
            , Func<FieldTypes, Uri, ISystemBaseDataService> systemServiceParam
            , Func<FieldTypes, Uri, IMatchDataService> dataServiceParam
            , Func<FieldTypes, Uri, IMatchGameSpecificDataService> dataServiceGameSpecificParam
            , ISettingsDataService settingsServiceParam
            , IMessageBoxService messageBoxServiceParam
            , IInfrastructureHubClient hubClientParam
            , IGameSpecificHubClient gameSpecificHubClientParam
            , IGameScoreCalculator gameScoreCalculatorParam
            , IRegionManager regionManagerParam
            , ILogger<GameSpecificController> loggerParam) : base(systemServiceParam
                  , dataServiceParam
                  , dataServiceGameSpecificParam
                  , settingsServiceParam
                  , messageBoxServiceParam
                  , hubClientParam
                  , gameSpecificHubClientParam
                  , gameScoreCalculatorParam
                  , regionManagerParam
                  , loggerParam)
        {
            // Kept for PrepareViews, which resolves views lazily the first time each region lacks
            // one.
            parentScope = scopeParam;

            // Subscriptions are made once per controller, in the constructor, so hub messages are
            // handled from the moment the controller exists.
            HubClientRegisterHandlers();
            GameSpecificHubClientRegisterHandlers();
        }

        void GameSpecificHubClientDisposeHandlers()
        {
        }

        void GameSpecificHubClientRegisterHandlers()
        {
            // Scoring-element and scale/switch messages are queued on the UI dispatcher with
            // InvokeAsync, so the hub callback returns at once and the view models are only
            // touched on the UI thread.
            gameSpecificHubClient.Hub.On<ScoringElementChangedData>("BlueScoringElementsChanged", (data) =>
                Application.Current.Dispatcher.InvokeAsync(() => BlueScoringElementChanged(data)));
            gameSpecificHubClient.Hub.On<ScoringElementChangedData>("RedScoringElementsChanged", (data) =>
                Application.Current.Dispatcher.InvokeAsync(() => RedScoringElementChanged(data)));

            gameSpecificHubClient.Hub.On<ScaleSwitchElementChanged_GameSpecific>("ScaleSwitchElements_Changed", (data) =>
                Application.Current.Dispatcher.InvokeAsync(() => ScaleSwitchElementChanged(data)));                

            // The score messages use the blocking Dispatcher.Invoke instead. The hub callback
            // waits until the UI update has run, and because Invoke rethrows an exception thrown
            // on the UI thread, the catch below can log it instead of letting it escape the hub
            // callback.
            gameSpecificHubClient.Hub.On<ScoreChangedData>("BlueScoreChanged", (data) =>
            {
                try
                {
                    logger.LogTrace("On.BlueScoreChanged {0}", data);
                    Application.Current.Dispatcher.Invoke(() => BlueScoreChanged(data));
                }
                catch (Exception e)
                {
                    logger.LogError("Error On.BlueScoreChanged", e);
                }
            });

            gameSpecificHubClient.Hub.On<ScoreChangedData>("RedScoreChanged", (data) =>
            {
                try
                {
                    logger.LogTrace("On.RedScoreChanged {0}", data);
                    Application.Current.Dispatcher.Invoke(() => RedScoreChanged(data));
                }
                catch (Exception e)
                {
                    logger.LogError("Error On.RedScoreChanged", e);
                }
            });
        }

        void HubClientDisposeHandlers()
        {
        }

        void HubClientRegisterHandlers()
        {
            // Foul counts come from the infrastructure hub, not the game hub, as a flags message.
            // PLCMatchStatusChangedEvent applies only the parts whose bits are set.
            hubClient.Hub.On<PLCMatchStatusChangedData>("PLC_MATCH_STATUS_Changed", (data) =>
                Application.Current.Dispatcher.InvokeAsync(() => PLCMatchStatusChangedEvent(data)));

            // Every config change is forwarded, but SystemConfigValueChangedEvent acts only on the
            // field type designation.
            hubClient.Hub.On<SystemConfigKey>("SystemConfigValueChanged", (data) =>
                Application.Current.Dispatcher.InvokeAsync(() => SystemConfigValueChangedEvent(data)));              
        }

        /// <summary>
        /// Returns the tie-break explanation for a playoff match, or an empty string when the
        /// alliances' total points differ. The reason is filled by DeterminePlayoffWinner through a
        /// ref parameter, and the finals flag changes which tiebreakers it applies.
        /// </summary>
        public string WinnerReasonIfTiedPlayoff(int matchNumberParam)
        {            
            string reason = string.Empty;

            bool isFinals = false;
            // The alliance count selects the playoff bracket, and the match-number range and
            // sublevel lookups below depend on it.
            var numberOfAlliances = systemService(currentFieldType, primaryFieldUri).CurrentlyActiveNumberOfAlliances;
            var finalsMatchNumberRange = RALVIDORStaticValues.WLTGame_GetInclusiveMatchRangeForOvertimeMatches(numberOfAlliances);

            // Item1 of the lookup is the playoff sublevel the given match number falls in for this
            // bracket size.
            if (RALVIDORStaticValues.WLTGame_MatchNumberAndPlayoffInfoToCurrentSublevelTiebreaksMaxMatches(numberOfAlliances, matchNumberParam).Item1 == PlayoffSublevel.Finals)
            {
                // A Finals-sublevel match is treated as finals when its number is below the first
                // match of the overtime range, or when that range starts at 0. For example, if the
                // range started at 16, match 14 would be finals and match 16 would not.
                if (matchNumberParam < finalsMatchNumberRange.Item1 || finalsMatchNumberRange.Item1 == 0)
                {
                    isFinals = true;
                }
            }

            // For the eight-alliance bracket the flag is forced on regardless of sublevel or match
            // number, which overrides the check above.
            if(systemService(currentFieldType, primaryFieldUri).CurrentlyActiveNumberOfAlliances == PlayoffSizeTypes.EightAlliance)
            {
                isFinals = true;
            }

            // Tiebreakers are consulted only on equal totals. With totals such as 300 to 300 the
            // reason is filled in; with 310 to 300 this is skipped and the empty string is
            // returned.
            if (MatchScoreObject.BlueAllianceScore.TotalPoints == MatchScoreObject.RedAllianceScore.TotalPoints)
            {
                DeterminePlayoffWinner.DeterminePlayoffMatchWinnerIncludingTiebreakers(ref reason, isFinals, MatchScoreObject.RedAllianceScore, MatchScoreObject.BlueAllianceScore);
            }

            return reason;
        }

        /// <summary>
        /// Pre-start is never blocked by this controller.
        /// </summary>
        public bool OKToPreStart()
        {
            return true;
        }

        /// <summary>
        /// Refreshes the robot labels for the coming match and shows the detail tabs.
        /// </summary>
        public void OnPreStart()
        {
            // The scoring view models are null-checked here, but the three detail view models
            // below are not. When a station has no team number, the label falls back to its
            // position: "1" to "3" for blue and "4" to "6" for red.
            if (BlueAllianceScoringViewModel != null)
            {
                BlueAllianceScoringViewModel.RobotScoring1.Robot = MatchController.MatchPlayViewModel.BlueStation1.TeamNumber ?? Convert.ToString(1);
                BlueAllianceScoringViewModel.RobotScoring2.Robot = MatchController.MatchPlayViewModel.BlueStation2.TeamNumber ?? Convert.ToString(2);
                BlueAllianceScoringViewModel.RobotScoring3.Robot = MatchController.MatchPlayViewModel.BlueStation3.TeamNumber ?? Convert.ToString(3);
            }
            if (RedAllianceScoringViewModel != null)
            {
                RedAllianceScoringViewModel.RobotScoring1.Robot = MatchController.MatchPlayViewModel.RedStation1.TeamNumber ?? Convert.ToString(4);
                RedAllianceScoringViewModel.RobotScoring2.Robot = MatchController.MatchPlayViewModel.RedStation2.TeamNumber ?? Convert.ToString(5);
                RedAllianceScoringViewModel.RobotScoring3.Robot = MatchController.MatchPlayViewModel.RedStation3.TeamNumber ?? Convert.ToString(6);
            }

            var matchMode = MatchController.MatchMode;

            // The element and vault detail tabs stay visible from pre-start until OnMatchStart
            // hides them again.
            GameSpecificDetailsViewModel.ShowElementsDetailsTab = true;
            BlueAllianceSpecificDetailsViewModel.ShowVaultDetailsTab = true;
            RedAllianceSpecificDetailsViewModel.ShowVaultDetailsTab = true;
        }

        public void OnPreStartCancel()
        {
        }

        public void OnMatchStart()
        {
            // Hides the detail tabs that OnPreStart showed. These properties are read without null
            // checks, so PrepareViews must have created them.
            GameSpecificDetailsViewModel.ShowElementsDetailsTab = false;
            BlueAllianceSpecificDetailsViewModel.ShowVaultDetailsTab = false;
            RedAllianceSpecificDetailsViewModel.ShowVaultDetailsTab = false; 
        }

        public void OnMatchCancel()
        {
        }

        public void OnMatchOver()
        {
            // Clears the flag at match end. RedScoreChanged or BlueScoreChanged sets it again if a
            // score message arrives after the referees are done.
            ScoreEditedBeforeCommit = false;
        }  

        /// <summary>
        /// Starts the ranking update for a committed match and returns its task. Outside the
        /// Qualification match mode nothing runs and the result is null, not a completed Task, so
        /// callers must allow for null.
        /// </summary>
        public Task OnCommit()
        {
            Task r = null;

            if (MatchController.MatchMode == MatchModeType.Qualification)
            {
                // The tournament level and the current match/play numbers are read on the calling
                // thread before the task starts. The task itself calls the service factories
                // again, using currentFieldType as it stands when the task runs.
                var level = systemService(currentFieldType, primaryFieldUri).CurrentlyActiveTournamentLevel;
                var playInfo = dataService(currentFieldType, primaryFieldUri).GetCurrentMatchAndPlayNumber(currentFieldType);

                    // Task.Factory.StartNew with no scheduler argument runs the update on a
                    // thread-pool thread, which keeps the database work off the caller's thread.
                    r = Task.Factory.StartNew(() =>
                {
                    // A Qualification level refreshes qualification rankings for the current
                    // schedule entry; any level other than Qualification or Playoff does nothing.
                    switch (level)
                    {
                        case TournamentLevel.Qualification:
                            dataServiceGameSpecific(currentFieldType, primaryFieldUri).UpdateQualificationRankings((MatchController.CurrentScheduleId));
                            break;
                        case TournamentLevel.Playoff:
                            // The playoff sublevel comes from the bracket size and Item2 of the
                            // play-info tuple. Each of the four sublevels updates that sublevel's
                            // rankings for the current schedule entry, and any other value updates
                            // nothing.
                            switch (RALVIDORStaticValues.WLTGame_MatchNumberAndPlayoffInfoToCurrentSublevelTiebreaksMaxMatches(systemService(currentFieldType, primaryFieldUri).CurrentlyActiveNumberOfAlliances, playInfo.Item2).Item1)
                            {
                                case PlayoffSublevel.Octofinals:
                                    dataServiceGameSpecific(currentFieldType, primaryFieldUri).UpdatePlayoffRankings(PlayoffSublevel.Octofinals, MatchController.CurrentScheduleId);
                                    break;
                                case PlayoffSublevel.Quarterfinals:
                                    dataServiceGameSpecific(currentFieldType, primaryFieldUri).UpdatePlayoffRankings(PlayoffSublevel.Quarterfinals, MatchController.CurrentScheduleId);
                                    break;
                                case PlayoffSublevel.Semifinals:
                                    dataServiceGameSpecific(currentFieldType, primaryFieldUri).UpdatePlayoffRankings(PlayoffSublevel.Semifinals, MatchController.CurrentScheduleId);
                                    break;
                                case PlayoffSublevel.Finals:
                                    dataServiceGameSpecific(currentFieldType, primaryFieldUri).UpdatePlayoffRankings(PlayoffSublevel.Finals, MatchController.CurrentScheduleId);
                                    break;
                            }
                            // Only the playoff path sends the schedule-changed notification
                            // through the infrastructure hub after the rankings update.
                            hubClient.ScheduleChanged(false);   
                            break;
                        default:
                            break;
                    }                    
                });
            }

            return r;
        }

        public void OnPostResults()
        {
            var scheduleId = MatchController.CurrentScheduleId;
        }

        /// <summary>
        /// Asks for confirmation, then recalculates all rankings for the active tournament level on
        /// a BackgroundWorker. Qualification and Playoff each have their own DoWork handler and
        /// share one completion handler; any other level only shows an explanatory message.
        /// </summary>
        public void RecalculateAllRankings()
        {
            var level = systemService(currentFieldType, primaryFieldUri).CurrentlyActiveTournamentLevel;

            if (level == TournamentLevel.Qualification)
            {
                // Declining the prompt leaves everything unchanged, and no busy indicator is
                // shown.
                if (messageBoxService.ShowAreYouSure("All Qualification rankings will be recalcaulted. This may take a moment. Proceed?"))
                {
                    // The worker is created and started from the UI thread, so its
                    // RunWorkerCompleted handler is raised back on that thread and can touch the
                    // shell window directly.
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.DoWork += recalcQualRanksWorker_DoWork;
                    worker.RunWorkerCompleted += recalcRanksWorker_RunWorkerCompleted;

                    // Busy state is shown in two places, the message box service and the shell
                    // window. The completion handler clears both.
                    messageBoxService.ShowBusy(true);

                    ((Infrastructure.IShellView)Application.Current.MainWindow).ShowBusy = true;

                    worker.RunWorkerAsync();
                }
            }
            else if (level == TournamentLevel.Playoff)
            {
                // The sublevel is read once, before the prompt, so the prompt text and the
                // recalculation refer to the same sublevel.
                var sublevel = dataService(currentFieldType, primaryFieldUri).GetPlayoffCurrentSublevel();

                if (messageBoxService.ShowAreYouSure(string.Format("All Playoff rankings (for the matches in the {0}s) will be recalcaulted. This may take a moment. Proceed?", sublevel)))
                {
                    // A one-item Tuple carries the sublevel into DoWork through the worker
                    // argument, where it is read back with an "as" cast.
                    var args = Tuple.Create(sublevel);

                    BackgroundWorker worker = new BackgroundWorker();
                    worker.DoWork += recalcPlayoffRanksWorker_DoWork;
                    worker.RunWorkerCompleted += recalcRanksWorker_RunWorkerCompleted;

                    messageBoxService.ShowBusy(true);

                    ((Infrastructure.IShellView)Application.Current.MainWindow).ShowBusy = true;

                    worker.RunWorkerAsync(args);
                }
            }
            else
            {
                // Reports the unsupported level by name instead of starting any work.
                messageBoxService.ShowMessage("Option Unavailable", String.Format("Rankings cannot be recalculated, because the currently active tournament level is not Qualification or Playoff. Currently active tournament level is {0}.", level), MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Runs on a worker thread. The integer stored in e.Result tells the completion handler
        /// which message to show: 1 for Qualification, 5 when no event is active.
        /// </summary>
        private void recalcQualRanksWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Guid? result = systemService(currentFieldType, primaryFieldUri).CurrentlyActiveRALVIDOREventId;

            // 1 is preset as the success code and is replaced by 5 only when there is no active
            // event id.
            e.Result = 1;

            if (result != null)
            {
                dataServiceGameSpecific(currentFieldType, primaryFieldUri).RecalcAllQualificationRankings();                
            }
            else
            {
                e.Result = 5;
            }
        }

        /// <summary>
        /// Playoff counterpart of the qualification worker. The success code names the sublevel: 6
        /// for Octofinals, 2 for Quarterfinals, 3 for Semifinals and 4 for Finals, with 5 again
        /// meaning no active event.
        /// </summary>
        private void recalcPlayoffRanksWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Guid? result = systemService(currentFieldType, primaryFieldUri).CurrentlyActiveRALVIDOREventId;
            // Relies on RecalculateAllRankings having passed a Tuple<PlayoffSublevel>; args.Item1
            // is read without a null check.
            var args = e.Argument as Tuple<PlayoffSublevel>;

            e.Result = 1;

            if (result != null)
            {
                dataServiceGameSpecific(currentFieldType, primaryFieldUri).RecalcAllPlayoffRankings(args.Item1);
                // The code is chosen after the recalculation returns, so a recalculation that
                // throws leaves args.Error set and the code unused. A sublevel outside the four
                // cases keeps the preset value 1.
                switch (args.Item1)
                {
                    case PlayoffSublevel.Octofinals:
                        e.Result = 6;
                        break;
                    case PlayoffSublevel.Quarterfinals:
                        e.Result = 2;
                        break;
                    case PlayoffSublevel.Semifinals:
                        e.Result = 3;
                        break;
                    case PlayoffSublevel.Finals:
                        e.Result = 4;
                        break;
                    default:
                        break;
                }                                               
            }
            else
            {
                e.Result = 5;
            }
        }

        /// <summary>
        /// Shared completion handler for both recalculation workers, running on the UI thread.
        /// </summary>
        private void recalcRanksWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            // Busy indicators are cleared before anything else, so they are removed on the error
            // path as well as on success.
            messageBoxService.ShowBusy(false);
            ((Infrastructure.IShellView)Application.Current.MainWindow).ShowBusy = false;

            logger.LogDebug("recalcRanksWorker_RunWorkerCompleted");

            // Error is checked before Result, because BackgroundWorker throws when Result is read
            // after DoWork has thrown. A failure is logged and reported as a generic warning.
            if (args.Error != null)
            {
                logger.LogError(args.Error, "Error recalculating rankings");
                messageBoxService.ShowWarning("Could not recalculate rankings.", MessageBoxButton.OK);
                return;
            }

            // Result is boxed and is unboxed with an int cast. Codes map to messages: 1
            // Qualification, 2 Quarterfinal, 3 Semifinal, 4 Finals, 6 Octofinal, 5 no active
            // event. Any other value shows nothing.
            if ((int)args.Result == 1)
            {
                messageBoxService.ShowSuccess("Rankings Recalculated", "The recalculation of Qualification rankings is complete.");
            }
            else if ((int)args.Result == 2)
            {
                messageBoxService.ShowSuccess("Rankings Recalculated", "The recalculation of Quarterfinal Playoff rankings is complete.");
            }
            else if ((int)args.Result == 3)
            {
                messageBoxService.ShowSuccess("Rankings Recalculated", "The recalculation of Semifinal Playoff rankings is complete.");
            }
            else if ((int)args.Result == 4)
            {
                messageBoxService.ShowSuccess("Rankings Recalculated", "The recalculation of Finals Playoff rankings is complete.");
            }
            else if ((int)args.Result == 6)
            {
                messageBoxService.ShowSuccess("Rankings Recalculated", "The recalculation of Octofinal Playoff rankings is complete.");
            }
            else if ((int)args.Result == 5)
            {
                messageBoxService.ShowWarning("Could not recalculate rankings because there is no active event.",
                    MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// No default field configuration blob is provided, so callers receive null.
        /// </summary>
        public byte[] DefaultFieldConfigurationDetails => null;

        /// <summary>
        /// Builds the serialized starting score for a match: one record labelled "Initial", holding
        /// an empty plate-state string and fresh AllianceScore objects for both alliances.
        /// </summary>
        public byte[] GetDefaultScoreDetails(Guid scheduleIdParam)
        {
            GameSpecific.S2018.MatchScore score = new GameSpecific.S2018.MatchScore();                        

            // An empty string rather than null, so the plate-state field always holds a string.
            score.AlliancePlateStates = String.Empty;

            score.BlueAllianceScore = new AllianceScore();            
            score.RedAllianceScore = new AllianceScore();

            // Score details are stored as an array of timestamped, commented records. The default
            // has exactly one entry, the same shape UpdateMatchScore writes.
            var cScore = new List<RALVIDOR.Contract.ScoreRecordGeneric<RALVIDOR.GameSpecific.S2018.MatchScore>>();
            var scoreRecord = new RALVIDOR.Contract.ScoreRecordGeneric<RALVIDOR.GameSpecific.S2018.MatchScore>();
            scoreRecord.ScoreDetail = score;
            scoreRecord.Timestamp = DateTime.UtcNow;
            scoreRecord.Comment = "Initial";
            cScore.Add(scoreRecord);

            // The ToByteArray extension serializes the record array; this byte form is what the
            // match view item stores as ScoreDetails.
            return cScore.ToArray().ToByteArray();
        }

        /// <summary>
        /// Ensures each Prism region holds its view, reusing any view already registered under the
        /// expected name. It takes the alliance and detail view models from the views' DataContext
        /// only when a view is newly created, then refreshes the robot labels and hooks up the
        /// scoring change handlers. The members that read these view models depend on this having
        /// run.
        /// </summary>
        public void PrepareViews()
        {
            var gameScoringRegion = regionManager.Regions["TabScoreRegion"];
            // GetView looks the view up by the name used when it was added and returns null when
            // there is none. In that case a fresh view is resolved and added under the type's full
            // name.
            var gameScoringView = (GameScoring)gameScoringRegion.GetView(typeof(GameScoring).FullName);
            if (gameScoringView == null)
            {
                gameScoringView = parentScope.Resolve<GameScoring>();
                gameScoringRegion.Add(gameScoringView, typeof(GameScoring).FullName);
            }
            // Activation runs whether the view was reused or new, so the scoring tab is the active
            // view in its region.
            gameScoringRegion.Activate(gameScoringView);

            var allianceScoringBlueRegion = regionManager.Regions["BlueAllianceScoring"];
            // Both alliances use the same AllianceScoring type, so a "Blue" or "Red" suffix on the
            // name keeps the two views apart in their regions.
            var allianceScoringBlueView = (AllianceScoring)allianceScoringBlueRegion.GetView(typeof(AllianceScoring).FullName + "Blue");
            if (allianceScoringBlueView == null)
            {
                allianceScoringBlueView = parentScope.Resolve<AllianceScoring>();
                allianceScoringBlueRegion.Add(allianceScoringBlueView, typeof(AllianceScoring).FullName + "Blue");
                // The view model comes from the new view's DataContext and is told its alliance. A
                // reused view leaves the existing view model properties as they are.
                BlueAllianceScoringViewModel = (AllianceScoringViewModel)allianceScoringBlueView.DataContext;
                BlueAllianceScoringViewModel.Alliance = AllianceType.Blue;
            }

            var allianceScoringRedRegion = regionManager.Regions["RedAllianceScoring"];
            var allianceScoringRedView = (AllianceScoring)allianceScoringRedRegion.GetView(typeof(AllianceScoring).FullName + "Red");
            if (allianceScoringRedView == null)
            {
                allianceScoringRedView = parentScope.Resolve<AllianceScoring>();
                allianceScoringRedRegion.Add(allianceScoringRedView, typeof(AllianceScoring).FullName + "Red");
                RedAllianceScoringViewModel = (AllianceScoringViewModel)allianceScoringRedView.DataContext;
                RedAllianceScoringViewModel.Alliance = AllianceType.Red;
            }

            // Robot labels are refreshed on every call, with the same station-number fallback as
            // OnPreStart. Property changes on each scoring view model are routed to the matching
            // handler, which passes that alliance's calculator first.
            BlueAllianceScoringViewModel.RobotScoring1.Robot = MatchController.MatchPlayViewModel.BlueStation1.TeamNumber ?? Convert.ToString(1);
            BlueAllianceScoringViewModel.RobotScoring2.Robot = MatchController.MatchPlayViewModel.BlueStation2.TeamNumber ?? Convert.ToString(2);
            BlueAllianceScoringViewModel.RobotScoring3.Robot = MatchController.MatchPlayViewModel.BlueStation3.TeamNumber ?? Convert.ToString(3);
            BlueAllianceScoringViewModel.PropertyChanged += BlueAllianceScoringChanged;
            RedAllianceScoringViewModel.RobotScoring1.Robot = MatchController.MatchPlayViewModel.RedStation1.TeamNumber ?? Convert.ToString(4);
            RedAllianceScoringViewModel.RobotScoring2.Robot = MatchController.MatchPlayViewModel.RedStation2.TeamNumber ?? Convert.ToString(5);
            RedAllianceScoringViewModel.RobotScoring3.Robot = MatchController.MatchPlayViewModel.RedStation3.TeamNumber ?? Convert.ToString(6);
            RedAllianceScoringViewModel.PropertyChanged += RedAllianceScoringChanged;

            // The game details view follows the same find-or-create pattern. The new view model
            // gets a back reference to this controller and is stored both in the private field and
            // in the inherited property.
            var gameSpecificDetailsRegion = regionManager.Regions["TabGameSpecificDetailsRegion"];
            var gameSpecificDetailsView = (GameSpecificDetails)gameSpecificDetailsRegion.GetView(typeof(GameSpecificDetails).FullName);
            if (gameSpecificDetailsView == null)
            {
                gameSpecificDetailsView = parentScope.Resolve<GameSpecificDetails>();
                gameSpecificDetailsRegion.Add(gameSpecificDetailsView, typeof(GameSpecificDetails).FullName);

                gameSpecificDetailsViewModel = (GameSpecificDetailsViewModel)gameSpecificDetailsView.DataContext;
                gameSpecificDetailsViewModel.GameSpecificController = this;

                GameSpecificDetailsViewModel = gameSpecificDetailsViewModel;
            }
            // As with the scoring tab, activation runs on every call so the details tab is the
            // active view in its region.
            gameSpecificDetailsRegion.Activate(gameSpecificDetailsView);

            var allianceSpecificDetailsBlueRegion = regionManager.Regions["BlueAllianceSpecificDetails"];
            // Per-alliance detail views also use colour-suffixed names, and their view models are
            // told their alliance only on creation.
            var allianceSpecificDetailsBlueView = (AllianceSpecificDetails)allianceSpecificDetailsBlueRegion.GetView(typeof(AllianceSpecificDetails).FullName + "Blue");
            if (allianceSpecificDetailsBlueView == null)
            {
                allianceSpecificDetailsBlueView = parentScope.Resolve<AllianceSpecificDetails>();
                allianceSpecificDetailsBlueRegion.Add(allianceSpecificDetailsBlueView, typeof(AllianceSpecificDetails).FullName + "Blue");
                BlueAllianceSpecificDetailsViewModel = (AllianceSpecificDetailsViewModel)allianceSpecificDetailsBlueView.DataContext;
                BlueAllianceSpecificDetailsViewModel.Alliance = AllianceType.Blue;
            }

            var allianceSpecificDetailsRedRegion = regionManager.Regions["RedAllianceSpecificDetails"];
            var allianceSpecificDetailsRedView = (AllianceSpecificDetails)allianceSpecificDetailsRedRegion.GetView(typeof(AllianceSpecificDetails).FullName + "Red");
            if (allianceSpecificDetailsRedView == null)
            {
                allianceSpecificDetailsRedView = parentScope.Resolve<AllianceSpecificDetails>();
                allianceSpecificDetailsRedRegion.Add(allianceSpecificDetailsRedView, typeof(AllianceSpecificDetails).FullName + "Red");
                RedAllianceSpecificDetailsViewModel = (AllianceSpecificDetailsViewModel)allianceSpecificDetailsRedView.DataContext;
                RedAllianceSpecificDetailsViewModel.Alliance = AllianceType.Red;
            }
        }

        /// <summary>
        /// Only logs the name of the property that changed on the match review view model.
        /// </summary>
        private void matchReviewViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            logger.LogInformation("MatchReviewViewModel property changed {0}", e.PropertyName);
        }

        /// <summary>
        /// Write-only switch that locks or unlocks editing on both alliance scoring view models at
        /// once. Both must exist, so PrepareViews has to have run.
        /// </summary>
        public bool ScoreIsEditable
        {
            set
            {
                BlueAllianceScoringViewModel.ScoreIsEditable = value;
                RedAllianceScoringViewModel.ScoreIsEditable = value;
            }
        }

        /// <summary>
        /// Set when a score message arrives after the referees are done, and cleared by
        /// OnMatchOver.
        /// </summary>
        public bool ScoreEditedBeforeCommit { get; private set; }

        /// <summary>
        /// Forwarded to the score calculator and not kept in this class.
        /// </summary>
        public bool InReview { set { gameScoreCalculator.InReview = value; } }

        /// <summary>
        /// The live match score is owned by the calculator, so every read returns its current state
        /// rather than a copy held here.
        /// </summary>
        public RALVIDOR.GameSpecific.S2018.MatchScore MatchScoreObject { get { return gameScoreCalculator.MatchScoreObject; } }

        /// <summary>
        /// Keeps the cached field type in step with the settings service. Later calls into the
        /// service factories then use the new field type.
        /// </summary>
        void SystemConfigValueChangedEvent(SystemConfigKey param)
        {
            if (param == SystemConfigKey.FIELD_TYPE_DESIGNATION)
            {
                currentFieldType = settingsService.FieldType;
            }
        }

        /// <summary>
        /// Each flag bit is handled on its own, so one message can update several counts. For
        /// example, a message with only BlueFoulCounts and RedFoulCountsTech set writes blue's
        /// FoulCount and red's TechFoulCount and leaves the other two unchanged.
        /// </summary>
        void PLCMatchStatusChangedEvent(PLCMatchStatusChangedData param)
        {
            if ((param.MatchStatusChanged & PLCMatchStatusChanged.BlueFoulCounts) > 0)
            {
                if (BlueAllianceScoringViewModel != null)
                {
                    BlueAllianceScoringViewModel.FoulCount = param.BlueFouls;
                }
            }

            if ((param.MatchStatusChanged & PLCMatchStatusChanged.BlueFoulCountsTech) > 0)
            {
                if (BlueAllianceScoringViewModel != null)
                {
                    BlueAllianceScoringViewModel.TechFoulCount = param.BlueFoulsTech;
                }
            }
            if ((param.MatchStatusChanged & PLCMatchStatusChanged.RedFoulCounts) > 0)
            {
                if (RedAllianceScoringViewModel != null)
                {
                    RedAllianceScoringViewModel.FoulCount = param.RedFouls;
                }
            }
            if ((param.MatchStatusChanged & PLCMatchStatusChanged.RedFoulCountsTech) > 0)
            {
                if (RedAllianceScoringViewModel != null)
                {
                    RedAllianceScoringViewModel.TechFoulCount = param.RedFoulsTech;
                }
            }
        }

        /// <summary>
        /// Applies a red score message from the hub to the scoring view model and to the match play
        /// screen's total.
        /// </summary>
        void RedScoreChanged(ScoreChangedData scoreDataParam)
        {
            // The comparison is strict, so a message with the same timestamp as the last accepted
            // one is still applied. Only strictly older messages are logged and dropped.
            if (lastTimeStampRed > scoreDataParam.TimeStamp)
            {
                logger.LogError("Red ScoreChangeData out of order", new Object[0]);
                return; // early return
            }
            lastTimeStampRed = scoreDataParam.TimeStamp;

            logger.LogTrace("RedScoreChanged: {0}", scoreDataParam);
            if (RedAllianceScoringViewModel != null)
            {
                // Only the point breakdown goes into the alliance view model; the total is shown
                // on the match play view model below.
                UpdateAllianceScore(RedAllianceScoringViewModel, scoreDataParam);
            }

            if (MatchController != null && MatchController.MatchPlayViewModel != null)
            {
                MatchController.MatchPlayViewModel.RedTotalScore = scoreDataParam.TotalPoints;
                // When the referees are already done, any score change counts as an edit before
                // commit.
                if (MatchController.MatchPlayViewModel.RefDone)
                {
                    ScoreEditedBeforeCommit = true;
                }
            }
        }

        /// <summary>
        /// Blue counterpart of RedScoreChanged, with the same ordering rule and its own timestamp.
        /// </summary>
        void BlueScoreChanged(ScoreChangedData scoreDataParam)
        {
            if (lastTimeStampBlue > scoreDataParam.TimeStamp)
            {
                logger.LogError("Blue ScoreChangeData out of order", new Object[0]);
                return; // early return
            }
            lastTimeStampBlue = scoreDataParam.TimeStamp;

            logger.LogTrace("BlueScoreChanged: {0}", scoreDataParam);
            if (BlueAllianceScoringViewModel != null)
            {
                UpdateAllianceScore(BlueAllianceScoringViewModel, scoreDataParam);
            }

            if (MatchController != null && MatchController.MatchPlayViewModel != null)
            {
                MatchController.MatchPlayViewModel.BlueTotalScore = scoreDataParam.TotalPoints;
                if (MatchController.MatchPlayViewModel.RefDone)
                {
                    ScoreEditedBeforeCommit = true;
                }
            }
        }

        /// <summary>
        /// Applies a red scoring-element message. The scoring and ownership-detail view models are
        /// updated only in the two test states and the two match-start states; in any other state
        /// the message is logged and ignored for them.
        /// </summary>
        void RedScoringElementChanged(ScoringElementChangedData param)
        {
            if (MatchController.MatchState == MatchStateType.Test_One_Alliance || MatchController.MatchState == MatchStateType.Test_All_Alliances
                || MatchController.MatchState == MatchStateType.Match_Start_Red || MatchController.MatchState == MatchStateType.Match_Start_Blue)
            {
                if (RedAllianceScoringViewModel != null)
                {
                    logger.LogTrace("RedScoringElementChanged");
                    UpdateScoringElement((AllianceScoringViewModel)RedAllianceScoringViewModel, param, logger);
                    // Only the scoring view model is null-checked before the detail update is
                    // called.
                    UpdateScoringDetailElement((AllianceSpecificDetailsViewModel)RedAllianceSpecificDetailsViewModel, param, logger);
                }
            }
            else
            {
                logger.LogTrace("RedScoringElementChanged discarded {0}", MatchController.MatchState);
            }
            // This runs in every match state, outside the state filter, so the vault counts on the
            // details tab follow the field even while the scoring view ignores the same message.
            // It is skipped until RedAllianceSpecificDetailsViewModel has been set.
            if (RedAllianceSpecificDetailsViewModel != null)
            {
                UpdateVaultDetailTabElement((AllianceSpecificDetailsViewModel)RedAllianceSpecificDetailsViewModel, AllianceType.Red, param, logger);
            }
        }

        /// <summary>
        /// Blue counterpart of RedScoringElementChanged, with the same match-state filter.
        /// </summary>
        void BlueScoringElementChanged(ScoringElementChangedData param)
        {
            if (MatchController.MatchState == MatchStateType.Test_One_Alliance || MatchController.MatchState == MatchStateType.Test_All_Alliances
                || MatchController.MatchState == MatchStateType.Match_Start_Red || MatchController.MatchState == MatchStateType.Match_Start_Blue)
            {
                if (BlueAllianceScoringViewModel != null)
                {
                    logger.LogTrace("BlueScoringElementChanged");
                    UpdateScoringElement((AllianceScoringViewModel)BlueAllianceScoringViewModel, param, logger);
                    UpdateScoringDetailElement((AllianceSpecificDetailsViewModel)BlueAllianceSpecificDetailsViewModel, param, logger);
                }
            }
            else
            {
                logger.LogTrace("BlueScoringElementChanged discarded {0}", MatchController.MatchState);
            }
            // As on the red side, the vault details update in every match state once
            // BlueAllianceSpecificDetailsViewModel exists.
            if (BlueAllianceSpecificDetailsViewModel != null)
            {
                UpdateVaultDetailTabElement((AllianceSpecificDetailsViewModel)BlueAllianceSpecificDetailsViewModel, AllianceType.Blue, param, logger);
            }
        }

        /// <summary>
        /// Forwards edits from the red scoring view model to the calculators, red's first and
        /// blue's second, along with the changed property's name.
        /// </summary>
        protected void RedAllianceScoringChanged(object sender, PropertyChangedEventArgs e)
        {
            // While the inherited performingReset flag is set, property changes are not forwarded,
            // so a reset does not push partial values into the calculators.
            if (!this.performingReset)
            {
                AllianceScoringViewModel dispatcherObjectParam = (AllianceScoringViewModel)sender;
                if (dispatcherObjectParam != null)
                {
                    AllianceScoringChanged(dispatcherObjectParam
                        , gameScoreCalculator.RedAllianceScoreCalculator
                        , gameScoreCalculator.BlueAllianceScoreCalculator
                        , e.PropertyName);
                }
            }
        }

        /// <summary>
        /// Blue counterpart of RedAllianceScoringChanged, with the two calculators passed in the
        /// opposite order.
        /// </summary>
        protected void BlueAllianceScoringChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!this.performingReset)
            {
                AllianceScoringViewModel dispatcherObjectParam = (AllianceScoringViewModel)sender;
                if (dispatcherObjectParam != null)
                {
                    AllianceScoringChanged(dispatcherObjectParam
                        , gameScoreCalculator.BlueAllianceScoreCalculator
                        , gameScoreCalculator.RedAllianceScoreCalculator
                        , e.PropertyName);
                }
            }
        }

        /// <summary>
        /// Plate-state changes for the switches and scale go only to the game details tab, and only
        /// once that view model exists.
        /// </summary>
        void ScaleSwitchElementChanged(ScaleSwitchElementChanged_GameSpecific param)
        {
            if (GameSpecificDetailsViewModel != null)
            {
                UpdateScaleSwitchDetailTabElement((GameSpecificDetailsViewModel)GameSpecificDetailsViewModel, param, logger);
            }
        }

        /// <summary>
        /// Copies the point breakdown and the two ranking-point flags from a score message into the
        /// view model. TotalPoints is not copied here; the callers send it to the match play
        /// screen.
        /// </summary>
        static void UpdateAllianceScore(IAllianceScoringViewModel vmParam, ScoreChangedData dataParam)
        {
            vmParam.AutoPoints = dataParam.AutoPoints;
            vmParam.AutoRunPoints = dataParam.AutoRunPoints;
            vmParam.AutoOwnershipPoints = dataParam.AutoOwnershipPoints;
            vmParam.TeleopPoints = dataParam.TeleopPoints;
            vmParam.TeleopOwnershipPoints = dataParam.TeleopOwnershipPoints;
            vmParam.EndgamePoints = dataParam.EndgamePoints;
            vmParam.TeleopVaultPoints = dataParam.TeleopVaultPoints;
            vmParam.AutoQuestRankingPointAchieved = dataParam.AutoQuestRankingPointAchieved;
            vmParam.FaceTheBossRankingPointAchieved = dataParam.FaceTheBossRankingPointAchieved;
            vmParam.FoulPoints = dataParam.FoulPoints;
        }

        /// <summary>
        /// ScoringElementChanged is a bit set naming the fields the message carries. Each block
        /// applies its field only when its bit is set, so fields not named in the message keep
        /// their current values. For example, a message flagging only Auto_AutoRun_Robot2 changes
        /// just RobotScoring2.AutoRobot.
        /// </summary>
        static void UpdateScoringElement(AllianceScoringViewModel vmParam, ScoringElementChangedData dataParam, ILogger loggerParam)
        {
            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Auto_SwitchOwnership_Sec) > 0)
            {
                loggerParam.LogTrace("AutoSwitchOwnershipSec: {0}", dataParam.Auto_SwitchOwnership_Sec);
                vmParam.AutoSwitchTime = dataParam.Auto_SwitchOwnership_Sec;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Auto_ScaleOwnership_Sec) > 0)
            {
                loggerParam.LogTrace("AutoScaleOwnershipSec: {0}", dataParam.Auto_ScaleOwnership_Sec);
                vmParam.AutoScaleTime = dataParam.Auto_ScaleOwnership_Sec;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Auto_AutoRun_Robot1) > 0)
            {
                loggerParam.LogTrace("AutoRunRobot1: {0}", dataParam.Auto_AutoRun_Robot1);
                vmParam.RobotScoring1.AutoRobot = dataParam.Auto_AutoRun_Robot1;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Auto_AutoRun_Robot2) > 0)
            {
                loggerParam.LogTrace("AutoRunRobot2: {0}", dataParam.Auto_AutoRun_Robot2);
                vmParam.RobotScoring2.AutoRobot = dataParam.Auto_AutoRun_Robot2;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Auto_AutoRun_Robot3) > 0)
            {
                loggerParam.LogTrace("AutoRunRobot3: {0}", dataParam.Auto_AutoRun_Robot3);
                vmParam.RobotScoring3.AutoRobot = dataParam.Auto_AutoRun_Robot3;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Auto_SwitchOwnershipAtZero) > 0)
            {
                loggerParam.LogTrace("AutoSwitchOwnershipAtZero: {0}", dataParam.Auto_SwitchOwnershipAtZero);
                vmParam.AutoSwitchOwnershipAtZero = dataParam.Auto_SwitchOwnershipAtZero;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Teleop_SwitchOwnership_Sec) > 0)
            {
                loggerParam.LogTrace("TeleopSwitchOwnershipSec: {0}", dataParam.Teleop_SwitchOwnership_Sec);
                vmParam.TeleopSwitchTime = dataParam.Teleop_SwitchOwnership_Sec;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Teleop_ScaleOwnership_Sec) > 0)
            {
                loggerParam.LogTrace("TeleopScaleOwnershipSec: {0}", dataParam.Teleop_ScaleOwnership_Sec);
                vmParam.TeleopScaleTime = dataParam.Teleop_ScaleOwnership_Sec;
            }

            // The teleop boost and force seconds are also applied by UpdateScoringDetailElement,
            // so one message updates both the scoring and the detail view models.
            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Teleop_SwitchOwnership_Boost_Sec) > 0)
            {
                loggerParam.LogTrace("Teleop_SwitchOwnership_Boost_Sec: {0}", dataParam.Teleop_SwitchOwnership_Boost_Sec);
                vmParam.TeleopSwitchBoostTime = dataParam.Teleop_SwitchOwnership_Boost_Sec;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Teleop_ScaleOwnership_Boost_Sec) > 0)
            {
                loggerParam.LogTrace("Teleop_ScaleOwnership_Boost_Sec: {0}", dataParam.Teleop_ScaleOwnership_Boost_Sec);
                vmParam.TeleopScaleBoostTime = dataParam.Teleop_ScaleOwnership_Boost_Sec;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Teleop_Switch_Force_Sec) > 0)
            {
                loggerParam.LogTrace("Teleop_Switch_Force_Sec: {0}", dataParam.Teleop_Switch_Force_Sec);
                vmParam.TeleopSwitchForceTime = dataParam.Teleop_Switch_Force_Sec;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Teleop_Scale_Force_Sec) > 0)
            {
                loggerParam.LogTrace("Teleop_Scale_Force_Sec: {0}", dataParam.Teleop_Scale_Force_Sec);
                vmParam.TeleopScaleForceTime = dataParam.Teleop_Scale_Force_Sec;
            }

            // Each robot's endgame arrives as two separate fields under separate bits: the
            // effective value here and the referee-entry value below. Each is written to its own
            // property.
            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Teleop_EndGame_Robot1) > 0)
            {
                loggerParam.LogTrace("TeleopEndgameRobot1Effective: {0}", dataParam.Teleop_Endgame_Robot1);
                vmParam.RobotScoring1.EndGameRobotEffective = dataParam.Teleop_Endgame_Robot1;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Teleop_EndGame_Robot2) > 0)
            {
                loggerParam.LogTrace("TeleopEndGameRobot2Effective: {0}", dataParam.Teleop_Endgame_Robot2);
                vmParam.RobotScoring2.EndGameRobotEffective = dataParam.Teleop_Endgame_Robot2;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Teleop_EndGame_Robot3) > 0)
            {
                loggerParam.LogTrace("TeleopEndGameRobot3Effective: {0}", dataParam.Teleop_Endgame_Robot3);
                vmParam.RobotScoring3.EndGameRobotEffective = dataParam.Teleop_Endgame_Robot3;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Teleop_EndGame_Robot1_RefEntry) > 0)
            {
                loggerParam.LogTrace("TeleopEndgameRobot1Entry: {0}", dataParam.Teleop_Endgame_Robot1_RefEntry);
                vmParam.RobotScoring1.EndGameRobotEntry = dataParam.Teleop_Endgame_Robot1_RefEntry;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Teleop_EndGame_Robot2_RefEntry) > 0)
            {
                loggerParam.LogTrace("TeleopEndGameRobot2Entry: {0}", dataParam.Teleop_Endgame_Robot2_RefEntry);
                vmParam.RobotScoring2.EndGameRobotEntry = dataParam.Teleop_Endgame_Robot2_RefEntry;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Teleop_EndGame_Robot3_RefEntry) > 0)
            {
                loggerParam.LogTrace("TeleopEndGameRobot3Entry: {0}", dataParam.Teleop_Endgame_Robot3_RefEntry);
                vmParam.RobotScoring3.EndGameRobotEntry = dataParam.Teleop_Endgame_Robot3_RefEntry;
            }

            // Vault fields are grouped per vault on the view model. The boost and force vaults
            // have fault, played, played-cubes, queue and total-cubes fields; the levitate vault
            // has all of these except a queue.
            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Vault_Boost_Fault) > 0)
            {
                loggerParam.LogTrace("VaultBoostFault: {0}", dataParam.Vault_Boost_Fault);
                vmParam.BoostVault.Fault = dataParam.Vault_Boost_Fault;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Vault_Boost_Played) > 0)
            {
                loggerParam.LogTrace("VaultBoostPlayed: {0}", dataParam.Vault_Boost_Played);
                vmParam.BoostVault.Played = dataParam.Vault_Boost_Played;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Vault_Boost_PlayedCubes) > 0)
            {
                loggerParam.LogTrace("VaultBoostPlayedCubes: {0}", dataParam.Vault_Boost_PlayedCubes);
                vmParam.BoostVault.PlayedCubes = dataParam.Vault_Boost_PlayedCubes;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Vault_Boost_Queue) > 0)
            {
                loggerParam.LogTrace("VaultBoostQueue: {0}", dataParam.Vault_Boost_Queue);
                vmParam.BoostVault.Queue = dataParam.Vault_Boost_Queue;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Vault_Boost_TotalCubes) > 0)
            {
                loggerParam.LogTrace("VaultBoostTotalCubes: {0}", dataParam.Vault_Boost_TotalCubes);
                vmParam.BoostVault.TotalCubes = dataParam.Vault_Boost_TotalCubes;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Vault_Force_Fault) > 0)
            {
                loggerParam.LogTrace("VaultForceFault: {0}", dataParam.Vault_Force_Fault);
                vmParam.ForceVault.Fault = dataParam.Vault_Force_Fault;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Vault_Force_Played) > 0)
            {
                loggerParam.LogTrace("VaultForcePlayed: {0}", dataParam.Vault_Force_Played);
                vmParam.ForceVault.Played = dataParam.Vault_Force_Played;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Vault_Force_PlayedCubes) > 0)
            {
                loggerParam.LogTrace("VaultForcePlayedCubes: {0}", dataParam.Vault_Force_PlayedCubes);
                vmParam.ForceVault.PlayedCubes = dataParam.Vault_Force_PlayedCubes;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Vault_Force_Queue) > 0)
            {
                loggerParam.LogTrace("VaultForceQueue: {0}", dataParam.Vault_Force_Queue);
                vmParam.ForceVault.Queue = dataParam.Vault_Force_Queue;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Vault_Force_TotalCubes) > 0)
            {
                loggerParam.LogTrace("VaultForceTotalCubes: {0}", dataParam.Vault_Force_TotalCubes);
                vmParam.ForceVault.TotalCubes = dataParam.Vault_Force_TotalCubes;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Vault_Levitate_Fault) > 0)
            {
                loggerParam.LogTrace("VaultLevitateFault: {0}", dataParam.Vault_Levitate_Fault);
                vmParam.LevitateVault.Fault = dataParam.Vault_Levitate_Fault;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Vault_Levitate_Played) > 0)
            {
                loggerParam.LogTrace("VaultLevitatePlayed: {0}", dataParam.Vault_Levitate_Played);
                vmParam.LevitateVault.Played = dataParam.Vault_Levitate_Played;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Vault_Levitate_PlayedCubes) > 0)
            {
                loggerParam.LogTrace("VaultForcePlayedCubes: {0}", dataParam.Vault_Levitate_PlayedCubes);
                vmParam.LevitateVault.PlayedCubes = dataParam.Vault_Levitate_PlayedCubes;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Vault_Levitate_TotalCubes) > 0)
            {
                loggerParam.LogTrace("VaultLevitateTotalCubes: {0}", dataParam.Vault_Levitate_TotalCubes);
                vmParam.LevitateVault.TotalCubes = dataParam.Vault_Levitate_TotalCubes;
            }
        }

        /// <summary>
        /// Applies the millisecond ownership values and the teleop boost and force seconds to the
        /// alliance's detail view model, using the same bit-set test as UpdateScoringElement.
        /// </summary>
        static void UpdateScoringDetailElement(AllianceSpecificDetailsViewModel vmParam, ScoringElementChangedData dataParam, ILogger loggerParam)
        {
            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Auto_SwitchOwnership_ms) > 0)
            {
                loggerParam.LogTrace("Auto_SwitchOwnership_ms: {0}", dataParam.Auto_SwitchOwnership_ms);
                vmParam.AutoSwitchOwnershipMs = dataParam.Auto_SwitchOwnership_ms;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Auto_ScaleOwnership_ms) > 0)
            {
                loggerParam.LogTrace("Auto_ScaleOwnership_ms: {0}", dataParam.Auto_ScaleOwnership_ms);
                vmParam.AutoScaleOwnershipMs = dataParam.Auto_ScaleOwnership_ms;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Teleop_SwitchOwnership_ms) > 0)
            {
                loggerParam.LogTrace("Teleop_SwitchOwnership_ms: {0}", dataParam.Teleop_SwitchOwnership_ms);
                vmParam.TeleopSwitchOwnershipMs = dataParam.Teleop_SwitchOwnership_ms;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Teleop_ScaleOwnership_ms) > 0)
            {
                loggerParam.LogTrace("Teleop_ScaleOwnership_ms: {0}", dataParam.Teleop_ScaleOwnership_ms);
                vmParam.TeleopScaleOwnershipMs = dataParam.Teleop_ScaleOwnership_ms;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Teleop_SwitchOwnership_Boost_Sec) > 0)
            {
                loggerParam.LogTrace("Teleop_SwitchOwnership_Boost_Sec: {0}", dataParam.Teleop_SwitchOwnership_Boost_Sec);
                vmParam.TeleopSwitchOwnershipBoostSec = dataParam.Teleop_SwitchOwnership_Boost_Sec;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Teleop_ScaleOwnership_Boost_Sec) > 0)
            {
                loggerParam.LogTrace("Teleop_ScaleOwnership_Boost_Sec: {0}", dataParam.Teleop_ScaleOwnership_Boost_Sec);
                vmParam.TeleopScaleOwnershipBoostSec = dataParam.Teleop_ScaleOwnership_Boost_Sec;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Teleop_Switch_Force_Sec) > 0)
            {
                loggerParam.LogTrace("Teleop_Switch_Force_Sec: {0}", dataParam.Teleop_Switch_Force_Sec);
                vmParam.TeleopSwitchForceSec = dataParam.Teleop_Switch_Force_Sec;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Teleop_Scale_Force_Sec) > 0)
            {
                loggerParam.LogTrace("Teleop_Scale_Force_Sec: {0}", dataParam.Teleop_Scale_Force_Sec);
                vmParam.TeleopScaleForceSec = dataParam.Teleop_Scale_Force_Sec;
            }
        }

        /// <summary>
        /// Updates the vault cube counts shown on the detail tab from the total-cube fields. The
        /// alliance argument is accepted but not read in the body.
        /// </summary>
        static void UpdateVaultDetailTabElement(AllianceSpecificDetailsViewModel vmParam, AllianceType allianceParam, ScoringElementChangedData dataParam, ILogger loggerParam)
        {
            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Vault_Force_TotalCubes) > 0)
            {
                loggerParam.LogTrace("Vault_Force_TotalCubes: {0}", dataParam.Vault_Force_TotalCubes);
                vmParam.VaultForceCount = dataParam.Vault_Force_TotalCubes;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Vault_Levitate_TotalCubes) > 0)
            {
                loggerParam.LogTrace("Vault_Levitate_TotalCubes: {0}", dataParam.Vault_Levitate_TotalCubes);
                vmParam.VaultLevitateCount = dataParam.Vault_Levitate_TotalCubes;
            }

            if ((dataParam.ScoringElementChanged & ScoringElementChanged.Vault_Boost_TotalCubes) > 0)
            {
                loggerParam.LogTrace("Vault_Boost_TotalCubes: {0}", dataParam.Vault_Boost_TotalCubes);
                vmParam.VaultBoostCount = dataParam.Vault_Boost_TotalCubes;
            }
        }

        /// <summary>
        /// Converts each flagged plate state to a ready flag for the details tab: AT_TOP gives
        /// true, and any other plate state gives false.
        /// </summary>
        static void UpdateScaleSwitchDetailTabElement(GameSpecificDetailsViewModel vmParam, ScaleSwitchElementChanged_GameSpecific dataParam, ILogger loggerParam)
        {
            if ((dataParam.FieldElementChanged & GameElementChanged_ScaleSwitch.SwitchLeft_Ownership) > 0)
            {
                loggerParam.LogTrace("SwitchLeft_Ownership: {0}", dataParam.SwitchLeft_Ownership);
                var cOwnershipValue = false;
                if (dataParam.SwitchLeft_Ownership == PlateReferenceType.AT_TOP)
                {
                    cOwnershipValue = true;
                }
                vmParam.LeftSwitchReady = cOwnershipValue;
            }

            if ((dataParam.FieldElementChanged & GameElementChanged_ScaleSwitch.SwitchRight_Ownership) > 0)
            {
                loggerParam.LogTrace("SwitchRight_Ownership: {0}", dataParam.SwitchRight_Ownership);
                var cOwnershipValue = false;
                if (dataParam.SwitchRight_Ownership == PlateReferenceType.AT_TOP)
                {
                    cOwnershipValue = true;
                }
                vmParam.RightSwitchReady = cOwnershipValue;
            }                       

            if ((dataParam.FieldElementChanged & GameElementChanged_ScaleSwitch.Scale_Ownership) > 0)
            {
                loggerParam.LogTrace("Scale_Ownership: {0}", dataParam.Scale_Ownership);
                var cOwnershipValue = false;
                if (dataParam.Scale_Ownership == PlateReferenceType.AT_TOP)
                {
                    cOwnershipValue = true;
                }
                vmParam.ScaleReady = cOwnershipValue;
            }             
        }

       /// <summary>
       /// Seeds the blue calculator from the blue view model and marks it loaded. Once both
       /// alliances are loaded, both calculators publish their score data, red first, so whichever
       /// alliance loads second triggers the first full score broadcast.
       /// </summary>
       public void OnBlueScoringViewModelLoaded()
       {
            logger.LogInformation("Begin: OnBlueScoringViewModelLoaded");

            if (BlueAllianceScoringViewModel != null)
            {
                OnScoringViewModelLoaded(BlueAllianceScoringViewModel, gameScoreCalculator.BlueAllianceScoreCalculator);

                blueScoringViewModelLoaded = true;

                // The blue flag was just set, so this check only waits on red. A later call to
                // either method sends the score data again.
                if (blueScoringViewModelLoaded && redScoringViewModelLoaded)
                {
                    logger.LogInformation("SendScoreChangedData: OnBlueScoringViewModelLoaded");
                    gameScoreCalculator.RedAllianceScoreCalculator.SendScoreChangedData();                    
                    gameScoreCalculator.BlueAllianceScoreCalculator.SendScoreChangedData();
                }
            }

            logger.LogInformation("End: OnBlueScoringViewModelLoaded");
        }

        /// <summary>
        /// Red counterpart of OnBlueScoringViewModelLoaded, with the same both-loaded check and the
        /// same red-then-blue send order.
        /// </summary>
        public void OnRedScoringViewModelLoaded()
        {
            logger.LogInformation("Begin: OnRedScoringViewModelLoaded");

            if (RedAllianceScoringViewModel != null)
            {
                OnScoringViewModelLoaded(RedAllianceScoringViewModel, gameScoreCalculator.RedAllianceScoreCalculator);

                redScoringViewModelLoaded = true;

                if (blueScoringViewModelLoaded && redScoringViewModelLoaded)
                {
                    logger.LogInformation("SendScoreChangedData: OnRedScoringViewModelLoaded");
                    gameScoreCalculator.RedAllianceScoreCalculator.SendScoreChangedData();
                    gameScoreCalculator.BlueAllianceScoreCalculator.SendScoreChangedData();
                }
            }

            logger.LogInformation("End: OnRedScoringViewModelLoaded");
        }

        /// <summary>
        /// Copies the view model's current inputs into the calculator so it starts from what the
        /// screen shows: robot auto and endgame entries, auto and teleop ownership times, vault
        /// cube counts and played states, adjustments and foul counts.
        /// </summary>
        static void OnScoringViewModelLoaded(IAllianceScoringViewModel vmParam, IAllianceScoreCalculator calcParam)
        {
            calcParam.AutoRobot1 = vmParam.RobotScoring1.AutoRobot;
            calcParam.AutoRobot2 = vmParam.RobotScoring2.AutoRobot;
            calcParam.AutoRobot3 = vmParam.RobotScoring3.AutoRobot;
            calcParam.EndGameRobot1Entry = vmParam.RobotScoring1.EndGameRobotEntry;
            calcParam.EndGameRobot2Entry = vmParam.RobotScoring2.EndGameRobotEntry;
            calcParam.EndGameRobot3Entry = vmParam.RobotScoring3.EndGameRobotEntry;
            calcParam.EndGameRobot1Effective = vmParam.RobotScoring1.EndGameRobotEffective;
            calcParam.EndGameRobot2Effective = vmParam.RobotScoring2.EndGameRobotEffective;
            calcParam.EndGameRobot3Effective = vmParam.RobotScoring3.EndGameRobotEffective;
            calcParam.AutoScaleTime = vmParam.AutoScaleTime;
            calcParam.AutoSwitchTime = vmParam.AutoSwitchTime;
            calcParam.AutoSwitchOwnershipAtZero = vmParam.AutoSwitchOwnershipAtZero;
            calcParam.TeleopScaleTime = vmParam.TeleopScaleTime;
            calcParam.TeleopSwitchTime = vmParam.TeleopSwitchTime;
            calcParam.ForceTotalCubes = vmParam.ForceVault.TotalCubes;
            calcParam.ForcePlayedCubes = vmParam.ForceVault.PlayedCubes;
            calcParam.ForcePlayed = vmParam.ForceVault.Played;
            calcParam.LevitateTotalCubes = vmParam.LevitateVault.TotalCubes;
            calcParam.LevitatePlayedCubes = vmParam.LevitateVault.PlayedCubes;
            calcParam.LevitatePlayed = vmParam.LevitateVault.Played;
            calcParam.BoostTotalCubes = vmParam.BoostVault.TotalCubes;
            calcParam.BoostPlayedCubes = vmParam.BoostVault.PlayedCubes;
            calcParam.BoostPlayed = vmParam.BoostVault.Played;

            // Adjustments and foul counts are copied too, so the first scores sent after loading
            // already include them.
            calcParam.AdjustPoints = vmParam.AdjustPoints;
            calcParam.FoulCount = vmParam.FoulCount;
            calcParam.TechFoulCount = vmParam.TechFoulCount;            
        }

        /// <summary>
        /// Writes the calculator's current match score into the match view item as a single
        /// serialized record, together with the summary fields: auto points, foul points and total
        /// for each alliance.
        /// </summary>
        public void UpdateMatchScore(IMatchModuleMatchViewItem matchViewParam, string comment)
        {
            var scoreList = new List<RALVIDOR.Contract.ScoreRecordGeneric<RALVIDOR.GameSpecific.S2018.MatchScore>>();
            var scoreRecord = new RALVIDOR.Contract.ScoreRecordGeneric<RALVIDOR.GameSpecific.S2018.MatchScore>();
            scoreRecord.ScoreDetail = MatchScoreObject;
            scoreRecord.Timestamp = DateTime.UtcNow;
            // A non-empty comment is stored as "Edited Initial: " plus the comment, so "late cube"
            // becomes "Edited Initial: late cube"; a null or empty comment gives plain "Initial".
            scoreRecord.Comment = (comment != null && comment.Length > 0) ? "Edited Initial: " + comment : "Initial";

            scoreList.Add(scoreRecord);

            // The previous ScoreDetails value is replaced, not appended to, so the stored list
            // always holds this one record.
            matchViewParam.ScoreDetails = scoreList.ToArray().ToByteArray();
            matchViewParam.BlueAutoScore = MatchScoreObject.BlueAllianceScore.AutoPoints;            
            matchViewParam.BluePenalty = MatchScoreObject.BlueAllianceScore.FoulPoints;
            matchViewParam.BlueScore = MatchScoreObject.BlueAllianceScore.TotalPoints;
            matchViewParam.RedAutoScore = MatchScoreObject.RedAllianceScore.AutoPoints;
            matchViewParam.RedPenalty = MatchScoreObject.RedAllianceScore.FoulPoints;
            matchViewParam.RedScore = MatchScoreObject.RedAllianceScore.TotalPoints;
        }

        /// <summary>
        /// Marks the blue details view model as loaded once it exists. The shared loader below has
        /// no work to do for either alliance.
        /// </summary>
        public void OnBlueSpecificDetailsViewModelLoaded()
        {
            logger.LogInformation("Begin: OnBlueSpecificDetailsViewModelLoaded");
            if (BlueAllianceSpecificDetailsViewModel != null)
            {
                OnSpecificDetailsViewModelLoaded(BlueAllianceSpecificDetailsViewModel);
                blueSpecificDetailsViewModelLoaded = true;
            }
            logger.LogInformation("End: OnBlueSpecificDetailsViewModelLoaded");
        }

        /// <summary>
        /// Red counterpart of OnBlueSpecificDetailsViewModelLoaded, setting the red loaded flag
        /// once the view model exists.
        /// </summary>
        public void OnRedSpecificDetailsViewModelLoaded()
        {
            logger.LogInformation("Begin: OnRedSpecificDetailsViewModelLoaded");
            if (RedAllianceSpecificDetailsViewModel != null)
            {
                OnSpecificDetailsViewModelLoaded(RedAllianceSpecificDetailsViewModel);
                redSpecificDetailsViewModelLoaded = true;
            }
            logger.LogInformation("End: OnRedSpecificDetailsViewModelLoaded");
        }

        static void OnSpecificDetailsViewModelLoaded(IAllianceSpecificDetailsViewModel vmParam)
        {
            //NOTE: nothing to do
        }
    }
}
