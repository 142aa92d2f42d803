/*
 * Runs the settings screen of a Prism/WPF shell. It places the settings root and each tab view
 * into named regions, resolving them from a child Autofac lifetime scope, refreshes a tab's view
 * model when that tab is activated, and removes the views and disposes the scope on Close. Most
 * operations follow one sequence: store the user's choices in the settings service on the UI
 * thread, raise the busy state on both the message box service and the main window, run a
 * BackgroundWorker, and in its completion handler find the tab view by region and type name, push
 * the result into its view model, clear the busy state and report any error. Match, system and
 * rankings services come from factories called on each use with the current field type and the
 * primary field URI fixed at construction. A separate routine collects processor, machine,
 * operating system, monitor and adapter details through WMI, the registry and
 * System.Net.NetworkInformation and writes them to a text file.
 */
using Autofac;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Infrastructure;
using RALVIDOR.Settings.Module.Interfaces;
using RALVIDOR.Settings.Module.ViewModels;
using RALVIDOR.Settings.Module.Views;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Prism.Ioc;

namespace RALVIDOR.Settings.Module.Controllers
{
    /// <summary>
    /// Views are registered and looked up under typeof(View).FullName, so every lookup here must
    /// use the same key that OnOpenSettings used when adding the view. Completion and progress
    /// handlers write to view models and dialogs. They rely on BackgroundWorker raising those
    /// events on the thread that called RunWorkerAsync when that thread has a synchronization
    /// context, which is the case for calls made from the WPF UI thread.
    /// </summary>
    public class SettingsController : BindableBase, ISettingsController, IController
    {
        /// <summary>
        /// Checked by Authorized and AuthorizedFTA before they prompt. OnOpenSettings resets it to
        /// false on every open, and no method in this class sets it to true.
        /// </summary>
        private bool settingsUnlocked;
        /// <summary>
        /// Declared as the base settings interface. The constructor assigns the notifying variant
        /// to it, so that parameter type must convert implicitly to this one.
        /// </summary>
        private ISettingsDataService settingsService;
        private ISettingsGameGenericController gameGenericController;
        /// <summary>
        /// The three factories are called again on every use with the field type and
        /// primaryFieldUri. A change made through SetFieldTypeConfig therefore reaches the very
        /// next service call without rebuilding this controller.
        /// </summary>
        private Func<FieldTypes, Uri, ISystemBaseDataService> systemService;
        private Func<FieldTypes, Uri, IMatchDataService> matchService;
        private Func<FieldTypes, Uri, IRankingsDataService> rankingsService;
        private IMessageBoxService messageBox;
        private IPromptBoxService promptBox;
        private IRegionManager regionManager;
        private ILogger logger;
        /// <summary>
        /// Injected scope. OnOpenSettings derives childScope from it, and several DoWork handlers
        /// open a short-lived scope from it inside a using block.
        /// </summary>
        private ILifetimeScope parentScope;
        /// <summary>
        /// Owns the views that OnOpenSettings resolves. It is created on the first open, reused by
        /// later opens, and disposed and set to null in Close, so the next open starts with a fresh
        /// scope.
        /// </summary>
        private ILifetimeScope childScope;
        /// <summary>
        /// Root settings view hosted in MainRegion. OnOpenSettings activates it only after every
        /// tab view has been placed.
        /// </summary>
        private FrameworkElement navigation;
        /// <summary>
        /// Displays tab view. It is set by OnOpenSettings and re-read from its region by
        /// onTabActivate_Displays.
        /// </summary>
        private FrameworkElement displayNavigation;
        /// <summary>
        /// Gateway that getWinNetStatus_doWork looks for when it picks the adapter to report. An
        /// adapter whose gateways do not include this address is never chosen.
        /// </summary>
        private static readonly IPAddress defaultGatewayAddress = IPAddress.Parse("10.0.100.1");

        /// <summary>
        /// Kept in a field because restartRalvidorServices_doWork reports progress through it. Each
        /// RestartRalvidorServices call replaces it with a new worker.
        /// </summary>
        private BackgroundWorker restartRalvidorServicesBackgroundWorker;
        /// <summary>
        /// The same instance lives as long as the controller. The SmartRouter_PossibleProfiles
        /// setter refills it in place, so anything bound to it keeps its reference.
        /// </summary>
        private ObservableCollection<string> smartRouter_possibleProfiles = new ObservableCollection<string>();
        /// <summary>
        /// Built once in the constructor from PrimaryFieldConnectionString. A later change to that
        /// setting is not seen by this instance.
        /// </summary>
        private Uri primaryFieldUri;


        public SettingsController(ISettingsWithNotifyDataService settingsServiceParam, ISettingsGameGenericController gameGenricControllerParam, Func<FieldTypes, Uri, ISystemBaseDataService> systemServiceParam, Func<FieldTypes, Uri, IMatchDataService> matchServiceParam, Func<FieldTypes, Uri, IRankingsDataService> rankingsServiceParam, IMessageBoxService messageBoxServiceParam, IPromptBoxService promptBoxParam, IRegionManager regionManagerParam, ILogger<SettingsController> loggerParam, ILifetimeScope scopeParam)
        {
            settingsService = settingsServiceParam;
            gameGenericController = gameGenricControllerParam;
            systemService = systemServiceParam;
            matchService = matchServiceParam;
            rankingsService = rankingsServiceParam;
            messageBox = messageBoxServiceParam;
            promptBox = promptBoxParam;
            regionManager = regionManagerParam;
            logger = loggerParam;
            parentScope = scopeParam;
            primaryFieldUri = new Uri($"http://{settingsService.PrimaryFieldConnectionString}");
        }


