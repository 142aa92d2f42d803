namespace RALVIDOR.EventWizard.Module.ViewModels {
    using Contract;
    using Contract.Interfaces;
    using RALVIDOR.EventWizard.Module.Interfaces;
    using Microsoft.AspNetCore.SignalR.Client;
    using Microsoft.Extensions.Logging;
    using Base.Enums;
    using Prism.Commands;
    using Prism.Mvvm;
    using System;
    using System.Windows;
    using System.Windows.Input;
    using RALVIDOR.Common.Base.Enums;

    /// <summary>
    /// The ViewModel for the event upload control.
    /// </summary>
    public class EventUploadViewModel : BindableBase {
        private IEventWizardController controller;
        private Visibility backupProgressVisible = Visibility.Collapsed;
        private Visibility uploadStatsVisible = Visibility.Collapsed;
        private IInfrastructureHubClient hubClient;
        private IEventWizardDataService service;
        private IMessageBoxService messageBox;
        private IPromptBoxService promptBoxService;
        private ILogger logger;
        private string textLine1;
        private string textLine2;
        private string textLine3;
        private string uploadProgressText;
        private string uploadFullFileSizeDisplay;
        private string backupProgressText;
        private string buttonText;
        private TournamentType tourneyType;
        private bool canClickArchiveButton;

        private DelegateCommand archiveUpload;

        /// <summary>
        /// Initializes a new instance of the <see cref="EventUploadViewModel"/> class.
        /// </summary>
        /// <param name="controllerParam">The injected controller.</param>
        /// <param name="hubClientParam">The injected hub client.</param>
        /// <param name="serviceParam">The injected event wizard data service.</param>
        /// <param name="messageBoxParam">The injected message box service.</param>
        /// <param name="promptBoxServiceParam">The injected prompt box service.</param>
        /// <param name="loggerParam">The injected logger.</param>
        public EventUploadViewModel(IEventWizardController controllerParam, IInfrastructureHubClient hubClientParam, IEventWizardDataService serviceParam, IMessageBoxService messageBoxParam, IPromptBoxService promptBoxServiceParam, ILogger<EventUploadViewModel> loggerParam) {
            controller = controllerParam;
            hubClient = hubClientParam;
            service = serviceParam;
            messageBox = messageBoxParam;
            promptBoxService = promptBoxServiceParam;
            logger = loggerParam;
            canClickArchiveButton = true;
            archiveUpload = new DelegateCommand(onEventUpload, CanClickArchiveButton);

            // Hub callbacks arrive off the UI thread, so each handler is marshalled onto the WPF
            // dispatcher before it touches bound properties. InvokeAsync queues the work without
            // blocking the hub's receive loop.
            hubClient.Hub.On<BackupStateChanged>("BackupProgress", (data) => {
                Application.Current.Dispatcher.InvokeAsync(() => onBackupProgressChanged(data));
            });
            hubClient.Hub.On<AzureBlobEventStatus>("AzureBlobEventStatusChanged", (data) => { Application.Current.Dispatcher.InvokeAsync(() => onAzureBlobEventStatusChanged(data)); });
        }

        /// <summary>
        /// Gets the prism command for event upload button
        /// </summary>
        public ICommand OnEventUpload { get { return archiveUpload; } }

        /// <summary>
        /// Only events of type ArchiveUpload update the upload stats; the other blob event type
        /// (SoftwareUpdate) is ignored, so the size shown always belongs to the archive upload.
        /// </summary>
        private void onAzureBlobEventStatusChanged(AzureBlobEventStatus param) {
            if (param.EventType == AzureBlobEventTypes.ArchiveUpload) {
                UploadProgressText = param.EventProgress;
                UploadFullFileSizeRaw = param.EventSizeBytes;
            }
        }

        /// <summary>
        /// Maps each backup state pushed by the hub to the text shown under the progress area. A
        /// state with no case here throws ArgumentOutOfRangeException inside the dispatcher
        /// callback, so adding a value to BackupStateChanged means adding a case here too.
        /// </summary>
        private void onBackupProgressChanged(BackupStateChanged stateParam) {
            switch (stateParam) {
                case BackupStateChanged.BackupPerformed_Incremental:
                    BackupProgressText = "Incremental Backup Performed";
                    break;
                case BackupStateChanged.BackupPerformed_Full:
                    BackupProgressText = "Full Backup Performed";
                    break;
                case BackupStateChanged.BackupPerformed_Failed:
                    BackupProgressText = "Backup Failed";
                    break;
                case BackupStateChanged.ArchiveUploadProgress_DistrictRankings:
                    BackupProgressText = "Final Calculation of District Rankings";
                    break;
                case BackupStateChanged.ArchiveUploadStarted:
                    BackupProgressText = "Beginning Archive Upload";
                    break;
                case BackupStateChanged.ArchiveUploadProgress_RALVIDORLogsSync:
                    BackupProgressText = "Synced RALVIDOR Logs";
                    break;
                case BackupStateChanged.ArchiveUploadProgress_ScheduleSync:
                    BackupProgressText = "Synced Schedule";
                    break;
                case BackupStateChanged.ArchiveUploadProgress_AlliancesSync:
                    BackupProgressText = "Synced Alliances";
                    break;
                case BackupStateChanged.ArchiveUploadProgress_MatchResultsSync:
                    BackupProgressText = "Synced Match Results";
                    break;
                case BackupStateChanged.ArchiveUploadProgress_TeamRankingsSync:
                    BackupProgressText = "Synced Team Rankings";
                    break;
                case BackupStateChanged.ArchiveUploadProgress_AwardsSync:
                    BackupProgressText = "Synced Awards";
                    break;
                case BackupStateChanged.ArchiveUploadProgress_EventNoteSync:
                    BackupProgressText = "Synced Event Notes";
                    break;
                case BackupStateChanged.ArchiveUploadProgress_BackupStarted:
                    BackupProgressText = "Backup Started";
                    break;
                case BackupStateChanged.ArchiveUploadProgress_AddingLogsToBackup:
                    BackupProgressText = "Adding Logs to Backup";
                    break;
                case BackupStateChanged.ArchiveUploadProgress_UploadStarted:
                    BackupProgressText = "Upload Started";
                    break;
                case BackupStateChanged.ArchiveUploadFailed:
                    BackupProgressText = "Archive Upload Failed";
                    break;
                case BackupStateChanged.ArchiveUploadSuccess:
                    BackupProgressText = "Archive Upload Succeeded";
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(stateParam), stateParam, null);
            }
        }

        /// <summary>
        /// Command for event upload action
        /// </summary>
        /// <returns>void</returns>
        public async void onEventUpload() {
            // The run goes ahead only when every check has passed and the user has confirmed. The
            // wildcard check comes first and blocks outright, while the awards check can be
            // overridden through the prompt.
            bool okayToCreate = false;
            // Hides progress from any earlier attempt before the checks run again.
            BackupProgressVisible = Visibility.Collapsed;
            if (!service.WildcardsCalculatedIfRequired()) {
                messageBox.ShowMessage("Wildcard Validation Failed", "You must attempt to assign Wildcards before you can upload your event results to Northwind.", MessageBoxButton.OK);
            }
            else if (!service.AllAssignedAwardsExportChecked()) {
                // Awards that are assigned but not checked for export do not block the run; the
                // user can pass the FTA prompt and continue.
                if (promptBoxService.Prompt(PromptBoxTypes.FTARestricted, true)) {
                    okayToCreate = true;
                }
            }
            else {
                okayToCreate = true;
            }

            if (okayToCreate && messageBox.ShowAreYouSure("Are you sure you have read the information on this page and want to proceed?")) {
                // Offseason and ChampionshipSubdivision events are passed to the controller as
                // offline for scoring. For those types the backup progress panel stays hidden.
                bool offlineForScoring = TourneyType == TournamentType.OffSeason || TourneyType == TournamentType.ChampionshipSubdivision;
                if (!offlineForScoring) {
                    BackupProgressVisible = Visibility.Visible;
                }

                // async void is the command handler here, so an exception thrown by
                // ArchiveAndUpload is not returned to any caller.
                canClickArchiveButton = false;
                archiveUpload.RaiseCanExecuteChanged();
                bool result = false;
                try {
                    result = await controller.ArchiveAndUpload(offlineForScoring);
                }
                finally {
                    // After a successful run the button stays disabled for the life of this view
                    // model; after a failure it is enabled again so the user can retry.
                    canClickArchiveButton = !result;
                    archiveUpload.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Public string for textline 1.
        /// </summary>
        public string TextLine1 {
            get { return textLine1; }
            set { SetProperty(ref textLine1, value); }
        }

        /// <summary>
        /// Public string for textline 2.
        /// </summary>
        public string TextLine2 {
            get { return textLine2; }
            set { SetProperty(ref textLine2, value); }
        }

        /// <summary>
        /// Public string for textline 3.
        /// </summary>
        public string TextLine3 {
            get { return textLine3; }
            set { SetProperty(ref textLine3, value); }
        }

        /// <summary>
        /// Public string for upload progress text.
        /// </summary>
        public string UploadProgressText {
            get { return uploadProgressText; }
            set { SetProperty(ref uploadProgressText, value); }
        }

        /// <summary>
        /// Public string for progress text.
        /// </summary>
        public string BackupProgressText {
            get { return backupProgressText; }
            set { SetProperty(ref backupProgressText, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="Visibility"/> for backup progress.
        /// </summary>
        public Visibility BackupProgressVisible {
            get { return backupProgressVisible; }
            set { SetProperty(ref backupProgressVisible, value); }
        }

        /// <summary>
        /// Public string for upload stats.
        /// </summary>
        public string UploadFullFileSizeDisplay {
            get { return uploadFullFileSizeDisplay; }
            set {
                SetProperty(ref uploadFullFileSizeDisplay, value);

                // A null or empty size string hides the upload stats, and any other value shows
                // them, so visibility always follows the text.
                if (string.IsNullOrEmpty(value)) {
                    UploadStatsVisible = Visibility.Collapsed;
                }
                else {
                    UploadStatsVisible = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Sets the raw backup file size in bytes, converted to a readable string for display.
        /// </summary>
        public long UploadFullFileSizeRaw {
            set {
                // Divides by 1024 until the value drops below 1024 or the unit reaches TB, then
                // rounds to two decimals. For example, 1536 gives "1.5 KB", and 5368709120 gives
                // "5 GB". Values past the TB range stay in TB.
                string[] sizes = { "B", "KB", "MB", "GB", "TB" };
                int order = 0;
                double size = value;
                while (size >= 1024 && order < sizes.Length - 1) {
                    order++;
                    size = size / 1024;
                }

                UploadFullFileSizeDisplay = string.Format("{0:0.##} {1}", size, sizes[order]);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Visibility"/> for upload stats.
        /// </summary>
        public Visibility UploadStatsVisible {
            get { return uploadStatsVisible; }
            set { SetProperty(ref uploadStatsVisible, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="ButtonText"/>.
        /// </summary>
        public string ButtonText {
            get { return buttonText; }
            set { SetProperty(ref buttonText, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="TourneyType"/> for this event.
        /// </summary>
        public TournamentType TourneyType {
            get { return tourneyType; }
            set {
                SetProperty(ref tourneyType, value);
                // The instruction text depends on the tournament type, so it is rebuilt every time
                // the type is set.
                reloadPageInstructions();
            }
        }

        /// <summary>
        /// Sets the page instructions, any time this page changes or tourney type changes.
        /// </summary>
        public void reloadPageInstructions() {
            // None is grouped with the types that only archive locally, so the screen shows the
            // archive wording until a type is set. ChampionshipSubdivision also uses the
            // off-season wording here.
            if (TourneyType == TournamentType.OffSeason || TourneyType == TournamentType.None || TourneyType == TournamentType.ChampionshipSubdivision) {
                TextLine1 = "Archiving event data will cause RALVIDOR to create a final backup of all match and scoring detail and place a copy on the local machine as well as (if in use) the USB Backup location. The event will be marked complete and final.";
                TextLine2 = "For Off-Season events, no data will be uploaded to Northwind.";
                TextLine3 = "This process may take a moment- please do not close RALVIDOR until it is complete.";
                ButtonText = "Archive Event Data";
            }
            else {
                TextLine1 = "Uploading Event Data will cause RALVIDOR to create a final backup of all match and scoring detail and upload the results to Northwind HQ. Once this has happened, the event can no longer be edited and the event will be marked complete.";
                TextLine2 = "Please make sure you have completed and uploaded all award assignments, and assigned any Wildcards, before continuing.";
                TextLine3 = "This process will take several minutes to complete, and should not be interrupted. Please do not close RALVIDOR.";
                ButtonText = "Upload Event Data";
            }
        }

        /// <summary>
        /// Backs the command's CanExecute; the value is cleared while an upload attempt runs and
        /// set again when it ends without success.
        /// </summary>
        private bool CanClickArchiveButton() {
            return canClickArchiveButton;
        }
    }
}
