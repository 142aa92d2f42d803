/*
 * Checks the field's network hardware and shows the results on the field-test screen, and it also
 * opens and closes that screen. OnOpenFieldTest creates a child Autofac scope and uses it to
 * resolve the screen's views into Prism regions. Close disposes that scope and removes the main
 * view. HardwareStatusRefresh pings every configured device in parallel and reads the arena E-stop
 * from the PLC service in the child scope. It then writes the results and a list of warnings into
 * the view's view model on the UI thread, and returns a summary. The game-generic controller is
 * linked back to this instance and is called on open, close and refresh.
 */
using RALVIDOR.Common.Base;

namespace RALVIDOR.FieldTest.Module.Controllers
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Media;
    using System.Collections.Generic;
    using Autofac;
    using Contract.Interfaces;
    using Autofac.Core;
    using RALVIDOR.FieldTest.Module.ViewModels;
    using RALVIDOR.FieldTest.Module.Views;
    using Prism.Regions;
    using RALVIDOR.Base.Enums;
    using RALVIDOR.Contract;
    using Base;
    using Microsoft.Extensions.Logging;
    using GameSpecific.S2022.Interfaces;
    using Infrastructure;
    using RALVIDOR.Common.Base;

    /// <summary>
    /// Owns the child lifetime scope that holds the field-test views. The scope exists from
    /// OnOpenFieldTest until Close, and HardwareStatusRefresh needs it to resolve the PLC service.
    /// </summary>
    public class FieldTestController : IFieldTestController
    {
        private readonly IRegionManager regionManager;
        private readonly ILogger logger;
        private readonly ILifetimeScope parentScope;
        /// <summary>
        /// Null until OnOpenFieldTest runs, and reset to null by Close, so the next open builds a
        /// fresh scope and fresh views.
        /// </summary>
        private ILifetimeScope childScope;

        readonly IMessageBoxService messageBox;
        readonly ISettingsDataService settingsDataService;
        /// <summary>
        /// Cached main view, set in OnOpenFieldTest. HardwareStatusRefresh reads its DataContext to
        /// reach the view model and skips all view-model updates while it is null.
        /// </summary>
        FrameworkElement fieldTestView;

        readonly IGameSpecificHubClient gameSpecificHubClient;


        /// <summary>
        /// Device addresses are read from the settings service once, in the constructor. Later
        /// refreshes ping these stored references and never read settings again. A null address
        /// would make its ping task throw, and the error would surface at Task.WhenAll.
        /// </summary>
        readonly IPAddress FieldHardwareIp_SmartRouter;
        readonly IPAddress FieldHardwareIp_Router;
        readonly IPAddress FieldHardwareIp_Switch;
        readonly IPAddress FieldHardwareIp_AP;
        readonly IPAddress FieldHardwareIp_PLC;
        readonly IPAddress FieldHardwareIp_ArenaStack;
        readonly IPAddress FieldHardwareIp_Blue_Stratix8000;
        readonly IPAddress FieldHardwareIp_Blue_Stratix5400;
        readonly IPAddress FieldHardwareIp_Blue_ArmorBlock;
        readonly IPAddress FieldHardwareIp_Red_Stratix8000;
        readonly IPAddress FieldHardwareIp_Red_Stratix5400;
        readonly IPAddress FieldHardwareIp_Red_ArmorBlock;
        readonly IPAddress FieldHardwareIp_Spare_Stratix8000;
        readonly IPAddress FieldHardwareIp_Spare_Stratix5400;
        readonly IPAddress FieldHardwareIp_Spare_ArmorBlock;

        public IFieldTestGameGenericController GameGenericController { get; set; }

        public FieldTestController(
            IFieldTestGameGenericController gameGenericControllerParam,
            ISettingsWithNotifyDataService settingsDataServiceParam,
            IRegionManager regionManagerParam,
            IMessageBoxService messageBoxParam,
            ILogger<FieldTestController> loggerParam,
            ILifetimeScope scopeParam,
            IGameSpecificHubClient gameSpecificHubClientParam
            )
        {
            settingsDataService = settingsDataServiceParam;
            GameGenericController = gameGenericControllerParam;
            // Gives the game-generic controller a reference back to this controller, so the two
            // can call each other.
            GameGenericController.FieldTestController = this;

            this.regionManager = regionManagerParam;
            this.messageBox = messageBoxParam;
            logger = loggerParam;
            parentScope = scopeParam;
            this.gameSpecificHubClient = gameSpecificHubClientParam;

            FieldHardwareIp_SmartRouter = settingsDataService.IP_SmartRouter;
            FieldHardwareIp_Router = settingsDataService.IP_Router;
            FieldHardwareIp_Switch = settingsDataService.IP_ScoreSwitch;
            FieldHardwareIp_AP = settingsDataService.IP_AccessPoint;
            FieldHardwareIp_PLC = settingsDataService.IP_PLC;
            FieldHardwareIp_ArenaStack = settingsDataService.IP_ArenaStack;

            FieldHardwareIp_Blue_Stratix8000 = settingsDataService.IP_BlueStratix8000;
            FieldHardwareIp_Blue_Stratix5400 = settingsDataService.IP_BlueStratix5400;
            FieldHardwareIp_Blue_ArmorBlock = settingsDataService.IP_BlueArmorBlock;

            FieldHardwareIp_Red_Stratix8000 = settingsDataService.IP_RedStratix8000;
            FieldHardwareIp_Red_Stratix5400 = settingsDataService.IP_RedStratix5400;
            FieldHardwareIp_Red_ArmorBlock = settingsDataService.IP_RedArmorBlock;

            FieldHardwareIp_Spare_Stratix8000 = settingsDataService.IP_SpareStratix8000;
            FieldHardwareIp_Spare_Stratix5400 = settingsDataService.IP_SpareStratix5400;
            FieldHardwareIp_Spare_ArmorBlock = settingsDataService.IP_SpareArmorBlock;
        }

        /// <summary>
        /// Tears down in this order: game-generic controller first, then the main view, then the
        /// child scope. Disposing the scope releases the views that were resolved from it.
        /// </summary>
        public void Close()
        {
            GameGenericController.Close();

            var viewRegion = regionManager.Regions["MainRegion"];
            // Views are looked up by the type's full name, the same key OnOpenFieldTest registers
            // them under. A missing view is skipped.
            var viewObject = viewRegion.GetView(typeof(FieldTest).FullName);
            if (viewObject != null)
            {
                viewRegion.Remove(viewObject);
            }

            if (childScope != null)
            {
                childScope.Dispose();
                // Clearing the field lets the next OnOpenFieldTest create a new scope instead of
                // reusing a disposed one.
                childScope = null;
            }
            GC.Collect();
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// Safe to call repeatedly. It reuses an existing scope and reuses any view already
        /// registered under its type-name key, so each region holds at most one instance of each
        /// view.
        /// </summary>
        public void OnOpenFieldTest()
        {
            logger.LogInformation("FieldTest OnOpenFieldTest() Begin");

            if (childScope == null)
            {
                childScope = parentScope.BeginLifetimeScope();
            }

            var viewRegion = regionManager.Regions["MainRegion"];

            fieldTestView = (FrameworkElement)viewRegion.GetView(typeof(FieldTest).FullName);
            if (fieldTestView == null)
            {
                // Resolved from the child scope, not the parent, so Close can release the view by
                // disposing that scope.
                fieldTestView = childScope.Resolve<FieldTest>();
                viewRegion.Add(fieldTestView, typeof(FieldTest).FullName);
            }

            var lightsAndSignsRegion = regionManager.Regions["FieldTest_LightsAndSignsRegion"];
            var lightsAndSignsView = lightsAndSignsRegion.GetView(typeof(FieldLightsAndSigns).FullName);
            if (lightsAndSignsView == null)
            {
                lightsAndSignsView = childScope.Resolve<FieldLightsAndSigns>();
                lightsAndSignsRegion.Add(lightsAndSignsView, typeof(FieldLightsAndSigns).FullName);
            }

            // call once because may need view updated from the event being
            // attached -> which has already happened vs (FieldLightsAndSigns() viewmodel ctor) until the event is
            // raised from subscribing to the event from the ralvidor service via the refresh tick packet
            // that is before viewmodel gets loaded the first time.
            GameGenericController.OnOpenFieldTest();

            var networkCommunicationRegion = regionManager.Regions["FieldTest_NetworkCommunicationRegion"];
            var networkCommunicationView = networkCommunicationRegion.GetView(typeof(NetworkCommunication).FullName);
            if (networkCommunicationView == null)
            {
                networkCommunicationView = childScope.Resolve<NetworkCommunication>();
                networkCommunicationRegion.Add(networkCommunicationView, typeof(NetworkCommunication).FullName);
            }

            // Brings the field-test view to the front of the main region, whether it was just
            // added or already there.
            viewRegion.Activate(fieldTestView);

            logger.LogInformation("FieldTest OnOpenFieldTest() End");
        }

        /// <summary>
        /// Starts one task per device ping plus one task for the game-specific checks, waits for
        /// all of them, and reads the E-stop only if the PLC answered. It then updates the view
        /// model and warnings on the dispatcher. The busy indicator is turned on here and turned
        /// off at the end of that dispatcher callback.
        /// </summary>
        public async Task<FieldHardwareStatus> HardwareStatusRefresh()
        {
            messageBox.ShowBusy(true);
            (Application.Current.MainWindow as IShellView).ShowBusy = true;

            var netConfigServiceTimedout = false;

            var blueStratix = false;
            var blueArmor = false;
            var redStratix = false;
            var redArmor = false;
            var spareStratix = false;
            var spareArmor = false;

            var smartRouter = false;
            var fieldRouter = false;
            var fieldSwitch = false;
            var fieldAP = false;
            var fieldPLC = false;
            var fieldStack = false; // arena

            var arenaEstopPressed = false;
            var scoreSwitchStatus = new ScoreSwitchStatus();
            var gameSpecificWarnings = new List<FieldWarning>();

            // Each task writes its result into a captured local. The locals are read only after
            // Task.WhenAll, so every write has finished before the values are used.
            var t6 = Task.Run(async () => smartRouter = await NetworkUtility.PingAddressAsync(FieldHardwareIp_SmartRouter.ToString()));
            var t7 = Task.Run(async () => fieldRouter = await NetworkUtility.PingAddressAsync(FieldHardwareIp_Router.ToString()));
            var t8 = Task.Run(async () => fieldSwitch = await NetworkUtility.PingAddressAsync(FieldHardwareIp_Switch.ToString()));
            var t9 = Task.Run(async () => fieldAP = await NetworkUtility.PingAddressAsync(FieldHardwareIp_AP.ToString()));
            var t10 = Task.Run(async () => fieldPLC = await NetworkUtility.PingAddressAsync(FieldHardwareIp_PLC.ToString()));
            var t11 = Task.Run(async () => fieldStack = await NetworkUtility.PingAddressAsync(FieldHardwareIp_ArenaStack.ToString()));

            //Blue Armor IO
            var t13 = Task.Run(async () => blueArmor = await NetworkUtility.PingAddressAsync(FieldHardwareIp_Blue_ArmorBlock.ToString()));
            //Red Armor IO
            var t14 = Task.Run(async () => redArmor = await NetworkUtility.PingAddressAsync(FieldHardwareIp_Red_ArmorBlock.ToString()));
            //Spare Armor IO
            var t15 = Task.Run(async () => spareArmor = await NetworkUtility.PingAddressAsync(FieldHardwareIp_Spare_ArmorBlock.ToString()));

            //Blue Stratix 8000 -or- 5400 - HMI not used IP
            var t16 = Task.Run(async () =>
            {
                // A controller counts as present if either of its two addresses answers. For
                // example, if the 8000 address times out and the 5400 address replies, blueStratix
                // ends up true. The second ping runs only after the first one fails.
                blueStratix = await NetworkUtility.PingAddressAsync(FieldHardwareIp_Blue_Stratix8000.ToString());

                if (!blueStratix)
                {
                    blueStratix = await NetworkUtility.PingAddressAsync(FieldHardwareIp_Blue_Stratix5400.ToString());
                }
            });

            //Red Stratix 8000 -or- 5400 - HMI not used IP
            var t17 = Task.Run(async () =>
            {
                redStratix = await NetworkUtility.PingAddressAsync(FieldHardwareIp_Red_Stratix8000.ToString());
                if (!redStratix)
                {
                    redStratix = await NetworkUtility.PingAddressAsync(FieldHardwareIp_Red_Stratix5400.ToString());
                }
            });

            //Spare Stratix 8000 -or- 5400 - HMI not used IP
            var t18 = Task.Run(async () =>
            {
                spareStratix = await NetworkUtility.PingAddressAsync(FieldHardwareIp_Spare_Stratix8000.ToString());
                if (!spareStratix)
                {
                    spareStratix = await NetworkUtility.PingAddressAsync(FieldHardwareIp_Spare_Stratix5400.ToString());
                }
            });

            // Game-specific warnings come from the game-generic controller and are appended after
            // the built-in warnings.
            var t20 = Task.Run(async () => gameSpecificWarnings = await GameGenericController.HardwareStatusRefresh());

            // Checked synchronously while the ping tasks are already running.
            var firewallEnabled = NetworkUtility.GetFirewallStatus();

            var spareSccLocation = settingsDataService.AuxSCCConfig;

            var tasks = new[] { t6, t7, t8, t9, t10, t11, t13, t14, t15, t16, t17, t18, t20 };

            // Every task must finish before any result is used. An exception in any task is
            // rethrown here, and the view model is then not updated.
            await Task.WhenAll(tasks);

            if (fieldPLC)
            {
                // Uses childScope, which is set only by OnOpenFieldTest. This path therefore needs
                // the screen to have been opened, and not closed since. It is reached only when
                // the PLC answered the ping.
                var matchPlc = childScope.Resolve<IMatchPLCService>();

                arenaEstopPressed = matchPlc.ArenaEStop;
            }

            // The view model is bound to WPF controls, so its properties and collections are
            // changed on the UI dispatcher rather than on the thread pool.
            await Application.Current.Dispatcher.InvokeAsync(() =>
            {
                // Without a cached view, all status and warning updates are skipped, but the busy
                // indicator below is still cleared.
                if (fieldTestView != null)
                {
                    var vm = (FieldTestViewModel)fieldTestView.DataContext;
                    vm.Hardware_Field_SmartRouter = smartRouter;
                    vm.Hardware_Field_Router = fieldRouter;
                    vm.Hardware_Field_Switch = fieldSwitch;
                    vm.Hardware_Field_AP = fieldAP;
                    vm.Hardware_Field_PLC = fieldPLC;
                    vm.Hardware_Field_ArenaStack = fieldStack;

                    vm.Hardware_Blue_IO = blueArmor;
                    vm.Hardware_Blue_SCC = blueStratix;

                    vm.Hardware_Red_IO = redArmor;
                    vm.Hardware_Red_SCC = redStratix;

                    vm.Hardware_Spare_SCC = spareStratix;
                    vm.Hardware_Spare_IO = spareArmor;

                    // The spare controller can stand in for one alliance, so that alliance shows
                    // as present if either its own devices or the spare's answer. For example,
                    // with RedSpare, redStratix false and spareStratix true, Hardware_Red_SCC
                    // becomes true. An unrecognised setting throws, and the exception reaches the
                    // caller through the awaited dispatcher call.
                    switch (spareSccLocation)
                    {
                        case AuxSCCConfigType.NotInUse:
                            break;
                        case AuxSCCConfigType.RedSpare:
                            vm.Hardware_Red_SCC = redStratix | spareStratix;
                            vm.Hardware_Red_IO = redArmor | spareArmor;
                            break;
                        case AuxSCCConfigType.BlueSpare:
                            vm.Hardware_Blue_SCC = blueStratix | spareStratix;
                            vm.Hardware_Blue_IO = blueArmor | spareArmor;
                            break;
                        default:
                            throw new Exception($"Unknown {nameof(AuxSCCConfigType)}: '{spareSccLocation:G}'");
                    }

                    // The list is rebuilt on every refresh, so warnings from an earlier run do not
                    // pile up.
                    vm.FieldWarnings.Clear();
                    if (arenaEstopPressed)
                        vm.FieldWarnings.Add(new FieldWarning
                        {
                            Text = "Arena E-Stop has been pressed",
                            Tooltip = "Arena E-Stop has been pressed; field has been disabled.",
                            TextColor = Brushes.Red,
                            BackgroundColor = Brushes.Yellow
                        });
                    if (firewallEnabled)
                        vm.FieldWarnings.Add(new FieldWarning
                        {
                            Text = "Machine Firewall enabled",
                            Tooltip = "Machine Firewall is on, use caution!",
                            TextColor = Brushes.White,
                            BackgroundColor = Brushes.Red
                        });

                    // These two warnings fire whenever a spare device answers, whatever the spare
                    // configuration says.
                    if (spareStratix)
                        vm.FieldWarnings.Add(new FieldWarning
                        {
                            Text = "Spare SCC found",
                            Tooltip = "Spare SCC found on network - use Settings to verify configuration!",
                            TextColor = Brushes.White,
                            BackgroundColor = Brushes.LightCoral
                        });

                    if (spareArmor)
                        vm.FieldWarnings.Add(new FieldWarning
                        {
                            Text = "Spare I/O found",
                            Tooltip = "Spare I/O found on network - use Settings to verify configuration!",
                            TextColor = Brushes.Black,
                            BackgroundColor = Brushes.MediumSpringGreen
                        });

                    if (netConfigServiceTimedout || scoreSwitchStatus == null)
                    {
                        messageBox.ShowWarning("Network Service Timed Out for Score Switch", MessageBoxButton.OK);
                    }
                    else
                    {
                        try
                        {
                            var allInterfaces = scoreSwitchStatus.AllInterfaces.ToList();

                            //
                            // Access Point Wrong Port Warning
                            //
                            {
                                // Counts the switch interfaces that have the access point as their
                                // device and report Connected.
                                var sourceDeviceCount =
                                    allInterfaces.Count(x =>
                                        x.ConnectionDevice == ScoreSwitchElementTypes.AccessPoint &&
                                        x.Status == ScoreSwitchStatusTypes.Connected);

                                // Exactly one switch port should report the access point as
                                // connected. A count of zero, or of two or more, raises the
                                // warning, but only while the access point answers a ping.
                                var showWrongPortWarning_AP = fieldAP && sourceDeviceCount != 1;

                                if (showWrongPortWarning_AP)
                                    vm.FieldWarnings.Add(new FieldWarning
                                    {
                                        Text = "Access Point Wrong Port",
                                        Tooltip = "Access point is plugged into the wrong port!",
                                        TextColor = Brushes.White,
                                        BackgroundColor = Brushes.Purple
                                    });
                            }

                            {
                                var showPrimaryServerWarning = false;

                                if (showPrimaryServerWarning)
                                    vm.FieldWarnings.Add(new FieldWarning
                                    {
                                        Text = "Secondary Server found",
                                        Tooltip = "Secondary server found on network - use Settings to verify configuration!",
                                        TextColor = Brushes.White,
                                        BackgroundColor = Brushes.DeepPink
                                    });
                            }
                        }
                        catch (Exception e)
                        {
                            // sometime the Node not found exception might be headed this way?
                        }
                    }

                    // Each game-specific warning is copied into a new FieldWarning with the same
                    // text, tooltip and colours. They come after the built-in warnings in the
                    // displayed order.
                    foreach (var fieldWarning in gameSpecificWarnings)
                    {
                        vm.FieldWarnings.Add(new FieldWarning
                        {
                            Text = fieldWarning.Text,
                            Tooltip = fieldWarning.Tooltip,
                            TextColor = fieldWarning.TextColor,
                            BackgroundColor = fieldWarning.BackgroundColor
                        });
                    }

                    // Set only after every warning has been added, so it matches the final list.
                    vm.AnyWarnings = vm.FieldWarnings.Any();
                }

                messageBox.ShowBusy(false);
                (Application.Current.MainWindow as IShellView).ShowBusy = false;
            });

            // The returned summary carries only the PLC, access point, routers, switch, and red
            // and blue controller results. The view model receives the full set.
            return new FieldHardwareStatus
            {
                FieldPLC = fieldPLC,
                FieldAP = fieldAP,
                SmartRouter = smartRouter,
                FieldRouter = fieldRouter,
                FieldSwitch = fieldSwitch,
                RedStratix = redStratix,
                BlueStratix = blueStratix
            };
        }
    }
}
