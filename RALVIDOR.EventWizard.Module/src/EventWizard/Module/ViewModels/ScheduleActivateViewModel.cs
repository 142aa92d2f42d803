/*
 * Lets an operator make one tournament level's schedule the active, publicly visible one. The
 * constructor reads the system's active level for display and builds the activate command.
 * Executing the command asks the event wizard data service whether the level held in TourneyLevel
 * has a playable schedule. If it does, it stores that level as active on the system service, makes
 * its schedule public, notifies the hub client and refreshes both display strings. TourneyLevel
 * must be set before SetActivateButtonText or the command run, since both read it.
 */
using Autofac;

using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.EventWizard.Module.Interfaces;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Windows;
using System.Windows.Input;

namespace RALVIDOR.EventWizard.Module.ViewModels {
    public class ScheduleActivateViewModel : BindableBase {
        private IEventWizardController controller;
        private IInfrastructureHubClient hubClient;
        private ISystemBaseDataService systemService;
        private IEventWizardDataService service;
        private ISettingsDataService settingsService;
        private IMessageBoxService messageBox;
        private ILifetimeScope parentScope;
        private ILogger logger;

        /// <summary>
        /// The level chosen for activation in this view, which differs from the system's active
        /// level until activation succeeds.
        /// </summary>
        private TournamentLevel tourneyLevel;
        private string activateButtonText;
        private string currentlyActiveTournamentLevel;
        private string schedulesCurrentlyPubliclyVisible;
        private Guid ralvidorEventId;
        private DelegateCommand onActivateScheduleCommand;

        public ScheduleActivateViewModel(IEventWizardController controllerParam,
            IInfrastructureHubClient hubClientParam, ISystemBaseDataService systemServiceParam, IEventWizardDataService serviceParam,
            ISettingsWithNotifyDataService settingsServiceParam, IMessageBoxService messageBoxParam,
            ILifetimeScope parentScopeParam, ILogger<ScheduleActivateViewModel> loggerParam) {
            controller = controllerParam;
            hubClient = hubClientParam;
            systemService = systemServiceParam;
            service = serviceParam;
            settingsService = settingsServiceParam;
            messageBox = messageBoxParam;
            parentScope = parentScopeParam;
            logger = loggerParam;

            var tournamentLevel = systemService.CurrentlyActiveTournamentLevel;
            // Display copy of the level's enum name, replaced after each successful activation.
            CurrentlyActiveTournamentLevel = tournamentLevel.ToString();

            // The predicate always returns true, so a bound button is never disabled by the
            // command.
            onActivateScheduleCommand = new DelegateCommand(onActivateSchedule, CanActivateSchedule);

            HubClientConnected();
        }

        private void HubClientClosed(Exception obj) {

        }

        private void HubClientConnected() {

        }
        #region Interface

        /// <summary>
        /// Bound from the view; executing it runs onActivateSchedule.
        /// </summary>
        public ICommand OnActivateSchedule => onActivateScheduleCommand;

        /// <summary>
        /// On success a single "Activated" message is shown. On failure the operator sees the
        /// warning followed by the error box.
        /// </summary>
        public async void onActivateSchedule() {
            bool result = false;
            
            // The check reads the same backing field that is passed on below, so the checked level
            // and the activated level match.
            if (service.TournamentLevelHasPlayableSchedule(TourneyLevel)) {
                updateTournamentLevelAndPubliclyVisible(tourneyLevel);
                result = true;
            }
            else {
                messageBox.ShowWarning("The " + TourneyLevelString + " schedule could not be activated. Ensure the schedule exists and alliances have been generated.", MessageBoxButton.OK);
            }

            if (result) {
                messageBox.ShowSuccess("Activated", "The " + TourneyLevelString + " schedule has been activated and is available in Match Play.");
            }
            else {
                messageBox.ShowError("Could not activate schedule", new Exception("Could not activate"));
            }
        }

        /// <summary>
        /// Steps run in this order: the active level is stored first, then the schedule is made
        /// public, then the hub is told. The display strings are read back only afterwards, so they
        /// include these changes.
        /// </summary>
        private void updateTournamentLevelAndPubliclyVisible(TournamentLevel tourneyLevel) {
            systemService.CurrentlyActiveTournamentLevel = tourneyLevel;
            service.ChangeSchedulePublicVis(tourneyLevel, true);
            hubClient.ActiveTournamentLevelChanged(tourneyLevel);

            // Read after ChangeSchedulePublicVis so the returned list already contains the level
            // just made visible.
            SchedulesCurrentlyPubliclyVisible = service.GetCurrentlyPubliclyVisibleSchedulesAsString();
            CurrentlyActiveTournamentLevel = tourneyLevel.ToString();
        }

        public Guid RALVIDOREventId {
            get {
                return ralvidorEventId;
            }
            set {
                SetProperty(ref ralvidorEventId, value);
            }
        }

        /// <summary>
        /// Setting this does not refresh ActivateButtonText; SetActivateButtonText must be called
        /// afterwards.
        /// </summary>
        public TournamentLevel TourneyLevel {
            get => tourneyLevel;
            set {
                SetProperty(ref tourneyLevel, value);
            }
        }

        public string ActivateButtonText {
            get => activateButtonText;
            set {
                SetProperty(ref activateButtonText, value);
            }
        }

        public string CurrentlyActiveTournamentLevel {
            get => currentlyActiveTournamentLevel;
            set {
                SetProperty(ref currentlyActiveTournamentLevel, value);
            }
        }

        public string SchedulesCurrentlyPubliclyVisible {
            get => schedulesCurrentlyPubliclyVisible;
            set {
                SetProperty(ref schedulesCurrentlyPubliclyVisible, value);
            }
        }

        #endregion Interface

        #region Implementation
        /// <summary>
        /// Wraps the level's enum name, giving "Activate &lt;level name&gt; Schedule". It must be
        /// called again whenever TourneyLevel changes.
        /// </summary>
        public void SetActivateButtonText() {
            ActivateButtonText = "Activate " + TourneyLevelString + " Schedule";
        }

        #endregion Implementation

        #region Properties

        /// <summary>
        /// Used in the button text and in the success and warning messages.
        /// </summary>
        public string TourneyLevelString => tourneyLevel.ToString();

        #endregion
        #region Predicates

        private bool CanActivateSchedule() {
            // Regardless of whether or not the button is shown, this should always return true.  If the operator can see a button,
            // then it ALSO needs to result in something happening.
            return true;
        }

        #endregion Predicates
    }
}
