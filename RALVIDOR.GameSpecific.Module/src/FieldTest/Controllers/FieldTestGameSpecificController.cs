using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Autofac;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Base;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.Module.FieldTest.ViewModels;
using RALVIDOR.GameSpecific.Module.FieldTest.Views;
using RALVIDOR.GameSpecific.Module.FieldTest.Interfaces;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using Prism.Regions;
using Microsoft.Extensions.Logging;

namespace RALVIDOR.GameSpecific.Module.FieldTest.Controllers
{
    /// <summary>
    /// Handles virtual hardware ping testing and GUI updating.
    /// </summary>
    public class FieldTestGameSpecificController : IDisposable, IFieldTestGameSpecificController
    {
        #region Field Elements

        /// <summary>
        /// IP address of the Blue Driver Station lighting controller A
        /// </summary>
        private IPAddress FieldHardwareIp_DriverBluePckA = null;

        /// <summary>
        /// IP address of the Blue Driver Station lighting controller B
        /// </summary>
        private IPAddress FieldHardwareIp_DriverBluePckB = null;

        /// <summary>
        /// IP address of the Red Driver Station lighting controller A
        /// </summary>
        private IPAddress FieldHardwareIp_DriverRedPckA = null;

        /// <summary>
        /// IP address of the Red Driver Station lighting controller B
        /// </summary>
        private IPAddress FieldHardwareIp_DriverRedPckB = null;

        /// <summary>
        /// IP address of the spare lighting controller
        /// </summary>
        private IPAddress FieldHardwareIp_DriverDefaultSparePck = null;

        /// <summary>
        /// Ip address of spare MiniSCC
        /// </summary>
        private IPAddress FieldHardwareIP_SpareMiniScc = null;

        /// <summary>
        /// Handle for system config value changed event handler.
        /// </summary>
        private IDisposable systemConfigValueChangedHandler = null;

        /// <summary>
        /// Scope passed in by the container. Child scopes for the field test view are begun from
        /// it, so it must outlive them.
        /// </summary>
        private ILifetimeScope parentScope;

        /// <summary>
        /// Begun on the first OnOpenFieldTest and disposed in Close. Null whenever no view scope is
        /// open.
        /// </summary>
        private ILifetimeScope childScope;

        private ISettingsDataService settingsDataService;
        private IRegionManager regionManager;
        private FrameworkElement gameSpecificFieldTest = null;
        private IInfrastructureHubClient infrastructureHubClient;
        private S2022.Interfaces.IGameSpecificHubClient gameSpecificHubClient;
        private IMessageBoxService messageBox;
        private Microsoft.Extensions.Logging.ILogger logger;
        #endregion FieldElements

        /// <summary>
        /// Access to parent FieldTestController for GUI integration 
        /// </summary>
        public IFieldTestController FieldTestController { get; set; }

        /// <summary>
        /// All dependencies come from Autofac. The settings service arrives as the notify-capable
        /// variant but is held under the plain settings interface.
        /// </summary>
        public FieldTestGameSpecificController(ILifetimeScope scopeParam, IInfrastructureHubClient infrastructureHubClientParam, S2022.Interfaces.IGameSpecificHubClient gameSpecificHubClientParam, ISettingsWithNotifyDataService settingsDataServiceParam, IRegionManager regionManagerParam, IMessageBoxService messageBoxParam, ILogger<FieldTestGameSpecificController> loggerParam)
        {
            //Register all the necessary parts...such as parent scope for access to container
            parentScope = scopeParam;
            infrastructureHubClient = infrastructureHubClientParam;
            gameSpecificHubClient = gameSpecificHubClientParam;
            settingsDataService = settingsDataServiceParam;
            regionManager = regionManagerParam;
            messageBox = messageBoxParam;
            logger = loggerParam;

            //Load up virtual hardware IPs from settings
            FieldHardwareIp_DriverBluePckA = settingsDataService.IP_DriverLightsBlueA;
            // The addresses are copied into fields once, here. HardwareStatusRefresh pings
            // whatever these fields hold.
            FieldHardwareIp_DriverBluePckB = settingsDataService.IP_DriverLightsBlueB;
            FieldHardwareIp_DriverRedPckA = settingsDataService.IP_DriverLightsRedA;
            FieldHardwareIp_DriverRedPckB = settingsDataService.IP_DriverLightsRedB;
            FieldHardwareIp_DriverDefaultSparePck = settingsDataService.IP_DriverLightsDefaultSpare;
            FieldHardwareIP_SpareMiniScc = settingsDataService.IP_FieldHardware_SpareMiniScc;

            // Runs after all six addresses are loaded, so it sees the spare addresses read from
            // settings.
            CheckSetIpForItemsWithSpares();
        }

