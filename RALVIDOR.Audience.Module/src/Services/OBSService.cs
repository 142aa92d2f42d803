using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Contract.Interfaces;
using Microsoft.Extensions.Logging;
using OBSWebsocketDotNet;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace RALVIDOR.Audience.Module.Services
{
    /// <summary>
    /// Keeps one shared websocket connection to the streaming application, moves it between named
    /// scenes, and returns the display to the hidden scene once a timed scene has been shown long
    /// enough.
    /// </summary>
    public class OBSService : IAudienceOBSService
    {
        /// <summary>
        /// Static, so every instance shares one connection; each constructor call replaces it and
        /// adds its own Connected and Disconnected handlers to the new object.
        /// </summary>
        private static OBSWebsocket OBS;

        [SuppressMessage("Design", "CA1051:Do not declare visible instance fields", Justification = "Static context not easily tested.  Migration to new library preferred.")]
        private IAudienceShellController shellController;

        [SuppressMessage("Design", "CA1051:Do not declare visible instance fields", Justification = "Static context not easily tested")]
        private readonly ILogger logger;

        private DateTime lastConnectionAttempt;
        /// <summary>
        /// One minute between connection attempts, so a burst of scene requests while disconnected
        /// leads to at most one connect call per minute.
        /// </summary>
        private TimeSpan minConnectAttemptThreshold = new TimeSpan(0, 1, 0);
        private DispatcherTimer sceneTransitionTimer;
        private DispatcherTimer sceneLoadingHoldTimer;
        private bool obsEnabled;
        private string obsWsAddress = string.Empty;
        private string obsWsPasskey = string.Empty;
        private List<OBSScene> allObsScenes = new List<OBSScene>();
        private string sceneOnLoadingHoldTimerExpire = string.Empty;
        /// <summary>
        /// Hide delay used by ClearAfterDelay by default, 20000 ms, which is 20 seconds.
        /// </summary>
        private int transitionTimerMs = 20000;  // 20 seconds
        /// <summary>
        /// Hide delay used by ClearAfterDelay(true), 60000 ms, which is 60 seconds.
        /// </summary>
        private int transitionTimerMsLong = 60000;  // 1 minute

        /// <summary>
        /// Constructor of OBS Service, handling control of the OBSWebSocket class that
        /// uses websockets to connect to the OBS application.  Features include
        /// connecting/disconnecting from OBS, sending scene transition requests,
        /// and hiding after a timeout.
        /// </summary>
        /// <param name="shellControllerParam">Shell controller instance</param>
        public OBSService(IAudienceShellController shellControllerParam, ILogger<OBSService> loggerParam)
        {
            shellController = shellControllerParam;
            logger = loggerParam;
            // The timers run on the application dispatcher, so their Tick handlers run on the UI
            // thread; this needs Application.Current to exist when the service is built.
            this.sceneTransitionTimer = new DispatcherTimer(
                TimeSpan.FromMilliseconds(transitionTimerMs), DispatcherPriority.Normal,
                HideAudienceTimerElapsed, Application.Current.Dispatcher);

            // One-second hold between choosing a scene and sending it. Each new request restarts
            // the hold, so only the last scene asked for within the second is sent.
            this.sceneLoadingHoldTimer = new DispatcherTimer(
                TimeSpan.FromMilliseconds(1000), DispatcherPriority.Normal,
                SceneLoadAfterDelayTimerElapsed, Application.Current.Dispatcher);

            // The DispatcherTimer constructor that takes a callback starts the timer at once, so
            // both timers are stopped here until a scene request needs them.
            sceneTransitionTimer.Stop();
            sceneLoadingHoldTimer.Stop();

            OBS = new OBSWebsocket();
            OBS.Connected += onOBSConnected;
            OBS.Disconnected += onOBSDisconnected;

            // Reads the settings and connects if the integration is enabled. The task that
            // OBSConnect returns is not awaited by CheckConfiguration.
            CheckConfiguration();

            // Asks for the hidden scene at startup. This only takes effect once a connection
            // exists and a hidden or full-screen scene has been found; the connect started above
            // runs on a pool thread, so a request made before it finishes is skipped.
            transitionTo_HideAudienceDisplay();
        }

        /// <summary>
        /// Public openly accessible method to cause the class to reread configuration
        /// and act accordingly (connect / disconnect to OBS based on changes)
        /// </summary>
        public void CheckConfiguration()
        {
            logger.LogTrace("Audience OBS Checking Config and Connection");
            // With no shell controller or view model, the enabled flag, address and passkey keep
            // their previous values.
            if (shellController != null && shellController.AudienceShellViewModel != null)
            {
                obsEnabled = shellController.AudienceShellViewModel.OBSIntegrationEnabled;
                if (obsEnabled == true)  // if OBS is enabled, then collect connection details
                {
                    obsWsAddress = shellController.AudienceShellViewModel.OBSIntegrationAddress;
                    obsWsPasskey = shellController.AudienceShellViewModel.OBSIntegrationPassword;
                    OBSConnect();
                }
                else  // if its false, the disconnect, due to a toggle on the screen
                {
                    OBSDisconnect();
                }
            }
        }

        /// <summary>
        /// OBS Connect method opens a websocket connection to an OBS application using
        /// the configured address and passkey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private async Task OBSConnect()
        {
            if (!OBS.IsConnected)
            {
                if (!string.IsNullOrEmpty(obsWsAddress))
                {
                    // Checked again here because DoSceneTransition can call this method directly,
                    // without going through CheckConfiguration.
                    if (obsEnabled == true)
                    {
                        // delta time based on when the last attempt was 
                        TimeSpan timeDifference = DateTime.UtcNow - lastConnectionAttempt;
                        if (timeDifference >= minConnectAttemptThreshold)
                        {
                            try
                            {
                                // The time is recorded before calling Connect, so a failed attempt
                                // also holds back the next one for a full minute.
                                lastConnectionAttempt = DateTime.UtcNow;
                                // Connect blocks until it succeeds or throws, so it runs on a pool
                                // thread and the caller's thread is not held up.
                                await Task.Run(() => OBS.Connect(obsWsAddress, obsWsPasskey));
                            }
                            catch (AuthFailureException e)
                            {
                                logger.LogError("Audience OBS Could Not Connect due to Authentication", e);
                            }
                            catch (Exception e)
                            {
                                logger.LogError("Audience OBS Could Not Connect after Timeout", e);
                            }
                        }
                        else
                        {
                            logger.LogTrace("Audience OBS Skipping Reconnect, Below Threshold");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disconnect the OBS websocket
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void OBSDisconnect()
        {
            if (OBS.IsConnected)
            {
                OBS.Disconnect();
            }
        }

        /// <summary>
        /// Method called when an OBS Connect event is raised by the OBS class
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [ExcludeFromCodeCoverage]
        private void onOBSConnected(object sender, EventArgs e)
        {
            // The scene list is read once per connection. Scenes added in the streaming
            // application afterwards are not seen until the next connect.
            OBSVersion obsVersion = OBS.GetVersion();
            allObsScenes = OBS.ListScenes();
            logger.LogInformation($"Audience OBS Connected, Version: {obsVersion.OBSStudioVersion} with {allObsScenes.Count} Scenes Found");
        }

        /// <summary>
        /// Method called when an OBS Disconnect event is raised by the OBS class
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [ExcludeFromCodeCoverage]
        private void onOBSDisconnected(object sender, EventArgs e)
        {
            logger.LogInformation("Audience OBS Disconnected");
        }

        private static string OBS_SCENE_MATCHPREVIEW = "RALVIDOR_PREVIEW";
        private static string OBS_SCENE_SCOREBAR_CHROMA = "RALVIDOR_SCORE";
        private static string OBS_SCENE_MATCHRESULT = "RALVIDOR_RESULT";
        private static string OBS_SCENE_FULLSCREEN = "RALVIDOR_FULL";
        private static string OBS_SCENE_ALLIANCE = "RALVIDOR_ALLIANCE";
        private static string OBS_SCENE_AWARDS = "RALVIDOR_AWARDS";
        private static string OBS_SCENE_HIDE_AD = "RALVIDOR_HIDDEN";

        /// <summary>
        /// Last set VideoSwitchOption used to filter behavior of hide timer
        /// </summary>
        [SuppressMessage("Design", "CA1051:Do not declare visible instance fields", Justification = "Static context not easily tested.  Migration to new library preferred.")]
        public VideoSwitchOptions CurrentVideoSwitch { private get; set; }

        /// <summary>
        /// Display opened notification for specific audience display, transitions to the matching OBS scene
        /// </summary>
        /// <param name="optionParam"></param>
        /// <returns></returns>
        [ExcludeFromCodeCoverage]
        public async Task DisplayOpened(VideoSwitchOptions optionParam)
        {
            // Does nothing while the integration is disabled, even if a connection is still open.
            if (obsEnabled)
            {
                switch (optionParam)
                {
                    case VideoSwitchOptions.MatchPreview:
                        transitionTo_MatchPreview();
                        // Match preview, match result and full video go back to hidden after 20
                        // seconds. Score, alliance and plain awards scenes stay until another
                        // option arrives.
                        ClearAfterDelay();
                        break;
                    case VideoSwitchOptions.VideoAndScore:
                        transitionTo_Scorebar();
                        break;
                    case VideoSwitchOptions.MatchResult:
                        transitionTo_MatchResult();
                        ClearAfterDelay();
                        break;
                    case VideoSwitchOptions.VideoOnly:
                        transitionTo_FullScreen();
                        ClearAfterDelay();
                        break;
                    case VideoSwitchOptions.AllianceHybrid:
                    case VideoSwitchOptions.Alliance:
                    case VideoSwitchOptions.Rankings:
                        transitionTo_AllianceSelection();
                        break;
                    case VideoSwitchOptions.Award:
                        transitionTo_Awards();
                        break;
                    case VideoSwitchOptions.AwardAssignment:
                        transitionTo_Awards();
                        // The award assignment view stays up for the longer 60-second delay.
                        ClearAfterDelay(true);
                        break;
                    case VideoSwitchOptions.Background:
                        transitionTo_HideAudienceDisplay();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Method to transition to MATCH PREVIEW scene in OBS
        /// </summary>
        private async Task transitionTo_MatchPreview()
        {
            // Runs the transition on a pool thread, so the blocking connect inside
            // DoSceneTransition does not hold up the caller.
            await Task.Run(() => {
                logger.LogTrace("Audience OBS: Scene: MatchPreview");
                DoSceneTransition(OBS_SCENE_MATCHPREVIEW);
            });
        }

        /// <summary>
        /// Method to transition to Scorebar (chroma key green) scene in OBS
        /// </summary>
        private async Task transitionTo_Scorebar()
        {
            await Task.Run(() => {
                logger.LogTrace("Audience OBS: Scene: ScorebarChroma");
                DoSceneTransition(OBS_SCENE_SCOREBAR_CHROMA);
            });
        }

        /// <summary>
        /// Method to transition to Match Result (scores) scene in OBS
        /// </summary>
        private async Task transitionTo_MatchResult()
        {
            await Task.Run(() => {
                logger.LogTrace("Audience OBS: Scene: MatchResult");
                DoSceneTransition(OBS_SCENE_MATCHRESULT);
            });
        }

        /// <summary>
        /// Method to transition to Full Screen scene in OBS
        /// </summary>
        private async Task transitionTo_FullScreen()
        {
            await Task.Run(() => {
                logger.LogTrace("Audience OBS: Scene: FullScreen");
                DoSceneTransition(OBS_SCENE_FULLSCREEN);
            });
        }

        /// <summary>
        /// Method to transition to Alliance Selection scene in OBS
        /// </summary>
        private async Task transitionTo_AllianceSelection()
        {
            await Task.Run(() => {
                logger.LogTrace("Audience OBS: Scene: AllianceSelection");
                DoSceneTransition(OBS_SCENE_ALLIANCE);
            });
        }

        /// <summary>
        /// Method to transition to Awards scene in OBS
        /// </summary>
        private async Task transitionTo_Awards()
        {
            await Task.Run(() => {
                logger.LogTrace("Audience OBS: Scene: Awards");
                DoSceneTransition(OBS_SCENE_AWARDS);
            });
        }

        /// <summary>
        /// Method to transition to Hidden scene in OBS
        /// </summary>
        private async Task transitionTo_HideAudienceDisplay()
        {
            await Task.Run(() => {
                logger.LogTrace("Audience OBS: Scene: HideDisplay");
                DoSceneTransition(OBS_SCENE_HIDE_AD);
            });
        }

        /// <summary>
        /// Starts a delayed transition to the hidden scene after a scene such as match result or match preview is shown.
        /// The timer will eventually transition to the hidden scene.
        /// </summary>
        private void ClearAfterDelay(bool longer = false)
        {
            sceneTransitionTimer.Interval = TimeSpan.FromMilliseconds(longer ? transitionTimerMsLong : transitionTimerMs);
            // Stopping before starting resets the countdown, so a new timed scene always gets its
            // full delay.
            sceneTransitionTimer.Stop();
            sceneTransitionTimer.Start();
            logger.LogTrace("Audience OBS: Counting Down to Hide");
        }

        /// <summary>
        /// Expiration for the hide audience delay.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HideAudienceTimerElapsed(object sender, EventArgs e)
        {
            sceneTransitionTimer.Stop();
            // The timer's own interval is not tied to the scene it was started for, so this check
            // uses whatever CurrentVideoSwitch is when the timer fires.
            if (CurrentVideoSwitch != VideoSwitchOptions.VideoAndScore)  // don't hide when Scorebar - thats constant
            {
                // Goes through the same scene lookup and one-second hold as any other request.
                DoSceneTransition(OBS_SCENE_HIDE_AD);
            }
            logger.LogTrace("Audience OBS: Time Expired, Hiding Audience");
        }

        /// <summary>
        /// Expiration for the delay before transitioning to the pending scene
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [ExcludeFromCodeCoverage]
        private void SceneLoadAfterDelayTimerElapsed(object sender, EventArgs e)
        {
            sceneLoadingHoldTimer.Stop();
            // Empty means no scene is waiting, for example when the same tick already sent it.
            if (!string.IsNullOrEmpty(sceneOnLoadingHoldTimerExpire))
            {
                try
                {
                    OBS.SetCurrentScene(sceneOnLoadingHoldTimerExpire);
                }
                catch
                {
                    logger.LogTrace("Audience OBS: ERROR: Could not transition to missing Scene");
                }
            }
            // Cleared after every tick so the same scene is not sent twice.
            sceneOnLoadingHoldTimerExpire = string.Empty;
        }

        /// <summary>
        /// Method to do a scene change request via OBS Connection.  If not connected, tries to connect first,
        /// then sets the scene after a short delay.
        /// </summary>
        /// <param name="toScene"></param>
        [ExcludeFromCodeCoverage]
        private async void DoSceneTransition(string toScene)
        {
            if (!OBS.IsConnected)
            {
                logger.LogTrace("Audience OBS: Transition Requested while Disconnected");

                if (obsEnabled)
                {
                    // Resumes once the connect attempt has succeeded or failed.
                    await OBSConnect();
                }
            }
            if (OBS.IsConnected)
            {
                // look for the requested scene first, and fall back to the full screen scene
                // in the event the first one isn't there.

                if (allObsScenes.Count(x => x.Name == toScene) == 1)
                {
                    sceneOnLoadingHoldTimerExpire = toScene;
                }
                else if (allObsScenes.Count(x => x.Name == OBS_SCENE_FULLSCREEN) == 1)
                {
                    sceneOnLoadingHoldTimerExpire = OBS_SCENE_FULLSCREEN;
                }
                else
                {
                    logger.LogTrace("Audience OBS: Transition to Scene that doesn't exist, disregarded");
                    return;
                }

                // Restarts the one-second hold so the scene is sent on its next tick.
                sceneLoadingHoldTimer.Stop();
                sceneLoadingHoldTimer.Start();
            }
        }
    }
}
