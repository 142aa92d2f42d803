/*
 * Hosts the audience display window. It loads per-machine display settings into the shell view
 * model and keeps them current from hub notifications. It also answers ping requests from the hub,
 * hides the mouse cursor when it sits idle, and lets the window be dragged with Ctrl+Shift held.
 * The window's position is saved per machine as coordinates plus a screen number. Initialize must
 * run after the main window and its DataContext exist, because every dispatched view-model update
 * goes through the AudienceShellViewModel it assigns. AudienceShellViewLoaded then restores the
 * saved position.
 */
using System;
using System.Windows.Threading;
using System.Windows.Input;
using RALVIDOR.Audience.Module.Services;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using System.Windows;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using System.Diagnostics;
using RALVIDOR.Audience.Module;
using LibVLCSharp.Shared;
using Microsoft.AspNetCore.SignalR.Client;
using System.Windows.Media.Animation;
using RALVIDOR.Common.Contract.Interfaces;

namespace RALVIDOR.Audience.Shell
{
    internal class AudienceShellController : IAudienceShellController
    {
        private readonly ISettingsDataService settingsService;
        private readonly ISoundService soundService;
        private readonly IInfrastructureHubClient hubClient;
        private readonly ILogger logger;
        private DispatcherTimer mouseIdleActivityTimer;
        private string _machineName;

        /// <summary>
        /// How long the pointer must stay still before the idle timer hides it.
        /// </summary>
        private TimeSpan IdleTimeoutToHideMouse { get; set; }
        /// <summary>
        /// Refreshed on every preview mouse move and compared against the current time on each
        /// idle-timer tick.
        /// </summary>
        private DateTime LastMouseMove { get; set; }
        /// <summary>
        /// Tracks whether this controller has hidden the cursor, so each Hide is matched by exactly
        /// one Show. The WinForms cursor visibility is reference counted, so extra Hide or Show
        /// calls would unbalance it.
        /// </summary>
        private bool IsHidden { get; set; } = false;

        public string MachineName
        {
            // Computed on first read and cached, so later reads return the same name without
            // querying the environment again.
            get { return _machineName ?? (_machineName = Environment.MachineName); }
        }

        public IAudienceShellViewModel AudienceShellViewModel { get; set; }

        public AudienceShellController(ISettingsDataService settingsServiceParam, ISoundService soundServiceParam,
            IInfrastructureHubClient hubClientParam, ILogger<AudienceShellController> loggerParam)
        {
            settingsService = settingsServiceParam;
            soundService = soundServiceParam;
            hubClient = hubClientParam;
            logger = loggerParam;
            
            // Keeps the connection-lost banner in step with the hub's connection state for the
            // controller's whole lifetime.
            hubClient.HubConnectionStateChanged += HubClient_HubConnectionStateChanged;

            HubClientRegisterHandlers();
            // Loads the native LibVLC libraries so that LibVLCSharp media types can be created
            // later.
            Core.Initialize();
        }

        /// <summary>
        /// The bool argument is true when the hub is connected. The update is posted to the WPF
        /// dispatcher because this event may be raised off the UI thread and the view model is
        /// bound to the UI.
        /// </summary>
        private void HubClient_HubConnectionStateChanged(object sender, bool args)
        {
            if(args == true)
            {
                System.Windows.Application.Current.Dispatcher.InvokeAsync(() => AudienceShellViewModel.SignalRErrorVisibility = Visibility.Hidden);
            }
            else
            {
                System.Windows.Application.Current.Dispatcher.InvokeAsync(() => AudienceShellViewModel.SignalRErrorVisibility = Visibility.Visible);
            }
        }

