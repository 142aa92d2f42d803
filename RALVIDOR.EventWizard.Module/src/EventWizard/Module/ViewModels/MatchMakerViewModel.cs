using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.EventWizard.Module.Interfaces;
using RALVIDOR.EventWizard.Module.Views;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using System.Timers;
using System.Windows.Forms;
using RALVIDOR.Common.Base;

namespace RALVIDOR.EventWizard.Module.ViewModels
{
    /// <summary>
    /// View model for the Match Maker page. It runs MatchMaker or imports a schedule for one
    /// tournament level and shows a countdown from the time estimate.
    /// </summary>
    public class MatchMakerViewModel : BindableBase
    {
        /// <summary>
        /// Events with TeamCount at or below this value are treated as undersized.
        /// </summary>
        const int MATCHMAKER_LOW_TEAM_THRESHOLD = 24;

        private readonly IEventWizardController controller;
        private readonly IEventWizardDataService service;
        private readonly IMessageBoxService messageBox;
        private readonly IPromptBoxService promptBoxService;
        private readonly ILogger logger;
        private List<ScheduleViewEventWizard> currentSchedule;
        private List<MatchMakerStatisticsEventWizard> currentScheduleStatistics;
        private Guid ralvidorScheduleDetailId;
        private TournamentLevel tourneyLevel;
        private int matchesPerTeam;
        private List<Team> eventTeamList;
        private int timeEstimate = 0;
        private Guid ralvidorEventId;
        private String progressMessage;
        /// <summary>
        /// Elapsed for a System.Timers.Timer fires on a thread-pool thread, not the dispatcher, so
        /// ProgressMessage and TimeEstimateSeconds are set from that thread.
        /// </summary>
        private System.Timers.Timer progressTimer;
        private int minutes = 0;
        private int seconds = 0;
        private bool matchMakerComplete;
        private FieldTypes fieldType;
        private String importFilePath;
        private Dictionary<int,int> scheduleRounds;
        private DelegateCommand onExecuteMatchMakerCommand;
        private DelegateCommand onImportBrowseCommand;
        private DelegateCommand onImportScheduleCommand;

        public MatchMakerViewModel(
            IEventWizardController controllerParam,
            IEventWizardDataService serviceParam,
            IMessageBoxService messageBoxParam,
            IPromptBoxService promptBoxService,
            ILogger<MatchMakerViewModel> loggerParam)
        {
            this.controller = controllerParam;
            this.service = serviceParam;
            this.messageBox = messageBoxParam;
            this.promptBoxService = promptBoxService;
            this.logger = loggerParam;

            // Set the timer for the match maker elapsed time estimations.
            progressTimer = new System.Timers.Timer(1000);
            progressTimer.Elapsed += new ElapsedEventHandler(updateProgressMessage);

            // All three buttons share CanClickButtons, so they are enabled only for
            // FieldTypes.Primary.
            onExecuteMatchMakerCommand = new DelegateCommand(onExecuteMatchMaker, CanClickButtons);
            onImportScheduleCommand = new DelegateCommand(onImportSchedule, CanClickButtons);
            onImportBrowseCommand = new DelegateCommand(onImportBrowse, CanClickButtons);
        }


        public ICommand OnExecuteMatchMaker => onExecuteMatchMakerCommand;
        public ICommand OnImportBrowse => onImportBrowseCommand;
        public ICommand OnImportSchedule => onImportScheduleCommand;