        #region Event Handlers

        /// <summary>
        /// Event handler when we get the SystemConfigKeyValueChanged event from hub.
        /// </summary>
        /// <param name="data">config key that changed</param>
        private void SystemConfigValueChangedEvent(SystemConfigKey data)
        {
        }

        private void CheckSetIpForItemsWithSpares()
        {
           
        }

        #endregion Event Handlers

        /// <summary>
        /// Removes the game-specific view from its region, then disposes the child scope it was
        /// resolved from. Both steps check first, so calling this twice or before any open does no
        /// harm.
        /// </summary>
        public void Close()
        {
            // Region name must match the one used in OnOpenFieldTest, or the view added there is
            // never found here.
            var region = regionManager.Regions["FieldTest_GameSpecificRegion"];
            var view = region.GetView(typeof(FieldTestGameSpecific).FullName);
            if (view != null)
            {
                // The view leaves the region before its scope is disposed, so the region never
                // shows a view whose scope is gone.
                region.Remove(view);
            }

            if (childScope != null)
            {
                childScope.Dispose();
                // Cleared so the next OnOpenFieldTest begins a fresh scope instead of reusing a
                // disposed one.
                childScope = null;
            }
        }

        /// <summary>
        /// Handle opening of the field test window - instantiate viewmodel and create window.
        /// </summary>
        public void OnOpenFieldTest()
        {
            logger.LogInformation("FieldTest OnOpenFieldTest() Begin");
            //Create the new window
            if (childScope == null)
            {
                // Reused across repeated opens until Close disposes it.
                childScope = parentScope.BeginLifetimeScope();
            }
            var region = regionManager.Regions["FieldTest_GameSpecificRegion"];
            // Looked up by the type's full name, the same key used when adding, so reopening
            // reuses the existing view instead of adding a second one.
            gameSpecificFieldTest =
                region.GetView(typeof(FieldTestGameSpecific).FullName) as FrameworkElement;

            if (gameSpecificFieldTest == null)
            {
                // Resolved from the child scope, so the view and its dependencies are released
                // when Close disposes that scope.
                gameSpecificFieldTest = childScope.Resolve<FieldTestGameSpecific>();
                region.Add(gameSpecificFieldTest, typeof(FieldTestGameSpecific).FullName);
            }
        }

