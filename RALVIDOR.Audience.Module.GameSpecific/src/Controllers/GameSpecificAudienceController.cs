/*
 * Drives the audience real-time score displays from two SignalR hubs. Match status, PLC status and
 * timer messages arrive from the infrastructure hub, and score, scoring-element and manual ball
 * events arrive from the game hub. Each registered handler hands its work to the WPF dispatcher,
 * so these handlers change ScoreData and the view models only on the UI thread. Initialize must
 * run first: it builds ScoreData and pushes empty values to the views, and only then registers the
 * handlers. The controller keeps one ScoreData and, after each accepted change, reassigns its
 * parts onto whichever of the three score views the shell has open. Once the PLC reports the score
 * as ready, plain score updates are dropped, and scoring-element updates are dropped only during
 * WaitingForCommit and WaitingForPostResults, until a prestart clears the flag.
 */
namespace RALVIDOR.Audience.Module.GameSpecific.Controllers
{
    using RALVIDOR.Audience.Module.GameSpecific.ViewModels;
    using RALVIDOR.Audience.Module.GameSpecific.Views;
    using RALVIDOR.Common.Base;
    using RALVIDOR.Common.Base.Enums;
    using RALVIDOR.Common.Contract;
    using RALVIDOR.Common.Contract.Interfaces;
    using RALVIDOR.Contract;
    using RALVIDOR.Contract.Interfaces;
    using RALVIDOR.GameSpecific.S2022;
    using RALVIDOR.GameSpecific.S2022.Enums;
    using RALVIDOR.GameSpecific.S2022.Interfaces;
    using Microsoft.AspNetCore.SignalR.Client;
    using Microsoft.Extensions.Logging;
    using Prism.Events;
    using Prism.Ioc;
    using Prism.Regions;
    using System;
    using System.Windows;

    /// <summary>
    /// Serves both the game-specific and the game-generic audience controller interfaces with the
    /// same state and handlers.
    /// </summary>
    public class GameSpecificAudienceController : IGameSpecificAudienceController, IGameGenericAudienceController
    {
        /// <summary>
        /// The time in seconds that should elapse between moving to match review and actually
        /// showing the ready-to-score scores.
        /// </summary>
        private const double SCORE_READY_DELAY = 1.5;
        /// <summary>
        /// Backing field for MatchState; it starts at the enum's default value, so assigning that
        /// same value first hits the setter's early return and resets nothing.
        /// </summary>
        private RALVIDOR.Common.Base.Enums.MatchStateType matchState;
        private IGameSpecificHubClient gameHubClient;
        private IInfrastructureHubClient infraHubClient;
        private IRegionManager regionManager;
        private ILogger logger;
        private IAudienceShellController shellController;
        private ISoundService soundService;
        private readonly ISettingsDataService settingsService;

        public GameSpecificAudienceController(IGameSpecificHubClient gameHubClientParam, IInfrastructureHubClient infraHubClientParam, IRegionManager regionManagerParam, ISoundService soundServiceParam, IAudienceShellController shellControllerParam, ISettingsDataService settingsServiceParam, ILogger<GameSpecificAudienceController> loggerParam)
        {
            gameHubClient = gameHubClientParam;
            infraHubClient = infraHubClientParam;
            regionManager = regionManagerParam;
            logger = loggerParam;            
            shellController = shellControllerParam;
            soundService = soundServiceParam;
            // Assigning through the property, not the field, also sets ScoreReadyTimeStamp to
            // null, so a fresh controller has no stamp.
            IsScoreReady = false; 
            settingsService = settingsServiceParam;
        }

        /// <summary>
        /// Null until Initialize runs or a prestart state is entered; most methods dereference it
        /// without a check, so no hub event may be handled before Initialize.
        /// </summary>
        public iScoreData ScoreData { get; set; }
        private bool isScoreReady;

