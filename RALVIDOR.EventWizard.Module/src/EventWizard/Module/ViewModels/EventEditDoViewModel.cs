namespace RALVIDOR.EventWizard.Module.ViewModels {
    using Contract;
    using Contract.Interfaces;
    using Microsoft.Extensions.Logging;
    using Base.Enums;
    using Prism.Commands;
    using Prism.Mvvm;
    using Prism.Regions;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Collections.ObjectModel;
    using Common.Base.Enums;
    using RALVIDOR.Infrastructure;

    /// <summary>
    /// The view model for creation of a new event.
    /// </summary>
    public class EventEditDoViewModel : BindableBase {
        private IEventWizardDataService service;
        private IRegionManager regionManager;
        private IMessageBoxService messageBox;
        private ILogger logger;
        private EventSelectionViewModel vm;
        private Guid ralvidorEventId = new Guid();
        private Guid ralvidorSeasonId = new Guid();
        private bool isEventEdit;
        private int selectedIndex = -1;
        private EventSelectionEventWizardModel originalSelectedEvent;
        private string eventCode;
        private string eventName;
        private string city;
        private string state;
        private string country;
        private string venue;
        private DateTime startDate;
        private DateTime endDate;
        private AllianceSelectionType selectionType;
        private PlayoffSizeTypes allianceCount;
        private bool wasAddedFromUi;

        /// <summary>
        /// Initializes a new instance of the <see cref="EventEditDoViewModel"/> class.
        /// </summary>
        /// <param name="serviceParam">The injected event wizard service.</param>
        /// <param name="regionManagerParam">The injected prism region manager.</param>
        /// <param name="messageBoxParam">The injected message box service.</param>
        /// <param name="loggerParam">The injected logger.</param>
        public EventEditDoViewModel(IEventWizardDataService serviceParam, IRegionManager regionManagerParam, IMessageBoxService messageBoxParam, ILogger<EventEditDoViewModel> loggerParam) {
            // preload variables and DI
            service = serviceParam;
            regionManager = regionManagerParam;
            messageBox = messageBoxParam;
            logger = loggerParam;

            OnSave = new DelegateCommand(onSave, CanClickButtons);
            OnCancel = new DelegateCommand(onCancel, CanClickButtons);
        }

        /// <summary>
        /// Prism action command for the save button
        /// </summary>
        public ICommand OnSave { get; private set; }

        /// <summary>
        /// Prism action command for the cancel button
        /// </summary>
        public ICommand OnCancel { get; private set; }


        /// <summary>
        /// on save command for save button
        /// </summary>
        public void onSave() {
            // The start date is moved to midnight and the end date to 23:59:59, so the stored
            // range covers both whole days. A single-day event is valid because the end time is
            // later than the start time.
            DateTime startDate = new DateTime(StartDate.Year, StartDate.Month, StartDate.Day, 0, 0, 0);
            DateTime endDate = new DateTime(EndDate.Year, EndDate.Month, EndDate.Day, 23, 59, 59);
            // The name is trimmed and upper-cased so the phrase check below ignores case and
            // surrounding spaces. A null name becomes empty here and is rejected later by the
            // length check.
            string evntName = (EventName ?? string.Empty).Trim().ToUpper();

            // This matches substrings, so any name that contains one of these words is rejected,
            // even when the word is only part of a longer word.
            if (evntName.Contains("CARVER") || evntName.Contains("GALILEO") || evntName.Contains("HOPPER") || evntName.Contains("NEWTON") || evntName.Contains("ROEBLING") || evntName.Contains("TURING") || evntName.Contains("ARCHIMEDES") || evntName.Contains("CARSON") || evntName.Contains("CURIE") || evntName.Contains("DALY") || evntName.Contains("DARWIN") || evntName.Contains("TESLA") || evntName.Contains("EINSTEIN") || evntName.Contains("FUCK") || evntName.Contains("SHIT")) {
                messageBox.ShowMessage("Invalid Event Name", "Event name contains a protected or restricted phrase or word.", MessageBoxButton.OK);
                return;
            }

            if (endDate < startDate) {
                messageBox.ShowMessage("Invalid Dates", "End date must be after start date.", MessageBoxButton.OK);
                return;
            }

            // The alliance count and selection type are compared by their string form against the
            // allowed lists, so a value that is not offered in the lists fails.
            if (PossibleAllianceSelectionCounts.Count(item => item.ToString() == AllianceCount.ToString()) != 1) {
                messageBox.ShowMessage("Invalid Alliance Count", "You must select from the available alliance counts.", MessageBoxButton.OK);
                return;
            }

            if (PossibleAllianceSelectionTypes.Count(item => item.ToString() == SelectionType.ToString()) != 1) {
                messageBox.ShowMessage("Invalid Selection Type", "You must select from the available alliance selection types.", MessageBoxButton.OK);
                return;
            }

            // Uniqueness is checked when creating an event and when an edit changes the code. An
            // edit that keeps its own code is not checked, so the event does not collide with itself.
            if (string.IsNullOrEmpty(EventCode) || ((!IsEventEdit || EventCode != OriginalSelectedEvent.EventCode) && !service.IsUniqueEventCode(EventCode))) {
                messageBox.ShowMessage("Repeat Event Code", "The event code supplied (" + EventCode + ") is not unique or is empty.", MessageBoxButton.OK);
                return;
            }

            // The length check uses the untrimmed name, so surrounding spaces count toward the
            // three-character minimum.
            if (string.IsNullOrEmpty(EventName) || EventName.Length < 3) {
                messageBox.ShowMessage("No Event Name", "The event must have a description (name) and be at least 3 characters.", MessageBoxButton.OK);
                return;
            }

            // The time zone comes from the machine through TimeZoneInfo.Local. If the user
            // declines, the save stops and nothing is written.
            if (!messageBox.ShowAreYouSure("The Timezone is currently set to " + TimeZoneInfo.Local.Id + ". This cannot be changed once the event is created, and effects schedule generation and reporting. Do you want to continue in this timezone?")) {
                messageBox.ShowMessage("Adjust Timezone", "Please close RALVIDOR, adjust the timezone in Windows to the desired timezone, and restart the software to confirm the change has taken effect.", MessageBoxButton.OK);
                return;
            }

            if (!IsEventEdit) {
                // Events created here are always marked as added from the UI and always get the
                // Offseason tournament type. The name is stored trimmed.
                EventDetailEventWizard newEventNeworking = new EventDetailEventWizard {
                    RALVIDOREventId = RALVIDOREventId,
                    RALVIDORSeasonId = RALVIDORSeasonId,
                    EventCode = EventCode,
                    EventName = EventName.Trim(),
                    Location = (City + ", " + State + " " + Country),
                    City = City,
                    State = State,
                    Country = Country,
                    Venue = Venue,
                    StartDate = startDate,
                    EndDate = endDate,
                    SelectionType = SelectionType,
                    AllianceCount = AllianceCount,
                    WasAddedFromUI = (IsEventEdit ? (WasAddedFromUi ? true : false) : true),
                    TournamentType = TournamentType.OffSeason
                };

                service.AddNewEvent(newEventNeworking);
                EventSelectionEventWizardModel newEVM = new EventSelectionEventWizardModel(newEventNeworking);
                VM.EventDetails.Add(newEVM);
                VM.SelectedEvent = newEVM;
            }
            else {
                // In the edit branch IsEventEdit is always true, so WasAddedFromUI keeps the value
                // already on the event.
                EventDetailEventWizard newEvent = new EventDetailEventWizard {
                    RALVIDOREventId = RALVIDOREventId,
                    RALVIDORSeasonId = RALVIDORSeasonId,
                    EventCode = EventCode,
                    EventName = EventName,
                    Location = (City + ", " + State + " " + Country),
                    City = City,
                    State = State,
                    Country = Country,
                    Venue = Venue,
                    StartDate = startDate,
                    EndDate = endDate,
                    SelectionType = SelectionType,
                    AllianceCount = AllianceCount,
                    WasAddedFromUI = (IsEventEdit ? (WasAddedFromUi ? true : false) : true)
                };

                // Here we actually have to create the original event again. Because the EF models will be updated once we make an edit.
                EventDetailEventWizard oldEvent = new EventDetailEventWizard() {
                    RALVIDOREventId = OriginalSelectedEvent.RALVIDOREventId,
                    RALVIDORSeasonId = OriginalSelectedEvent.RALVIDORSeasonId,
                    EventCode = OriginalSelectedEvent.EventCode,
                    EventName = OriginalSelectedEvent.EventName,
                    Location = OriginalSelectedEvent.Location,
                    City = OriginalSelectedEvent.City,
                    State = OriginalSelectedEvent.State,
                    Country = OriginalSelectedEvent.Country,
                    Venue = OriginalSelectedEvent.Venue,
                    StartDate = OriginalSelectedEvent.StartDate,
                    EndDate = OriginalSelectedEvent.EndDate,
                    SelectionType = OriginalSelectedEvent.SelectionType,
                    AllianceCount = OriginalSelectedEvent.AllianceCount,
                    WasAddedFromUI = OriginalSelectedEvent.WasAddedFromUI
                };

                // Selection type and alliance count can only conflict with existing data when the
                // event database exists. Without one, the edit is saved with no playoff checks.
                if (service.CurrentlyActiveEventDbExists) {
                    bool clearAlliances = false;

                    // If we changed the selection type
                    if (newEvent.SelectionType != oldEvent.SelectionType) {
                        // The selection type cannot change once playoff matches are in progress or
                        // have ended. Before that, the change needs confirmation because it clears
                        // alliance selections.
                        LevelStatus playoffStatus = service.GetTournamentLevelStatus(TournamentLevel.Playoff);
                        if (playoffStatus == LevelStatus.InProgress || playoffStatus == LevelStatus.Completed) {
                            messageBox.ShowMessage("Selection Type Locked", "Playoff matches are in progress or completed. Selection type cannot be changed at this time.", MessageBoxButton.OK);
                            return;
                        }

                        // Cancel leaves the method before anything is saved. rs.Value throws if
                        // the service returns null.
                        MessageBoxResult? rs = messageBox.ShowWarning("The selection type has changed. Any current alliance selections will be lost.", MessageBoxButton.OKCancel);
                        if (rs.Value == MessageBoxResult.OK) {
                            clearAlliances = true;
                        }
                        else {
                            return;
                        }
                    }

                    // The alliance count is guarded the same way as the selection type, and either
                    // change is enough to clear alliances.
                    if (newEvent.AllianceCount != oldEvent.AllianceCount) {
                        LevelStatus playoffStatus = service.GetTournamentLevelStatus(TournamentLevel.Playoff);
                        if (playoffStatus == LevelStatus.InProgress || playoffStatus == LevelStatus.Completed) {
                            messageBox.ShowMessage("Alliance Count Locked", "Playoff matches are in progress or completed. Alliance count cannot be changed at this time.", MessageBoxButton.OK);
                            return;
                        }

                        MessageBoxResult? rs = messageBox.ShowWarning("The alliance count has changed. Any current alliance selections will be lost.", MessageBoxButton.OKCancel);
                        if (rs.Value == MessageBoxResult.OK) {
                            clearAlliances = true;
                        }
                        else {
                            return;
                        }
                    }

                    // Clear any selected alliances
                    if (clearAlliances) {
                        // Alliances are cleared before EditExistingEvent runs, so the clear has
                        // already happened if the save that follows fails.
                        service.ClearAlliances();
                    }
                }

                // save changes to event master, then event database
                service.EditExistingEvent(oldEvent, newEvent);

                // Update Event Master (Page)
                if (OriginalSelectedEvent.EventCode != newEvent.EventCode) { VM.EventDetails[SelectedIndex].EventCode = newEvent.EventCode; }
                // Only changed fields are copied into the list item at SelectedIndex, which must
                // point at the edited event. Venue is compared and copied separately from the rest
                // of the location fields.
                if (OriginalSelectedEvent.EventName != newEvent.EventName) { VM.EventDetails[SelectedIndex].EventName = newEvent.EventName; }
                if (OriginalSelectedEvent.Venue != newEvent.Venue) { VM.EventDetails[SelectedIndex].Venue = newEvent.Venue; }
                if (OriginalSelectedEvent.Location != newEvent.Location) { VM.EventDetails[SelectedIndex].Location = newEvent.Location; }
                if (OriginalSelectedEvent.City != newEvent.City) { VM.EventDetails[SelectedIndex].City = newEvent.City; }
                if (OriginalSelectedEvent.State != newEvent.State) { VM.EventDetails[SelectedIndex].State = newEvent.State; }
                if (OriginalSelectedEvent.Country != newEvent.Country) { VM.EventDetails[SelectedIndex].Country = newEvent.Country; }
                if (OriginalSelectedEvent.StartDate != newEvent.StartDate) { VM.EventDetails[SelectedIndex].StartDate = newEvent.StartDate; }
                if (OriginalSelectedEvent.EndDate != newEvent.EndDate) { VM.EventDetails[SelectedIndex].EndDate = newEvent.EndDate; }
                if (OriginalSelectedEvent.AllianceCount != newEvent.AllianceCount) { VM.EventDetails[SelectedIndex].AllianceCount = newEvent.AllianceCount; }
                if (OriginalSelectedEvent.SelectionType != newEvent.SelectionType) { VM.EventDetails[SelectedIndex].SelectionType = newEvent.SelectionType; }
            }
            // The PIN notice is shown after both a create and an edit.
            messageBox.ShowMessage("Event PIN", "Please note that the event PIN (such as for the WPA Kiosk) has been set to 0000." + 
                "Please proceed to Create Event Database.", MessageBoxButton.OK);
            // Closing is the last step, so each validation failure earlier in the method leaves
            // the modal open for correction.
            onCloseEditWindow();
        }

        /// <summary>
        /// on cancel command for cancel button
        /// </summary>
        public void onCancel() {
            onCloseEditWindow();
        }

        /// <summary>
        /// Gets or sets the <see cref="RALVIDOREventId"/>.
        /// </summary>
        public Guid RALVIDOREventId {
            get { return ralvidorEventId; }
            set { SetProperty(ref ralvidorEventId, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="RALVIDORSeasonId"/>.
        /// </summary>
        public Guid RALVIDORSeasonId {
            get { return ralvidorSeasonId; }
            set { SetProperty(ref ralvidorSeasonId, value); }
        }
        /// <summary>
        /// Gets or sets the <see cref="EventName"/>.
        /// </summary>
        public string EventName {
            get { return eventName; }
            set { SetProperty(ref eventName, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="EventCode"/>.
        /// </summary>
        public string EventCode {
            get { return eventCode; }
            set { SetProperty(ref eventCode, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="City"/>.
        /// </summary>
        public string City {
            get { return city; }
            set { SetProperty(ref city, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="State"/>.
        /// </summary>
        public string State {
            get { return state; }
            set { SetProperty(ref state, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="Country"/>.
        /// </summary>
        public string Country {
            get { return country; }
            set { SetProperty(ref country, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="Venue"/>.
        /// </summary>
        public string Venue {
            get { return venue; }
            set { SetProperty(ref venue, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="StartDate"/>.
        /// </summary>
        public DateTime StartDate {
            get { return startDate; }
            set { SetProperty(ref startDate, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="EndDate"/>.
        /// </summary>
        public DateTime EndDate {
            get { return endDate; }
            set { SetProperty(ref endDate, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="AllianceSelectionType"/>.
        /// </summary>
        public AllianceSelectionType SelectionType {
            get { return selectionType; }
            set { SetProperty(ref selectionType, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="PlayoffSizeTypes"/>.
        /// </summary>
        public PlayoffSizeTypes AllianceCount {
            get { return allianceCount; }
            set { SetProperty(ref allianceCount, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="EventSelectionViewModel"/>.
        /// </summary>
        public EventSelectionViewModel VM {
            get { return vm; }
            set { SetProperty(ref vm, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not we editing an existing event.
        /// </summary>
        public bool IsEventEdit {
            get { return isEventEdit; }
            set { SetProperty(ref isEventEdit, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating if the event was added from the UI, or from the UDP feed.
        /// </summary>
        public bool WasAddedFromUi {
            get { return wasAddedFromUi; }
            set { SetProperty(ref wasAddedFromUi, value); }
        }

        /// <summary>
        /// Gets or sets a reference to the original selected event model.
        /// </summary>
        public EventSelectionEventWizardModel OriginalSelectedEvent {
            get { return originalSelectedEvent; }
            set { SetProperty(ref originalSelectedEvent, value); }
        }

        /// <summary>
        /// A public property returning an observable collection of available selection counts for alliance selections.
        /// </summary>
        public ObservableCollection<PlayoffSizeTypes> PossibleAllianceSelectionCounts {
            get {
                return new ObservableCollection<PlayoffSizeTypes>() {
                    PlayoffSizeTypes.FourAlliance, PlayoffSizeTypes.EightAlliance, PlayoffSizeTypes.SixAlliance
                };
            }
        }

        /// <summary>
        /// A public property returning an observable collection of available alliance selection types.
        /// </summary>
        public ObservableCollection<AllianceSelectionType> PossibleAllianceSelectionTypes {
            get {
                return new ObservableCollection<AllianceSelectionType>() {
                    AllianceSelectionType.ThreeTeamWithBackups, AllianceSelectionType.FourTeam
                };
            }
        }

        /// <summary>
        /// Closes this page (and the modal in which it sits).
        /// </summary>
        public void onCloseEditWindow() {
            // Removes every active view from the modal region, then clears ShowModal on the shell.
            // The main window must implement IShellView, or the cast throws.
            IRegion mainContentRegion = regionManager.Regions["MainModalRegion"];
            foreach (object v in regionManager.Regions["MainModalRegion"].ActiveViews) {
                mainContentRegion.Remove(v);
            }

            IShellView sw = (IShellView)Application.Current.MainWindow;
            sw.ShowModal = false;
        }

        /// <summary>
        /// A dummy method to ensure return consistency on ICommand classes.
        /// </summary>
        /// <returns></returns>
        private bool CanClickButtons() {
            // Always true, so Save and Cancel are never disabled by the command.
            return true;
        }

        /// <summary>
        /// Gets or sets the <see cref="SelectedIndex"/>.
        /// </summary>
        public int SelectedIndex {
            get { return selectedIndex; }
            set { SetProperty(ref selectedIndex, value); }
        }
    }
}