        /// <summary>
        /// Reverses part of OnOpenSettings. It removes the displays view from its drill region and
        /// the settings root from MainRegion, each only if present, and then disposes the child
        /// scope. Every step checks for null first, so a second call, or a call before any open,
        /// does nothing harmful.
        /// </summary>
        public void Close()
        {
            IRegion displayDrillRegion = (IRegion)regionManager.Regions["Settings_DisplaysRegion"];
            object displayView = displayDrillRegion.GetView(typeof(DisplaysConfig).FullName);
            if (displayView != null) { displayDrillRegion.Remove(displayView); }

            IRegion mainRegion = regionManager.Regions["MainRegion"];
            object view = mainRegion.GetView(typeof(RALVIDORSettings).FullName);
            if (view != null) { mainRegion.Remove(view); }

            // Disposing the scope also disposes the disposable components resolved from it.
            // Setting the field to null makes OnOpenSettings begin a new scope next time.
            if (childScope != null)
            {
                childScope.Dispose();
                childScope = null;
            }

            GC.Collect();
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// Builds or reuses every settings view. For each region it asks for an existing view by
        /// type name and resolves and adds a new one only when none is found, so reopening does not
        /// duplicate views. The network status and network config tabs are refreshed immediately,
        /// and network config also starts a background load of the stored values. The child scope
        /// must exist before the first Resolve, and MainRegion is activated last so the root
        /// appears with its tabs already in place.
        /// </summary>
        public void OnOpenSettings()
        {
            logger.LogInformation("Settings OnOpenSettings() Begin");

            // Reused across opens until Close disposes it.
            if (childScope == null)
            {
                 childScope = parentScope.BeginLifetimeScope();
            }

            IRegion mainRegion = regionManager.Regions["MainRegion"];
            // Stored in the field so that the final Activate call uses this exact instance,
            // whether it was found in the region or newly resolved.
            navigation = (FrameworkElement)mainRegion.GetView(typeof(RALVIDORSettings).FullName);
            if (navigation == null)
            {
                navigation = childScope.Resolve<RALVIDORSettings>();
                mainRegion.Add(navigation, typeof(RALVIDORSettings).FullName);
            }


            // Each tab below follows the same find-or-resolve step against its own named drill
            // region.
            IRegion statusDrillRegion = (IRegion)regionManager.Regions["Settings_NetworkStatusRegion"];
            FrameworkElement statusView = (FrameworkElement)statusDrillRegion.GetView(typeof(NetworkStatus).FullName);
            if (statusView == null)
            {
                statusView = childScope.Resolve<NetworkStatus>();
                statusDrillRegion.Add(statusView, typeof(NetworkStatus).FullName);
            }
            ((NetworkStatusViewModel)statusView.DataContext).TabActivated();


            IRegion networkConfigDrillRegion = (IRegion)regionManager.Regions["Settings_NetworkConfigRegion"];
            FrameworkElement networkConfigView = (FrameworkElement)networkConfigDrillRegion.GetView(typeof(NetworkConfig).FullName);
            if (networkConfigView == null)
            {
                networkConfigView = childScope.Resolve<NetworkConfig>();
                networkConfigDrillRegion.Add(networkConfigView, typeof(NetworkConfig).FullName);
            }
            ((NetworkConfigViewModel)networkConfigView.DataContext).TabActivated();
            // Starts a BackgroundWorker and returns at once. The stored values reach the view
            // model later, in netConfigLoadValues_RunWorkerCompleted.
            NetworkConfig_LoadInitialValues();


            IRegion syncDrillRegion = (IRegion)regionManager.Regions["Settings_SyncConfigRegion"];
            FrameworkElement syncView = (FrameworkElement)syncDrillRegion.GetView(typeof(SyncConfig).FullName);
            if (syncView == null)
            {
                syncView = childScope.Resolve<SyncConfig>();
                syncDrillRegion.Add(syncView, typeof(SyncConfig).FullName);
            }

            
            IRegion multifieldConfigDrillRegion = (IRegion)regionManager.Regions["Settings_MultiFieldConfigRegion"];
            FrameworkElement multifieldConfigView = (FrameworkElement)multifieldConfigDrillRegion.GetView(typeof(MultiFieldConfig).FullName);
            if (multifieldConfigView == null)
            {
                multifieldConfigView = childScope.Resolve<MultiFieldConfig>();
                multifieldConfigDrillRegion.Add(multifieldConfigView, typeof(MultiFieldConfig).FullName);
            }


            IRegion backupConfigDrillRegion = (IRegion)regionManager.Regions["Settings_BackupConfigRegion"];
            FrameworkElement backupConfigView = (FrameworkElement)backupConfigDrillRegion.GetView(typeof(BackupConfig).FullName);
            if (backupConfigView == null)
            {
                backupConfigView = childScope.Resolve<BackupConfig>();
                backupConfigDrillRegion.Add(backupConfigView, typeof(BackupConfig).FullName);
            }


            IRegion hardwareConfigDrillRegion = (IRegion)regionManager.Regions["Settings_HardwareConfigRegion"];
            FrameworkElement hardwareConfigView = (FrameworkElement)hardwareConfigDrillRegion.GetView(typeof(HardwareConfig).FullName);
            if (hardwareConfigView == null)
            {
                hardwareConfigView = childScope.Resolve<HardwareConfig>();
                hardwareConfigDrillRegion.Add(hardwareConfigView, typeof(HardwareConfig).FullName);
            }


            IRegion dataConfigDrillRegion = (IRegion)regionManager.Regions["Settings_DataConfigRegion"];
            FrameworkElement dataConfigView = (FrameworkElement)dataConfigDrillRegion.GetView(typeof(DataConfig).FullName);
            if (dataConfigView == null)
            {
                dataConfigView = childScope.Resolve<DataConfig>();
                dataConfigDrillRegion.Add(dataConfigView, typeof(DataConfig).FullName);
            }


            IRegion displayDrillRegion = (IRegion)regionManager.Regions["Settings_DisplaysRegion"];
            // Kept in the field; onTabActivate_Displays reads it again from the region.
            displayNavigation = (FrameworkElement)displayDrillRegion.GetView(typeof(DisplaysConfig).FullName);
            if (displayNavigation == null)
            {
                displayNavigation = childScope.Resolve<DisplaysConfig>();
                displayDrillRegion.Add(displayNavigation, typeof(DisplaysConfig).FullName);
            }


            IRegion audienceDisplayDrillRegion = (IRegion)regionManager.Regions["Displays_AudienceDisplayRegion"];
            // This region hosts a view type from another module, registered under that type's full
            // name like the rest.
            FrameworkElement audienceDisplayView = (FrameworkElement)audienceDisplayDrillRegion.GetView(typeof(FieldTest.Module.Views.NetworkCommunication).FullName);
            if (audienceDisplayView == null)
            {
                audienceDisplayView = childScope.Resolve<FieldTest.Module.Views.NetworkCommunication>();
                audienceDisplayDrillRegion.Add(audienceDisplayView, typeof(FieldTest.Module.Views.NetworkCommunication).FullName);
            }


            IRegion teamSignDrillRegion = (IRegion)regionManager.Regions["Displays_TeamSignRegion"];
            FrameworkElement teamSignView = (FrameworkElement)teamSignDrillRegion.GetView(typeof(TeamSignConfig).FullName);
            if (teamSignView == null)
            {
                teamSignView = childScope.Resolve<TeamSignConfig>();
                teamSignDrillRegion.Add(teamSignView, typeof(TeamSignConfig).FullName);
            }


            // Re-locks on every open, so a user who passed a prompt during an earlier session is
            // asked again.
            settingsUnlocked = false;

            mainRegion.Activate(navigation);


            logger.LogInformation("Settings OnOpenSettings() End");
        }

        /// <summary>
        /// Refreshes the status tab only when its view is registered. Before OnOpenSettings has
        /// run, this does nothing.
        /// </summary>
        public void onTabActivate_NetworkStatus()
        {
            var networkStatusDrillRegion = (IRegion)regionManager.Regions["Settings_NetworkStatusRegion"];
            FrameworkElement networkStatusView = (FrameworkElement)networkStatusDrillRegion.GetView(typeof(NetworkStatus).FullName);
            if (networkStatusView != null)
            {
                ((NetworkStatusViewModel)networkStatusView.DataContext).TabActivated();
            }
        }

        /// <summary>
        /// Refreshes the view model and then reloads the stored values in the background. The
        /// off-season message is shown on every activation, even when the view is missing.
        /// </summary>
        public void onTabActivate_NetworkConfig()
        {
            var networkConfigDrillRegion = (IRegion)regionManager.Regions["Settings_NetworkConfigRegion"];
            FrameworkElement networkConfigView = (FrameworkElement)networkConfigDrillRegion.GetView(typeof(NetworkConfig).FullName);
            if (networkConfigView != null)
            {
                ((NetworkConfigViewModel)networkConfigView.DataContext).TabActivated();
                NetworkConfig_LoadInitialValues();
            }

            partiallyUnavailableInOffSeasonWarning();
        }

        /// <summary>
        /// The sync tab is usable only when this machine's field type is Primary. In that case the
        /// view is enabled and refreshed. For any other type it is disabled and TabActivated is
        /// skipped, so it keeps whatever it last showed.
        /// </summary>
        public void onTabActivate_Sync()
        {
            SyncConfigViewModel syncViewModel = null;

            var syncDrillRegion = (IRegion)regionManager.Regions["Settings_SyncConfigRegion"];
            UserControl syncView = (UserControl)syncDrillRegion.GetView(typeof(SyncConfig).FullName);
            if (syncView != null)
            {
                syncViewModel = (SyncConfigViewModel)syncView.DataContext;

                // Field type is read from settings on each activation, so a change to it takes
                // effect the next time the tab is opened.
                if (GetFieldTypeConfig() == FieldTypes.Primary)
                {
                    syncView.IsEnabled = true;
                    syncViewModel.TabActivated();
                }
                else
                {
                    syncView.IsEnabled = false;
                }

            }

            partiallyUnavailableInOffSeasonWarning();
        }

        /// <summary>
        /// Uses the same Primary-only gating as the sync tab. It then copies the active event's
        /// code into the view model when an event is active. The system service factory is called
        /// twice here, once for the check and once to read the code.
        /// </summary>
        public void onTabActivate_Backup()
        {
            BackupConfigViewModel syncViewModel = null;
            var syncDrillRegion = (IRegion)regionManager.Regions["Settings_BackupConfigRegion"];
            UserControl syncView = (UserControl)syncDrillRegion.GetView(typeof(BackupConfig).FullName);
            if (syncView != null)
            {
                syncViewModel = (BackupConfigViewModel)syncView.DataContext;

                if (GetFieldTypeConfig() == FieldTypes.Primary)
                {
                    syncView.IsEnabled = true;
                    syncViewModel.TabActivated();
                }
                else
                {
                    syncView.IsEnabled = false;
                }
            }
            syncViewModel = (BackupConfigViewModel)syncView.DataContext;
            if (systemService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveEvent)
            {
                syncViewModel.CurrentlyActiveEventCode = systemService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveEventCode;
            }
        }

        /// <summary>
        /// Refreshes the view model and then overwrites its selections with the stored settings.
        /// The SCC switch type is the exception: it is always set to InternalRouter here, whatever
        /// is stored. The off-season message appears only when the view exists.
        /// </summary>
        public void onTabActivate_Hardware()
        {
            var hardwareDrillRegion = (IRegion)regionManager.Regions["Settings_HardwareConfigRegion"];
            FrameworkElement hardwareView = (FrameworkElement)hardwareDrillRegion.GetView(typeof(HardwareConfig).FullName);
            if (hardwareView != null)
            {
                HardwareConfigViewModel viewModel = (HardwareConfigViewModel)hardwareView.DataContext;
                viewModel.TabActivated();
                viewModel.FieldAPType = settingsService.FieldAPType;
                viewModel.RouterType = settingsService.RouterType;
                viewModel.TeamSignHWType = settingsService.TeamSignHWType;
                viewModel.TeamSignTimeFormat = settingsService.TeamSignTimeFormat;
                // Fixed value, not read from settings.
                viewModel.SCCSwitchType = SCCSwitchTypes.InternalRouter;

                partiallyUnavailableInOffSeasonWarning();
            }
        }

        /// <summary>
        /// Primary-only like the sync tab. On a Primary field it also starts
        /// DataTab_LoadInitialValues, whose completion handler fills in the event, schedule and
        /// ranking counts.
        /// </summary>
        public void onTabActivate_Data()
        {
            DataConfigViewModel syncViewModel = null;     
            var syncDrillRegion = (IRegion)regionManager.Regions["Settings_DataConfigRegion"];
            UserControl syncView = (UserControl)syncDrillRegion.GetView(typeof(DataConfig).FullName);
            if (syncView != null)
            {
                syncViewModel = (DataConfigViewModel)syncView.DataContext;

                if (GetFieldTypeConfig() == FieldTypes.Primary)
                {
                    syncView.IsEnabled = true;
                    syncViewModel.TabActivated();
                    DataTab_LoadInitialValues();
                }
                else
                {
                    syncView.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Reads the displays view again into displayNavigation, enables it and refreshes it. It
        /// then enables the nested audience display view and finally shows the off-season message.
        /// </summary>
        public void onTabActivate_Displays()
        {
            var displaysDrillRegion = (IRegion)regionManager.Regions["Settings_DisplaysRegion"];
            displayNavigation = (UserControl)displaysDrillRegion.GetView(typeof(DisplaysConfig).FullName);
            if (displayNavigation != null)
            {
                DisplaysConfigViewModel model = (DisplaysConfigViewModel)displayNavigation.DataContext;
                displayNavigation.IsEnabled = true;
                model.TabActivated();
            }

            onTabActivate_AudienceDisplays();
            partiallyUnavailableInOffSeasonWarning();
        }

        /// <summary>
        /// Only enables the nested audience display view; no refresh is started on its view model.
        /// </summary>
        public void onTabActivate_AudienceDisplays()
        {
            var audienceDisplayDrillRegion = (IRegion)regionManager.Regions["Displays_AudienceDisplayRegion"];
            UserControl audienceDisplayView = (UserControl)audienceDisplayDrillRegion.GetView(typeof(FieldTest.Module.Views.NetworkCommunication).FullName);
            if (audienceDisplayView != null)
            {
                FieldTest.Module.ViewModels.NetworkCommunicationViewModel viewModel = (FieldTest.Module.ViewModels.NetworkCommunicationViewModel)audienceDisplayView.DataContext;
                audienceDisplayView.IsEnabled = true;
            }
        }

        /// <summary>
        /// Copies the stored sign hardware type and time format into the view model before enabling
        /// it and calling TabActivated, so the refresh sees the stored values.
        /// </summary>
        public void onTabActivate_TeamSignConfig()
        {
            var teamSignDrillRegion = (IRegion)regionManager.Regions["Displays_TeamSignRegion"];
            UserControl teamSignView = (UserControl)teamSignDrillRegion.GetView(typeof(TeamSignConfig).FullName);
            if (teamSignView != null)
            {
                TeamSignConfigViewModel model = (TeamSignConfigViewModel)teamSignView.DataContext;
                model.TeamSignHWType = settingsService.TeamSignHWType;
                model.TeamSignTimeFormat = settingsService.TeamSignTimeFormat;
                teamSignView.IsEnabled = true;
                model.TabActivated();
            }
        }

        /// <summary>
        /// Refreshes the multi-field view model if the view is registered. Unlike sync and data,
        /// there is no field-type gating here.
        /// </summary>
        public void onTabActivate_Multifield()
        {
            var multifieldDrillRegion = (IRegion)regionManager.Regions["Settings_MultiFieldConfigRegion"];
            FrameworkElement multifieldView = (FrameworkElement)multifieldDrillRegion.GetView(typeof(MultiFieldConfig).FullName);
            if (multifieldView != null)
            {
                MultiFieldConfigViewModel viewModel = (MultiFieldConfigViewModel)multifieldView.DataContext;
                viewModel.TabActivated();
            }
        }


        /// <summary>
        /// Shown every time it is called, without consulting InOffSeasonTimeOfYear.
        /// </summary>
        private void partiallyUnavailableInOffSeasonWarning()
        {
            messageBox.ShowMessage("Partially Unavailable", "Note that some configuration options on this tab are unavailable in the Off-Season version of RALVIDOR", MessageBoxButton.OK);
        }


        /// <summary>
        /// Returns true at once when settings are unlocked. Otherwise it returns exactly the answer
        /// to an HQ-restricted prompt, passing allowFtaIfOffSeason through. A successful prompt
        /// does not set settingsUnlocked, so the next call prompts again.
        /// </summary>
        public bool Authorized(bool allowFtaIfOffSeason)
        {
            if (settingsUnlocked)
            {
                return true;
            }
            else
            {
                if (promptBox.Prompt(PromptBoxTypes.HQRestricted, allowFtaIfOffSeason))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Same as Authorized, but uses the FTA-restricted prompt and always passes true as the
        /// second argument.
        /// </summary>
        public bool AuthorizedFTA()
        {
            if (settingsUnlocked)
            {
                return true;
            }
            else
            {
                if (promptBox.Prompt(PromptBoxTypes.FTARestricted, true))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Delegates to the settings service on the calling thread.
        /// </summary>
        public bool InOffSeasonTimeOfYear()
        {
            return settingsService.InOffSeasonTimeOfYear();
        }



        /********************************************************/
        #region Network Config Commands

        private void NetworkConfig_LoadInitialValues()
        {
            // Reads the stored network settings off the UI thread and shows them in the network
            // config view. The busy state is raised on both the message box service and the main
            // window before RunWorkerAsync, and the completion handler clears it whether the load
            // succeeds or fails. Each call creates its own worker, so overlapping calls run and
            // complete independently.
            BackgroundWorker netConfigLoadValues = new BackgroundWorker();
            netConfigLoadValues.DoWork += new DoWorkEventHandler(netConfigLoadValues_doWork);
            netConfigLoadValues.RunWorkerCompleted += new RunWorkerCompletedEventHandler(netConfigLoadValues_RunWorkerCompleted);

            //   Refresh UI
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            netConfigLoadValues.RunWorkerAsync();
        }

        /// <summary>
        /// Only reads settings properties and packs them into tuples. Nothing here touches a view,
        /// because this runs on a worker thread.
        /// </summary>
        private void netConfigLoadValues_doWork(object sender, DoWorkEventArgs args)
        {
            bool dhcp_config = settingsService.InternalRouter_UseDHCP;
            string ip_config = settingsService.InternalRouter_IP_Config;
            string subnet_config = settingsService.InternalRouter_Subnet_Config;
            string gateway_config = settingsService.InternalRouter_Gateway_Config;
            string ns1_config = settingsService.InternalRouter_NS1_Config;
            string ns2_config = settingsService.InternalRouter_NS2_Config;

            bool dhcp_enabled = settingsService.SmartRouter_UseDHCP;
            bool vpn_enabled = settingsService.SmartRouter_VpnEnabled;
            string vpnProfile = settingsService.SmartRouter_VpnProfile;
            string smart_ip = settingsService.SmartRouter_IP_Config;
            string smart_subnet = settingsService.SmartRouter_Subnet_Config;
            string smart_gateway = settingsService.SmartRouter_Gateway_Config;
            string smart_ns1 = settingsService.SmartRouter_NS1_Config;
            string smart_ns2 = settingsService.SmartRouter_NS2_Config;

            AccessPointChannelsType_5GHz ap_channel = settingsService.AccessPoint5Channel;
            AccessPointFrequenciesType_5GHz ap_width = settingsService.AccessPoint5Width;
            AccessPointMinRates minRate = settingsService.AccessPointMinRate;
            bool fieldWifi_enabled = settingsService.AccessPoint_FieldWifiEnabled;
            bool fieldWifi_defaults = settingsService.AccessPoint_FieldWifiUseDefaults;
            // The SSID slot is always filled with null in this load, so each load clears the
            // view's SSID field.
            string fieldWifi_ssid = null;

            // A Tuple holds at most seven items directly, so the values are split across four
            // tuples. The split is not strictly by topic: the internal router's NS2 sits in the
            // first slot of the access point tuple, and the VPN profile sits in its seventh slot.
            // The completion handler reads them from exactly those positions, so any reordering
            // must change both sides together.
            var internalRouterData = new Tuple<bool, string, string, string, string>(dhcp_config, ip_config, subnet_config, gateway_config, ns1_config);
            var smartRouterData = new Tuple<bool, bool, string, string, string, string, string>(dhcp_enabled, vpn_enabled, smart_ip, smart_subnet, smart_gateway, smart_ns1, smart_ns2);
            var accessPointData = new Tuple<string, AccessPointChannelsType_5GHz, AccessPointFrequenciesType_5GHz, bool, bool, string, string>(ns2_config, ap_channel, ap_width, fieldWifi_enabled, fieldWifi_defaults, fieldWifi_ssid, vpnProfile);
            var accessPointMinRate = new Tuple<AccessPointMinRates>(minRate);

            // Result layout: Item1 is the internal router, Item2 the smart router, Item3 the
            // access point plus the two extra values, and Item4 the minimum rate.
            args.Result = Tuple.Create(internalRouterData, smartRouterData, accessPointData, accessPointMinRate);
        }

        /// <summary>
        /// Runs on the UI thread. On success it finds the network config view and copies every
        /// value into its view model; if the view is gone, the values are discarded. The busy state
        /// is cleared in both outcomes before any error dialog is shown.
        /// </summary>
        private void netConfigLoadValues_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            // Cast with as, so a result of any other shape becomes null. Only the success branch
            // dereferences it.
            var result = args.Result as Tuple<Tuple<bool, string, string, string, string>, Tuple<bool, bool, string, string, string, string, string>, Tuple<string, AccessPointChannelsType_5GHz, AccessPointFrequenciesType_5GHz, bool, bool, string, string>, Tuple<AccessPointMinRates>>;
            logger.LogDebug("netConfigLoadValues_RunWorkerCompleted");
            if (args.Error == null)
            {
                logger.LogDebug("netConfigLoadValues_Success");

                var networkConfigDrillRegion = (IRegion)regionManager.Regions["Settings_NetworkConfigRegion"];
                FrameworkElement networkConfigView = (FrameworkElement)networkConfigDrillRegion.GetView(typeof(NetworkConfig).FullName);
                if (networkConfigView != null)
                {
                    NetworkConfigViewModel networkConfigViewModel = (NetworkConfigViewModel)networkConfigView.DataContext;

                    // Raised before the bulk assignment and lowered after it, so anything watching
                    // the flag sees every field change inside that window.
                    networkConfigViewModel.LoadingValues = true;

                    networkConfigViewModel.InternalRouter_UseDhcp = result.Item1.Item1;
                    networkConfigViewModel.InternalRouter_IP_Config = result.Item1.Item2;
                    networkConfigViewModel.InternalRouter_Subnet_Config = result.Item1.Item3;
                    networkConfigViewModel.InternalRouter_Gateway_Config = result.Item1.Item4;
                    networkConfigViewModel.InternalRouter_NS1_Config = result.Item1.Item5;
                    networkConfigViewModel.InternalRouter_NS2_Config = result.Item3.Item1;

                    networkConfigViewModel.SmartRouter_UseDhcp = result.Item2.Item1;
                    networkConfigViewModel.SmartRouter_VpnEnabled = result.Item2.Item2;
                    networkConfigViewModel.SmartRouter_IP_Config = result.Item2.Item3;
                    networkConfigViewModel.SmartRouter_Subnet_Config = result.Item2.Item4;
                    networkConfigViewModel.SmartRouter_Gateway_Config = result.Item2.Item5;
                    networkConfigViewModel.SmartRouter_NS1_Config = result.Item2.Item6;
                    networkConfigViewModel.SmartRouter_NS2_Config = result.Item2.Item7;

                    networkConfigViewModel.ApChannel_5GHz = result.Item3.Item2;
                    networkConfigViewModel.ApWidth_5GHz = result.Item3.Item3;
                    networkConfigViewModel.ApMinRate_5GHz = result.Item4.Item1;
                    // Read directly from settings on the UI thread, not from the worker result.
                    networkConfigViewModel.TestRobotGroup_5GHz = settingsService.TestRobotsGroup;
                    networkConfigViewModel.FieldWifi_Enabled_BoolSet = result.Item3.Item4;
                    networkConfigViewModel.FieldWifi_UseDefaults = result.Item3.Item5;
                    networkConfigViewModel.FieldWifi_SSID = result.Item3.Item6;
                    networkConfigViewModel.SmartRouter_CurrentProfile = result.Item3.Item7;

                    // The profile list stays empty until a smart router status with VPN data has
                    // been fetched. Once filled, it always holds at least the [Clear] entry, so
                    // from then on the dropdown is shown.
                    if (SmartRouter_PossibleProfiles.Count > 0)
                        networkConfigViewModel.SmartRouter_ShowProfilesDropdown = true;
                    else
                        networkConfigViewModel.SmartRouter_ShowProfilesDropdown = false;

                    networkConfigViewModel.LoadingValues = false;
                }
            }

            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error != null)
            {
                logger.LogDebug("netConfigLoadValues_Error");
                messageBox.ShowError("Unable to get the current configuration details of the network.", args.Error);
            }
        }

        /// <summary>
        /// Uses the same busy-state, worker and completion sequence as the config load. The
        /// completion handler puts the worker result into the status view model as a RouterStatus.
        /// </summary>
        public void GetRouterStatus()
        {
            BackgroundWorker getStatusBackgroundWorker = new BackgroundWorker();
            getStatusBackgroundWorker.DoWork += new DoWorkEventHandler(getRouterStatus_doWork);
            getStatusBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(getRouterStatus_RunWorkerCompleted);

            //   Refresh UI
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            getStatusBackgroundWorker.RunWorkerAsync();
        }

        private void getRouterStatus_doWork(object sender, DoWorkEventArgs args)
        {
        }

        /// <summary>
        /// Clears the busy state in both outcomes. On success it updates the status view only if
        /// that view is registered.
        /// </summary>
        private void getRouterStatus_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            logger.LogDebug("getRouterStatus_RunWorkerCompleted");
            if (args.Error == null)
            {
                logger.LogDebug("getRouterStatus_Success");

                var networkStatusDrillRegion = (IRegion)regionManager.Regions["Settings_NetworkStatusRegion"];
                FrameworkElement networkStatusView = (FrameworkElement)networkStatusDrillRegion.GetView(typeof(NetworkStatus).FullName);
                if (networkStatusView != null)
                {
                    NetworkStatusViewModel networkStatusModel = (NetworkStatusViewModel)networkStatusView.DataContext;
                    // A direct cast, so a result of another type throws here, while a null result
                    // assigns null.
                    networkStatusModel.RouterStatus = (RouterStatus)args.Result;
                }
            }

            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error != null)
            {
                logger.LogDebug("getRouterStatus_Error");
                messageBox.ShowError("Unable to get the current configuration status of the internal Router.", args.Error);
            }
        }

        /// <summary>
        /// Stores the smart router choices first and then sends them to a background worker, so
        /// settings change even if the worker later fails. A null, empty or [Clear] profile is
        /// stored and forwarded as an empty string. With DHCP on, the stored static fields are set
        /// to null, but the tuple sent to the worker still carries the values that were passed in.
        /// </summary>
        public void SetSmartRouter(bool useDHCP, bool vpnEnabled, string vpnDesiredProfile, string smart_ip, string smart_subnet, string smart_gateway, string smart_ns1, string smart_ns2)
        {
            settingsService.SmartRouter_VpnEnabled = vpnEnabled;
            // [Clear] is the sentinel that the SmartRouter_PossibleProfiles setter places first in
            // the list.
            if (string.IsNullOrEmpty(vpnDesiredProfile) || vpnDesiredProfile == "[Clear]")
            {
                settingsService.SmartRouter_VpnProfile = string.Empty;
                vpnDesiredProfile = string.Empty;
            }
            else
            {
                settingsService.SmartRouter_VpnProfile = vpnDesiredProfile;
            }
                

            // The DHCP flag is always stored. The branch below decides whether the static values
            // are kept or cleared.
            settingsService.SmartRouter_UseDHCP = useDHCP;
            if (!useDHCP)
            {
                settingsService.SmartRouter_IP_Config = smart_ip;
                settingsService.SmartRouter_Subnet_Config = smart_subnet;
                settingsService.SmartRouter_Gateway_Config = smart_gateway;
                settingsService.SmartRouter_NS1_Config = smart_ns1;
                settingsService.SmartRouter_NS2_Config = smart_ns2;
            }
            else
            {
                settingsService.SmartRouter_IP_Config = null;
                settingsService.SmartRouter_Subnet_Config = null;
                settingsService.SmartRouter_Gateway_Config = null;
                settingsService.SmartRouter_NS1_Config = null;
                settingsService.SmartRouter_NS2_Config = null;
            }

            // The tuple order differs from the parameter order: IP, subnet, NS1, NS2, gateway,
            // then a nested tuple of the VPN flag and profile. The nesting is needed because a
            // Tuple's eighth slot must itself be a tuple. setSmartRouter_doWork casts to the
            // matching generic type, so both places must change together.
            var routerData = Tuple.Create(useDHCP, smart_ip, smart_subnet, smart_ns1, smart_ns2, smart_gateway, Tuple.Create(vpnEnabled, vpnDesiredProfile));

            BackgroundWorker setSmartRouterBackgroundWorker = new BackgroundWorker();
            setSmartRouterBackgroundWorker.DoWork += new DoWorkEventHandler(setSmartRouter_doWork);
            setSmartRouterBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(setSmartRouter_RunWorkerCompleted);

            //   Refresh UI
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            setSmartRouterBackgroundWorker.RunWorkerAsync(routerData);
        }

        private void setSmartRouter_doWork(object sender, DoWorkEventArgs args)
        {
            // Yields null if the argument has any other shape.
            var routerData = args.Argument as Tuple<bool, string, string, string, string, string, Tuple<bool,string>>;

            using (var scope = parentScope.BeginLifetimeScope())
            {
            }
        }

        /// <summary>
        /// On success it offers to re-confirm the internal router. Answering Yes calls
        /// SetInternalRouter with venue DHCP on and all manual values null, which clears the stored
        /// static fields and starts another worker. The question is asked only after the busy state
        /// has been cleared.
        /// </summary>
        private void setSmartRouter_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            logger.LogDebug("setSmartRouter_RunWorkerCompleted");

            if (args.Error == null)
            {
                logger.LogDebug("setSmartRouter_Success");
                var networkStatusDrillRegion = (IRegion)regionManager.Regions["Settings_NetworkStatusRegion"];
                FrameworkElement networkStatusView = (FrameworkElement)networkStatusDrillRegion.GetView(typeof(NetworkStatus).FullName);
                if (networkStatusView != null)
                {
                    NetworkStatusViewModel networkStatusModel = (NetworkStatusViewModel)networkStatusView.DataContext;
                    // Cast to SmartRouterStatus, like the status fetch.
                    networkStatusModel.SmartRouterStatus = (SmartRouterStatus)args.Result;
                }
            }

            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error != null)
            {
                logger.LogDebug("setSmartRouter_Error");
                messageBox.ShowError("Unable to set the external access configuration to the smart Router.", args.Error);
            }
            else
            {
                if (messageBox.ShowMessage("Router Configuration", "When SmartRouter is configured, it is recommended to also confirm the DHCP configuration of the internal router. You should perform this step (Yes) unless you've been instructed otherwise by SELVIBEX Engineering. Would you like to automatically confirm the configuration of the internal router?", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    SetInternalRouter(true, null, null, null, null, null);
                }
            }
        }

        /// <summary>
        /// Uses the usual worker sequence. On success the completion handler tells the user to wait
        /// and then read the config again; this controller does not poll the router.
        /// </summary>
        public void RebootSmartRouter()
        {
            var rebootBackgroundWorker = new BackgroundWorker();
            rebootBackgroundWorker.DoWork += new DoWorkEventHandler(rebootSmartRouter_doWork);
            rebootBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(rebootSmartRouter_RunWorkerCompleted);

            //   Refresh UI
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            rebootBackgroundWorker.RunWorkerAsync();
        }

        private void rebootSmartRouter_doWork(object sender, DoWorkEventArgs args)
        {
            using (var scope = parentScope.BeginLifetimeScope())
            {
            }
        }

        /// <summary>
        /// Shows either an error or the wait-and-confirm message. No view model is updated here.
        /// </summary>
        private void rebootSmartRouter_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            logger.LogDebug("rebootSmartRouter_RunWorkerCompleted");
            if (args.Error == null)
            {
                logger.LogDebug("rebootSmartRouter_Success");
            }

            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error != null)
            {
                logger.LogDebug("rebootSmartRouter_Error");
                messageBox.ShowError("Unable to reboot the Smart Router.", args.Error);
            }
            else
            {
                messageBox.ShowMessage("Smart Router Rebooted", "Smart Router reboot has been requested. Please wait about a minute, then press Get Smart Router Config to confirm.", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Mirrors SetSmartRouter for the internal router. It stores the choices first, sets the
        /// static fields to null when venue DHCP is chosen, and then hands the passed values to a
        /// worker in the order IP, subnet, NS1, NS2, gateway.
        /// </summary>
        public void SetInternalRouter(bool useVenueDHCP, string manual_ip, string manual_subnet, string manual_gateway, string manual_ns1, string manual_ns2)
        {
            // Stored before the branch, so a DHCP choice is saved even if the worker fails.
            settingsService.InternalRouter_UseDHCP = useVenueDHCP;

            if (!useVenueDHCP)
            {
                settingsService.InternalRouter_IP_Config = manual_ip;
                settingsService.InternalRouter_Subnet_Config = manual_subnet;
                settingsService.InternalRouter_Gateway_Config = manual_gateway;
                settingsService.InternalRouter_NS1_Config = manual_ns1;
                settingsService.InternalRouter_NS2_Config = manual_ns2;
            }
            else
            {
                settingsService.InternalRouter_IP_Config = null;
                settingsService.InternalRouter_Subnet_Config = null;
                settingsService.InternalRouter_Gateway_Config = null;
                settingsService.InternalRouter_NS1_Config = null;
                settingsService.InternalRouter_NS2_Config = null;
            }

            var dataPassedIn = Tuple.Create(useVenueDHCP, manual_ip, manual_subnet, manual_ns1, manual_ns2, manual_gateway);

            BackgroundWorker internalRouterBackgroundWorker = new BackgroundWorker();
            internalRouterBackgroundWorker.DoWork += new DoWorkEventHandler(setInternalRouter_doWork);
            internalRouterBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(setInternalRouter_RunWorkerCompleted);

            //   Refresh UI
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            internalRouterBackgroundWorker.RunWorkerAsync(dataPassedIn);
        }

        private void setInternalRouter_doWork(object sender, DoWorkEventArgs args)
        {
            var passedInData = args.Argument as Tuple<bool, string, string, string, string, string>;

            using (var scope = parentScope.BeginLifetimeScope())
            {
            }
        }

        /// <summary>
        /// Handles its result like getRouterStatus, assigning it to the status view as the router
        /// status.
        /// </summary>
        private void setInternalRouter_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            logger.LogDebug("setInternalRouter_RunWorkerCompleted");
            if (args.Error == null)
            {
                logger.LogDebug("setInternalRouter_Success");
                var networkStatusDrillRegion = (IRegion)regionManager.Regions["Settings_NetworkStatusRegion"];
                FrameworkElement networkStatusView = (FrameworkElement)networkStatusDrillRegion.GetView(typeof(NetworkStatus).FullName);
                if (networkStatusView != null)
                {
                    NetworkStatusViewModel networkStatusModel = (NetworkStatusViewModel)networkStatusView.DataContext;
                    networkStatusModel.RouterStatus = (RouterStatus)args.Result;
                }
            }

            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error != null)
            {
                logger.LogDebug("setInternalRouter_Error");
                messageBox.ShowError("Unable to set the external access configuration to the internal Router.", args.Error);
            }
        }

        /// <summary>
        /// Fetches the smart router status on a worker. Its completion handler also rebuilds the
        /// VPN profile list.
        /// </summary>
        public void GetSmartRouterStatus()
        {
            BackgroundWorker getStatusBackgroundWorker = new BackgroundWorker();
            getStatusBackgroundWorker.DoWork += new DoWorkEventHandler(getSmartRouterStatus_doWork);
            getStatusBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(getSmartRouterStatus_RunWorkerCompleted);

            //   Refresh UI
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            getStatusBackgroundWorker.RunWorkerAsync();
        }

        private void getSmartRouterStatus_doWork(object sender, DoWorkEventArgs args)
        {
        }

        /// <summary>
        /// Besides assigning the status, it rebuilds the VPN profile list from the returned valid
        /// profiles; the setter keeps the same collection and puts [Clear] first. The list is
        /// replaced only when the status has VPN data, so a status without it leaves the previous
        /// profiles in place.
        /// </summary>
        private void getSmartRouterStatus_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            logger.LogDebug("getSmartRouterStatus_RunWorkerCompleted");

            if (args.Error == null)
            {
                logger.LogDebug("getSmartRouterStatus_Success");

                var networkStatusDrillRegion = (IRegion)regionManager.Regions["Settings_NetworkStatusRegion"];
                FrameworkElement networkStatusView = (FrameworkElement)networkStatusDrillRegion.GetView(typeof(NetworkStatus).FullName);
                NetworkStatusViewModel networkStatusModel = null;

                if (networkStatusView != null)
                {
                    networkStatusModel = (NetworkStatusViewModel)networkStatusView.DataContext;
                    networkStatusModel.SmartRouterStatus = (SmartRouterStatus)args.Result;
                }

                if (networkStatusModel.SmartRouterStatus?.VPN != null)
                {
                    SmartRouter_PossibleProfiles = new ObservableCollection<string>(networkStatusModel.SmartRouterStatus?.VPN.ValidProfiles);
                }
               
            }

            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error != null)
            {
                logger.LogDebug("getSmartRouterStatus_Error");
                messageBox.ShowError("Unable to get the current configuration status of the Smart Router.", args.Error);
            }
        }