        public bool IsScoreReady
        {
            get
            {
                return isScoreReady;
            }
            set
            {
                isScoreReady = value;
                if (isScoreReady)
                {
                    // The stamp is taken on every assignment of true, so a repeated ready message
                    // moves it forward even if the score was already ready.
                    ScoreReadyTimeStamp = DateTime.UtcNow;                     
                }
                else
                {
                    ScoreReadyTimeStamp = null;
                }
            }
        }

        /// <summary>
        /// Holds the UTC time the score last became ready, and is null whenever IsScoreReady is
        /// false.
        /// </summary>
        public DateTime? ScoreReadyTimeStamp { get; set; }

        public MatchStateType MatchState
        {
            get => matchState;
            set
            {
                // Repeated status messages for the same state stop here, so a second
                // WaitingForPrestart does not wipe scores again and PLC_MATCH_STATUS_ChangedEvent
                // can replay the current state just to reach the review check in
                // MatchStatusInfoChange.
                if (matchState == value) { return; }

                matchState = value;

                switch (matchState)
                {
                    case MatchStateType.WaitingForPrestart:
                    case MatchStateType.Prestarting:
                    {
                        // Guards the case where a prestart state arrives while ScoreData is still
                        // null, so the reset below has an object to fill.
                        if (ScoreData == null)
                        {
                            ScoreData = new();
                        }

                        // New objects are assigned instead of clearing the old ones, so views that
                        // still hold the previous match's objects are given fresh references by
                        // the pushes below.
                        ScoreData.BlueScore = new ScoreChangedData();
                        ScoreData.RedScore = new ScoreChangedData();
                        ScoreData.BlueScoringElements = new ScoringElementChangedData();
                        ScoreData.RedScoringElements = new ScoringElementChangedData();

                        // force is true because IsScoreReady may still be true from the previous
                        // match and would otherwise block these pushes; it is cleared only
                        // afterwards.
                        BlueScoreChanged(ScoreData.BlueScore, true);
                        RedScoreChanged(ScoreData.RedScore, true);
                        BlueScoringElementsChanged(ScoreData.BlueScoringElements, true);
                        RedScoringElementsChanged(ScoreData.RedScoringElements, true);
                        // The review indicator is hidden and pushed at once, because
                        // PLC_MATCH_STATUS_ChangedEvent only stores this value outside
                        // WaitingForCommit and does not push it.
                        ScoreData.RefUnderReviewVisibility = Visibility.Hidden;
                        ShowRefUnderReviewOnViews();
                        IsScoreReady = false;
                        break;
                    }
                    case MatchStateType.MatchTransition:
                    case MatchStateType.WaitingForCommit:
                    default:
                        break;
                }

                // Runs after the reset switch, so in the in-match states the views get both the
                // new state and the current scoring-element objects.
                switch (matchState)
                {
                    case MatchStateType.MatchAuto:
                    case MatchStateType.MatchTransition:
                    case MatchStateType.MatchTeleop:
                        // findView succeeds only for views the shell currently has open; a closed
                        // view is skipped and gets these values on a later push.
                        if (shellController.AudienceShellViewModel.AudienceDisplayRegions.findView(out FrameworkElement frwElm, typeof(RTSContainer).FullName))
                        {
                            // The cast assumes the view's DataContext is an RTSContainerViewModel;
                            // any other type throws InvalidCastException.
                            RTSContainerViewModel RtsModel = (RTSContainerViewModel)frwElm.DataContext;
                            RtsModel.MatchState = matchState;
                            RtsModel.BlueScoringElements = ScoreData.BlueScoringElements;
                            RtsModel.RedScoringElements = ScoreData.RedScoringElements;
                        }
                        if (shellController.AudienceShellViewModel.AudienceDisplayRegions.findView(out FrameworkElement frwElm2, typeof(RTSContainerFlipped).FullName))
                        {
                            RTSContainerViewModel RtsModel = (RTSContainerViewModel)frwElm2.DataContext;
                            RtsModel.MatchState = matchState;
                            RtsModel.BlueScoringElements = ScoreData.BlueScoringElements;
                            RtsModel.RedScoringElements = ScoreData.RedScoringElements;
                        }
                        if (shellController.AudienceShellViewModel.AudienceDisplayRegions.findView(out FrameworkElement frwElm3, typeof(RTSWebStream).FullName))
                        {
                            // The web stream view is cast to the same view model type as the two
                            // container views.
                            RTSContainerViewModel RtsModel = (RTSContainerViewModel)frwElm3.DataContext;
                            RtsModel.MatchState = matchState;
                            RtsModel.BlueScoringElements = ScoreData.BlueScoringElements;
                            RtsModel.RedScoringElements = ScoreData.RedScoringElements;
                        }
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Primary interface for initalization.
        /// </summary>
        public void Initialize()
        {
            // All four parts are built before the pushes below, which read them through ScoreData.
            ScoreData = new()
            {
                BlueScoringElements = new(),
                RedScoringElements = new(),
                BlueScore = new(),
                RedScore = new()

            };
            // Forced pushes so the open views start from empty values, even though IsScoreReady is
            // false here anyway.
            BlueScoreChanged(ScoreData.BlueScore, true);
            RedScoreChanged(ScoreData.RedScore, true);
            BlueScoringElementsChanged(ScoreData.BlueScoringElements, true);
            RedScoringElementsChanged(ScoreData.RedScoringElements, true);
            ScoreData.RefUnderReviewVisibility = Visibility.Hidden;
            // Handlers are registered last, so no hub message can reach ScoreData before it
            // exists.
            HubClientRegisterHandlers();
            GameHubClientRegisterHandlers();
        }
        
        /// <summary>
        /// Manually dispose all the handlers. Needed since the HubClient objects don't know
        /// about this object.
        /// </summary>
        private void HubClientDisposeHandlers()
        {
            //Handled in the underlying object.
        }

        /// <summary>
        /// Wire up the infra hub client events.
        /// </summary>
        private void HubClientRegisterHandlers()
        {


            // InvokeAsync queues the work on the UI thread and returns at once, so the hub
            // callback does not wait for the view update.
            infraHubClient.Hub.On<MatchStatusInfo>(nameof(IInfrastructureEvents.MatchStatusInfoChanged), (data) =>
            {
                System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    MatchStatusInfoChange(data);
                });
            });

            infraHubClient.Hub.On<PLCMatchStatusChangedData>(nameof(IInfrastructureEvents.PLC_MATCH_STATUS_Changed), (data) =>
            {
                System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    PLC_MATCH_STATUS_ChangedEvent(data);
                });
            });

