/*
 * Backs a sync settings tab: SyncEnabled holds the on/off state read from ISettingsController when
 * the tab is activated, and its setter refreshes the status text and makes every resync, drop and
 * reset command requery its can-execute, which returns SyncEnabled. Toggling goes through
 * onChangeSyncStatusButton, which asks for confirmation or authorization first and then writes the
 * new state back to the controller. The scope reset runs the controller's reset on a background
 * task and clears the busy indicators on the UI thread when it ends.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

using RALVIDOR.Contract;

using RALVIDOR.Settings.Module.Interfaces;

using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Infrastructure;

using Autofac;

using Microsoft.Extensions.Logging;

using Prism.Commands;
using Prism.Mvvm;
using System.Windows.Input;


namespace RALVIDOR.Settings.Module.ViewModels
{
    public class SyncConfigViewModel : BindableBase
    {
        /// <summary>
        /// Backs SyncEnabled; it is false until TabActivated reads the state from the controller,
        /// so all per-entity commands start disabled.
        /// </summary>
        private bool syncEnabled;
        private string syncStatusCurrent;

        ISettingsController controller;

        IMessageBoxService messageBox;
        ILifetimeScope parentScope;

        ILogger logger = null;

        /// <summary>
        /// The toggle command's can-execute always returns false, so its bound button stays
        /// disabled and binding never reaches the toggle handler. Every other command gets a
        /// can-execute that follows SyncEnabled.
        /// </summary>
        public SyncConfigViewModel(ISettingsController controllerParam, IMessageBoxService messageBoxParam, ILifetimeScope parentScopeParam, ILogger<SyncConfigViewModel> loggerParam)
        {
            this.OnReverseSyncStatusButton = new DelegateCommand(this.onChangeSyncStatusButton, CanChangeSyncSettings);

            this.controller = controllerParam;
            this.messageBox = messageBoxParam;
            this.parentScope = parentScopeParam;
            this.logger = loggerParam;

            #region Resync delegate commands
            this.updateLocalBaseCommand = new DelegateCommand(this.OnUpdateLocalBase, CanUpdateLocalBase);
            this.updateLocalEventsCommand = new DelegateCommand(this.OnUpdateLocalEvents, CanUpdateLocalEvents);
            this.updateLocalTeamsCommand = new DelegateCommand(this.OnUpdateLocalTeams, CanUpdateLocalTeams);
            this.updateLocalRegistrationsCommand = new DelegateCommand(this.OnUpdateLocalRegistrations, CanUpdateLocalRegistrations);
            this.updateLocalHistoricalDataCommand = new DelegateCommand(this.OnUpdateLocalHistoricalData, CanUpdateLocalHistoricalData);
            this.updateLocalJudgeDataCommand = new DelegateCommand(this.OnUpdateLocalJudgeData, CanUpdateLocalJudgeData);

            this.updateServerRALVIDORLogsCommand = new DelegateCommand(this.OnUpdateServerRALVIDORLogs, CanUpdateServerRALVIDORLogs);
            this.updateServerAlliancesCommand = new DelegateCommand(this.OnUpdateServerAlliances, CanUpdateServerAlliances);
            this.updateServerMatchResultsCommand = new DelegateCommand(this.OnUpdateServerMatchResults, CanUpdateServerMatchResults);
            this.updateServerRankingsCommand = new DelegateCommand(this.OnUpdateServerRankings, CanUpdateServerRankings);
            this.updateServerSchedulesCommand = new DelegateCommand(this.OnUpdateServerSchedules, CanUpdateServerSchedules);
            this.updateServerAwardsCommand = new DelegateCommand(this.OnUpdateServerAwards, CanUpdateServerAwards);
            this.updateServerEventNotesCommand = new DelegateCommand(this.OnUpdateServerEventNotes, CanUpdateServerEventNotes);

            this.dropSystemScopeCommand = new DelegateCommand(this.OnDropSystemScope, CanDropSystemScope);
            this.dropCurrentEventScopeCommand = new DelegateCommand(this.OnDropCurrentEventScope, CanDropCurrentEventScope);
            this.resetFTAAppScopesCommand = new DelegateCommand(this.OnResetFTAAppScopes, CanResetFTAAppScopes);

            #endregion
        }
        public void TabActivated()
        {
            // Assigned through the property so the status text and each command's enabled state
            // refresh together with the value.
            this.SyncEnabled = this.controller.GetAzureSyncStatus();
        }
        #region
        public ICommand OnReverseSyncStatusButton { get; private set; }
        #endregion
        void onChangeSyncStatusButton()
        {
            // Disabling during the off season needs only a yes from the user; every other toggle,
            // enabling included, needs controller authorization instead. Returning early leaves
            // the state unchanged.
            if (this.SyncEnabled && this.controller.InOffSeasonTimeOfYear())
            {
                if (!messageBox.ShowAreYouSure("Are you sure you'd like to disable Sync? You won't be able to re-enable Sync without the appropriate code from Northwind Office."))
                    return;
            }
            else if (!this.controller.Authorized(false))
                return;

            // Flipped through the property first so the text and command states refresh, then the
            // new value is written to the controller.
            this.SyncEnabled = !this.SyncEnabled;

            this.controller.SetAzureSyncStatus(this.SyncEnabled);
        }

        public bool SyncEnabled
        {
            get { return syncEnabled; }
            set
            {
                // SetProperty notifies only on a change, but the lines below run on every
                // assignment, so the text is reassigned and all sixteen commands are requeried
                // even when the value is the same.
                SetProperty(ref syncEnabled, value);
                this.SyncStatusCurrent = value ? "Enabled" : "Disabled";
                ((DelegateCommandBase)this.updateLocalBaseCommand).RaiseCanExecuteChanged();
                ((DelegateCommandBase)this.updateLocalEventsCommand).RaiseCanExecuteChanged();
                ((DelegateCommandBase)this.updateLocalTeamsCommand).RaiseCanExecuteChanged();
                ((DelegateCommandBase)this.updateLocalRegistrationsCommand).RaiseCanExecuteChanged();
                ((DelegateCommandBase)this.updateLocalHistoricalDataCommand).RaiseCanExecuteChanged();
                ((DelegateCommandBase)this.updateLocalJudgeDataCommand).RaiseCanExecuteChanged();
                ((DelegateCommandBase)this.updateServerAlliancesCommand).RaiseCanExecuteChanged();
                ((DelegateCommandBase)this.updateServerAwardsCommand).RaiseCanExecuteChanged();
                ((DelegateCommandBase)this.updateServerRALVIDORLogsCommand).RaiseCanExecuteChanged();
                ((DelegateCommandBase)this.updateServerMatchResultsCommand).RaiseCanExecuteChanged();
                ((DelegateCommandBase)this.updateServerRankingsCommand).RaiseCanExecuteChanged();
                ((DelegateCommandBase)this.updateServerSchedulesCommand).RaiseCanExecuteChanged();
                ((DelegateCommandBase)this.updateServerEventNotesCommand).RaiseCanExecuteChanged();
                ((DelegateCommandBase)this.dropCurrentEventScopeCommand).RaiseCanExecuteChanged();
                ((DelegateCommandBase)this.dropSystemScopeCommand).RaiseCanExecuteChanged();
                ((DelegateCommandBase)this.resetFTAAppScopesCommand).RaiseCanExecuteChanged();
            }
        }

        public string SyncStatusCurrent
        {
            get { return this.syncStatusCurrent; }
            set { this.SetProperty(ref this.syncStatusCurrent, value); }
        }

        #region UI button permissions
        private bool CanChangeSyncSettings()
        {
            return false; //We can't check for admin permissions in FTAA, so we must always disable this.
        }
        #endregion UI button permissions

        #region Enabling the per-entity resyncs
        /// <summary>
        /// Each command field below is paired with a handler and a can-execute that returns
        /// SyncEnabled; the ICommand properties at the end expose these fields for binding.
        /// </summary>
        Prism.Commands.DelegateCommand updateLocalBaseCommand;
        private void OnUpdateLocalBase()
        {
            return;
        }

        /// <summary>
        /// Has to be requeried when SyncEnabled changes; the SyncEnabled setter raises
        /// CanExecuteChanged for this and every other resync command, so a command added here needs
        /// a matching line there.
        /// </summary>
        private bool CanUpdateLocalBase() { return this.SyncEnabled; }

        Prism.Commands.DelegateCommand updateLocalEventsCommand;
        private void OnUpdateLocalEvents()
        {
            return;
        }

        private bool CanUpdateLocalEvents() { return this.SyncEnabled; }
        Prism.Commands.DelegateCommand updateLocalTeamsCommand;
        private void OnUpdateLocalTeams()
        {
            return;
        }

        private bool CanUpdateLocalTeams() { return this.SyncEnabled; }
        Prism.Commands.DelegateCommand updateLocalRegistrationsCommand;
        private void OnUpdateLocalRegistrations()
        {
            return;
        }

        private bool CanUpdateLocalRegistrations() { return this.SyncEnabled; }

        Prism.Commands.DelegateCommand updateLocalHistoricalDataCommand;
        private void OnUpdateLocalHistoricalData()
        {
            return;
        }

        private bool CanUpdateLocalHistoricalData() { return this.SyncEnabled; }

        Prism.Commands.DelegateCommand updateLocalJudgeDataCommand;
        private void OnUpdateLocalJudgeData()
        {
            return;
        }

        private bool CanUpdateLocalJudgeData() { return this.SyncEnabled; }

        Prism.Commands.DelegateCommand updateServerRALVIDORLogsCommand;
        private void OnUpdateServerRALVIDORLogs()
        {
            return;
        }

        private bool CanUpdateServerRALVIDORLogs() { return this.SyncEnabled; }

        Prism.Commands.DelegateCommand updateServerAlliancesCommand;
        private void OnUpdateServerAlliances()
        {
            return;
        }

        private bool CanUpdateServerAlliances() { return this.SyncEnabled; }

        Prism.Commands.DelegateCommand updateServerMatchResultsCommand;
        private void OnUpdateServerMatchResults()
        {

            return;
        }

        private bool CanUpdateServerMatchResults() { return this.SyncEnabled; }

        Prism.Commands.DelegateCommand updateServerRankingsCommand;
        private void OnUpdateServerRankings()
        {
            return;
        }

        private bool CanUpdateServerRankings() { return this.SyncEnabled; }

        Prism.Commands.DelegateCommand updateServerSchedulesCommand;
        private void OnUpdateServerSchedules()
        {
            return;
        }

        private bool CanUpdateServerSchedules() { return this.SyncEnabled; }

        Prism.Commands.DelegateCommand updateServerAwardsCommand;
        private void OnUpdateServerAwards()
        {
            return;
        }

        private bool CanUpdateServerAwards() { return this.SyncEnabled; }

        Prism.Commands.DelegateCommand updateServerEventNotesCommand;
        private void OnUpdateServerEventNotes()
        {
            return;
        }

        private bool CanUpdateServerEventNotes() { return this.SyncEnabled; }

        Prism.Commands.DelegateCommand dropSystemScopeCommand;
        private void OnDropSystemScope()
        {
            return;
        }

        private bool CanDropSystemScope() { return this.SyncEnabled; }

        Prism.Commands.DelegateCommand dropCurrentEventScopeCommand;
        private void OnDropCurrentEventScope()
        {
            return;
        }

        private bool CanDropCurrentEventScope() { return this.SyncEnabled; }

        Prism.Commands.DelegateCommand resetFTAAppScopesCommand;
        private void OnResetFTAAppScopes()
        {
            // Authorization comes before the confirmation, so an unauthorized user is never asked;
            // either refusal leaves everything unchanged.
            if (this.controller.Authorized(false))
            {
                if (messageBox.ShowAreYouSure("FTAApp synchronization scopes will be reset. All devices will need to be reset as well. Proceed?"))
                {
                    // Logs the handler's own name, found by reflection at run time.
                    logger.LogDebug("Begin Processing: " + System.Reflection.MethodBase.GetCurrentMethod().Name);
                    // Busy is shown in two places, the message box service and the main window,
                    // and the continuation clears both together. The main window must implement
                    // IShellView, or the cast throws.
                    messageBox.ShowBusy(true);

                    ((IShellView)Application.Current.MainWindow).ShowBusy = true;
                    // The reset runs on a thread-pool task, and Wait blocks that task rather than
                    // the UI thread until the controller's reset finishes.
                    Task.Factory.StartNew(() =>
                    {
                        this.controller.ResetFTAAppSyncScopes().Wait();

                        return;
                    }).ContinueWith(antecedent =>
                    {
                        ((IShellView)Application.Current.MainWindow).ShowBusy = false;
                        // Runs on the context that FromCurrentSynchronizationContext captured when
                        // the handler started, so it can touch the main window; this requires the
                        // handler to be called on the UI thread. It runs whether the reset
                        // completed or threw, since no continuation option limits it, so the busy
                        // state is cleared either way.
                        messageBox.ShowBusy(false);

                        return;
                    }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
                }
            }
        }

        /// <summary>
        /// Unlike the other handlers, the reset also checks authorization and asks for confirmation
        /// when run, so this can-execute is not its only gate.
        /// </summary>
        private bool CanResetFTAAppScopes() { return this.SyncEnabled; }
        /// <summary>
        /// Each property returns the command instance built in the constructor, and the getters
        /// never create a new one, so the bindings and the requery calls in SyncEnabled act on the
        /// same object.
        /// </summary>
        public ICommand UpdateLocalBaseCommand { get { return this.updateLocalBaseCommand; } }
        public ICommand UpdateLocalEventsCommand { get { return this.updateLocalEventsCommand; } }
        public ICommand UpdateLocalTeamsCommand { get { return this.updateLocalTeamsCommand; } }
        public ICommand UpdateLocalRegistrationsCommand { get { return this.updateLocalRegistrationsCommand; } }
        public ICommand UpdateLocalHistoricalDataCommand { get { return this.updateLocalHistoricalDataCommand; } }
        public ICommand UpdateLocalJudgeDataCommand { get { return this.updateLocalJudgeDataCommand; } }

        /// <summary>
        /// The server-side commands follow the same SyncEnabled rule as the local ones above.
        /// </summary>
        public ICommand UpdateServerRALVIDORLogsCommand { get { return this.updateServerRALVIDORLogsCommand; } }
        public ICommand UpdateServerAlliancesCommand { get { return this.updateServerAlliancesCommand; } }
        public ICommand UpdateServerMatchResultsCommand { get { return this.updateServerMatchResultsCommand; } }
        public ICommand UpdateServerRankingsCommand { get { return this.updateServerRankingsCommand; } }
        public ICommand UpdateServerSchedulesCommand { get { return this.updateServerSchedulesCommand; } }
        public ICommand UpdateServerAwardsCommand { get { return this.updateServerAwardsCommand; } }
        public ICommand UpdateServerEventNotesCommand { get { return this.updateServerEventNotesCommand; } }

        /// <summary>
        /// The drop and reset commands are enabled under the same SyncEnabled rule as the resync
        /// commands.
        /// </summary>
        public ICommand DropSystemScopeCommand { get { return this.dropSystemScopeCommand; } }
        public ICommand DropCurrentEventScopeCommand { get { return this.dropCurrentEventScopeCommand; } }
        public ICommand ResetFTAAppScopesCommand { get { return this.resetFTAAppScopesCommand; } }
        #endregion
    }
}