        #endregion
        /********************************************************/

        #region HardwareConfig Commands

        public void RestartRalvidorServices()
        {
            // Stops and then restarts the services listed by RALVIDORStaticValues, reporting
            // progress to the hardware tab. WorkerReportsProgress is set before RunWorkerAsync;
            // without it, ReportProgress throws InvalidOperationException.
            restartRalvidorServicesBackgroundWorker = new BackgroundWorker();
            restartRalvidorServicesBackgroundWorker.DoWork += new DoWorkEventHandler(restartRalvidorServices_doWork);
            restartRalvidorServicesBackgroundWorker.ProgressChanged += new ProgressChangedEventHandler(restartRalvidorServices_ProgressChanged);
            restartRalvidorServicesBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(restartRalvidorServices_RunWorkerCompleted);

            //   Refresh UI
            restartRalvidorServicesBackgroundWorker.WorkerReportsProgress = true;
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            restartRalvidorServicesBackgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Stops services in reverse list order and then starts them in list order. It waits up to
        /// 30 seconds for each state change and throws if the service does not reach it; the first
        /// throw ends the whole run and surfaces as args.Error. A service already in the target
        /// state is skipped and does not advance pos.
        /// </summary>
        private void restartRalvidorServices_doWork(object sender, DoWorkEventArgs args)
        {
            logger.LogInformation("Restarting Services");

            TimeSpan timeout = TimeSpan.FromMilliseconds(30000);

            List<Tuple<string, bool>> serviceNames = RALVIDORStaticValues.RALVIDORServiceNames();
            // List.Reverse works in place, so the start loop keeps forward order only if this
            // second call returns a list separate from the first.
            List<Tuple<string, bool>> serviceNamesReversed = RALVIDORStaticValues.RALVIDORServiceNames();
            serviceNamesReversed.Reverse();


            //   Initialize Loop Variables
            int pos = 0;
            // count starts at twice the list length and loses two for each service whose flag is
            // false, leaving two steps per flagged service. Example: three services with two
            // flagged gives 6 - 2 = 4. If each flagged service really needs stopping and starting,
            // progress reads 0, 25, 50 and 75 percent as pos goes from 0 to 3.
            int count = serviceNames.Count + serviceNamesReversed.Count;
            // The flag is set to true just below, so only services whose second item is true are
            // stopped and started, which matches the count adjustment.
            bool isOffSeason = false;

            //   Determine If Off Season
            isOffSeason = true;

            //   Adjust Loop Count Accordingly
            count -= serviceNames.Count(x => !x.Item2) * 2;

            foreach (Tuple<string, bool> service in serviceNamesReversed)
            {
                // With isOffSeason true, this condition reduces to the service's own flag.
                if (!isOffSeason || (isOffSeason && service.Item2))
                {
                    ServiceController controller = new ServiceController(service.Item1);

                    if (controller.Status != ServiceControllerStatus.Stopped)
                    {
                        // The percentage is taken before the step, so the last report stays below
                        // 100. The completion handler then replaces the text with Process
                        // Complete.
                        int percProgress = (int)(((double)pos / (double)count) * 100);
                        restartRalvidorServicesBackgroundWorker.ReportProgress(percProgress, "Stopping Service: \r\n" + controller.DisplayName);
                        controller.Stop();
                        // WaitForStatus throws a System.ServiceProcess TimeoutException once the
                        // 30 seconds pass. Refresh reloads the cached status so the explicit check
                        // that follows sees the current state.
                        controller.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                        controller.Refresh();
                        if (controller.Status != ServiceControllerStatus.Stopped)
                        {
                            throw new Exception("Could not stop service");
                        }
                        pos++;
                        logger.LogInformation("Service Stopped");
                    }
                }
            }
            foreach (Tuple<string, bool> service in serviceNames)
            {
                if (!isOffSeason || (isOffSeason && service.Item2))
                {
                    ServiceController controller = new ServiceController(service.Item1);

                    if (controller.Status != ServiceControllerStatus.Running)
                    {
                        int percProgress = (int)(((double)pos / (double)count) * 100);
                        restartRalvidorServicesBackgroundWorker.ReportProgress(percProgress, "Starting Service: \r\n " + controller.DisplayName);
                        controller.Start();
                        controller.WaitForStatus(ServiceControllerStatus.Running, timeout);
                        controller.Refresh();
                        if (controller.Status != ServiceControllerStatus.Running)
                        {
                            throw new Exception("Could not restart service");
                        }
                        pos++;
                        logger.LogInformation("Service Started");
                    }
                }
            }

            logger.LogInformation("Services Restart Complete");
        }

        /// <summary>
        /// Runs on the UI thread and writes a two-line text: the percentage, then the service
        /// message. The null-conditional keeps a null UserState from throwing.
        /// </summary>
        private void restartRalvidorServices_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var hardwareConfigDrillRegion = (IRegion)regionManager.Regions["Settings_HardwareConfigRegion"];
            FrameworkElement hardwareView = (FrameworkElement)hardwareConfigDrillRegion.GetView(typeof(HardwareConfig).FullName);
            if (hardwareView != null)
            {
                HardwareConfigViewModel viewModel = (HardwareConfigViewModel)hardwareView.DataContext;
                viewModel.RestartServiceProgressString = e.ProgressPercentage.ToString() + "% Complete \r\n" + e.UserState?.ToString();
            }
        }