        public void onExecuteMatchMaker()
        {
            // No match number check if this is the first schedule generation for the selected tournament level.
            if (CurrentSchedule.Any() == false)
            {
                messageBox.ShowError("Schedule required before running MatchMaker", new RALVIDORException("Schedule Required"));
                return;
            }

            // if there is an existing schedule where ANY of the matches have team entries...
            bool backupManualMatches = false;
            bool isUndersizedTournament = false;
            // A match counts as populated if any of its six slots holds a non-zero team number.
            // Null is treated as 0.
            if (CurrentSchedule.Any(x => !((x.Blue1TeamNumber ?? 0) == 0 && (x.Blue2TeamNumber ?? 0) == 0 && (x.Blue3TeamNumber ?? 0) == 0 &&
                    (x.Red1TeamNumber ?? 0) == 0 && (x.Red2TeamNumber ?? 0) == 0 && (x.Red3TeamNumber ?? 0) == 0)))
            {
                // Confirmation is asked only when some match is populated, and that answer is
                // passed to the note as backupManualMatches.
                if (!messageBox.ShowAreYouSure("Running MatchMaker will permanently erase any played " + TourneyLevelString + " matches and their associated log data. Proceed?"))
                {
                    return;
                }
                backupManualMatches = true;
            }

            // if there are less than threshold teams at this event, the user will be notified 
            // that they have entered an undersized scenario, which will allow back-to-back matches, and matches that cross a scheduled break.
            if (TeamCount <= MATCHMAKER_LOW_TEAM_THRESHOLD)
            {
                // The message shows threshold + 1. With 24, it reads "less than 25 teams", which
                // matches TeamCount <= 24.
                if (!messageBox.ShowAreYouSure(String.Format("There are less than {0} teams in the {1} tournament, meaning this is " +
                    "classified as an undersized tournament and MatchMaker will reduce bumper balancing requirements and allow back-to-back " +
                    "matches that cross a scheduled break. Proceed?", MATCHMAKER_LOW_TEAM_THRESHOLD+1, TourneyLevelString)))
                    {
                        return;
                    }
                    isUndersizedTournament = true;
            }

            // Identify the match break numbers so a response can be determined outside of this VM.
            List<int> finalMatchNumber = new List<int>();
            foreach (var item in CurrentSchedule.Where(x => x.IsBreak == true))
            {
                // Each break contributes its LastMatchNumber plus one. For example, a break with
                // LastMatchNumber 40 adds 41.
                var endNumberBeforeBreak = item.LastMatchNumber + 1;
                finalMatchNumber.Add(endNumberBeforeBreak);
            }

            // Clear any match complete messages.
            MatchMakerComplete = false;

            try
            {
                // Estimate how long the matchmaker process will take.
                TimeEstimateSeconds = controller.GetMatchMakerTimeEstimate(eventTeamList, matchesPerTeam, isUndersizedTournament);

                // Log the fact that these actions occurred.
                service.InsertMatchMakerNote(tourneyLevel, backupManualMatches);

                // Start the progress countdown message.
                progressTimer.Enabled = true;

                // Fire the MatchMaker background task.
                controller.RunMatchMakerFillInSchedule(eventTeamList, matchesPerTeam, RALVIDORScheduleDetailId, RALVIDOREventId, TourneyLevel, finalMatchNumber, isUndersizedTournament);
            }
            catch (Exception ex)
            {
                // Exceptions from the estimate, the note or the run land here. If the run call
                // throws, the countdown has already started.
                messageBox.ShowError("MatchMaker Failed", ex);
            }
        }

        public void onImportBrowse()
        {
            // Remember the old path before choosing a new one.
            var oldImportPath = ImportFilePath;

            // System prompt for the schedule import file name and location.
            OpenFileDialog fileBrowseDialog = new OpenFileDialog();

            fileBrowseDialog.DefaultExt = ".txt";
            fileBrowseDialog.Title = "Import Schedule";
            fileBrowseDialog.Filter = "RALVIDOR Import Files|*.txt;*.tab;*.RALVIDORImport";

            if (fileBrowseDialog.ShowDialog() == DialogResult.OK)
            {
                ImportFilePath = fileBrowseDialog.FileName;
            }
            else
            {
                // On cancel, the previous path is kept.
                ImportFilePath = oldImportPath;
            }
        }
        public void onImportSchedule()
        {
            // Perform this action only if the user can enter the cached password.
            if (!promptBoxService.Prompt(PromptBoxTypes.FTARestricted, true))
            {
                messageBox.ShowMessage("Password Required", "You must enter the correct password to import a match maker schedule file.", System.Windows.MessageBoxButton.OK);
                return;
            }

            // Ensure a file was specified before approving the import.
            if (String.IsNullOrEmpty(ImportFilePath))
            {
                messageBox.ShowMessage("Specify File", "You must specify a file above before importing.", System.Windows.MessageBoxButton.OK);
                return;
            }

            // See if this is acceptable...
            if (messageBox.ShowAreYouSure("Importing a schedule will permanently erase any played " + TourneyLevelString + " matches and their associated log data. Proceed?"))
            {
                try
                {
                    // Try to import the file.
                    controller.ProcessImportFillInSchedule(ImportFilePath, eventTeamList, matchesPerTeam, RALVIDORScheduleDetailId, RALVIDOREventId, TourneyLevel);
                }
                catch (Exception ex)
                {
                    messageBox.ShowError("Import Failed", ex);
                }
            }
        }

