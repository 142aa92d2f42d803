using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Autofac;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Common.Infrastructure;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.EventWizard.Module.Interfaces;
using RALVIDOR.EventWizard.Module.Views;
using RALVIDOR.Infrastructure;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;

namespace RALVIDOR.EventWizard.Module.ViewModels
{
    /// <summary>
    /// View model for choosing the currently active event. It opens the shared create/edit dialog
    /// and follows active-event changes pushed from the hub.
    /// </summary>
    public class EventSelectionViewModel : BindableBase, IDisposable
    {
        private readonly IEventWizardController controller;
        private readonly ISystemBaseDataService systemService;
        private readonly ISettingsDataService settingsService;
        private readonly IEventWizardDataService service;
        private readonly IInfrastructureHubClient hubClient;
        private readonly IRegionManager regionManager;
        private readonly IMessageBoxService messageBox;
        private readonly IPromptBoxService promptBox;
        private readonly ILogger<EventSelectionViewModel> logger;
        private readonly ILifetimeScope parentScope;
        private EventSelectionEventWizardModel selectedEvent;
        private ObservableCollection<EventSelectionEventWizardModel> eventDetails;

        /// <summary>
        /// -1 means no row is selected. onEditEvent refuses to open the dialog while the index is
        /// -1, even if SelectedEvent is set.
        /// </summary>
        private int selectedIndex = -1;

        #region Constructor / Destructor / Dispose

        /// <summary>Initializes a new instance of the <see cref="EventSelectionViewModel" /> class.</summary>
        /// <param name="controllerParam">The controller.</param>
        /// <param name="serviceParam">The service.</param>
        /// <param name="regionManagerParam">The region manager.</param>
        /// <param name="messageBoxParam">The message box.</param>
        /// <param name="systemServiceParam">The system service.</param>
        /// <param name="scopeParam">The scope.</param>
        /// <param name="hubClientParam">The hub client.</param>
        /// <param name="loggerParam">The logger instance.</param>
        public EventSelectionViewModel(
            IEventWizardController controllerParam,
            ISystemBaseDataService systemServiceParam,
            ISettingsWithNotifyDataService settingsServiceParam,
            IEventWizardDataService serviceParam,
            IInfrastructureHubClient hubClientParam,
            IRegionManager regionManagerParam,
            IMessageBoxService messageBoxParam,
            IPromptBoxService promptBoxParam,
            ILogger<EventSelectionViewModel> loggerParam,
            ILifetimeScope scopeParam)
        {
            parentScope = scopeParam;
            controller = controllerParam;
            systemService = systemServiceParam;
            settingsService = settingsServiceParam;
            service = serviceParam;
            hubClient = hubClientParam;
            regionManager = regionManagerParam;
            messageBox = messageBoxParam;
            promptBox = promptBoxParam;
            logger = loggerParam;

            OnCreateEvent = new DelegateCommand(onCreateNewEvent, CanCreateNewEvent);
            OnEditEvent = new DelegateCommand(onEditEvent, CanEditEvent);

            // The handler is registered once per instance, and the hub connection keeps a
            // reference to this view model through the lambda.
            HubClientRegisterHandlers();
        }

        /// <summary>Disposes the hub client handlers.</summary>
        private void HubClientDisposeHandlers()
        {
        }

        /// <summary>Registers the hub client handlers.</summary>
        private void HubClientRegisterHandlers()
        {
            // The method name must match what the server sends, and the payload must deserialize
            // to a Guid.
            hubClient.Hub.On<Guid>(
                "CurrentlyActiveEventChanged",
                data => { 
                    // SignalR handlers run off the UI thread, but the handler touches MainWindow
                    // and command state, so it is marshalled to the WPF dispatcher. InvokeAsync
                    // returns before the update has run.
                    Application.Current.Dispatcher.InvokeAsync(() => OnCurrentlyActiveEventChanged(data)); 
                });
        }