        /// <summary>
        /// Status bar timer timeout - do any pings that are not constant, such as if the controller is actually plugged in.
        /// </summary>
        public async Task<List<FieldWarning>> HardwareStatusRefresh()
        {
            // Callers always get a list, never null. It stays empty when the view is not loaded or
            // nothing spare answers.
            var warnings = new List<FieldWarning>();

            //No need to run this if we're not on the field test page -not guaranteed, sometimes this is null
            if (gameSpecificFieldTest == null)
            {
                // Skips all pings and hub update requests while no view has been opened.
                return warnings;
            }

            // Ping devices
            bool canPingBluePckA = false, canPingBluePckB = false, canPingRedPckA = false, canPingRedPckB = false, canPingSparePck = false, canPingSpareMiniScc = false;
            // Pings and hub update requests run concurrently. The UI and warnings are only touched
            // after all of them finish, so the flags read below are final. If any task throws,
            // WhenAll rethrows and this refresh produces no UI update and no warnings.
            await Task.WhenAll(
                Task.Run(async () => canPingBluePckA = await NetworkUtility.PingAddressAsync(FieldHardwareIp_DriverBluePckA.ToString())),
                Task.Run(async () => canPingBluePckB = await NetworkUtility.PingAddressAsync(FieldHardwareIp_DriverBluePckB.ToString())),
                Task.Run(async () => canPingRedPckA = await NetworkUtility.PingAddressAsync(FieldHardwareIp_DriverRedPckA.ToString())),
                Task.Run(async () => canPingRedPckB = await NetworkUtility.PingAddressAsync(FieldHardwareIp_DriverRedPckB.ToString())),
                Task.Run(async () => canPingSparePck = await NetworkUtility.PingAddressAsync(FieldHardwareIp_DriverDefaultSparePck.ToString())),
                Task.Run(async () => canPingSpareMiniScc = await NetworkUtility.PingAddressAsync(FieldHardwareIP_SpareMiniScc.ToString())),
                Task.Run(() => gameSpecificHubClient.FieldTestElements_RequestUpdate()),
                Task.Run(() => gameSpecificHubClient.BlueScoringElementsRequestUpdate()),
                Task.Run(() => gameSpecificHubClient.RedScoringElementsRequestUpdate()),
                Task.Run(() => gameSpecificHubClient.FieldTestElements_RequestUpdate()),
                Task.Run(() => gameSpecificHubClient.HardwareErrors_RequestUpdate()),
                Task.Run(() => gameSpecificHubClient.PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate())
            );


            // Update device states on UI thread
            await Application.Current.Dispatcher.InvokeAsync(() =>
            {
                // The type check skips the update when the view's DataContext is not a
                // FieldTestGameSpecificViewModel.
                if (gameSpecificFieldTest != null && gameSpecificFieldTest.DataContext is FieldTestGameSpecificViewModel vm)
                {
                    // Driver station lighting controller A blue
                    vm.DriverStationBluePckAPing = canPingBluePckA;
                    // Ping flag and status text are set together from the same result, so the
                    // indicator and its message always agree.
                    vm.DriverStationBluePckAStatus = canPingBluePckA ? "Blue Driver Station Lighting Controller A OK" : "Blue Driver Station Lighting Controller A not responding to ping";

                    // Driver station lighting controller B blue
                    vm.DriverStationBluePckBPing = canPingBluePckB;
                    vm.DriverStationBluePckBStatus = canPingBluePckB ? "Blue Driver Station Lighting Controller B OK" : "Blue Driver Station Lighting Controller B not responding to ping";

                    // Driver station lighting controller A red
                    vm.DriverStationRedPckAPing = canPingRedPckA;
                    vm.DriverStationRedPckAStatus = canPingRedPckA ? "Red Driver Station Lighting Controller A OK" : "Red Driver Station Lighting Controller A not responding to ping";

                    // Driver station lighting controller B red
                    vm.DriverStationRedPckBPing = canPingRedPckB;
                    vm.DriverStationRedPckBStatus = canPingRedPckB ? "Red Driver Station Lighting Controller B OK" : "Red Driver Station Lighting Controller B not responding to ping";

                    // Spare lighting controller
                    vm.SparePckPing = canPingSparePck;
                }
            });

            // Spare Items Check
            if (canPingSparePck)
            {
                // A spare answering ping is the warning condition. A silent spare adds nothing.
                warnings.Add(new FieldWarning()
                {
                    Text = "Spare Lighting Controller found",
                    Tooltip = "Spare Lighting Controller found on network - use Settings to verify configuration!",
                    TextColor = Brushes.White,
                    BackgroundColor = Brushes.Maroon,
                });
            }
            // Checked independently, so one refresh can return both spare warnings.
            if (canPingSpareMiniScc)
            {
                warnings.Add(new FieldWarning()
                {
                    Text = "Spare MiniSCC found",
                    Tooltip = "Spare MiniSCC found on network - use Settings to verify configuration!",
                    TextColor = Brushes.White,
                    BackgroundColor = Brushes.Maroon,
                });
            }

            // Warnings come from the same ping results already shown in the UI.
            return warnings;
        }

        #region IDisposable Support
        /// <summary>
        /// Fully implementing disposable.  https://msdn.microsoft.com/en-us/library/System.IDisposable.aspx
        /// </summary>
        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) below.
            Dispose(true);
            // After explicit disposal the finalizer is skipped. Its Dispose(false) path releases
            // nothing in this class.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Fully implementing disposable.  https://msdn.microsoft.com/en-us/library/System.IDisposable.aspx
        /// </summary>
        ~FieldTestGameSpecificController()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) below.
            Dispose(false);
        }

        /// <summary>
        /// Fully implementing disposable.  https://msdn.microsoft.com/en-us/library/System.IDisposable.aspx
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The handle is only touched on explicit disposal, never from the finalizer, where
            // referenced objects may already be finalized.
            if (disposing)
            {
                if (systemConfigValueChangedHandler != null)
                {
                    systemConfigValueChangedHandler.Dispose();
                    // Nulled so a second Dispose call does not dispose the handle again.
                    systemConfigValueChangedHandler = null;
                }
            }
        }
        #endregion IDisposable Support
    }
}