        /// <summary>
        /// Clears the busy state before showing the outcome. On success it also sets the progress
        /// text to Process Complete if the hardware view exists.
        /// </summary>
        private void restartRalvidorServices_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            logger.LogDebug("restartRalvidorServices_RunWorkerCompleted");

            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error == null)
            {
                logger.LogDebug("restartRalvidorServices_Success");

                messageBox.ShowSuccess("Process Complete", "The RALVIDOR Services have been restarted.");
                var hardwareConfigDrillRegion = (IRegion)regionManager.Regions["Settings_HardwareConfigRegion"];
                FrameworkElement hardwareView = (FrameworkElement)hardwareConfigDrillRegion.GetView(typeof(HardwareConfig).FullName);
                if (hardwareView != null)
                {
                    HardwareConfigViewModel viewModel = (HardwareConfigViewModel)hardwareView.DataContext;
                    viewModel.RestartServiceProgressString = "Process Complete";
                }
            }
            else
            {
                logger.LogDebug("restartRalvidorServices_Error");
                messageBox.ShowError("Unable to restart the RALVIDOR Services. Please close the software, manually stop, and the re-open the program.", args.Error);
            }
        }


        /// <summary>
        /// Reads the Windows adapter's addressing on a worker and shows it in the network status
        /// view.
        /// </summary>
        public void GetWinNetStatus()
        {
            BackgroundWorker winNetBackgroundWorker = new BackgroundWorker();
            winNetBackgroundWorker.DoWork += new DoWorkEventHandler(getWinNetStatus_doWork);
            winNetBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(getWinNetStatus_RunWorkerCompleted);

            //   Refresh UI
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            winNetBackgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Finds the adapter by gateway and builds an InternetConfig and a MAC string from it. Any
        /// exception, including the one raised when no adapter matches, is replaced by a single
        /// generic message, so the error dialog shows that text instead of the specific cause.
        /// </summary>
        private void getWinNetStatus_doWork(object sender, DoWorkEventArgs args)
        {
            try
            {
                // Find the appropriate interface.
                NetworkInterface ni_primary = null;
                // Stops at the first adapter, in enumeration order, that lists the expected
                // gateway. The inner break only leaves the gateway loop, so the check after it is
                // what stops the adapter scan.
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    foreach (GatewayIPAddressInformation gw in ni.GetIPProperties().GatewayAddresses)
                    {
                        if (gw.Address.Equals(defaultGatewayAddress))
                        {
                            ni_primary = ni;
                            break;
                        }
                    }
                    if (ni_primary != null) break;
                }
                if (ni_primary == null)
                {
                    throw new Exception("Unable to find primary network interface");
                }

                InternetConfig internetConfig = new InternetConfig();

                IPInterfaceProperties ip = ni_primary.GetIPProperties();
                // Each address byte becomes two upper-case hex digits joined by colons, so the
                // bytes 0, 26 and 43 give 00:1A:2B. An adapter with no physical address gives an
                // empty string.
                string mac = string.Join(":", ni_primary.GetPhysicalAddress().GetAddressBytes().Select(z => z.ToString("X2")).ToArray());
                // Both an empty string and this literal are reported as N/A.
                if (string.IsNullOrEmpty(mac) || mac == "00:00:00:00:00:00:00:E0")
                {
                    mac = "N/A";
                }

                // Each unicast address overwrites the previous one, so the last address
                // enumerated, with its mask, is the one kept.
                foreach (UnicastIPAddressInformation uni in ip.UnicastAddresses)
                {
                    internetConfig.StaticIP = uni.Address;
                    internetConfig.SubnetMask = uni.IPv4Mask;
                }
                // Keeps the first DNS server, then the second, and stops. Any further servers are
                // ignored.
                foreach (IPAddress dns in ip.DnsAddresses)
                {
                    if (internetConfig.FirstDNSNameServer == null)
                    {
                        internetConfig.FirstDNSNameServer = dns;
                    }
                    else
                    {
                        internetConfig.SecondDNSNameServer = dns;
                        break;
                    }
                }
                foreach (GatewayIPAddressInformation gw in ip.GatewayAddresses)
                {
                    IPAddress address = gw.Address;
                    if (internetConfig.GatewayIP == null)
                    {
                        internetConfig.GatewayIP = address;
                    }
                    else if (gw.Address.ToString().Length <= 15)
                    {
                        internetConfig.GatewayIP = address;
                    }
                }

                var result = new Tuple<InternetConfig, string>(internetConfig, mac);
                args.Result = result;
            }
            catch
            {
                throw new Exception("Could not retrieve status of Windows network adapter.");
            }
        }

        /// <summary>
        /// Reads the result only on success, casting it with as, and writes the config and MAC to
        /// the status view model.
        /// </summary>
        private void getWinNetStatus_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            logger.LogDebug("getWinNetStatus_RunWorkerCompleted");
            if (args.Error == null)
            {
                logger.LogDebug("getWinNetStatus_Success");

                // The variable name says config, but the region and view are the network status
                // ones.
                var networkConfigDrillRegion = (IRegion)regionManager.Regions["Settings_NetworkStatusRegion"];
                FrameworkElement networkStatusView = (FrameworkElement)networkConfigDrillRegion.GetView(typeof(NetworkStatus).FullName);
                if (networkStatusView != null)
                {
                    NetworkStatusViewModel networkStatusViewModel = (NetworkStatusViewModel)networkStatusView.DataContext;

                    var result = args.Result as Tuple<InternetConfig, string>;
                    networkStatusViewModel.WindowsNetStatus = result.Item1;
                    networkStatusViewModel.WindowsConfigMac = result.Item2;
                }
            }

            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error != null)
            {
                logger.LogDebug("getWinNetStatus_Error");
                messageBox.ShowError("Unable to get the current configuration status of Windows Network.", args.Error);
            }
        }

        /// <summary>
        /// Asks for confirmation first. Answering no starts nothing and leaves the busy state
        /// untouched.
        /// </summary>
        public void ResetWinNet()
        {
            if (messageBox.ShowAreYouSure("Are you sure you'd like to reset the windows network settings?"))
            {
                BackgroundWorker resetWinNetBackgroundWorker = new BackgroundWorker();
                resetWinNetBackgroundWorker.DoWork += new DoWorkEventHandler(resetWinNet_doWork);
                resetWinNetBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(resetWinNet_RunWorkerCompleted);

                //   Refresh UI
                messageBox.ShowBusy(true);
                ((IShellView)Application.Current.MainWindow).ShowBusy = true;
                resetWinNetBackgroundWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Applies fixed static addressing through WMI Win32_NetworkAdapterConfiguration: static IP
        /// and mask, one gateway with metric 1, and two DNS servers in order. Before that it
        /// requires exactly one Ethernet adapter that is up and runs at 100,000,000 bit/s or less,
        /// and no more than one IP-enabled WMI configuration. Failing either check throws, and the
        /// completion handler reports it.
        /// </summary>
        private void resetWinNet_doWork(object sender, DoWorkEventArgs args)
        {
            string primaryIP = "10.0.100.5";

            string primarySubnetMask = "255.255.255.0";
            string primaryGateway = "10.0.100.1";
            string primaryPreferredDNS = "10.0.100.1";
            string primaryAlternateDNS = "8.8.8.8";

            // Speed is in bits per second, so this keeps adapters at 100 Mbit/s or slower. A 1
            // Gbit/s adapter, at 1,000,000,000, is excluded.
            var niniPrimary = NetworkInterface
                .GetAllNetworkInterfaces()
                .Where(x => x.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                .Where(x => x.OperationalStatus == OperationalStatus.Up)
                .Where(x => x.Speed <= 100000000)
                .ToArray();

            // Zero matches and two or more matches both stop here with the same message.
            if (niniPrimary.Count() != 1)
            {
                throw new Exception("Cannot determine which adapter to operate on.");
            }

            int primaryAdapterId = niniPrimary.Single().GetIPProperties().GetIPv4Properties().Index;

            ManagementClass managementClassAdapter = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection managementObjectCollection = managementClassAdapter.GetInstances();

            // Counts IP-enabled configurations across all adapters, including virtual ones. Two or
            // more stops the reset before anything changes.
            int count = 0;
            foreach (ManagementObject managementObjectItem in managementObjectCollection)
            {
                if ((bool)managementObjectItem["IPEnabled"])
                {
                    ++count;
                }
            }

            if (count > 1)
            {
                throw new Exception("Multiple targets found");
            }

            foreach (ManagementObject managementObjectAdapter in managementObjectCollection)
            {
                try
                {
                    if (!(bool)managementObjectAdapter["IPEnabled"])
                        continue;

                    /* Set IP Address and Subnet Mask */
                    ManagementBaseObject setIPEnabled = managementObjectAdapter.GetMethodParameters("EnableStatic");
                    // WMI methods take arrays, so single values are wrapped in one-element arrays.
                    // EnableStatic pairs each address with the mask at the same index.
                    setIPEnabled["IPAddress"] = new string[] { primaryIP };
                    setIPEnabled["SubnetMask"] = new string[] { primarySubnetMask };
                    managementObjectAdapter.InvokeMethod("EnableStatic", setIPEnabled, null);

                    /* Set Gateway IP Address and Gateway Metric*/
                    if (primaryGateway != null)
                    {
                        // GatewayCostMetric entries line up by index with DefaultIPGateway.
                        ManagementBaseObject setGateways = managementObjectAdapter.GetMethodParameters("SetGateways");
                        setGateways["DefaultIPGateway"] = new string[] { primaryGateway };
                        setGateways["GatewayCostMetric"] = new int[] { 1 };
                        managementObjectAdapter.InvokeMethod("SetGateways", setGateways, null);
                    }

                    /* Set Preferred DNS and Alternate DNS Servers */
                    if ((primaryPreferredDNS != null) || (primaryAlternateDNS != null))
                    {
                        // The array order becomes the resolver's search order: preferred server
                        // first, alternate second.
                        ManagementBaseObject setDNS = managementObjectAdapter.GetMethodParameters("SetDNSServerSearchOrder");
                        List<string> dns = new List<string>();
                        if (primaryPreferredDNS != null) dns.Add(primaryPreferredDNS);
                        if (primaryAlternateDNS != null) dns.Add(primaryAlternateDNS);
                        setDNS["DNSServerSearchOrder"] = dns.ToArray();
                        managementObjectAdapter.InvokeMethod("SetDNSServerSearchOrder", setDNS, null);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// On success it immediately starts GetWinNetStatus so the status tab shows the new
        /// addressing.
        /// </summary>
        private void resetWinNet_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            logger.LogDebug("resetWinNet_RunWorkerCompleted");

            if (args.Error == null)
            {
                logger.LogDebug("resetWinNet_Success");
                GetWinNetStatus();
            }

            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error != null)
            {
                logger.LogDebug("resetWinNet_Error");
                messageBox.ShowError("Unable to reset the Windows adapter(s).", args.Error);
            }
        }


        /// <summary>
        /// Fetches the access point status on a worker. Its completion handler also shows the
        /// stored test group.
        /// </summary>
        public void GetAccessPointStatus()
        {
            BackgroundWorker getStatusBackgroundWorker = new BackgroundWorker();
            getStatusBackgroundWorker.DoWork += new DoWorkEventHandler(getAccessPointStatus_doWork);
            getStatusBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(getAccessPointStatus_RunWorkerCompleted);
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            getStatusBackgroundWorker.RunWorkerAsync();
        }

        private void getAccessPointStatus_doWork(object sender, DoWorkEventArgs args)
        {
        }

        /// <summary>
        /// On success it assigns the access point status and copies the test robots group from
        /// settings into the status view model.
        /// </summary>
        private void getAccessPointStatus_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            logger.LogDebug("getAccessPointStatus_RunWorkerCompleted");

            if (args.Error == null)
            {
                logger.LogDebug("getAccessPointStatus_Success");

                var networkStatusDrillRegion = (IRegion)regionManager.Regions["Settings_NetworkStatusRegion"];
                FrameworkElement networkStatusView = (FrameworkElement)networkStatusDrillRegion.GetView(typeof(NetworkStatus).FullName);
                if (networkStatusView != null)
                {
                    NetworkStatusViewModel networkStatusModel = (NetworkStatusViewModel)networkStatusView.DataContext;
                    networkStatusModel.AccessPointStatus = (AccessPointStatus)args.Result;
                    networkStatusModel.APTestGroup = settingsService.TestRobotsGroup;
                }
            }

            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error != null)
            {
                logger.LogDebug("getAccessPointStatus_Error");
                messageBox.ShowError("Unable to get the current Access Point configuration.", args.Error);
            }
        }

        /// <summary>
        /// Stores the channel in settings before the worker starts, so the stored value changes
        /// even if the worker fails. Completion uses the handler shared with the 5 GHz path.
        /// </summary>
        public void SetAccessPointChannel_24GHz(AccessPointChannelsType_24GHz channel)
        {
            settingsService.AccessPoint24Channel = channel;
            var data = channel;

            BackgroundWorker accessPointChannelBackgroundWorker = new BackgroundWorker();
            accessPointChannelBackgroundWorker.DoWork += new DoWorkEventHandler(setAccessPointChannel_24GHz_doWork);
            accessPointChannelBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(setAccessPointChannel_RunWorkerCompleted);
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            accessPointChannelBackgroundWorker.RunWorkerAsync(data);
        }

        private void setAccessPointChannel_24GHz_doWork(object sender, DoWorkEventArgs args)
        {
            var channel = args.Argument;
        }

        /// <summary>
        /// Stores channel, width, minimum rate and test group before the worker runs. Only the
        /// first three are passed to the worker; the completion handler reads the test group back
        /// from settings.
        /// </summary>
        public void SetAccessPointChannel_5GHz(AccessPointChannelsType_5GHz channel, AccessPointFrequenciesType_5GHz width, AccessPointMinRates minRate, TestRobotsGroupType testGroup)
        {
            settingsService.AccessPoint5Channel = channel;
            settingsService.AccessPoint5Width = width;
            settingsService.AccessPointMinRate = minRate;
            settingsService.TestRobotsGroup = testGroup;

            var data = Tuple.Create(channel, width, minRate);

            BackgroundWorker accessPointChannelBackgroundWorker = new BackgroundWorker();
            accessPointChannelBackgroundWorker.DoWork += new DoWorkEventHandler(setAccessPointChannel_5GHz_doWork);
            accessPointChannelBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(setAccessPointChannel_RunWorkerCompleted);
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            accessPointChannelBackgroundWorker.RunWorkerAsync(data);
        }

        private void setAccessPointChannel_5GHz_doWork(object sender, DoWorkEventArgs args)
        {
            var data = args.Argument;
        }

        /// <summary>
        /// Shared by the 2.4 GHz and 5 GHz paths. On success it sets the access point status and
        /// test group on the status view.
        /// </summary>
        private void setAccessPointChannel_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            logger.LogDebug("setAccessPointChannel_RunWorkerCompleted");

            if (args.Error == null)
            {
                logger.LogDebug("setAccessPointChannel_Success");

                var networkStatusDrillRegion = (IRegion)regionManager.Regions["Settings_NetworkStatusRegion"];
                FrameworkElement networkStatusView = (FrameworkElement)networkStatusDrillRegion.GetView(typeof(NetworkStatus).FullName);
                if (networkStatusView != null)
                {
                    NetworkStatusViewModel networkStatusModel = (NetworkStatusViewModel)networkStatusView.DataContext;
                    networkStatusModel.AccessPointStatus = (AccessPointStatus)args.Result;
                    networkStatusModel.APTestGroup = settingsService.TestRobotsGroup;
                }
            }

            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error != null)
            {
                logger.LogDebug("setAccessPointChannel_Error");
                messageBox.ShowError("Unable to save the channel configuration to the Access Point.", args.Error);
            }
        }

        /// <summary>
        /// Rules for what is stored: disabling field Wi-Fi forces use of defaults and clears the
        /// stored SSID and key; enabling it with defaults clears both; enabling it with manual
        /// values stores only the SSID. The key goes to the worker in the tuple and is not written
        /// to settings.
        /// </summary>
        public void SetAccessPointFieldWifi(bool fieldWifiEnabled, bool useDefaults, string manual_ssid, string manual_wpakey)
        {
            settingsService.AccessPoint_FieldWifiEnabled = fieldWifiEnabled;
            if (fieldWifiEnabled)
            {
                settingsService.AccessPoint_FieldWifiUseDefaults = useDefaults;
                if (!useDefaults)
                {
                    settingsService.AccessPoint_2pt4_SSID = manual_ssid;
                }
                else
                {
                    settingsService.AccessPoint_2pt4_SSID = null;
                    settingsService.AccessPoint_2pt4_WPAKey = null;
                }
            }
            else
            {
                settingsService.AccessPoint_FieldWifiUseDefaults = true;        //  Just reverting to default
                settingsService.AccessPoint_2pt4_SSID = null;
                settingsService.AccessPoint_2pt4_WPAKey = null;
            }

            // The tuple carries the values as passed in, even where the stored settings were just
            // cleared.
            var data = Tuple.Create(fieldWifiEnabled, useDefaults, manual_ssid, manual_wpakey);

            BackgroundWorker accessPointChannelBackgroundWorker = new BackgroundWorker();
            accessPointChannelBackgroundWorker.DoWork += new DoWorkEventHandler(setAccessPointFieldWifi_doWork);
            accessPointChannelBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(setAccessPointFieldWifi_RunWorkerCompleted);
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            accessPointChannelBackgroundWorker.RunWorkerAsync(data);
        }

        private void setAccessPointFieldWifi_doWork(object sender, DoWorkEventArgs args)
        {
            var data = args.Argument as Tuple<bool, bool, string, string>;

            using (var scope = parentScope.BeginLifetimeScope())
            {
            }
        }

        /// <summary>
        /// On success it updates the access point status and reminds the user that the SSID is
        /// hidden and the key cannot be recovered.
        /// </summary>
        private void setAccessPointFieldWifi_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            logger.LogDebug("setAccessPointFieldWifi_RunWorkerCompleted");

            if (args.Error == null)
            {
                logger.LogDebug("setAccessPointFieldWifi_Success");

                var networkStatusDrillRegion = (IRegion)regionManager.Regions["Settings_NetworkStatusRegion"];
                FrameworkElement networkStatusView = (FrameworkElement)networkStatusDrillRegion.GetView(typeof(NetworkStatus).FullName);
                if (networkStatusView != null)
                {
                    NetworkStatusViewModel networkStatusModel = (NetworkStatusViewModel)networkStatusView.DataContext;
                    networkStatusModel.AccessPointStatus = (AccessPointStatus)args.Result;
                }
            }

            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error != null)
            {
                logger.LogDebug("setAccessPointFieldWifi_Error");
                messageBox.ShowError("Unable to save the field Wifi configuration to the Access Point.", args.Error);
            }
            else
            {
                messageBox.ShowSuccess("Configuration Deployed", "The AP Configuration has been deployed. Please remember that the SSID will not broadcast publicly. If you forget the WPA Key you've set, you'll need to select a new key and re-deploy the settings.");
            }
        }

        /// <summary>
        /// These getters and setters read and write settings directly on the calling thread, with
        /// no worker, busy state or dialog.
        /// </summary>
        public void SetAzureSyncStatus(bool syncEnabled)
        {
            settingsService.SyncWithAzure = syncEnabled;
        }

        public bool GetAzureSyncStatus()
        {
            return settingsService.SyncWithAzure;
        }

        public void SetUSBBackupLocation(string path)
        {
            settingsService.USBDatabaseBackupDirectory = path;
        }

        public string GetUSBBackupLocation()
        {
            return settingsService.USBDatabaseBackupDirectory;
        }

        public string GetHDDBackupLocation()
        {
            return settingsService.HDDDatabaseBackupDirectory;
        }


        /// <summary>
        /// Same direct pass-through to the settings service as the accessors above.
        /// </summary>
        public AuxSCCConfigType GetAuxSCCConfig()
        {
            return settingsService.AuxSCCConfig;
        }

        public void SetAuxSCCConfig(AuxSCCConfigType config)
        {
            settingsService.AuxSCCConfig = config;
        }

        public FieldAPTypes GetFieldAPTypeConfig()
        {
            return settingsService.FieldAPType;
        }

        public void SetFieldAPTypeConfig(FieldAPTypes config)
        {
            settingsService.FieldAPType = config;
        }

        public TeamSignHWTypes GetTeamSignHWTypeConfig()
        {
            return settingsService.TeamSignHWType;
        }

        public void SetTeamSignHWTypeConfig(TeamSignHWTypes config)
        {
            settingsService.TeamSignHWType = config;
        }


        public TeamSignTimeFormat GetTeamSignTimeFormatConfig()
        {
            return settingsService.TeamSignTimeFormat;
        }

        public void SetTeamSignTimeFormatConfig(TeamSignTimeFormat config)
        {
            settingsService.TeamSignTimeFormat = config;
        }


        #region Export Server Details

        /// <summary>
        /// Asks for a target file with a WinForms save dialog, whose default name is the machine
        /// name followed by _ServerDetails.server, and then writes the report on a worker. Cancel
        /// returns before the busy state is raised. The dialog runs on the UI thread; only the
        /// chosen path goes to the worker, wrapped in a one-item tuple.
        /// </summary>
        public void GatherAndExportServerDetails()
        {
            System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog
            {
                Title = "Save Exported Server Details",
                Filter = "Server Detail file (*.server)|*.server",
                FileName = Environment.MachineName + "_ServerDetails.server"
            };

            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                return;

            var data = Tuple.Create(saveFileDialog1.FileName);

            BackgroundWorker saveServerDetailsBackgroundWorker = new BackgroundWorker();
            saveServerDetailsBackgroundWorker.DoWork += new DoWorkEventHandler(gatherExportServerDetails_doWork);
            saveServerDetailsBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(gatherExportServerDetails_RunWorkerCompleted);

            //   Refresh UI
            messageBox.ShowBusy(true);
            ((IShellView)System.Windows.Application.Current.MainWindow).ShowBusy = true;
            saveServerDetailsBackgroundWorker.RunWorkerAsync(data);
        }

        /// <summary>
        /// Writes each collected line with WriteLine. Entries that are the \r\n separator therefore
        /// produce two line endings, which show as blank lines. An exception while opening or
        /// writing the file surfaces as args.Error.
        /// </summary>
        private void gatherExportServerDetails_doWork(object sender, DoWorkEventArgs args)
        {
            var fileData = args.Argument as Tuple<string>;

            StreamWriter sw = new StreamWriter(fileData.Item1);
            List<string> lines = this.getSystemInfo();
            foreach (string line in lines)
            {
                sw.WriteLine(line);
            }
            sw.Close();
        }

        /// <summary>
        /// Starts a data tab reload through UpdateDataTabTable before reporting the export result.
        /// </summary>
        private void gatherExportServerDetails_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            UpdateDataTabTable();

            ((IShellView)System.Windows.Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error != null)
            {
                messageBox.ShowError("There was an error while attempting to export the server details.", args.Error);
            }
            else
            {
                messageBox.ShowSuccess("Export Complete", "The server's configuration details have been exported successfully.");
            }
        }

        /// <summary>
        /// Builds the report as a list of lines in fixed sections: processor, local machine,
        /// operating system, a registry-based ID section, monitors and network adapters. Each
        /// section has its own try/catch, so a failure adds one ERROR line and the next section
        /// still runs; lines added before the failure stay. A null WMI property makes its ToString
        /// call throw, which lands in that section's catch.
        /// </summary>
        private List<string> getSystemInfo()
        {
            List<string> results = new List<string>();

            string mainLine = "========================================";
            string mainHeaderFormat = "{0}";
            // Alignment specifiers pad to a width. {0,-30} left-aligns the label in 30 characters,
            // so Name is followed by 26 spaces, then a colon and space, then the value padded to
            // 30.
            string mainElementFormat = "{0,-30}: {1,-30}";
            // Detail lines are indented with dots so they sit under an item heading such as
            // Monitor 1 or Adapter 2.
            string hardwareElementFormat = "........ {0,-25}: {1,-25}";
            string networkElementFormat = "............. {0,-25} {1,-25}";
            string it = "\r\n";

            // DateTime
            results.Add(String.Format(">> System Information For **{0}** at {1} <<", Environment.MachineName, DateTime.Now));
            results.Add(it);


            // BEGIN - PROCESSOR
            results.Add(mainLine);
            results.Add(String.Format(mainHeaderFormat, "SYSTEM PROCESSOR"));
            results.Add(mainLine);
            try
            {
                ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT Family, MaxClockSpeed, DataWidth, Name, NumberOfCores, Manufacturer FROM Win32_Processor");
                foreach (ManagementObject managementObject in managementObjectSearcher.Get())
                {
                    results.Add(String.Format(mainElementFormat, "Name", managementObject["Name"]));
                    int value;
                    // TryParse leaves value at 0 when Family is not numeric, and 0 falls to the
                    // Unknown label.
                    int.TryParse(managementObject["Family"].ToString(), out value);
                    switch (value)
                    {
                        case 11: results.Add(String.Format(mainElementFormat, "Family", "Pentium Brand")); break;
                        case 12: results.Add(String.Format(mainElementFormat, "Family", "Pentium Pro")); break;
                        case 13: results.Add(String.Format(mainElementFormat, "Family", "Pentium II")); break;
                        case 16: results.Add(String.Format(mainElementFormat, "Family", "Pentium II Xeon")); break;
                        case 17: results.Add(String.Format(mainElementFormat, "Family", "Pentium III")); break;
                        case 24: results.Add(String.Format(mainElementFormat, "Family", "AMD Duron Processor Family")); break;
                        case 29: results.Add(String.Format(mainElementFormat, "Family", "AMD Athlon Processor Family")); break;
                        case 30: results.Add(String.Format(mainElementFormat, "Family", "AMD2900 Family")); break;
                        case 120: results.Add(String.Format(mainElementFormat, "Family", "Crusoe TM5000 Family")); break;
                        case 121: results.Add(String.Format(mainElementFormat, "Family", "NCrusoe TM3000 Family")); break;
                        case 131: results.Add(String.Format(mainElementFormat, "Family", "AMD Athlon 64 Processor Family")); break;
                        case 132: results.Add(String.Format(mainElementFormat, "Family", "AMD Opteron Processor Family")); break;
                        case 176: results.Add(String.Format(mainElementFormat, "Family", "Pentium III Xeon Processor")); break;
                        case 177: results.Add(String.Format(mainElementFormat, "Family", "Pentium III Processor with Intel SpeedStep Technology")); break;
                        case 178: results.Add(String.Format(mainElementFormat, "Family", "Pentium 4")); break;
                        case 179: results.Add(String.Format(mainElementFormat, "Family", "Intel Xeon")); break;
                        case 181: results.Add(String.Format(mainElementFormat, "Family", "Intel Xeon Processor MP")); break;
                        case 182: results.Add(String.Format(mainElementFormat, "Family", "AMD Athlon XP Family")); break;
                        case 183: results.Add(String.Format(mainElementFormat, "Family", "AMD Athlon MP Family")); break;
                        case 184: results.Add(String.Format(mainElementFormat, "Family", "Intel Itanium 2")); break;
                        case 185: results.Add(String.Format(mainElementFormat, "Family", "Intel Pentium M Processor")); break;
                        case 198: results.Add(String.Format(mainElementFormat, "Family", "Intel Core i7-2760QM")); break;
                        case 200: results.Add(String.Format(mainElementFormat, "Family", "IBM390 Family")); break;
                        case 201: results.Add(String.Format(mainElementFormat, "Family", "G4")); break;
                        case 202: results.Add(String.Format(mainElementFormat, "Family", "G5")); break;
                        case 203: results.Add(String.Format(mainElementFormat, "Family", "G6")); break;
                        case 250: results.Add(String.Format(mainElementFormat, "Family", "i860")); break;
                        case 251: results.Add(String.Format(mainElementFormat, "Family", "i960")); break;
                        default: results.Add(String.Format(mainElementFormat, "Family", "Unknown")); break;
                    }
                    double clockSpeed;
                    double.TryParse(managementObject["MaxClockSpeed"].ToString(), out clockSpeed);
                    // The WMI value is divided by 1024 and shown with two decimals, so 3072
                    // becomes 3.00 GHz.
                    results.Add(String.Format(mainElementFormat, "Max Clock Speed", (clockSpeed / 1024).ToString("N2") + " GHz"));
                    results.Add(String.Format(mainElementFormat, "Data Width", managementObject["DataWidth"] + "-bit"));
                    results.Add(String.Format(mainElementFormat, "Manufacturer", managementObject["Manufacturer"]));
                    results.Add(String.Format(mainElementFormat, "Number Of Cores", managementObject["NumberOfCores"]));
                    results.Add(it);
                }
            }
            catch
            {
                results.Add(String.Format(mainElementFormat, "ERROR", "Exception while gathering system information."));
            }
            // END - PROCESSOR

            results.Add(it);

            // BEGIN - COMPUTER
            results.Add(mainLine);
            results.Add(String.Format(mainHeaderFormat, "LOCAL MACHINE"));
            results.Add(mainLine);
            try
            {
                ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT AdminPasswordStatus, BootupState, ChassisBootupState, CreationClassName, CurrentTimeZone, DaylightInEffect, Description, DNSHostName, Domain, DomainRole, Manufacturer, Model, Name, NumberOfProcessors, PartOfDomain, PCSystemType, PowerOnPasswordStatus, PrimaryOwnerName, SystemType, TotalPhysicalMemory, UserName, WakeUpType, Workgroup FROM Win32_ComputerSystem");
                foreach (ManagementObject managementObject in managementObjectSearcher.Get())
                {
                    int value;
                    // A failed parse leaves 0, which maps to the Disabled label here. Any value
                    // outside 0 to 2 prints as Unknown (3).
                    int.TryParse(managementObject["AdminPasswordStatus"].ToString(), out value);
                    switch (value)
                    {
                        case 0: results.Add(String.Format(mainElementFormat, "Admin Password Status", "Disabled (0)")); break;
                        case 1: results.Add(String.Format(mainElementFormat, "Admin Password Status", "Enabled (1)")); break;
                        case 2: results.Add(String.Format(mainElementFormat, "Admin Password Status", "Not Implemented (2)")); break;
                        default: results.Add(String.Format(mainElementFormat, "Admin Password Status", "Unknown (3)")); break;
                    }
                    results.Add(String.Format(mainElementFormat, "Bootup State", managementObject["BootupState"]));
                    // value is reused. Each TryParse overwrites it and leaves 0 if it fails, which
                    // here falls to the default label.
                    int.TryParse(managementObject["ChassisBootupState"].ToString(), out value);
                    switch (value)
                    {
                        case 1: results.Add(String.Format(mainElementFormat, "Chassis Bootup State", "Other (1)")); break;
                        case 3: results.Add(String.Format(mainElementFormat, "Chassis Bootup State", "Safe (3)")); break;
                        case 4: results.Add(String.Format(mainElementFormat, "Chassis Bootup State", "Warning (4)")); break;
                        case 5: results.Add(String.Format(mainElementFormat, "Chassis Bootup State", "Critical (5)")); break;
                        case 6: results.Add(String.Format(mainElementFormat, "Chassis Bootup State", "Non-recoverable (6)")); break;
                        default: results.Add(String.Format(mainElementFormat, "Chassis Bootup State", "Unknown (2)")); break;
                    }
                    results.Add(String.Format(mainElementFormat, "Creation Class Name", managementObject["CreationClassName"]));
                    results.Add(String.Format(mainElementFormat, "Current TimeZone", managementObject["CurrentTimeZone"] + " min from UTC"));
                    results.Add(String.Format(mainElementFormat, "Daylight In Effect", managementObject["DaylightInEffect"]));
                    results.Add(String.Format(mainElementFormat, "Description", managementObject["Description"]));
                    results.Add(String.Format(mainElementFormat, "DNS Host Name", managementObject["DNSHostName"]));
                    results.Add(String.Format(mainElementFormat, "Domain", managementObject["Domain"]));
                    int.TryParse(managementObject["DomainRole"].ToString(), out value);
                    switch (value)
                    {
                        case 0: results.Add(String.Format(mainElementFormat, "Domain Role", "Standalone Workstation (0)")); break;
                        case 1: results.Add(String.Format(mainElementFormat, "Domain Role", "Member Workstation (1)")); break;
                        case 2: results.Add(String.Format(mainElementFormat, "Domain Role", "Standalone Server (2)")); break;
                        case 3: results.Add(String.Format(mainElementFormat, "Domain Role", "Member Server (3)")); break;
                        case 4: results.Add(String.Format(mainElementFormat, "Domain Role", "Backup Domain Controller (4)")); break;
                        case 5: results.Add(String.Format(mainElementFormat, "Domain Role", "Primary Domain Controller (5)")); break;
                        default: results.Add(String.Format(mainElementFormat, "Domain Role", "Unknown (?)")); break;
                    }
                    results.Add(String.Format(mainElementFormat, "Manufacturer", managementObject["Manufacturer"]));
                    results.Add(String.Format(mainElementFormat, "Model", managementObject["Model"]));
                    results.Add(String.Format(mainElementFormat, "Name", managementObject["Name"]));
                    results.Add(String.Format(mainElementFormat, "Number Of Processors", managementObject["NumberOfProcessors"] + " non-logical"));
                    results.Add(String.Format(mainElementFormat, "Part Of Domain", managementObject["PartOfDomain"]));
                    int.TryParse(managementObject["PCSystemType"].ToString(), out value);
                    switch (value)
                    {
                        case 1: results.Add(String.Format(mainElementFormat, "PC System Type", "Desktop (1)")); break;
                        case 2: results.Add(String.Format(mainElementFormat, "PC System Type", "Mobile (2)")); break;
                        case 3: results.Add(String.Format(mainElementFormat, "PC System Type", "Workstation (3)")); break;
                        case 4: results.Add(String.Format(mainElementFormat, "PC System Type", "Enterprise Server (4)")); break;
                        case 7: results.Add(String.Format(mainElementFormat, "PC System Type", "Performance Server (7)")); break;
                        default: results.Add(String.Format(mainElementFormat, "PC System Type", "Unspecified (?)")); break;
                    }
                    int.TryParse(managementObject["PowerOnPasswordStatus"].ToString(), out value);
                    switch (value)
                    {
                        case 0: results.Add(String.Format(mainElementFormat, "Power On Password Status", "Disabled (0)")); break;
                        case 1: results.Add(String.Format(mainElementFormat, "Power On Password Status", "Enabled (1)")); break;
                        case 2: results.Add(String.Format(mainElementFormat, "Power On Password Status", "Not Implemented (2)")); break;
                        default: results.Add(String.Format(mainElementFormat, "Power On Password Status", "Unknown (3)")); break;
                    }
                    results.Add(String.Format(mainElementFormat, "Primary Owner Name", managementObject["PrimaryOwnerName"]));
                    results.Add(String.Format(mainElementFormat, "System Type", managementObject["SystemType"]));
                    double totalPhysicalMemory;
                    double.TryParse(managementObject["TotalPhysicalMemory"].ToString(), out totalPhysicalMemory);
                    // Bytes divided by 1024 three times: 17179869184 gives 16.00 GB.
                    results.Add(String.Format(mainElementFormat, "Total Physical Memory", ((totalPhysicalMemory / 1024 / 1024 / 1024).ToString("N2") + " GB")));
                    results.Add(String.Format(mainElementFormat, "Primary Owner Name", managementObject["UserName"]));
                    int.TryParse(managementObject["WakeUpType"].ToString(), out value);
                    switch (value)
                    {
                        case 0: results.Add(String.Format(mainElementFormat, "Wake Up Type", "Reserved (0)")); break;
                        case 1: results.Add(String.Format(mainElementFormat, "Wake Up Type", "Other (1)")); break;
                        case 5: results.Add(String.Format(mainElementFormat, "Wake Up Type", "LAN Remote (5)")); break;
                        case 6: results.Add(String.Format(mainElementFormat, "Wake Up Type", "Power Switch (6)")); break;
                        case 8: results.Add(String.Format(mainElementFormat, "Wake Up Type", "AC Power Restored (8)")); break;
                        default: results.Add(String.Format(mainElementFormat, "Wake Up Type", "Unknown (?)")); break;
                    }
                    results.Add(String.Format(mainElementFormat, "Workgroup", managementObject["Workgroup"]));
                    results.Add(it);

                }
            }
            catch
            {
                results.Add(String.Format(mainElementFormat, "ERROR", "Exception while gathering system information."));
            }
            // END - COMPUTER

            results.Add(it);

            // BEGIN - OPERATING SYSTEM RELATED 
            results.Add(mainLine);
            results.Add(String.Format(mainHeaderFormat, "WINDOWS OPERATING SYSTEM"));
            results.Add(mainLine);
            try
            {
                ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT BootDevice, BuildNumber, BuildType,  CountryCode,  CurrentTimeZone, Description, InstallDate,  LastBootUpTime, LocalDateTime,  Locale,  Manufacturer,  MaxNumberOfProcesses, MaxProcessMemorySize,  Name,  NumberOfProcesses, NumberOfUsers,  OperatingSystemSKU,  OSArchitecture,  OSLanguage,  OSProductSuite,  OSType,  Primary,  ProductType,  RegisteredUser,  SerialNumber,ServicePackMajorVersion,  ServicePackMinorVersion,  Status,  SuiteMask,  SystemDevice,  SystemDirectory,  SystemDrive,  TotalVirtualMemorySize, TotalVisibleMemorySize, Version,  WindowsDirectory  FROM Win32_OperatingSystem");
                foreach (ManagementObject managementObject in managementObjectSearcher.Get())
                {
                    results.Add(String.Format(mainElementFormat, "Boot Device", managementObject["BootDevice"]));
                    results.Add(String.Format(mainElementFormat, "Build Number", managementObject["BuildNumber"]));
                    results.Add(String.Format(mainElementFormat, "Build Type", managementObject["BuildType"]));
                    int value;
                    int.TryParse(managementObject["CountryCode"].ToString(), out value);
                    switch (value)
                    {
                        case 1: results.Add(String.Format(mainElementFormat, "Country Code", "United States of America (1)")); break;
                        case 52: results.Add(String.Format(mainElementFormat, "Country Code", "Mexico (52)")); break;
                        case 61: results.Add(String.Format(mainElementFormat, "Country Code", "Australia (61)")); break;
                        case 86: results.Add(String.Format(mainElementFormat, "Country Code", "China (86)")); break;
                        case 972: results.Add(String.Format(mainElementFormat, "Country Code", "Israel (972)")); break;
                        default: results.Add(String.Format(mainElementFormat, "Country Code", "Other (Non SELVIBEX Area)")); break;
                    }
                    results.Add(String.Format(mainElementFormat, "Current TimeZone", managementObject["CurrentTimeZone"] + " minutes from GMT"));
                    results.Add(String.Format(mainElementFormat, "Description", managementObject["Description"]));
                    // WMI dates use the CIM text form, which begins with yyyyMMddHHmmss. The first
                    // 14 characters are cut into year, month, day, hour, minute and second. The
                    // trailing fraction and offset are dropped, so the time is shown as written. A
                    // malformed value throws into the section catch.
                    string converting = managementObject["InstallDate"].ToString().Substring(0, 14);
                    DateTime convertedDateTime = new DateTime(Convert.ToInt32(converting.Substring(0, 4)), Convert.ToInt32(converting.Substring(4, 2)), Convert.ToInt32(converting.Substring(6, 2)), Convert.ToInt32(converting.Substring(8, 2)), Convert.ToInt32(converting.Substring(10, 2)), Convert.ToInt32(converting.Substring(12, 2)));
                    results.Add(String.Format(mainElementFormat, "Install Date", convertedDateTime.ToString("F")));
                    converting = managementObject["LastBootUpTime"].ToString().Substring(0, 14);
                    convertedDateTime = new DateTime(Convert.ToInt32(converting.Substring(0, 4)), Convert.ToInt32(converting.Substring(4, 2)), Convert.ToInt32(converting.Substring(6, 2)), Convert.ToInt32(converting.Substring(8, 2)), Convert.ToInt32(converting.Substring(10, 2)), Convert.ToInt32(converting.Substring(12, 2)));
                    results.Add(String.Format(mainElementFormat, "Last BootUp Time", convertedDateTime.ToString("F")));
                    converting = managementObject["LocalDateTime"].ToString().Substring(0, 14);
                    convertedDateTime = new DateTime(Convert.ToInt32(converting.Substring(0, 4)), Convert.ToInt32(converting.Substring(4, 2)), Convert.ToInt32(converting.Substring(6, 2)), Convert.ToInt32(converting.Substring(8, 2)), Convert.ToInt32(converting.Substring(10, 2)), Convert.ToInt32(converting.Substring(12, 2)));
                    results.Add(String.Format(mainElementFormat, "Local DateTime", convertedDateTime.ToString("F")));
                    results.Add(String.Format(mainElementFormat, "Locale", managementObject["Locale"]));
                    results.Add(String.Format(mainElementFormat, "Manufacturer", managementObject["Manufacturer"]));
                    double value2;
                    double.TryParse(managementObject["MaxNumberOfProcesses"].ToString(), out value2);
                    results.Add(String.Format(mainElementFormat, "Max Number Of Processes", value2.ToString("G")));
                    double.TryParse(managementObject["MaxProcessMemorySize"].ToString(), out value2);
                    // Kilobytes divided by 1024 give megabytes. The unit is appended after
                    // formatting, so it follows the padded value.
                    results.Add(String.Format(mainElementFormat, "Max Process Memory Size", (value2 / 1024).ToString("N2")) + " MB");
                    results.Add(String.Format(mainElementFormat, "Name", managementObject["Name"]));
                    int.TryParse(managementObject["NumberOfProcesses"].ToString(), out value);
                    results.Add(String.Format(mainElementFormat, "Number Of Processes", value.ToString("G")));
                    results.Add(String.Format(mainElementFormat, "Number Of Users", managementObject["NumberOfUsers"] + " Accounts"));
                    int.TryParse(managementObject["OperatingSystemSKU"].ToString(), out value);
                    switch (value)
                    {
                        case 1: results.Add(String.Format(mainElementFormat, "Operating System SKU", "Ultimate (1)")); break;
                        case 2: results.Add(String.Format(mainElementFormat, "Operating System SKU", "Home Basic (2)")); break;
                        case 3: results.Add(String.Format(mainElementFormat, "Operating System SKU", "Home Premium Edition (3)")); break;
                        case 4: results.Add(String.Format(mainElementFormat, "Operating System SKU", "Enterprise Edition (4)")); break;
                        case 6: results.Add(String.Format(mainElementFormat, "Operating System SKU", "Business Edition (6)")); break;
                        case 7: results.Add(String.Format(mainElementFormat, "Operating System SKU", "Standard Server Edition (7)")); break;
                        case 9: results.Add(String.Format(mainElementFormat, "Operating System SKU", "Small Business Server Edition (9)")); break;
                        case 10: results.Add(String.Format(mainElementFormat, "Operating System SKU", "Enterprise Server Edition (10)")); break;
                        case 11: results.Add(String.Format(mainElementFormat, "Operating System SKU", "Starter Edition (11)")); break;
                        case 19: results.Add(String.Format(mainElementFormat, "Operating System SKU", "Home Server Edition (19)")); break;
                        case 26: results.Add(String.Format(mainElementFormat, "Operating System SKU", "Pre-Release (26)")); break;
                        default: results.Add(String.Format(mainElementFormat, "Operating System SKU", "Other (Non MSFT Standard)")); break;
                    }
                    results.Add(String.Format(mainElementFormat, "OS Architecture", managementObject["OSArchitecture"] + " (localized)"));
                    int.TryParse(managementObject["OSLanguage"].ToString(), out value);
                    switch (value)
                    {
                        case 9: results.Add(String.Format(mainElementFormat, "OS Language", "English (9)")); break;
                        case 1033: results.Add(String.Format(mainElementFormat, "OS Language", "English – United States (1033)")); break;
                        case 2057: results.Add(String.Format(mainElementFormat, "OS Language", "English – United Kingdom (2057)")); break;
                        case 3081: results.Add(String.Format(mainElementFormat, "OS Language", "English – Australia (3081)")); break;
                        case 4105: results.Add(String.Format(mainElementFormat, "OS Language", "English – Canada (4105)")); break;
                        case 3082: results.Add(String.Format(mainElementFormat, "OS Language", "Spanish – International Sort (3082)")); break;
                        case 2058: results.Add(String.Format(mainElementFormat, "OS Language", "Spanish – Mexico (2058)")); break;
                        case 1034: results.Add(String.Format(mainElementFormat, "OS Language", "Spanish – Traditional Sort (1034)")); break;
                        case 4: results.Add(String.Format(mainElementFormat, "OS Language", "Chinese (Simplified)– China (4)")); break;
                        case 1028: results.Add(String.Format(mainElementFormat, "OS Language", "Chinese (Traditional) – Taiwan (1028)")); break;
                        default: results.Add(String.Format(mainElementFormat, "OS Language", "Other (Non SELVIBEX Standard)")); break;
                    }
                    results.Add(String.Format(mainElementFormat, "OS Product Suite", managementObject["OSProductSuite"] + " (bit flags)"));
                    results.Add(String.Format(mainElementFormat, "OS Type", managementObject["OSType"]));
                    results.Add(String.Format(mainElementFormat, "Primary OS", managementObject["Primary"]));
                    int.TryParse(managementObject["ProductType"].ToString(), out value);
                    // Only 2 and 3 have names; every other value, including a failed parse, prints
                    // as Work Station (1).
                    if (value == 2) results.Add(String.Format(mainElementFormat, "Product Type", "Domain Controller (2)"));
                    else if (value == 3) results.Add(String.Format(mainElementFormat, "Product Type", "Server (3)"));
                    else results.Add(String.Format(mainElementFormat, "Product Type", "Work Station (1)"));
                    results.Add(String.Format(mainElementFormat, "Registered User", managementObject["RegisteredUser"]));
                    results.Add(String.Format(mainElementFormat, "Serial Number (OS Prod)", managementObject["SerialNumber"]));
                    results.Add(String.Format(mainElementFormat, "Service Pack Version", managementObject["ServicePackMajorVersion"] + "." + managementObject["ServicePackMinorVersion"]));
                    results.Add(String.Format(mainElementFormat, "Status", managementObject["Status"]));
                    results.Add(String.Format(mainElementFormat, "Suite Mask", managementObject["SuiteMask"] + " (bit flags)"));
                    results.Add(String.Format(mainElementFormat, "System Device", managementObject["SystemDevice"]));
                    results.Add(String.Format(mainElementFormat, "System Directory", managementObject["SystemDirectory"]));
                    results.Add(String.Format(mainElementFormat, "System Drive", managementObject["SystemDrive"]));
                    double.TryParse(managementObject["TotalVirtualMemorySize"].ToString(), out value2);
                    // Both memory sizes are in kilobytes, so dividing by 1024 gives megabytes with
                    // two decimals.
                    results.Add(String.Format(mainElementFormat, "Total Virtual Memory Size", ((value2 / 1024).ToString("N2") + " MB")));
                    double.TryParse(managementObject["TotalVisibleMemorySize"].ToString(), out value2);
                    results.Add(String.Format(mainElementFormat, "Total Visible Memory Size", ((value2 / 1024).ToString("N2") + " MB")));
                    results.Add(String.Format(mainElementFormat, "Version", managementObject["Version"]));
                    results.Add(String.Format(mainElementFormat, "Windows Directory", managementObject["WindowsDirectory"]));
                    results.Add(it);
                }
            }
            catch
            {
                results.Add(String.Format(mainElementFormat, "ERROR", "Exception while gathering system information."));
            }
            // END - OPERATING SYSTEM RELATED

            results.Add(it);

            // BEGIN - CONNECTION IDENTIFICATION INFORMATION HERE
            results.Add(mainLine);
            results.Add(String.Format(mainHeaderFormat, "TEAM-VIEWER IDENTIFICATION"));
            results.Add(mainLine);
            try
            {
                // On a 64-bit OS the Wow6432Node path is read. A ClientID found on the key itself,
                // and one found in each subkey in reverse name order, each add their own ID line.
                // When the key is absent, a single Unknown line is written.
                string bitVal = Environment.Is64BitOperatingSystem ? "SOFTWARE\\Wow6432Node\\TeamViewer" : "SOFTWARE\\TeamViewer";
                Microsoft.Win32.RegistryKey rk_tv = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(bitVal);

                if (rk_tv != null)
                {
                    object trueValue = rk_tv.GetValue("ClientID");
                    if (trueValue != null)
                    {
                        // Convert.ToInt64 accepts an integer value or a numeric string; anything
                        // else throws into the section catch.
                        results.Add(String.Format(mainElementFormat, "ID", Convert.ToInt64(trueValue)));
                    }
                    foreach (string subkeyName in rk_tv.GetSubKeyNames().Reverse())
                    {
                        // OpenSubKey returns null for a subkey that cannot be opened, and calling
                        // GetValue on that null throws into the section catch, ending the section.
                        trueValue = rk_tv.OpenSubKey(subkeyName).GetValue("ClientID");
                        if (trueValue != null)
                        {
                            results.Add(String.Format(mainElementFormat, "ID", Convert.ToInt64(trueValue)));
                        }
                    }
                }
                else
                {
                    results.Add(String.Format(mainElementFormat, "ID", "Unknown"));
                }
            }
            catch
            {
                results.Add(String.Format(mainElementFormat, "ERROR", "Exception while gathering system information."));
            }

            results.Add(it);
            results.Add(it);
            // END - CONNECTION IDENTIFICATION INFORMATION HERE

            // BEGIN - MONITORS
            results.Add(mainLine);
            results.Add(String.Format(mainHeaderFormat, "MONITORS"));
            results.Add(mainLine);
            // Monitors are numbered from 1 in WMI enumeration order.
            int count = 0;
            try
            {
                ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT Availability, Caption, Description, DeviceID, MonitorManufacturer, MonitorType, Name, PixelsPerXLogicalInch, PixelsPerYLogicalInch, ScreenHeight, ScreenWidth FROM Win32_DesktopMonitor");
                foreach (ManagementObject managementObject in managementObjectSearcher.Get())
                {
                    results.Add(String.Format("Monitor {0}", ++count));
                    int value;
                    int.TryParse(managementObject["Availability"].ToString(), out value);
                    switch (value)
                    {
                        case 1: results.Add(String.Format(hardwareElementFormat, "Availability", "Other (Not Unknown)")); break;
                        case 3: results.Add(String.Format(hardwareElementFormat, "Availability", "Running or Full Power")); break;
                        case 4: results.Add(String.Format(hardwareElementFormat, "Availability", "Warning")); break;
                        case 7: results.Add(String.Format(hardwareElementFormat, "Availability", "Power Off")); break;
                        case 11: results.Add(String.Format(hardwareElementFormat, "Availability", "Not Installed")); break;
                        case 12: results.Add(String.Format(hardwareElementFormat, "Availability", "Install Error")); break;
                        case 15: results.Add(String.Format(hardwareElementFormat, "Availability", "Power Save - Standby")); break;
                        default: results.Add(String.Format(hardwareElementFormat, "Availability", "Unknown")); break;
                    }
                    results.Add(String.Format(hardwareElementFormat, "Caption", managementObject["Caption"]));
                    results.Add(String.Format(hardwareElementFormat, "Description", managementObject["Description"]));
                    results.Add(String.Format(hardwareElementFormat, "Device ID", managementObject["DeviceID"]));
                    results.Add(String.Format(hardwareElementFormat, "Monitor Manufacturer", managementObject["MonitorManufacturer"]));
                    results.Add(String.Format(hardwareElementFormat, "Monitor Type", managementObject["MonitorType"]));
                    results.Add(String.Format(hardwareElementFormat, "Name", managementObject["Name"]));
                    results.Add(String.Format(hardwareElementFormat, "Pixels Per X Logical Inch", managementObject["PixelsPerXLogicalInch"]));
                    results.Add(String.Format(hardwareElementFormat, "Pixels Per Y Logical Inch", managementObject["PixelsPerYLogicalInch"]));
                    results.Add(String.Format(hardwareElementFormat, "Screen Height", managementObject["ScreenHeight"]));
                    results.Add(String.Format(hardwareElementFormat, "Screen Width", managementObject["ScreenWidth"]));
                    results.Add(it);
                }
            }
            catch
            {
                results.Add(String.Format(mainElementFormat, "ERROR", "Exception while gathering system information."));
            }
            // END - MONITORS

            results.Add(it);

            // BEGIN - Network Adapters
            results.Add(mainLine);
            results.Add(String.Format(mainHeaderFormat, "NETWORK ADAPTERS"));
            results.Add(mainLine);
            // Adapters are numbered from 1 in enumeration order, including those whose details are
            // skipped.
            int pos = 0;
            try
            {
                foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
                {
                    string mac = string.Join(":", networkInterface.GetPhysicalAddress().GetAddressBytes().Select(z => z.ToString("X2")).ToArray());
                    if (string.IsNullOrEmpty(mac) || mac == "00:00:00:00:00:00:00:E0")
                    {
                        mac = "N/A";
                    }

                    results.Add($"Adapter {++pos}  (MAC {mac})");
                    results.Add(String.Format(hardwareElementFormat, "Name", networkInterface.Name));
                    results.Add(String.Format(hardwareElementFormat, "Description", networkInterface.Description));
                    results.Add(String.Format(hardwareElementFormat, "Network Interface Type", networkInterface.NetworkInterfaceType));
                    // Only Ethernet variants, VDSL and 802.11 wireless get full details. Every
                    // other type, such as loopback or tunnel, gets one line and the loop moves on.
                    if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet
                        && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet3Megabit
                        && networkInterface.NetworkInterfaceType != NetworkInterfaceType.FastEthernetFx
                        && networkInterface.NetworkInterfaceType != NetworkInterfaceType.FastEthernetT
                        && networkInterface.NetworkInterfaceType != NetworkInterfaceType.GigabitEthernet
                        && networkInterface.NetworkInterfaceType != NetworkInterfaceType.VeryHighSpeedDsl
                        && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Wireless80211
                    )
                    {
                        results.Add(String.Format(hardwareElementFormat, "Ignorning Further Details due to Network Interface Type", networkInterface.NetworkInterfaceType));
                        results.Add(it);
                        continue;
                    }
                    else
                    {
                        results.Add(String.Format(hardwareElementFormat, "Id", networkInterface.Id));
                        results.Add(String.Format(hardwareElementFormat, "Is Receive Only", networkInterface.IsReceiveOnly));
                        results.Add(String.Format(hardwareElementFormat, "Operational Status", networkInterface.OperationalStatus));
                        results.Add(String.Format(hardwareElementFormat, "Speed (Max)", networkInterface.Speed.ToString("N0")));
                        results.Add(String.Format(hardwareElementFormat, "Supports Multicast", networkInterface.SupportsMulticast));

                        IPInterfaceProperties ipProperties = networkInterface.GetIPProperties();

                        results.Add(String.Format(hardwareElementFormat, "DNS Suffix", ipProperties.DnsSuffix));
                        results.Add(String.Format(hardwareElementFormat, "DNS Enabled", ipProperties.IsDnsEnabled));
                        results.Add(String.Format(hardwareElementFormat, "DNS Dynamic Enabled", ipProperties.IsDynamicDnsEnabled));

                        IPAddressInformationCollection anyCasts = ipProperties.AnycastAddresses;
                        // Each address group prints a heading line whose value is None when the
                        // group is empty, or blank when indented entries follow.
                        results.Add(String.Format(hardwareElementFormat, "Anycast Addresses", anyCasts.Count == 0 ? "None" : ""));
                        foreach (IPAddressInformation nextAnyCast in anyCasts)
                        {
                            results.Add(String.Format(networkElementFormat, "Anycast", nextAnyCast.Address));
                        }

                        IPAddressCollection dhcpServers = ipProperties.DhcpServerAddresses;
                        results.Add(String.Format(hardwareElementFormat, "DHCP Addresses", dhcpServers.Count == 0 ? "None" : ""));
                        foreach (IPAddress nextDhcpServer in dhcpServers)
                        {
                            results.Add(String.Format(networkElementFormat, "DHCP", nextDhcpServer.ToString()));
                        }

                        IPAddressCollection dnsAddresses = ipProperties.DnsAddresses;
                        results.Add(String.Format(hardwareElementFormat, "DNS Addresses", dnsAddresses.Count == 0 ? "None" : ""));
                        foreach (IPAddress nextDnsAddress in dnsAddresses)
                        {
                            results.Add(String.Format(networkElementFormat, "DNS", nextDnsAddress.ToString()));
                        }

                        GatewayIPAddressInformationCollection gatewayAddresses = ipProperties.GatewayAddresses;
                        results.Add(String.Format(hardwareElementFormat, "Gateway Addresses", gatewayAddresses.Count == 0 ? "None" : ""));
                        foreach (GatewayIPAddressInformation gw in gatewayAddresses)
                        {
                            results.Add(String.Format(networkElementFormat, "Gateway", gw.Address));
                        }

                        MulticastIPAddressInformationCollection multiCasts = ipProperties.MulticastAddresses;
                        results.Add(String.Format(hardwareElementFormat, "Multicast Addresses", multiCasts.Count == 0 ? "None" : ""));
                        foreach (MulticastIPAddressInformation nextMulti in multiCasts)
                        {
                            results.Add(String.Format(networkElementFormat, "Multicast", nextMulti.Address));
                        }

                        UnicastIPAddressInformationCollection uniCasts = ipProperties.UnicastAddresses;
                        results.Add(String.Format(hardwareElementFormat, "Unicast Addresses", uniCasts.Count == 0 ? "None" : ""));
                        foreach (UnicastIPAddressInformation nextUni in uniCasts)
                        {
                            results.Add(String.Format(networkElementFormat, "Unicast", nextUni.Address));
                        }

                        IPAddressCollection winServers = ipProperties.WinsServersAddresses;
                        results.Add(String.Format(hardwareElementFormat, "WinServer Addresses", winServers.Count == 0 ? "None" : ""));
                        foreach (IPAddress nextWinServer in winServers)
                        {
                            results.Add(String.Format(networkElementFormat, "WinServer", nextWinServer.ToString()));
                        }

                        // GetIPv4Properties and GetIPv6Properties throw when that protocol is not
                        // available on the interface. The inner try keeps this from ending the
                        // whole adapters section.
                        try
                        {
                            IPv4InterfaceProperties p = ipProperties.GetIPv4Properties();
                            results.Add(String.Format(hardwareElementFormat, "IPv4 Index", p.Index));
                            results.Add(String.Format(hardwareElementFormat, "IPv4 Auto Active", p.IsAutomaticPrivateAddressingActive));
                            results.Add(String.Format(hardwareElementFormat, "IPv4 Auto Enabled", p.IsAutomaticPrivateAddressingEnabled));
                            results.Add(String.Format(hardwareElementFormat, "IPv4 DHCP Enabled", p.IsDhcpEnabled));
                            results.Add(String.Format(hardwareElementFormat, "IPv4 Forwarding", p.IsForwardingEnabled));
                            results.Add(String.Format(hardwareElementFormat, "IPv4 MTU", p.Mtu));
                            results.Add(String.Format(hardwareElementFormat, "IPv4 Uses Wins", p.UsesWins));
                        }
                        catch
                        {
                            results.Add(String.Format(hardwareElementFormat, "IPv4 Properties", "IPv4 not implemented on this interface"));
                        }

                        try
                        {
                            IPv6InterfaceProperties p = ipProperties.GetIPv6Properties();
                            results.Add(String.Format(hardwareElementFormat, "IPv6 Index", p.Index));
                            results.Add(String.Format(hardwareElementFormat, "IPv6 MTU", p.Mtu));
                        }
                        catch
                        {
                            results.Add(String.Format(hardwareElementFormat, "IPv6 Properties", "IPv6 not implemented on this interface"));
                        }
                        results.Add(it);
                    }
                }
            }
            catch
            {
                results.Add(String.Format(mainElementFormat, "ERROR", "Exception while gathering system information."));
            }
            // END - Network

            results.Add(it);

            // The closing line repeats the machine name and takes a fresh timestamp, so the two
            // times bracket how long the collection took.
            results.Add(String.Format(">> End Of System Information For **{0}** at {1}<<", Environment.MachineName, DateTime.Now));

            return results;
        }

        #endregion Export Server Details

        #endregion
        /********************************************************/

        #region Score Switch Commands

        public void GetScoreSwitchStatus()
        {
            // Fetches the score switch status on a worker and assigns the result to the hardware
            // tab's view model.
            BackgroundWorker getStatusBackgroundWorker = new BackgroundWorker();
            getStatusBackgroundWorker.DoWork += new DoWorkEventHandler(getScoreSwitchStatus_doWork);
            getStatusBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(getScoreSwitchStatus_RunWorkerCompleted);
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            getStatusBackgroundWorker.RunWorkerAsync();
        }

        private void getScoreSwitchStatus_doWork(object sender, DoWorkEventArgs args)
        {
        }

        /// <summary>
        /// On success it casts the result to ScoreSwitchStatus. The busy state is cleared in both
        /// outcomes before any error is shown.
        /// </summary>
        private void getScoreSwitchStatus_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            logger.LogDebug("getScoreSwitchStatus_RunWorkerCompleted");
            if (args.Error == null)
            {
                logger.LogDebug("getScoreSwitchStatus_Success");

                var hardwareConfigDrillRegion = (IRegion)regionManager.Regions["Settings_HardwareConfigRegion"];
                FrameworkElement hardwareView = (FrameworkElement)hardwareConfigDrillRegion.GetView(typeof(HardwareConfig).FullName);
                if (hardwareView != null)
                {
                    HardwareConfigViewModel viewModel = (HardwareConfigViewModel)hardwareView.DataContext;
                    viewModel.ScoreSwitchStatus = (ScoreSwitchStatus)args.Result;
                }
            }

            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error != null)
            {
                logger.LogDebug("getScoreSwitchStatus_Error");
                messageBox.ShowError("Unable to get the current configuration status of the Score Switch.", args.Error);
            }
        }

        /// <summary>
        /// Reuses the status completion handler, so a reset ends by assigning the worker result as
        /// the score switch status and reports failures with the status error text. The interface
        /// id is passed as the worker argument.
        /// </summary>
        public void ResetScoreSwitchInterface(string interfaceId)
        {
            BackgroundWorker setRadioAPAddressBackgroundWorker = new BackgroundWorker();
            setRadioAPAddressBackgroundWorker.DoWork += new DoWorkEventHandler(resetScoreSwitchInterface_doWork);
            setRadioAPAddressBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(getScoreSwitchStatus_RunWorkerCompleted);
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            setRadioAPAddressBackgroundWorker.RunWorkerAsync(interfaceId);
        }

        private void resetScoreSwitchInterface_doWork(object sender, DoWorkEventArgs args)
        {
        }

        #endregion


        /********************************************************/

        #region PLC/Aux Hub

        public void SetPLCProtocol(PLCInterfaceType PLCInterfaceTypeParam)
        {
            // The PLC and aux accessors pass straight through to the settings service on the
            // calling thread.
            settingsService.PLCInterfaceType = PLCInterfaceTypeParam;
        }

        public PLCInterfaceType GetPLCProtocol()
        {
            return settingsService.PLCInterfaceType;
        }

        public AuxIOConfigType GetAuxGoalConfig()
        {
            return settingsService.AuxHubConfig;
        }

        public void SetAuxGoalConfig(AuxIOConfigType config)
        {
            settingsService.AuxHubConfig = config;
        }
        #endregion

        #region Data/Reset Tab
        /// <summary>
        /// Stored directly; no dialog is shown, unlike the threshold and motor setters.
        /// </summary>
        public void SetUseManualScoring(bool useManualScoring)
        {
            settingsService.OverrideUsingManualScoring = useManualScoring;
        }

        /// <summary>
        /// For each threshold, a value at or below zero, or equal to the default, clears the
        /// override to null; any other value is stored. Example: with a default of 10, passing 10
        /// or -1 clears it and passing 12 stores 12. The success message appears whether or not
        /// anything changed.
        /// </summary>
        public void SetUpdateThresholds(int cargoBonusLong, int cargoAuto, int cargoBonusShort)
        {
            if (cargoBonusLong <= 0 || cargoBonusLong == settingsService.DefaultThreshold_CargoBonus_Long)
            {
                settingsService.OverrideThresholdCargoBonusLong = null;
            }
            else
            {
                settingsService.OverrideThresholdCargoBonusLong = cargoBonusLong;
            }

            if (cargoAuto <= 0 || cargoAuto == settingsService.DefaultThreshold_CargoAuto)
            {
                settingsService.OverrideThresholdCargoAuto = null;
            }
            else
            {
                settingsService.OverrideThresholdCargoAuto = cargoAuto;
            }

            if (cargoBonusShort <= 0 || cargoBonusShort == settingsService.DefaultThreshold_CargoBonus_Short)
            {
                settingsService.OverrideThresholdCargoBonusShort = null;
            }
            else
            {
                settingsService.OverrideThresholdCargoBonusShort = cargoBonusShort;
            }

            messageBox.ShowSuccess("Override Saved", "The applicable overrides have been saved.");
        }

        /// <summary>
        /// The pulse flags are stored as given. The three durations follow the threshold rule: a
        /// non-positive or default value means no override.
        /// </summary>
        public void SetUpdateMotorConfig(bool lowerPulse, bool upperPulse, int pulseOnDuration, int pulseOffDuration, int fieldTestMotorDuration)
        {
            settingsService.OverrideLowerMotorPulse = lowerPulse;
            settingsService.OverrideUpperMotorPulse = upperPulse;

            if (pulseOnDuration <= 0 || pulseOnDuration == settingsService.DefaultPulseDurationOn)
            {
                settingsService.OverridePulseDurationOn = null;
            }
            else
            {
                settingsService.OverridePulseDurationOn = pulseOnDuration;
            }

            if (pulseOffDuration <= 0 || pulseOffDuration == settingsService.DefaultPulseDurationOff)
            {
                settingsService.OverridePulseDurationOff = null;
            }
            else
            {
                settingsService.OverridePulseDurationOff = pulseOffDuration;
            }

            if (fieldTestMotorDuration <= 0 || fieldTestMotorDuration == settingsService.DefaultFieldTestMotorDuration)
            {
                settingsService.OverrideFieldTestMotorDuration = null;
            }
            else
            {
                settingsService.OverrideFieldTestMotorDuration = fieldTestMotorDuration;
            }

            messageBox.ShowSuccess("Override Saved", "The applicable overrides have been saved.");
        }

        public string GetPrimaryFieldConnectionString()
        {
            return settingsService.PrimaryFieldConnectionString;
        }

        /// <summary>
        /// True only for more than one active field; zero or one gives false.
        /// </summary>
        public bool EventHasMultipleFields()
        {           
            return systemService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveNumberOfFields > 1;
        }

        public FieldTypes GetFieldTypeConfig()
        {
            return settingsService.FieldType;
        }

        /// <summary>
        /// Changes the field type the service factories receive from the next call on, and which
        /// tabs the Primary-only checks enable at their next activation.
        /// </summary>
        public void SetFieldTypeConfig(FieldTypes newConfig)
        {
            settingsService.FieldType = newConfig;
        }

        /// <summary>
        /// Uses a Task instead of a BackgroundWorker. The recalculation runs through
        /// Task.Factory.StartNew, and the continuation runs on the scheduler captured from the
        /// caller's synchronization context. FromCurrentSynchronizationContext throws
        /// InvalidOperationException when there is no context, so this must be called on the UI
        /// thread. Faults arrive wrapped in an AggregateException, and the inner exception is shown
        /// when there is one.
        /// </summary>
        public void DataTab_RecalcRankingsDistrict()
        {
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            TaskScheduler scheduler = TaskScheduler.FromCurrentSynchronizationContext();
            Task.Factory.StartNew(() =>
            {
                // GetFieldTypeConfig is evaluated when the task runs, not when this method is
                // called.
                rankingsService(GetFieldTypeConfig(), primaryFieldUri).RecalculateAllDistrictRankingsAndData();
            }).ContinueWith((antecedent) =>
            {
                messageBox.ShowBusy(false);
                ((IShellView)Application.Current.MainWindow).ShowBusy = false;
                if (antecedent.IsFaulted)
                {
                    logger.LogDebug("DataTab_RecalcRankingsDistrict_Error");
                    messageBox.ShowError("Unable to recalculate the district rankings.", antecedent.Exception.InnerException ?? antecedent.Exception);
                }
                else
                {
                    messageBox.ShowSuccess("District Points Calculation", "Recalculation Completed");
                }
            }, CancellationToken.None, TaskContinuationOptions.None, scheduler);
        }

        /// <summary>
        /// Starts a worker that gathers data tab values. Its completion fills the data view model
        /// and clears the busy state it raises here.
        /// </summary>
        private void DataTab_LoadInitialValues()
        {
            BackgroundWorker netConfigLoadValues = new BackgroundWorker();
            netConfigLoadValues.DoWork += new DoWorkEventHandler(dataTabLoadValues_doWork);
            netConfigLoadValues.RunWorkerCompleted += new RunWorkerCompletedEventHandler(dataTabLoadValues_RunWorkerCompleted);

            //   Refresh UI
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            netConfigLoadValues.RunWorkerAsync();
        }

        /// <summary>
        /// Collects event details, schedule flags, played match counts, ranking record counts and
        /// the two match-assignment dictionaries. Without an active event the id keeps its initial
        /// value, and the check below skips every match query. The result then carries false flags,
        /// zero counts and empty dictionaries.
        /// </summary>
        private void dataTabLoadValues_doWork(object sender, DoWorkEventArgs args)
        {
            Guid RALVIDOREventId = Guid.Empty;
            string eventName = "";
            TournamentLevel currentTourneyLevel = TournamentLevel.None;

            if (systemService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveEvent)
            {
                RALVIDOREventId = systemService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveRALVIDOREventId;
                eventName = systemService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveEventName;
                currentTourneyLevel = systemService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveTournamentLevel;
            }

            bool scheduleExists_Practice = false;
            bool scheduleExists_Qualification = false;
            bool scheduleExists_Playoffs = false;
            int matchesPlayed_Practice = 0;
            int matchesPlayed_Qualification = 0;
            int matchesPlayed_Playoffs = 0;

            Dictionary<Guid, string> assignFromOptions = new Dictionary<Guid, string>();
            Dictionary<Guid, string> assignToOptions = new Dictionary<Guid, string>();

            int rankingData_levelQual = 0;
            int rankingData_levelPlayoffs = 0;
            if (RALVIDOREventId != Guid.Empty)
            {
                scheduleExists_Practice = matchService(settingsService.FieldType, primaryFieldUri).TournamentLevelHasPlayableSchedule(TournamentLevel.Practice);
                scheduleExists_Qualification = matchService(settingsService.FieldType, primaryFieldUri).TournamentLevelHasPlayableSchedule(TournamentLevel.Qualification);
                scheduleExists_Playoffs = matchService(settingsService.FieldType, primaryFieldUri).TournamentLevelHasPlayableSchedule(TournamentLevel.Playoff);
                matchesPlayed_Practice = matchService(settingsService.FieldType, primaryFieldUri).CountOfMatchesPlayed(TournamentLevel.Practice);
                matchesPlayed_Qualification = matchService(settingsService.FieldType, primaryFieldUri).CountOfMatchesPlayed(TournamentLevel.Qualification);
                matchesPlayed_Playoffs = matchService(settingsService.FieldType, primaryFieldUri).CountOfMatchesPlayed(TournamentLevel.Playoff);

                rankingData_levelQual = matchService(settingsService.FieldType, primaryFieldUri).CountOfRankingsRecords(TournamentLevel.Qualification);
                rankingData_levelPlayoffs = matchService(settingsService.FieldType, primaryFieldUri).CountOfRankingsRecords(TournamentLevel.Playoff);

                assignFromOptions = matchService(settingsService.FieldType, primaryFieldUri).TestMatchDictionary();
                // The target options use the active tournament level read again at this point,
                // separately from currentTourneyLevel above.
                assignToOptions = matchService(settingsService.FieldType, primaryFieldUri).CurrentLevelDictionary(systemService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveTournamentLevel);
            }

            var tuple01 = new Tuple<bool, bool, bool, int, int, int>(scheduleExists_Practice, scheduleExists_Qualification, scheduleExists_Playoffs, matchesPlayed_Practice, matchesPlayed_Qualification, matchesPlayed_Playoffs);
            var tuple02 = new Tuple<int, int, Dictionary<Guid, string>, Dictionary<Guid, string>, TournamentLevel>(rankingData_levelQual, rankingData_levelPlayoffs, assignFromOptions, assignToOptions, currentTourneyLevel);
            // Layout: Item1 is the event id, Item2 the event name, Item3 the schedule flags and
            // played counts per level, and Item4 the ranking counts, the two option dictionaries
            // and the level. The completion handler casts to this exact type.
            args.Result = new Tuple<Guid, string, Tuple<bool, bool, bool, int, int, int>, Tuple<int, int, Dictionary<Guid, string>, Dictionary<Guid, string>, TournamentLevel>>(RALVIDOREventId, eventName, tuple01, tuple02);
        }

        /// <summary>
        /// On success it copies each tuple slot into the data view model. The busy state is cleared
        /// in both outcomes before any error is shown.
        /// </summary>
        private void dataTabLoadValues_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            logger.LogDebug("dataTabLoadValues_RunWorkerCompleted");
            if (args.Error == null)
            {
                logger.LogDebug("dataTabLoadValues_RunWorkerCompleted_Success");

                var dataDrillRegion = (IRegion)regionManager.Regions["Settings_DataConfigRegion"];
                FrameworkElement dataView = (FrameworkElement)dataDrillRegion.GetView(typeof(DataConfig).FullName);
                if (dataView != null)
                {
                    DataConfigViewModel viewModel = (DataConfigViewModel)dataView.DataContext;
                    var tuple01 = args.Result as Tuple<Guid, string, Tuple<bool, bool, bool, int, int, int>, Tuple<int, int, Dictionary<Guid, string>, Dictionary<Guid, string>, TournamentLevel>>;
                    viewModel.RALVIDOREventId = tuple01.Item1;
                    viewModel.CurrentlyActiveEventName = tuple01.Item2;

                    var tuple02 = tuple01.Item3;
                    viewModel.ScheduleExists_Practice = tuple02.Item1;
                    viewModel.ScheduleExists_Qualification = tuple02.Item2;
                    viewModel.ScheduleExists_Playoffs = tuple02.Item3;
                    viewModel.MatchesPlayed_Practice = tuple02.Item4;
                    viewModel.MatchesPlayed_Qualification = tuple02.Item5;
                    viewModel.MatchesPlayed_Playoffs = tuple02.Item6;

                    var tuple03 = tuple01.Item4;
                    viewModel.RankingRecords_Qualification = tuple03.Item1;
                    viewModel.RankingRecords_Playoffs = tuple03.Item2;
                    viewModel.AssignFromMatchOptions = tuple03.Item3;
                    viewModel.AssignToMatchOptions = tuple03.Item4;
                    viewModel.CurrentTourneyLevel = tuple03.Item5;
                }
            }

            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error != null)
            {
                logger.LogDebug("dataTabLoadValues_RunWorkerCompleted_Error");
                messageBox.ShowError("Unable to load the data tab details.", args.Error);
            }
        }

        /// <summary>
        /// Runs synchronously on the calling thread, with no busy state or error dialog; exceptions
        /// propagate to the caller.
        /// </summary>
        public void ReplaceMatchResults(Guid originRALVIDORMatchId, Guid destinationRALVIDORScheduleDetailId)
        {
            matchService(settingsService.FieldType, primaryFieldUri).ReplaceMatchResults(originRALVIDORMatchId, destinationRALVIDORScheduleDetailId);
        }

        public string CurrentlyActiveEventName()
        {
            return systemService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveEventName;
        }

        /// <summary>
        /// Starts the truncation worker. The event id, level and new matches-per-team value travel
        /// as one tuple in that order.
        /// </summary>
        public void doTruncateMatchesPerTeam(Guid RALVIDOREventId, TournamentLevel tourneyLevelParam, int newMatchesPerTeam)
        {
            BackgroundWorker truncateMatchesPerTeam = new BackgroundWorker();
            truncateMatchesPerTeam.DoWork += new DoWorkEventHandler(doTruncateMatchesPerTeam_doWork);
            truncateMatchesPerTeam.RunWorkerCompleted += new RunWorkerCompletedEventHandler(doTruncateMatchesPerTeam_RunWorkerCompleted);

            //   Refresh UI
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            var data = Tuple.Create(RALVIDOREventId, tourneyLevelParam, newMatchesPerTeam);
            truncateMatchesPerTeam.RunWorkerAsync(data);
        }

        private void doTruncateMatchesPerTeam_doWork(object sender, DoWorkEventArgs args)
        {
            var innerIDsAndLevel = args.Argument as Tuple<Guid, TournamentLevel, int>;

            //   Determine What Round To Truncate After
            var teamsToMatchNumbersAll = matchService(settingsService.FieldType, primaryFieldUri).TeamPlaysToMatchNumbers(innerIDsAndLevel.Item1, innerIDsAndLevel.Item2);
            // The first dictionary's keys act as round counts. Its largest key becomes
            // maxRoundAll, and its entry at the requested count is the match after which to
            // truncate. An empty dictionary makes Max throw, and a requested count that is not a
            // key throws KeyNotFoundException; both end the worker with an error.
            var maxRoundAll = teamsToMatchNumbersAll.Keys.Max();

            //   Truncate Schedule
            var maxRound = innerIDsAndLevel.Item3;
            var teamsToMatchNumbers = new Dictionary<int, int>();
            var roundToTruncateAfter = teamsToMatchNumbersAll[innerIDsAndLevel.Item3];
            // This overload fills teamsToMatchNumbers per team, counting play up to
            // roundToTruncateAfter. The checks then require every team's value to be maxRound or
            // maxRound + 1.
            matchService(settingsService.FieldType, primaryFieldUri).TeamPlaysToMatchNumbers(innerIDsAndLevel.Item1, innerIDsAndLevel.Item2, out teamsToMatchNumbers, roundToTruncateAfter);
            if (teamsToMatchNumbers.Values.Max() > maxRound+1)
            {
                throw new Exception("Truncate: Someone has too many rounds after calculation");
            }
            else if (teamsToMatchNumbers.Values.Min() < maxRound)
            {
                throw new Exception("Truncate: Someone has too few rounds after calculation");
            }
            // A team above maxRound gets its excess, which is 1 after the checks. A team exactly
            // at maxRound gets 0 when the full schedule had more rounds. Example: new value 5 with
            // maxRoundAll 8 maps a team at 6 to 1 and a team at 5 to 0. If maxRoundAll were 5, the
            // team at 5 would need no entry.
            var changesToMake = new Dictionary<int, int>();
            foreach (var teamMatchNum in teamsToMatchNumbers)
            {
                if (teamMatchNum.Value > maxRound)
                {
                    changesToMake.Add(teamMatchNum.Key, teamMatchNum.Value - maxRound);
                }
                else if (teamMatchNum.Value == maxRound && teamMatchNum.Value < maxRoundAll)       //   Added case where team bye now must be added.
                {
                    changesToMake.Add(teamMatchNum.Key, 0);
                }
            }
            // Team numbers are translated to ids one call at a time. TruncateScheduleForTeam
            // receives the currently active event id from the system service, not the id passed
            // in.
            if (changesToMake.Any())
            {
                var changesToMakeRALVIDORIdKeyed = new Dictionary<Guid, int>();
                foreach (var changeToMake in changesToMake)
                {
                    // Changes are keyed by team number above and by RALVIDOR team id for the save.
                    changesToMakeRALVIDORIdKeyed.Add(systemService(settingsService.FieldType, primaryFieldUri).GetRALVIDORTeamId(changeToMake.Key), changeToMake.Value);
                }

                settingsService.TruncateScheduleForTeam(systemService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveRALVIDOREventId, innerIDsAndLevel.Item2, roundToTruncateAfter, changesToMakeRALVIDORIdKeyed);
            }
            else
            {
                // An empty change set is raised as an error, so the user sees the failure dialog
                // instead of the success message.
                throw new Exception("No action to take!");
            }
        }

        /// <summary>
        /// The success text asks the user to recalculate rankings; this handler does not start that
        /// recalculation.
        /// </summary>
        private void doTruncateMatchesPerTeam_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            logger.LogDebug("doTruncateMatchesPerTeam_RunWorkerCompleted");

            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error != null)
            {
                messageBox.ShowError("Unable to truncate schedule.", args.Error);
            }
            else
            {
                messageBox.ShowSuccess("Process Complete", "Schedule has been truncated. You must re-calculate the rankings for these changes to be reflected!");
            }
        }

        /// <summary>
        /// Returns the same round-keyed dictionary that the truncation reads first, for the active
        /// event and level.
        /// </summary>
        public Dictionary<int, int> getMatchesPerTeamMatchNumbers()
        {
            return matchService(settingsService.FieldType, primaryFieldUri).TeamPlaysToMatchNumbers(systemService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveRALVIDOREventId, systemService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveTournamentLevel);
        }

        /// <summary>
        /// Purges event data on a worker and then refreshes the data tab.
        /// </summary>
        public void Purge_AllEventData()
        {
            var purgeBackgroundWorker = new BackgroundWorker();
            purgeBackgroundWorker.DoWork += new DoWorkEventHandler(purge_AllEventData_doWork);
            purgeBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(purge_AllEventData_RunWorkerCompleted);

            //   Refresh UI
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            purgeBackgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// The active tournament level is reset only after the purge returns, so if the purge
        /// throws, the level is left unchanged.
        /// </summary>
        private void purge_AllEventData_doWork(object sender, DoWorkEventArgs args)
        {
            matchService(settingsService.FieldType, primaryFieldUri).PurgeEventData();
            systemService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveTournamentLevel = TournamentLevel.None;
        }

        /// <summary>
        /// UpdateDataTabTable runs first, in both outcomes, so a reload starts whether or not the
        /// purge succeeded.
        /// </summary>
        private void purge_AllEventData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            UpdateDataTabTable();

            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error != null)
            {
                logger.LogDebug("purge_AllEventData_RunWorkerCompleted_Error");
                messageBox.ShowError("Unable to purge event data.", args.Error);
            }
            else
            {
                messageBox.ShowSuccess("Process Complete", "The purge completed successfully.");
            }
        }

        /// <summary>
        /// Same worker and refresh sequence as Purge_AllEventData, clearing alliances only.
        /// </summary>
        public void Purge_Alliances()
        {
            var purgeBackgroundWorker = new BackgroundWorker();
            purgeBackgroundWorker.DoWork += new DoWorkEventHandler(purge_Alliances_doWork);
            purgeBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(purge_Alliances_RunWorkerCompleted);

            //   Refresh UI
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            purgeBackgroundWorker.RunWorkerAsync();
        }

        private void purge_Alliances_doWork(object sender, DoWorkEventArgs args)
        {
            matchService(settingsService.FieldType, primaryFieldUri).ClearAlliances();
        }

        private void purge_Alliances_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            UpdateDataTabTable();

            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error != null)
            {
                logger.LogDebug("purge_Alliances_RunWorkerCompleted_Error");
                messageBox.ShowError("Unable to purge alliances.", args.Error);
            }
            else
            {
                messageBox.ShowSuccess("Process Complete", "The purge completed successfully.");
            }
        }

        /// <summary>
        /// Same sequence, resetting event participation through the match service.
        /// </summary>
        public void Reset_EventParticipants()
        {
            var teamParticipantReset = new BackgroundWorker();
            teamParticipantReset.DoWork += new DoWorkEventHandler(reset_EventParticipants_doWork);
            teamParticipantReset.RunWorkerCompleted += new RunWorkerCompletedEventHandler(reset_EventParticipants_RunWorkerCompleted);

            //   Refresh UI
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            teamParticipantReset.RunWorkerAsync();
        }

        private void reset_EventParticipants_doWork(object sender, DoWorkEventArgs args)
        {
            matchService(settingsService.FieldType, primaryFieldUri).ResetEventParticipation();
        }

        private void reset_EventParticipants_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            UpdateDataTabTable();

            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error != null)
            {
                logger.LogDebug("reset_EventParticipants_RunWorkerCompleted_Error");
                messageBox.ShowError("Unable to reset participants.", args.Error);
            }
            else
            {
                messageBox.ShowSuccess("Process Complete", "The reset completed successfully.");
            }
        }

        /// <summary>
        /// Same sequence, clearing award assignments.
        /// </summary>
        public void Purge_AwardAssignments()
        {
            var purgeBackgroundWorker = new BackgroundWorker();
            purgeBackgroundWorker.DoWork += new DoWorkEventHandler(purge_AwardAssignments_doWork);
            purgeBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(purge_AwardAssignments_RunWorkerCompleted);

            //   Refresh UI
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            purgeBackgroundWorker.RunWorkerAsync();
        }

        private void purge_AwardAssignments_doWork(object sender, DoWorkEventArgs args)
        {
            matchService(settingsService.FieldType, primaryFieldUri).ClearAwardAssignments();
        }

        private void purge_AwardAssignments_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            UpdateDataTabTable();

            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error != null)
            {
                logger.LogDebug("purge_AwardAssignments_RunWorkerCompleted_Error");
                messageBox.ShowError("Unable to purge award assignments.", args.Error);
            }
            else
            {
                messageBox.ShowSuccess("Process Complete", "The purge completed successfully.");
            }
        }

        /// <summary>
        /// The level is boxed as a nullable because the worker unpacks it with as, which only works
        /// with reference or nullable types.
        /// </summary>
        public void Purge_MatchesAndResults(TournamentLevel tourneyLevel)
        {
            TournamentLevel? data = tourneyLevel;
            var purgeBackgroundWorker = new BackgroundWorker();
            purgeBackgroundWorker.DoWork += new DoWorkEventHandler(purge_MatchesResults_doWork);
            purgeBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(purge_MatchesResults_RunWorkerCompleted);

            //   Refresh UI
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            purgeBackgroundWorker.RunWorkerAsync(data);
        }

        private void purge_MatchesResults_doWork(object sender, DoWorkEventArgs args)
        {
            // data.Value throws if the argument was not a TournamentLevel.
            var data = args.Argument as TournamentLevel?;
            matchService(settingsService.FieldType, primaryFieldUri).ClearMatchData(data.Value);
        }

        private void purge_MatchesResults_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            UpdateDataTabTable();

            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error != null)
            {
                logger.LogDebug("purge_MatchesResults_RunWorkerCompleted_Error");
                messageBox.ShowError("Unable to purge matches and results.", args.Error);
            }
            else
            {
                messageBox.ShowSuccess("Process Complete", "The purge completed successfully.");
            }
        }


        /// <summary>
        /// Overload for a single match. The level and match number travel as a tuple; the error
        /// text asks the user to check that the match exists in that level.
        /// </summary>
        public void Purge_MatchesAndResults(TournamentLevel tourneyLevel, int matchNumber)
        {
            var data = Tuple.Create(tourneyLevel, matchNumber);
            var purgeBackgroundWorker = new BackgroundWorker();
            purgeBackgroundWorker.DoWork += new DoWorkEventHandler(purge_IndividualMatchResult_doWork);
            purgeBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(purge_IndividualMatchResult_RunWorkerCompleted);

            //   Refresh UI
            messageBox.ShowBusy(true);
            ((IShellView)Application.Current.MainWindow).ShowBusy = true;
            purgeBackgroundWorker.RunWorkerAsync(data);
        }

        private void purge_IndividualMatchResult_doWork(object sender, DoWorkEventArgs args)
        {
            var data = args.Argument as Tuple<TournamentLevel, int>;
            matchService(settingsService.FieldType, primaryFieldUri).ClearMatchData(data.Item1, data.Item2);
        }

        private void purge_IndividualMatchResult_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            UpdateDataTabTable();

            ((IShellView)Application.Current.MainWindow).ShowBusy = false;
            messageBox.ShowBusy(false);

            if (args.Error != null)
            {
                logger.LogDebug("purge_IndividualMatchResult_RunWorkerCompleted_Error");
                messageBox.ShowError("Unable to purge individual match and result. Verify that the specified match actually exists within the specified level.", args.Error);
            }
            else
            {
                messageBox.ShowSuccess("Process Complete", "The purge completed successfully.");
            }
        }

        /// <summary>
        /// Reloads the data tab by starting DataTab_LoadInitialValues, which raises the busy state
        /// again and refills the view model on completion.
        /// </summary>
        private void UpdateDataTabTable()
        {
            var dataDrillRegion = (IRegion)regionManager.Regions["Settings_DataConfigRegion"];
            FrameworkElement dataView = (FrameworkElement)dataDrillRegion.GetView(typeof(DataConfig).FullName);
            if (dataView != null)
            {
                DataConfigViewModel viewModel = (DataConfigViewModel)dataView.DataContext;
            }

            DataTab_LoadInitialValues();
        }

        /// <summary>
        /// Sends three DELETE requests at once to resetscope endpoints on the local host, each
        /// authenticated with a user and token read from app settings, and completes when all three
        /// have responded. The Begin/End pairs are wrapped with Task.Factory.FromAsync so they can
        /// be awaited together. An error response makes EndGetResponse throw a WebException, which
        /// Task.WhenAll passes on to the awaiting caller.
        /// </summary>
        public async Task ResetFTAAppSyncScopes()
        {
            var userName = ConfigurationManager.AppSettings["FTAAppUser"];
            var token = ConfigurationManager.AppSettings["FTAAppToken"];
            var credentials = new NetworkCredential(userName, token);

            var system = HttpWebRequest.CreateHttp(new Uri("http://localhost/api/v1.0/FTAAppApi/System/resetscope"));
            system.Method = "DELETE";
            system.Credentials = credentials;
            var systemTask = Task.Factory.FromAsync(system.BeginGetResponse, system.EndGetResponse, null);

            var eventDone = HttpWebRequest.CreateHttp(new Uri("http://localhost/api/v1.0/FTAAppApi/Event/resetscope"));
            eventDone.Method = "DELETE";
            eventDone.Credentials = credentials;
            var eventDoneTask = Task.Factory.FromAsync(eventDone.BeginGetResponse, eventDone.EndGetResponse, null);

            var note = HttpWebRequest.CreateHttp(new Uri("http://localhost/api/v1.0/FTAAppApi/EventNote/resetscope"));
            note.Method = "DELETE";
            note.Credentials = credentials;
            var noteTask = Task.Factory.FromAsync(note.BeginGetResponse, note.EndGetResponse, null);

            await Task.WhenAll(systemTask, eventDoneTask, noteTask);
        }

        /// <summary>
        /// Writes four hardware selections through to settings as they change; any other property
        /// name is ignored. Names are matched as literal strings, so renaming a view model property
        /// means updating these case labels.
        /// </summary>
        public void hardwareConfigViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            HardwareConfigViewModel model = (HardwareConfigViewModel)sender;
            switch (e.PropertyName)
            {
                case "FieldAPType":
                    settingsService.FieldAPType = model.FieldAPType;
                    break;
                case "RouterType":
                    settingsService.RouterType = model.RouterType;
                    break;
                case "TeamSignHWType":
                    settingsService.TeamSignHWType = model.TeamSignHWType;
                    break;
                case "TeamSignTimeFormat":
                    settingsService.TeamSignTimeFormat = model.TeamSignTimeFormat;
                    break;
            }
        }

        /// <summary>
        /// Same write-through as the hardware handler, limited to the two team sign properties.
        /// </summary>
        public void teamSignConfigViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            TeamSignConfigViewModel model = (TeamSignConfigViewModel)sender;
            switch (e.PropertyName)
            {
                case "TeamSignHWType":
                    settingsService.TeamSignHWType = model.TeamSignHWType;
                    break;
                case "TeamSignTimeFormat":
                    settingsService.TeamSignTimeFormat = model.TeamSignTimeFormat;
                    break;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The getter always returns the same collection. The setter does not replace it: it clears
        /// it, inserts the [Clear] sentinel that SetSmartRouter recognizes, and then appends the
        /// new values. Assigning two profiles yields three entries, with [Clear] first. Because the
        /// instance never changes, bound views are updated through the collection's own change
        /// notifications.
        /// </summary>
        public ObservableCollection<string> SmartRouter_PossibleProfiles
        {
            get
            {
                return this.smartRouter_possibleProfiles;
            }
            set
            {
                smartRouter_possibleProfiles.Clear();
                smartRouter_possibleProfiles.Add("[Clear]");
                smartRouter_possibleProfiles.AddRange(value);
            }
        }

        #endregion
    }
}