        /// <summary>
        /// The hub callbacks run on SignalR threads. The config callback and the connection check
        /// therefore post their work to the dispatcher. Those posted lambdas dereference
        /// AudienceShellViewModel, so Initialize must have assigned it by the time the dispatcher
        /// runs them.
        /// </summary>
        private void HubClientRegisterHandlers()
        {

            logger.LogTrace("HubClient Connected");
            hubClient.Hub.On<SystemConfigKey>("SystemConfigValueChanged", (data) =>
            {
                // Posted to the dispatcher because SystemConfigValueChanged sets the thread
                // culture, and that change only reaches the UI when it runs on the dispatcher
                // thread.
                System.Windows.Application.Current.Dispatcher.InvokeAsync(() => SystemConfigValueChanged(data));
            });
            
            // Unlike the config handler, this one runs directly on the hub callback thread. It
            // only reads system state and replies to the hub.
            hubClient.Hub.On<bool>("PingAudienceScreen", PingAudienceScreenEvent);

            // Connection events that fired before these handlers were registered are not replayed,
            // so the banner is hidden here if the hub is already connected.
            if(hubClient.IsConnected)
            {
                System.Windows.Application.Current.Dispatcher.InvokeAsync(() => AudienceShellViewModel.SignalRErrorVisibility = Visibility.Hidden);
            }
        }

        private void HubClientDisposeHandlers()
        {
            logger.LogTrace("HubClient Closed");
        }

        private void mouseIdleTimer_Tick(object sender, EventArgs e)
        {
            // The timer and the timeout are both two seconds, so a still cursor is hidden between
            // two and about four seconds after its last move.
            if (DateTime.Now - LastMouseMove >= IdleTimeoutToHideMouse && !IsHidden)
            {
               
                System.Windows.Forms.Cursor.Hide();
                IsHidden = true;

            }
        }

        /// <summary>
        /// Registered with handledEventsToo set to true, so moves still arrive when a child element
        /// has already marked the event handled.
        /// </summary>
        private void MouseMove_CheckForIdle(object sender, MouseEventArgs e)
        {
            LastMouseMove = DateTime.Now;

            if (IsHidden)
            {
               
                System.Windows.Forms.Cursor.Show();
                IsHidden = false;
            }
        }