        /// <summary>Releases unmanaged and - optionally - managed resources.</summary>
        public void Dispose()
        {
            // Standard dispose pattern. Suppressing finalization means Dispose(false) will not run
            // again later from the finalizer.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="EventSelectionViewModel" /> is reclaimed by garbage
        /// collection.</summary>
        ~EventSelectionViewModel()
        {
            // This runs on the finalizer thread, so the false path must not touch other managed
            // objects.
            Dispose(false);
        }

        /// <summary>Releases unmanaged and - optionally - managed resources.</summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c>
        /// to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>Gets the create event database command.</summary>
        /// <value>The create event database command.</value>
        public ICommand OnCreateEventDb => controller.CreateEventDbCommand;
        public ICommand OnCreateEvent { get; private set; }
        public ICommand OnEditEvent { get; private set; }

        #endregion

        /// <summary>
        /// Runs on the dispatcher thread. The busy indicators are raised before the active event is
        /// reset and lowered after the commands are refreshed.
        /// </summary>
        protected virtual void OnCurrentlyActiveEventChanged(Guid ralvidorEventIdParam)
        {
            messageBox.ShowBusy(true);

            // MainWindow is not always an IShellView, so the shell flag is set only when the
            // pattern matches.
            if (Application.Current.MainWindow is IShellView shell)
            {
                shell.ShowBusy = true;
            }

            // Update the system var.
            systemService.ResetCurrentlyActiveEvent(ralvidorEventIdParam);

            // Ensure any Command Buttons updated.
            ((DelegateCommand)OnEditEvent).RaiseCanExecuteChanged();
            ((DelegateCommand)OnCreateEventDb).RaiseCanExecuteChanged();

            messageBox.ShowBusy(false);

            if (Application.Current.MainWindow is IShellView shell2)
            {
                shell2.ShowBusy = false;
            }
        }

        /// <summary>
        /// Every assignment resets the field settings below, even when the value is unchanged,
        /// because the return value of SetProperty is ignored.
        /// </summary>
        public EventSelectionEventWizardModel SelectedEvent
        {
            get => selectedEvent;
            set
            {
                messageBox.ShowBusy(true);

                if (Application.Current.MainWindow is IShellView shell)
                {
                    shell.ShowBusy = true;
                }

                // Stored first so that the null check and the active-event update below read the
                // new value.
                SetProperty(ref selectedEvent, value);
                if (selectedEvent != null)
                {
                    // Update the system var.
                    systemService.CurrentlyActiveRALVIDOREventId = selectedEvent.RALVIDOREventId;
                }
                else
                {
                    // Clearing the selection also clears the currently active event, rather than
                    // leaving the previous one active.
                    controller.OnClearCurentlyActiveEvent();
                }

                // Ensure any Command Buttons updated.
                ((DelegateCommand)OnEditEvent).RaiseCanExecuteChanged();
                ((DelegateCommand)OnCreateEventDb).RaiseCanExecuteChanged();

                // These settings go back to fixed defaults whenever the selection is assigned,
                // including to null.
                settingsService.TestRobotsGroup = TestRobotsGroupType.TestRobotsGroup1_6;
                settingsService.VideoSwitchOption = VideoSwitchOptions.Background;
                settingsService.AuxHubConfig = AuxIOConfigType.NotInUse;
                settingsService.AuxSCCConfig = AuxSCCConfigType.NotInUse;
                settingsService.BackgroundVideoMessage = string.Empty;

                // New to this version of RALVIDOR.
                settingsService.AutoTime = settingsService.DefaultAutoTime;
                settingsService.TeleopTime = settingsService.DefaultTeleopTime;
                settingsService.OverrideThresholdCargoBonusLong = null;
                settingsService.OverrideThresholdCargoAuto = null;
                settingsService.OverrideThresholdCargoBonusShort = null;

                messageBox.ShowBusy(false);

                if (Application.Current.MainWindow is IShellView shell2)
                {
                    shell2.ShowBusy = false;
                }
            }
        }

        public ObservableCollection<EventSelectionEventWizardModel> EventDetails
        {
            get => eventDetails;
            set => SetProperty(ref eventDetails, value);
        }

        private void onEditEvent()
        {
            if (SelectedEvent is null || SelectedIndex == -1)
            {
                messageBox.ShowWarning("You must select an event in order to edit it.", MessageBoxButton.OK);
                return;
            }

            // Get and config the shell region for dialog presentation.
            var region = regionManager.Regions["MainModalRegion"];
            // The dialog is keyed by the view type's full name, so create and edit reuse one
            // EventEditDo instance in the region.
            var view = (FrameworkElement)region.GetView(typeof(EventEditDo).FullName);

            ((IShellView)Application.Current.MainWindow).ShowModal = true;

            // Not present -- instantiate a new dialog window, add it to the region.
            if (view is null)
            {
                // Resolved from the controller's child scope, so the view's dependencies come from
                // that scope.
                view = controller.ChildScope.Resolve<EventEditDo>();
                region.Add(view, typeof(EventEditDo).FullName);
            }

            // Set the data context of the view, e.g. the VM we want to apply.
            // (NOTE: I create the view outside the VM because I simply can't figure out how to "newscope" the matrix control.)
            var viewmodel = (EventEditDoViewModel)view.DataContext;

            // Feed the VM
            viewmodel.VM = this;
            viewmodel.IsEventEdit = true;
            // The dialog gets the original model and row index along with copies of each field.
            viewmodel.OriginalSelectedEvent = SelectedEvent;
            viewmodel.SelectedIndex = SelectedIndex;
            viewmodel.RALVIDOREventId = SelectedEvent.RALVIDOREventId;
            viewmodel.RALVIDORSeasonId = SelectedEvent.RALVIDORSeasonId;
            viewmodel.EventCode = SelectedEvent.EventCode;
            viewmodel.EventName = SelectedEvent.EventName;
            viewmodel.City = SelectedEvent.City;
            viewmodel.State = SelectedEvent.State;
            viewmodel.Country = SelectedEvent.Country;
            viewmodel.Venue = SelectedEvent.Venue;
            viewmodel.StartDate = SelectedEvent.StartDate;
            viewmodel.EndDate = SelectedEvent.EndDate;
            viewmodel.SelectionType = SelectedEvent.SelectionType;
            viewmodel.AllianceCount = SelectedEvent.AllianceCount;
            viewmodel.WasAddedFromUi = SelectedEvent.WasAddedFromUI;

            // Activate the view.
            regionManager.Regions["MainModalRegion"].Activate(view);
        }

        /// <summary>
        /// Only events with WasAddedFromUI set can be edited. A null selection disables the
        /// command.
        /// </summary>
        private bool CanEditEvent()
        {
            if (SelectedEvent is null)
            {
                return false;
            }

            if (SelectedEvent.WasAddedFromUI == false)
            {
                return false;
            }

            return true;
        }

        private void onCreateNewEvent()
        {
            // Get and config the shell region for dialog presentation.
            var region = regionManager.Regions["MainModalRegion"];
            var view = (FrameworkElement)region.GetView(typeof(EventEditDo).FullName);

            ((IShellView)Application.Current.MainWindow).ShowModal = true;

            // Not present -- instantiate a new dialog window, add it to the region.
            if (view is null)
            {
                view = controller.ChildScope.Resolve<EventEditDo>();
                region.Add(view, typeof(EventEditDo).FullName);
            }

            // new Guid() is Guid.Empty. If the season lookup fails, the error is shown but the
            // dialog still opens with an empty season id.
            var season = new Guid();
            try
            {
                // .Value on a null Nullable<Guid> throws InvalidOperationException, which the
                // catch turns into the error message.
                season = systemService.CurrentlyActiveSeasonGuid.Value;
            }
            catch
            {
                messageBox.ShowError("FATAL: The active season could not be determined.", new RALVIDORException("No Active Season"));
            }

            // Set the data context of the view, e.g. the VM we want to apply.
            // (NOTE: I create the view outside the VM because I simply can't figure out how to "newscope" the matrix control.)
            var viewmodel = (EventEditDoViewModel)view.DataContext;

            // Feed the VM
            viewmodel.VM = this;
            viewmodel.IsEventEdit = false;
            // A fresh id is generated each time the create dialog opens.
            viewmodel.RALVIDOREventId = Guid.NewGuid();
            viewmodel.RALVIDORSeasonId = season;
            viewmodel.EventCode = "ABCD";
            viewmodel.EventName = "EventName";
            viewmodel.City = "City";
            viewmodel.State = "State/Prov";
            viewmodel.Country = "Country";
            viewmodel.Venue = "Venue";
            viewmodel.StartDate = DateTime.Now;
            // The end date starts one day after the start date.
            viewmodel.EndDate = DateTime.Now.AddDays(1);
            viewmodel.SelectionType = AllianceSelectionType.ThreeTeamWithBackups;
            viewmodel.AllianceCount = PlayoffSizeTypes.EightAlliance;
            // Set so that an event created here passes CanEditEvent later.
            viewmodel.WasAddedFromUi = true;

            // Activate the view.
            regionManager.Regions["MainModalRegion"].Activate(view);
        }

        public int SelectedIndex
        {
            get
            {
                // Trace is written on every read, and bindings read this often.
                logger.LogTrace("Get Selected Index {0}", selectedIndex);
                return selectedIndex;
            }
            set
            {
                logger.LogTrace("Set Selected Index {0}", value);
                SetProperty(ref selectedIndex, value);
            }
        }

        /// <summary>
        /// Creating an event is never disabled.
        /// </summary>
        private bool CanCreateNewEvent()
        {
            return true;
        }
    }
}