            // Timer values are only stored in ScoreData; nothing here pushes them to a view.
            infraHubClient.Hub.On<ushort>(nameof(IInfrastructureEvents.MatchTimerChanged), (data) =>
            {
                System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    MatchTimerValueChanged(data);
                });
            });
        }
        /// <summary>
        /// Overwrites the stored time with each message, with no ordering or range check.
        /// </summary>
        private void MatchTimerValueChanged(ushort matchTime)
        {
            ScoreData.CurrentMatchTime = matchTime;
        }


        /// <summary>
        /// Manually dispose all the handlers. Needed since the HubClient objects don't know
        /// about this object.
        /// </summary>
        private void GameHubClientDisposeHandlers()
        {
            //Handled in the underlying object.
        }

        /// <summary>
        /// Wire up the game hub client events.
        /// </summary>
        private void GameHubClientRegisterHandlers()
        {
            // Unlike the other game handlers this one uses InvokeAsync, so the try block only
            // covers logging and queuing; an exception inside ManualScoreChangedEvent is raised on
            // the dispatcher, not caught here.
            gameHubClient.Hub.On<ManualScoreChanged>(nameof(IGameSpecificHubClient.ManualScoreChanged), (data) =>
            {
                try
                {
                    logger.LogTrace("On.ManualScoreChangedEvent {0}", data);
                    System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
                     {
                         ManualScoreChangedEvent(data);
                     });
                }
                catch (Exception e)
                {
                    logger.LogError("Error On.ManualScoreChangedEvent", e);
                }
            });


            gameHubClient.Hub.On<ScoreChangedData>(nameof(IGameSpecificHubClient.BlueScoreChanged), (data) =>
            {
                try
                {
                    logger.LogTrace("On.BlueScoreChanged {0}", data);
                    // Invoke blocks the hub callback until the UI thread has applied the update,
                    // so an exception thrown while applying it reaches the catch below.
                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                     {
                         // force is false, so this live update is subject to the IsScoreReady
                         // freeze.
                         BlueScoreChanged(data, false);
                     });
                }
                catch (Exception e)
                {
                    logger.LogError("Error On.BlueScoreChanged", e);
                }
            });

            gameHubClient.Hub.On<ScoreChangedData>(nameof(IGameSpecificHubClient.RedScoreChanged), (data) =>
            {
                try
                {
                    logger.LogTrace("On.RedScoreChanged {0}", data);
                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                     {
                         RedScoreChanged(data, false);
                     });
                }
                catch (Exception e)
                {
                    logger.LogError("Error On.RedScoreChanged", e);
                }
            });

            gameHubClient.Hub.On<ScoringElementChangedData>(nameof(IGameSpecificHubClient.BlueScoringElementsChanged), (data) =>
            {
                try
                {
                    logger.LogTrace("On.BlueScoringElementsChanged {0}", data);
                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                     {
                         // force is false, so this update passes only while the score is not ready
                         // or the match is outside WaitingForCommit and WaitingForPostResults.
                         BlueScoringElementsChanged(data, false);
                     });
                }
                catch (Exception e)
                {
                    logger.LogError("Error On.BlueScoringElementsChanged", e);
                }
            });

            gameHubClient.Hub.On<ScoringElementChangedData>(nameof(IGameSpecificHubClient.RedScoringElementsChanged), (data) =>
            {
                try
                {
                    logger.LogTrace("On.RedScoringElementsChanged {0}", data);
                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                     {
                         RedScoringElementsChanged(data, false);
                     });
                }
                catch (Exception e)
                {
                    logger.LogError("Error On.RedScoringElementsChanged", e);
                }
            });

        }



        /// <summary>
        /// Called both for hub status messages and, with a built status, from
        /// PLC_MATCH_STATUS_ChangedEvent.
        /// </summary>
        public void MatchStatusInfoChange(MatchStatusInfo data)
        {
            // Assigning MatchState first runs any reset and view pushes in its setter before the
            // review check reads the new state.
            MatchState = data.MatchState;
            // In WaitingForCommit the indicator is pushed only when it is already visible, and in
            // the two review states it is pushed with whatever visibility ScoreData holds, which
            // may be Hidden.
            if ((MatchState == MatchStateType.WaitingForCommit && ScoreData.RefUnderReviewVisibility == Visibility.Visible) ||
                 MatchState == MatchStateType.ScoreUnderReview || MatchState == MatchStateType.FieldElementUnderReview)
            {
                ShowRefUnderReviewOnViews();
            }
        }

        /// <summary>
        /// Pushes the stored review indicator to each open real-time score view.
        /// </summary>
        private void ShowRefUnderReviewOnViews()
        {
            // Each of the three views is looked up by its full type name and updated only if
            // present.
            if (shellController.AudienceShellViewModel.AudienceDisplayRegions.findView(out FrameworkElement frwElm, typeof(RTSContainer).FullName))
            {
                RTSContainerViewModel RtsModel = (RTSContainerViewModel)frwElm.DataContext;
                RtsModel.RefUnderReviewVisibility = ScoreData.RefUnderReviewVisibility;
            }
            if (shellController.AudienceShellViewModel.AudienceDisplayRegions.findView(out FrameworkElement frwElm2, typeof(RTSContainerFlipped).FullName))
            {
                RTSContainerViewModel RtsModel = (RTSContainerViewModel)frwElm2.DataContext;
                RtsModel.RefUnderReviewVisibility = ScoreData.RefUnderReviewVisibility;
            }
            if (shellController.AudienceShellViewModel.AudienceDisplayRegions.findView(out FrameworkElement frwElm3, typeof(RTSWebStream).FullName))
            {
                RTSContainerViewModel RtsModel = (RTSContainerViewModel)frwElm3.DataContext;
                RtsModel.RefUnderReviewVisibility = ScoreData.RefUnderReviewVisibility;
            }
        }

        private void ManualScoreChangedEvent(ManualScoreChanged data)
        {
            // The ball's colour picks the alliance; colours other than Red and Blue fall through
            // without any change or log.
            switch (data.ColorType)
            {
                case ColorSensorColorType.Red:
                {
                    switch (data.ExitType)
                    {
                        // The four upper exits all count as a high ball for the ball's alliance,
                        // so a red ball through the blue exit still credits red.
                        case HubExitType.NearExit:
                        case HubExitType.FarExit:
                        case HubExitType.BlueExit:
                        case HubExitType.RedExit:
                        {
                            // These ranges rely on the numeric order of MatchStateType: from
                            // MatchTeleop through WaitingForCommit counts as teleop, and from
                            // MatchAuto up to but not including MatchTeleop counts as auto, so
                            // late entries during review still land in teleop.
                            if (MatchState >= MatchStateType.MatchTeleop
                                && MatchState <= MatchStateType.WaitingForCommit)
                            {
                                // The counter is changed in place on the object the views were
                                // last given; no view property is reassigned here.
                                ++ScoreData.RedScoringElements.Teleop_Balls_High;
                            }
                            else
                            if (MatchState >= MatchStateType.MatchAuto
                                && MatchState < MatchStateType.MatchTeleop)
                            {
                                ++ScoreData.RedScoringElements.Auto_Balls_High;
                            }
                            else
                            {
                                // Outside both state ranges the ball is not counted and only this
                                // error is logged.
                                logger.LogError("On.ManualScoreChangedEvent {0} occurred during {1} and was skipped.", data, MatchState);
                            }
                        }
                        break;
                        // The four lower-hub exits count as low balls under the same state ranges
                        // as the upper exits.
                        case HubExitType.LowerHub_NearExit:
                        case HubExitType.LowerHub_FarExit:
                        case HubExitType.LowerHub_BlueExit:
                        case HubExitType.LowerHub_RedExit:
                        {
                            if (MatchState >= MatchStateType.MatchTeleop
                                && MatchState <= MatchStateType.WaitingForCommit)
                            {
                                ++ScoreData.RedScoringElements.Teleop_Balls_Low;
                            }
                            else
                            if (MatchState >= MatchStateType.MatchAuto
                                && MatchState < MatchStateType.MatchTeleop)
                            {
                                ++ScoreData.RedScoringElements.Auto_Balls_Low;
                            }
                            else
                            {
                                logger.LogError("On.ManualScoreChangedEvent {0} occurred during {1} and was skipped.", data, MatchState);
                            }
                        }
                        // Exit types not listed in either group are ignored without a log entry.
                        break;
                    }
                }
                break;
                // Mirrors the red branch, crediting the blue alliance's counters.
                case ColorSensorColorType.Blue:
                {
                    switch (data.ExitType)
                    {
                        case HubExitType.NearExit:
                        case HubExitType.FarExit:
                        case HubExitType.BlueExit:
                        case HubExitType.RedExit:
                        {
                            if (MatchState >= MatchStateType.MatchTeleop
                                && MatchState <= MatchStateType.WaitingForCommit)
                            {
                                ++ScoreData.BlueScoringElements.Teleop_Balls_High;
                            }
                            else
                            if (MatchState >= MatchStateType.MatchAuto
                                && MatchState < MatchStateType.MatchTeleop)
                            {
                                ++ScoreData.BlueScoringElements.Auto_Balls_High;
                            }
                            else
                            {
                                logger.LogError("On.ManualScoreChangedEvent {0} occurred during {1} and was skipped.", data, MatchState);
                            }

                        }
                        break;
                        case HubExitType.LowerHub_NearExit:
                        case HubExitType.LowerHub_FarExit:
                        case HubExitType.LowerHub_BlueExit:
                        case HubExitType.LowerHub_RedExit:
                        {
                            if (MatchState >= MatchStateType.MatchTeleop
                                && MatchState <= MatchStateType.WaitingForCommit)
                            {
                                ++ScoreData.BlueScoringElements.Teleop_Balls_Low;
                            }
                            else
                            if (MatchState >= MatchStateType.MatchAuto
                                && MatchState < MatchStateType.MatchTeleop)
                            {
                                ++ScoreData.BlueScoringElements.Auto_Balls_Low;
                            }
                            else
                            {
                                logger.LogError("On.ManualScoreChangedEvent {0} occurred during {1} and was skipped.", data, MatchState);
                            }

                        }
                        break;
                    }
                }
                break;
            }

        }

        /// <summary>
        /// If the score isn't supposed to be updated yet, take them out of the row.
        /// </summary>
        public void BlueScoreChanged(ScoreChangedData data, bool force = false)
        {
            // Once the score is ready, a normal update is dropped, not stored for later, so the
            // shown final score stays fixed; only forced calls from a reset or Initialize get
            // through.
            if(!IsScoreReady || force)
            {
                // The whole score object is replaced, unlike scoring elements, which are merged
                // field by field.
                ScoreData.BlueScore = data;
                if (shellController.AudienceShellViewModel.AudienceDisplayRegions.findView(out FrameworkElement frwElm, typeof(RTSContainer).FullName))
                {
                    RTSContainerViewModel RtsModel = (RTSContainerViewModel)frwElm.DataContext;
                    RtsModel.BlueScores = ScoreData.BlueScore;
                }
                if (shellController.AudienceShellViewModel.AudienceDisplayRegions.findView(out FrameworkElement frwElm2, typeof(RTSContainerFlipped).FullName))
                {
                    RTSContainerViewModel RtsModel = (RTSContainerViewModel)frwElm2.DataContext;
                    RtsModel.BlueScores = ScoreData.BlueScore;
                }
                if (shellController.AudienceShellViewModel.AudienceDisplayRegions.findView(out FrameworkElement frwElm3, typeof(RTSWebStream).FullName))
                {
                    RTSContainerViewModel RtsModel = (RTSContainerViewModel)frwElm3.DataContext;
                    RtsModel.BlueScores = ScoreData.BlueScore;
                }
            }
        }

        /// <summary>
        /// If the score isn't supposed to be updated yet, take them out of the row.
        /// </summary>
        public void RedScoreChanged(ScoreChangedData data, bool force = false)
        {
            // Same freeze rule as BlueScoreChanged: an unforced update is dropped while
            // IsScoreReady is true.
            if (!IsScoreReady || force)
            {
                ScoreData.RedScore = data;
                if (shellController.AudienceShellViewModel.AudienceDisplayRegions.findView(out FrameworkElement frwElm, typeof(RTSContainer).FullName))
                {
                    RTSContainerViewModel RtsModel = (RTSContainerViewModel)frwElm.DataContext;
                    RtsModel.RedScores = ScoreData.RedScore;
                }
                if (shellController.AudienceShellViewModel.AudienceDisplayRegions.findView(out FrameworkElement frwElm2, typeof(RTSContainerFlipped).FullName))
                {
                    RTSContainerViewModel RtsModel = (RTSContainerViewModel)frwElm2.DataContext;
                    RtsModel.RedScores = ScoreData.RedScore;
                }
                if (shellController.AudienceShellViewModel.AudienceDisplayRegions.findView(out FrameworkElement frwElm3, typeof(RTSWebStream).FullName))
                {
                    RTSContainerViewModel RtsModel = (RTSContainerViewModel)frwElm3.DataContext;
                    RtsModel.RedScores = ScoreData.RedScore;
                }
            }
        }

        /// <summary>
        /// Updates the ready flag and the stored review visibility from a PLC status message;
        /// during WaitingForCommit it also pushes the indicator to the views.
        /// </summary>
        public void PLC_MATCH_STATUS_ChangedEvent(PLCMatchStatusChangedData data)
        {
            // IsScoreReady changes only when this message flags the ScoreReady bit; other status
            // messages leave it as it is.
            if ((data.MatchStatusChanged & RALVIDOR.Base.Enums.PLC_MATCH_STATUS_Type.ScoreReady) > 0)
            {
                IsScoreReady = data.ScoreReady;
            }

            // While waiting for commit a review that starts is shown at once, but a message with
            // RefUnderReview false does not hide an indicator already shown.
            if (MatchState == MatchStateType.WaitingForCommit)
            {
                if (data.RefUnderReview)
                {
                    ScoreData.RefUnderReviewVisibility = Visibility.Visible;
                    // Only MatchState is read from this status by MatchStatusInfoChange; because
                    // it equals the current state the setter returns early, and the visible flag
                    // set above makes the review check push the indicator.
                    MatchStatusInfo TempInfo = new(MatchState, TournamentLevel.None, 0, 0);
                    MatchStatusInfoChange(TempInfo);
                }
            }
            else
            {
                // Outside WaitingForCommit the visibility is only stored; it reaches the views
                // later through MatchStatusInfoChange or a prestart reset.
                ScoreData.RefUnderReviewVisibility = (data.RefUnderReview) ? Visibility.Visible : Visibility.Hidden;
            }

        }

        /// <summary>
        /// Copies into StoredSnapshot only the six fields whose bit is set in the incoming
        /// ScoringElementChanged flags, then returns that same stored object. For example, flags
        /// holding only Auto_Balls_Total_High with a value of 4 set the stored high total to 4 and
        /// leave the other five as they were. Counters such as Auto_Balls_High or Teleop_Balls_Low,
        /// raised by ManualScoreChangedEvent, are never copied, so hub updates do not overwrite
        /// them.
        /// </summary>
        private ScoringElementChangedData UpdateSnapshot(ScoringElementChangedData currentSnapshot, ScoringElementChangedData StoredSnapshot)
        {
            if ((currentSnapshot.ScoringElementChanged & ScoringElementChangeType.Auto_Cargo_Achieved) != 0)
            {
                StoredSnapshot.Auto_Cargo_Achieved = currentSnapshot.Auto_Cargo_Achieved;
            }
            if ((currentSnapshot.ScoringElementChanged & ScoringElementChangeType.Cargo_Bonus_Achieved) != 0)
            {
                StoredSnapshot.Cargo_Bonus_Achieved = currentSnapshot.Cargo_Bonus_Achieved;
            }
            if ((currentSnapshot.ScoringElementChanged & ScoringElementChangeType.Auto_Balls_Total_High) != 0)
            {
                StoredSnapshot.Auto_Balls_Total_High = currentSnapshot.Auto_Balls_Total_High;
            }
            if ((currentSnapshot.ScoringElementChanged & ScoringElementChangeType.Auto_Balls_Total_Low) != 0)
            {
                StoredSnapshot.Auto_Balls_Total_Low = currentSnapshot.Auto_Balls_Total_Low;
            }
            if ((currentSnapshot.ScoringElementChanged & ScoringElementChangeType.Teleop_Balls_Total_High) != 0)
            {
                StoredSnapshot.Teleop_Balls_Total_High = currentSnapshot.Teleop_Balls_Total_High;
            }
            if ((currentSnapshot.ScoringElementChanged & ScoringElementChangeType.Teleop_Balls_Total_Low) != 0)
            {
                StoredSnapshot.Teleop_Balls_Total_Low = currentSnapshot.Teleop_Balls_Total_Low;
            }
            // Returning the stored object keeps the views' existing reference; callers reassign it
            // to ScoreData and to the views.
            return StoredSnapshot;
        }
        /// <summary>
        /// If the score isn't supposed to be updated yet, take them out of the row.
        /// </summary>
        private void BlueScoringElementsChanged(ScoringElementChangedData data, bool force = false)
        {
            // An update is dropped only when the score is ready, the call is not forced and the
            // match is in WaitingForCommit or WaitingForPostResults; for example, a ready score in
            // MatchTeleop still lets element updates through.
            if (!IsScoreReady || force || (MatchState != MatchStateType.WaitingForCommit && MatchState != MatchStateType.WaitingForPostResults))
            {
                // Merging into the stored snapshot keeps fields the message did not flag, so a
                // partial update does not zero the others.
                ScoreData.BlueScoringElements = UpdateSnapshot(data, ScoreData.BlueScoringElements);
                if (shellController.AudienceShellViewModel.AudienceDisplayRegions.findView(out FrameworkElement frwElm, typeof(RTSContainer).FullName))
                {
                    RTSContainerViewModel RtsModel = (RTSContainerViewModel)frwElm.DataContext;
                    RtsModel.BlueScoringElements = ScoreData.BlueScoringElements;
                }
                if (shellController.AudienceShellViewModel.AudienceDisplayRegions.findView(out FrameworkElement frwElm2, typeof(RTSContainerFlipped).FullName))
                {
                    RTSContainerViewModel RtsModel = (RTSContainerViewModel)frwElm2.DataContext;
                    RtsModel.BlueScoringElements = ScoreData.BlueScoringElements;
                }
                if (shellController.AudienceShellViewModel.AudienceDisplayRegions.findView(out FrameworkElement frwElm3, typeof(RTSWebStream).FullName))
                {
                    RTSContainerViewModel RtsModel = (RTSContainerViewModel)frwElm3.DataContext;
                    RtsModel.BlueScoringElements = ScoreData.BlueScoringElements;
                }
            }
        }

        /// <summary>
        /// If the score isn't supposed to be updated yet, take them out of the row.
        /// </summary>
        private void RedScoringElementsChanged(ScoringElementChangedData data, bool force = false)
        {
            // Same hold-back rule as BlueScoringElementsChanged, applied to the red alliance.
            if (!IsScoreReady || force || (MatchState != MatchStateType.WaitingForCommit && MatchState != MatchStateType.WaitingForPostResults))
            {
                ScoreData.RedScoringElements = UpdateSnapshot(data, ScoreData.RedScoringElements);
                if (shellController.AudienceShellViewModel.AudienceDisplayRegions.findView(out FrameworkElement frwElm, typeof(RTSContainer).FullName))
                {
                    RTSContainerViewModel RtsModel = (RTSContainerViewModel)frwElm.DataContext;
                    RtsModel.RedScoringElements = ScoreData.RedScoringElements;
                }
                if (shellController.AudienceShellViewModel.AudienceDisplayRegions.findView(out FrameworkElement frwElm2, typeof(RTSContainerFlipped).FullName))
                {
                    RTSContainerViewModel RtsModel = (RTSContainerViewModel)frwElm2.DataContext;
                    RtsModel.RedScoringElements = ScoreData.RedScoringElements;
                }
                if (shellController.AudienceShellViewModel.AudienceDisplayRegions.findView(out FrameworkElement frwElm3, typeof(RTSWebStream).FullName))
                {
                    RTSContainerViewModel RtsModel = (RTSContainerViewModel)frwElm3.DataContext;
                    RtsModel.RedScoringElements = ScoreData.RedScoringElements;
                }
            }
        }
    }
}