        private void Window_AllowDrag(object sender, MouseButtonEventArgs e)
        {
            // Only a left press with both Ctrl and Shift held starts a drag. Any other click
            // passes through untouched.
            if (Mouse.LeftButton == MouseButtonState.Pressed && Keyboard.Modifiers.HasFlag(ModifierKeys.Control) && Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
            {
                try
                {
                    System.Windows.Application.Current.MainWindow.DragMove();
                    // Runs after DragMove returns, so the coordinates it saves reflect where the
                    // window was dropped.
                    settingsService.SetAudienceWindowCoords(MachineName, GetAudienceDisplayWindowCoords());
                }
                catch (Exception ex)
                {
                    logger.LogError("Audience Window_AllowDrag", ex);
                }
            }
            // Leaves the event unhandled so that the clicked element still receives its own
            // mouse-down.
            e.Handled = false;
        }

        public void Initialize()
        {
            AudienceShellViewModel = (IAudienceShellViewModel)Application.Current.MainWindow.DataContext;
            // The handler is attached with handledEventsToo set to true so the drag gesture works
            // over controls that consume mouse-down.
            Application.Current.MainWindow.AddHandler(UIElement.PreviewMouseDownEvent, new MouseButtonEventHandler(Window_AllowDrag), true);

            IdleTimeoutToHideMouse = TimeSpan.FromSeconds(2);
            Application.Current.MainWindow.AddHandler(UIElement.PreviewMouseMoveEvent, new MouseEventHandler(MouseMove_CheckForIdle), true);
            // This DispatcherTimer constructor starts the timer immediately on the application
            // dispatcher. Ticks therefore run on the UI thread alongside the mouse handlers that
            // share IsHidden.
            mouseIdleActivityTimer = new DispatcherTimer(TimeSpan.FromSeconds(2),
                              DispatcherPriority.Normal,
                              new EventHandler(mouseIdleTimer_Tick),
                              System.Windows.Application.Current.Dispatcher);

            // Loading happens in two phases. If the global timing values cannot be read, the
            // per-machine reads are skipped entirely and the REST error banner stays visible.
            bool bulkSettingsFailed = false;
            try
            {
                ((System.Windows.Forms.Label)((App)System.Windows.Application.Current).splashScreen.Controls.Find("statusText", false)[0]).Text = "Loading Settings from RALVIDOR...";
                // The splash label lookup above sits inside the same try block. If no control
                // named statusText is found, indexing the empty result throws and is treated as a
                // settings failure.
                AudienceShellViewModel.AutoTime = settingsService.AutoTime;
                AudienceShellViewModel.TeleopTime = settingsService.TeleopTime;
            }
            catch (Exception)
            {
                AudienceShellViewModel.RestAPIErrorVisibility = Visibility.Visible;
                bulkSettingsFailed = true;
            }

            if (!bulkSettingsFailed)
            {
                try
                {
                    AudienceShellViewModel.AllianceHybridShowChromaTypeSelector = settingsService.GetAllianceHybridShowChromaTypeSelector(MachineName);
                    AudienceShellViewModel.AudienceCmpIsCenterDisplay = settingsService.GetAudienceCmpIsCenterScreen(MachineName);
                    AudienceShellViewModel.RealTimeScoringDisplayType = settingsService.GetRealTimeScoringDisplayType(MachineName);
                    AudienceShellViewModel.NDIModeType = settingsService.GetNDIModeType(MachineName);
                    AudienceShellViewModel.NDIFrameGrabMsInterval = settingsService.GetNDIFrameGrabMsInterval(MachineName);
                    AudienceShellViewModel.NDIFrameRateNumerator = settingsService.GetNDIFrameRateNumerator(MachineName);
                    AudienceShellViewModel.RealTimeScoringHorizontalFlipSelector = settingsService.GetRealTimeScoringHorizontalFlipSelector(MachineName);
                    AudienceShellViewModel.RealTimeScoringVerticalPositionSelector = settingsService.GetRealTimeScoringVerticalPositionSelector(MachineName);
                    AudienceShellViewModel.AudienceAwardDisplayStyleSelector = settingsService.GetAudienceAwardDisplayType(MachineName);
                    AudienceShellViewModel.AnimationRenderingSelector = settingsService.GetAnimationRenderingType(MachineName);
                    // The display regions depend on the vertical position just loaded, so this
                    // call must stay after that assignment.
                    AudienceShellViewModel.AudienceDisplayRegions.SetAudienceDisplayRegions(AudienceShellViewModel.RealTimeScoringVerticalPositionSelector);

                    AudienceShellViewModel.LanguageSelector = settingsService.GetLanguageSelector(MachineName);

                    // Both culture and UI culture are set on the dispatcher thread, so resources
                    // and formatting follow the selected language.
                    System.Threading.Thread.CurrentThread.CurrentCulture = Globalization.GetCultureFromLanguage(AudienceShellViewModel.LanguageSelector);
                    System.Threading.Thread.CurrentThread.CurrentUICulture = Globalization.GetCultureFromLanguage(AudienceShellViewModel.LanguageSelector);

                    AudienceShellViewModel.OBSIntegrationEnabled = settingsService.GetAudienceOBSIntegrationEnabled(MachineName);
                    AudienceShellViewModel.OBSIntegrationAddress = settingsService.GetAudienceOBSIntegrationAddress(MachineName);
                    AudienceShellViewModel.OBSIntegrationPassword = settingsService.GetAudienceOBSIntegrationPassword(MachineName);

                    AudienceShellViewModel.ScreenDisplay = settingsService.GetScreenDisplay(MachineName);
                    AudienceShellViewModel.BackgroundGreenScreenColor = settingsService.GetBackgroundGreenScreenColor(MachineName);
                    AudienceShellViewModel.AudienceBackgroundStyle = settingsService.GetAudienceBackgroundStyle(MachineName);
                    AudienceShellViewModel.BackgroundVideoMessage = settingsService.BackgroundVideoMessage;
                    // The banner is hidden only after every per-machine read has succeeded. A
                    // failure partway through leaves the values read so far in place and shows the
                    // banner.
                    AudienceShellViewModel.RestAPIErrorVisibility = Visibility.Hidden;
                }
                catch (Exception)
                {
                    AudienceShellViewModel.RestAPIErrorVisibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Re-reads only the one setting named by the key and pushes it into the view model. Keys
        /// with empty cases, and any key not listed, change nothing but still clear the REST error
        /// banner. Note that the OBS and center-display values loaded in Initialize are not
        /// refreshed here.
        /// </summary>
        public void SystemConfigValueChanged(SystemConfigKey keyParam)
        {
            logger.LogInformation("AudienceShellController.SystemConfigValueChanged {0}", keyParam);
            try
            {
                switch (keyParam)
                {
                    case SystemConfigKey.LanguageSelector:
                        AudienceShellViewModel.LanguageSelector = settingsService.GetLanguageSelector(MachineName);
                        System.Threading.Thread.CurrentThread.CurrentCulture = Globalization.GetCultureFromLanguage(AudienceShellViewModel.LanguageSelector);
                        System.Threading.Thread.CurrentThread.CurrentUICulture = Globalization.GetCultureFromLanguage(AudienceShellViewModel.LanguageSelector);
                        break;

                    case SystemConfigKey.RealTimeScoringHorizontalFlipSelector:
                        AudienceShellViewModel.RealTimeScoringHorizontalFlipSelector = settingsService.GetRealTimeScoringHorizontalFlipSelector(MachineName);
                        break;

                    case SystemConfigKey.RealTimeScoringDisplayType:
                        AudienceShellViewModel.RealTimeScoringDisplayType = settingsService.GetRealTimeScoringDisplayType(MachineName);
                        break;

                    case SystemConfigKey.NDIModeType:
                        AudienceShellViewModel.NDIModeType = settingsService.GetNDIModeType(MachineName);
                        break;

                    case SystemConfigKey.NDIFrameGrabMsInterval:
                        AudienceShellViewModel.NDIFrameGrabMsInterval = settingsService.GetNDIFrameGrabMsInterval(MachineName);
                        break;

                    case SystemConfigKey.NDIFrameRateNumerator:
                        AudienceShellViewModel.NDIFrameRateNumerator = settingsService.GetNDIFrameRateNumerator(MachineName);
                        break;

                    case SystemConfigKey.AllianceHybridShowChromaTypeSelector:
                        AudienceShellViewModel.AllianceHybridShowChromaTypeSelector = settingsService.GetAllianceHybridShowChromaTypeSelector(MachineName);
                        break;

                    case SystemConfigKey.RealTimeScoringVerticalPositionSelector:
                        AudienceShellViewModel.RealTimeScoringVerticalPositionSelector = settingsService.GetRealTimeScoringVerticalPositionSelector(MachineName);
                        // The regions must be recomputed whenever the vertical position changes,
                        // exactly as in Initialize.
                        AudienceShellViewModel.AudienceDisplayRegions.SetAudienceDisplayRegions(AudienceShellViewModel.RealTimeScoringVerticalPositionSelector);
                        break;

                    case SystemConfigKey.AudienceAwardDisplayStyle:
                        AudienceShellViewModel.AudienceAwardDisplayStyleSelector = settingsService.GetAudienceAwardDisplayType(MachineName);
                        break;

                    case SystemConfigKey.AnimationRenderingSelector:
                        AudienceShellViewModel.AnimationRenderingSelector = settingsService.GetAnimationRenderingType(MachineName);
                        break;

                    case SystemConfigKey.ScreenDisplay:
                        AudienceShellViewModel.ScreenDisplay = settingsService.GetScreenDisplay(MachineName);
                        break;


                    case SystemConfigKey.BackgroundGreenScreenColor:
                        AudienceShellViewModel.BackgroundGreenScreenColor = settingsService.GetBackgroundGreenScreenColor(MachineName);
                        break;

                    case SystemConfigKey.AudienceBackgroundStyle:
                        AudienceShellViewModel.AudienceBackgroundStyle = settingsService.GetAudienceBackgroundStyle(MachineName);
                        break;

                    case SystemConfigKey.AutoTime:
                        AudienceShellViewModel.AutoTime = settingsService.AutoTime;
                        break;

                    case SystemConfigKey.TeleopTime:
                        AudienceShellViewModel.TeleopTime = settingsService.TeleopTime;
                        break;

                    case SystemConfigKey.BackgroundVideoMessage:
                        AudienceShellViewModel.BackgroundVideoMessage = settingsService.BackgroundVideoMessage;
                        break;

                    case SystemConfigKey.AudienceInspire:
                        break;

                    case SystemConfigKey.ShowRankingScoreSelector:
                        break;

                    case SystemConfigKey.AudienceCmpIsCenterDisplay:
                        break;

                    case SystemConfigKey.JWTUser:
                        break;

                    case SystemConfigKey.AudienceAwardsBackgroundUrl:
                        break;

                    case SystemConfigKey.AudienceAwardsBackgroundVideoMessage:
                        break;

                    case SystemConfigKey.AudienceOBSIntegrationEnabled:
                        break;

                    case SystemConfigKey.AudienceOBSIntegrationAddress:
                        break;

                    case SystemConfigKey.AudienceOBSIntegrationPassword:
                        break;
                }
                // Any successful pass, including a no-op key, counts as the REST service being
                // reachable again. Any exception from a settings read shows the banner instead.
                AudienceShellViewModel.RestAPIErrorVisibility = Visibility.Hidden;
            }
            catch (Exception)
            {
                AudienceShellViewModel.RestAPIErrorVisibility = Visibility.Visible;
            }
        }

      
        /// <summary>
        /// Builds the reply from the local master volume, mute state, network type and this
        /// assembly's file version. It plays a sound only when the caller asks for one.
        /// </summary>
        private void PingAudienceScreenEvent(bool playSound)
        {
            bool isMuted = AudioManager.GetMasterVolumeMute();
            int volume = AudioManager.GetMasterVolumeOf100();
            bool isUsingWiFi = NetworkManager.IsUsingWiFi();
            hubClient.AudienceScreenPingResponse(new AudiencePingResponse
            {
                UtcNow = DateTime.UtcNow,
                MachineName = this.MachineName,
                IsMuted = isMuted,
                Volume = volume,
                IsUsingWiFi = isUsingWiFi,
                Version = new System.Version(FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion)
            });
            if(playSound == true)
            {
                soundService.PlaySound(SoundInfoEnums.PingResponse);
            }
        }

        public void AudienceShellViewLoaded()
        {
            // Restores the position saved for this machine. Saving happens in Window_AllowDrag and
            // MoveToMonitor.
            this.SetAudienceDisplayWindowCoords(settingsService.GetAudienceWindowCoords(MachineName));
        }

        /// <summary>
        /// Applies saved coordinates only when their top-left corner lies inside the saved screen's
        /// working area, with the edges counted as inside. Otherwise the window is centred on that
        /// screen. If the screen number cannot be resolved, for example because that monitor is no
        /// longer attached, the window is centred on the primary screen.
        /// </summary>
        public void SetAudienceDisplayWindowCoords(AudienceWindowCoords coords)
        {
            // The first open window is treated as the audience window, here and in the other
            // positioning methods.
            Window w = Application.Current.Windows.OfType<Window>().FirstOrDefault();

            if (w == null)
                return;
            bool needDefault = false;
            if (!GetScreenNumber(coords.Screen, out object screenObject))
            {
                MoveToMonitor(1);
                return;
            }
            var screen = (System.Windows.Forms.Screen)screenObject;
            // For example, on a screen with working area Left 1920 and Width 1920, any Left from
            // 1920 to 3840 passes this check.
            if (coords.Left >= screen.WorkingArea.Left && coords.Left <= (screen.WorkingArea.Left + screen.WorkingArea.Width))
            {
                if (coords.Top >= screen.WorkingArea.Top && coords.Top <= (screen.WorkingArea.Top + screen.WorkingArea.Height))
                {
                    w.Left = coords.Left;
                    w.Top = coords.Top;
                }
                else
                {
                    needDefault = true;
                }
            }
            else
            {
                needDefault = true;
            }

            if (needDefault == true)
            {
                // The screen number is stored as a double and truncated here, so a value of 2.0
                // selects the first non-primary screen.
                MoveToMonitor((int)coords.Screen);
            }
        }

        private bool GetScreenNumber(double RequestedScreen, out object theScreen)
        {
            //the generic theScreen variable allows the actual service not to depend on System.Windows.Forms in the future.
            theScreen = null;

            try
            {
                //screen 1 is the primary, 2 and up are the other screens ordered by device name.  FirstOrDefault usage is in case no monitor is configured as the Primary display
                if (RequestedScreen == 1)
                {
                    theScreen = System.Windows.Forms.Screen.AllScreens.FirstOrDefault(a => a.Primary);
                    if (theScreen == null)
                    {
                        return false;
                    }
                }
                else
                {
                    // For example, RequestedScreen 3 picks index 1, the second non-primary screen
                    // by device name. A number below 2 that is not 1, or one past the last screen,
                    // makes the indexer throw; the catch below turns that into false.
                    theScreen = System.Windows.Forms.Screen.AllScreens.Where(a => !a.Primary).OrderBy(x => x.DeviceName).ToList()[((int)RequestedScreen) - 2];
                    if (theScreen == null)
                    {
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds which non-primary screen's working area contains the window's centre and reports
        /// it in GetScreenNumber's numbering. It returns false only when there is no window.
        /// </summary>
        private bool GetCurrentAudienceDisplayScreenNumber(out double ScreenNumber)
        {
            ScreenNumber = 1;

            Window w = Application.Current.Windows.OfType<Window>().FirstOrDefault();
            if (w == null)
                return false;

            List<System.Windows.Forms.Screen> screens = null;
            screens = System.Windows.Forms.Screen.AllScreens.Where(a => !a.Primary).OrderBy(x => x.DeviceName).ToList();
            if (screens == null)
                return false;

            // The centre is used rather than the corner so that a window straddling two monitors
            // is assigned to the one holding most of its middle.
            double audienceDisplayWindowHorizontalCenter = (w.Left + (w.Width / 2));
            double audienceDisplayWindowVerticalCenter = (w.Top + (w.Height / 2));
            // FindIndex returns -1 when no non-primary screen contains the centre, giving 1, which
            // is the primary screen number. Index 0 gives 2, matching GetScreenNumber's numbering.
            ScreenNumber = screens.FindIndex(a => audienceDisplayWindowHorizontalCenter >= a.WorkingArea.Left &&
                                                    audienceDisplayWindowHorizontalCenter <= a.WorkingArea.Right &&
                                                    audienceDisplayWindowVerticalCenter >= a.WorkingArea.Top &&
                                                    audienceDisplayWindowVerticalCenter <= a.WorkingArea.Bottom) + 2;
            return true;
        }

        public AudienceWindowCoords GetAudienceDisplayWindowCoords()
        {
            // Defaults are position 0,0 on screen 1 (the primary), which are returned unchanged
            // when no window is open.
            AudienceWindowCoords coords = new AudienceWindowCoords(0, 0, 1);

            Window w = Application.Current.Windows.OfType<Window>().FirstOrDefault();

            if (w == null)
                return coords;

            coords.Left = w.Left;
            coords.Top = w.Top;
            double screenNumber = 1;
            if (GetCurrentAudienceDisplayScreenNumber(out screenNumber) == true)
            {
                coords.Screen = screenNumber;
            }

            return coords;
        }

        /// <summary>
        /// Centres the window on the working area of the given screen number and then saves the
        /// resulting coordinates for this machine. If the screen cannot be resolved, nothing is
        /// moved or saved.
        /// </summary>
        public void MoveToMonitor(int monitor)
        {
            Window w = Application.Current.Windows.OfType<Window>().FirstOrDefault();
            if (w == null)
                return;

            if (!GetScreenNumber(monitor, out object screen))
            {
                return;
            }
            if (screen != null)
            {
                // For example, a working area with Left 1920 and Width 1920 has its centre at
                // 2880. An 800-wide window is then placed at Left 2480.
                var left = ((System.Windows.Forms.Screen)screen).WorkingArea.Left + ((System.Windows.Forms.Screen)screen).WorkingArea.Width / 2;
                var top = ((System.Windows.Forms.Screen)screen).WorkingArea.Top + ((System.Windows.Forms.Screen)screen).WorkingArea.Height / 2;

                w.Left = left - (w.Width / 2);
                w.Top = top - (w.Height / 2);
            }
            // Reads the position back through GetAudienceDisplayWindowCoords, so the saved screen
            // number is derived from where the window actually landed.
            settingsService.SetAudienceWindowCoords(MachineName, GetAudienceDisplayWindowCoords());
        }

        public void Close()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer path passes false, which disposes nothing. The hub client is released only
        /// through an explicit Dispose call.
        /// </summary>
        ~AudienceShellController()
        {
            Dispose(false);
        }

        /// <summary>
        /// When disposing is true, this releases the hub client that was injected into the
        /// constructor, so that client must not be used after this controller is disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if(disposing)
            {
                hubClient.Dispose();
            }
        }
    }
}