        private void updateProgressMessage(object sender, System.Timers.ElapsedEventArgs e)
        {

            // Example: 125 seconds gives 2 minutes and 5 seconds, shown as 2:05 because D2 pads
            // seconds to two digits.
            seconds = TimeEstimateSeconds % 60;
            minutes = TimeEstimateSeconds / 60;
            ProgressMessage = String.Format("Execution in progress. Estimated time remaining {0}:{1:D2}", minutes, seconds);

            // Count down one second.
            TimeEstimateSeconds--;

            // At exactly zero estimated seconds, we can stop the timer and wait for the signal to update the UI.
            if (TimeEstimateSeconds <= 0)
            {
                progressTimer.Enabled = false;
                ProgressMessage = "MatchMaker Finalizing...";
            }

        }
        private void onMatchMakerComplete()
        {
            // Stop processing the countdown.
            progressTimer.Enabled = false;

            // Clear out the remaining messages.
            TimeEstimateSeconds = 0;
            // The empty string clears the countdown text.
            ProgressMessage = "";
        }


        /// <summary>Gets or sets the tournament level.</summary>
        /// <value>The tourney level.</value>
        public TournamentLevel TourneyLevel
        {
            get => tourneyLevel;
            set
            {
                SetProperty(ref tourneyLevel, value);
            }
        }
        public List<ScheduleViewEventWizard> CurrentSchedule
        {
            get => currentSchedule;
            set
            {
                SetProperty(ref currentSchedule, value);
            }
        }
        public List<MatchMakerStatisticsEventWizard> CurrentScheduleStatistics
        {
            get => currentScheduleStatistics;
            set
            {
                SetProperty(ref currentScheduleStatistics, value);
            }
        }
        public int MatchesPerTeam
        {
            get => matchesPerTeam;
            set
            {
                SetProperty(ref matchesPerTeam, value);
            }
        }

        public List<Team> EventTeamList
        {
            get => eventTeamList;
            set
            {
                // The three buttons are refreshed whenever the team list is replaced.
                SetProperty(ref eventTeamList, value);

                // Update the subscribed delegate command buttons.
                onExecuteMatchMakerCommand.RaiseCanExecuteChanged();
                onImportBrowseCommand.RaiseCanExecuteChanged();
                onImportScheduleCommand.RaiseCanExecuteChanged();
            }
        }

        public int TeamCount
        {
            // EventTeamList must be set before this is read. A null list throws.
            get => EventTeamList.Count;
        }

        public int TimeEstimateSeconds
        {
            get => timeEstimate;
            set
            {
                SetProperty(ref timeEstimate, value);
            }
        }
        public Guid RALVIDORScheduleDetailId
        {
            get { return ralvidorScheduleDetailId; }
            set
            {
                SetProperty(ref ralvidorScheduleDetailId, value);
            }
        }
        public Guid RALVIDOREventId
        {
            get => ralvidorEventId;
            set
            {
                SetProperty(ref ralvidorEventId, value);
            }
        }
        public String ProgressMessage
        {
            get => progressMessage;
            set
            {
                SetProperty(ref progressMessage, value);
            }
        }

        public bool MatchMakerComplete
        {
            // Extremely basic logic just to simply identify what the value was when entering the Active Data | Match Maker page.
            get => matchMakerComplete;
            set
            {
                // Set the property because the value was explicitly updated.
                SetProperty(ref matchMakerComplete, value);

                // When flipping true (complete), run any additional logic.
                if (matchMakerComplete)
                {
                    // Runs on every assignment of true, even when the value was already true, so
                    // the timer is stopped again each time.
                    onMatchMakerComplete();
                }
            }
        }

        public FieldTypes FieldType
        {
            // Extremely basic logic just to simply identify what the value was when entering the Active Data | Match Maker page.
            get => fieldType;
            set
            {
                // Set the property because the value was explicitly updated.
                SetProperty(ref fieldType, value);

                // If an event field type boolean indicates that the minimum number of fields exist for the controls to be active.
                onExecuteMatchMakerCommand.RaiseCanExecuteChanged();
            }
        }

        public string ImportFilePath
        {
            get => importFilePath;
            set
            {
                SetProperty(ref importFilePath, value);
            }
        }

        // Not tied to the UI; supports the breaks feature.
        public Dictionary<int,int> ScheduleRounds
        {
            get => scheduleRounds;
            set
            {
                SetProperty(ref scheduleRounds, value);
            }
        }

        // A convenient method to get the string value.
        public String TourneyLevelString
        {
            get => tourneyLevel.ToString();
        }

        // Decide when the match maker button should be clickable.
        private bool CanClickButtons()
        {
            // Only the primary field enables the buttons. Every other field type disables them.
            if (FieldType == FieldTypes.Primary)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        // Administrative role for next version.
        public bool ImportScheduleEnabled => true;
    }
}
