/*
 * Backs a data-maintenance settings tab. It exposes button commands that recalculate district
 * rankings, purge event data, alliances, participants, award assignments, a whole tournament level
 * or a single match, copy one match's results over another, and truncate the qualification
 * schedule. Most handlers follow the same order: check authorization with the controller, ask for
 * confirmation through the message box service, then make one controller call that does the actual
 * data change. Whether each button is enabled depends on the event id, event name, tournament
 * level, selected matches and truncate count. The setters of those properties call
 * checkAllRaiseExecuteChanged, so the bound buttons re-evaluate every time one of them changes.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Settings.Module.Interfaces;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace RALVIDOR.Settings.Module.ViewModels
{
    /// <summary>
    /// Derives from Prism BindableBase, so each setter that goes through SetProperty raises
    /// PropertyChanged only when the new value differs from the stored one.
    /// </summary>
    public class DataConfigViewModel : BindableBase
    {
        /// <summary>
        /// Backing state for the published properties at the end of the class. A null
        /// ralvidorEventId means no event is loaded, and every command predicate except
        /// CanReassignMatchResult then returns false.
        /// </summary>
        private Guid? ralvidorEventId;
        private TournamentLevel currentlyActiveTourneyLevel;
        private string currentlyActiveEventName;
        private bool scheduleExists_Practice;
        private bool scheduleExists_Qualification;
        private bool scheduleExists_Playoffs;
        private int matchesPlayed_Practice;
        private int matchesPlayed_Qualification;
        private int matchesPlayed_Playoffs;
        private int rankingRecords_Qualification;
        private int rankingRecords_Playoffs;
        /// <summary>
        /// Target matches per team for truncation. It must be greater than zero and the level must
        /// be Qualification before the truncate command is enabled.
        /// </summary>
        private int truncateToMatchesPerTeam;
        /// <summary>
        /// Each option dictionary maps a match id to its display text. Each selected pair keeps a
        /// default-constructed Guid key until the user picks a match, and CanReassignMatchResult
        /// tests for exactly that.
        /// </summary>
        private Dictionary<Guid, string> assignFromMatchOptions;
        private KeyValuePair<Guid, string> assignFromMatchSelected;
        private Dictionary<Guid, string> assignToMatchOptions;
        private KeyValuePair<Guid, string> assignToMatchSelected;

        // Buttons More Data Tab
        private DelegateCommand onRecalcRankingDistrictData;
        private DelegateCommand onPurge_EventData;
        private DelegateCommand onPurge_Alliances;
        private DelegateCommand onPurge_Participants;
        private DelegateCommand onPurge_AwardAssignments;
        private DelegateCommand onPurge_LevelPractice;
        private DelegateCommand onPurge_LevelQual;
        private DelegateCommand onPurge_LevelPlayoffs;
        public ICommand RecalcRankingDistrictButton => onRecalcRankingDistrictData;
        public ICommand Purge_EventDataButton => onPurge_EventData;
        public ICommand Purge_AlliancesButton => onPurge_Alliances;
        public ICommand Purge_ParticipantsButton => onPurge_Participants;
        public ICommand Purge_AwardAssignmentsButton => onPurge_AwardAssignments;
        public ICommand PurgeLevel_PracticeButton => onPurge_LevelPractice;
        public ICommand PurgeLevel_QualButton => onPurge_LevelQual;
        public ICommand PurgeLevel_PlayoffButton => onPurge_LevelPlayoffs;
        // Auxiliary
        private TournamentLevel individualPurge_TourneyLevel;
        /// <summary>
        /// The level for an individual purge is written only through the string property
        /// IndividualPurge_TourneyLevel. Until then it holds the enum's default value.
        /// </summary>
        private int individualPurge_MatchNumber;

        /// <summary>
        /// Injected dependencies. The controller performs every data change and authorization
        /// check, and messageBox shows all confirmations and results.
        /// </summary>
        private ISettingsController controller;
        private IMessageBoxService messageBox;
        private ILogger logger;
        private DelegateCommand onReassignMatchResult;
        private DelegateCommand onTruncateSchedule;
        /// <summary>
        /// Wires each command to its handler and can-execute predicate. The four event-level purges
        /// share CanPurgeEventLevelData and the three level purges share
        /// CanPurgeTournamentLevelData. onPurgeIndividualMatch is declared further down but must be
        /// assigned here, because several setters call RaiseCanExecuteChanged on it.
        /// </summary>
        public DataConfigViewModel(ISettingsController controllerParam, IMessageBoxService messageBoxParam, ILogger<DataConfigViewModel> loggerParam)
        {
            controller = controllerParam;
            messageBox = messageBoxParam;
            logger = loggerParam;
            // More Data Buttons
            onRecalcRankingDistrictData = new DelegateCommand(onRecalcRankingsDistrictButton, CanRecalcEventData);
            onPurge_EventData = new DelegateCommand(onPurgeEventDataButton, CanPurgeEventLevelData);
            onPurge_Alliances = new DelegateCommand(onPurgeAlliancesButton, CanPurgeEventLevelData);
            onPurge_Participants = new DelegateCommand(onResetParticipantsButton, CanPurgeEventLevelData);
            onPurge_AwardAssignments = new DelegateCommand(onPurgeAwardAssignmentsButton, CanPurgeEventLevelData);
            onPurge_LevelPractice = new DelegateCommand(onPurgeTournamentLevel_PracticeButton, CanPurgeTournamentLevelData);
            onPurge_LevelQual = new DelegateCommand(onPurgeTournamentLevel_QualificationButton, CanPurgeTournamentLevelData);
            onPurge_LevelPlayoffs = new DelegateCommand(onPurgeTournamentLevel_PlayoffButton, CanPurgeTournamentLevelData);
            onPurgeIndividualMatch = new DelegateCommand(onPurgeIndividualMatchButton, CanPurgeIndividualMatch);
            onReassignMatchResult = new DelegateCommand(onReassignMatchResultButton, CanReassignMatchResult);
            onTruncateSchedule = new DelegateCommand(onTruncateScheduleButton, CanTruncateSchedule);
        }
        /// <summary>
        /// Lets the hosting view refresh every button's enabled state when the tab is shown,
        /// without changing any property.
        /// </summary>
        public void TabActivated()
        {
            checkAllRaiseExecuteChanged();
        }

        /// <summary>
        /// Raises CanExecuteChanged on all eleven commands. This runs from the setters of the event
        /// id, tournament level, event name, both selected matches and the truncate count. Any new
        /// command must be added here, or its button will not update after those properties change.
        /// </summary>
        private void checkAllRaiseExecuteChanged()
        {
            onRecalcRankingDistrictData.RaiseCanExecuteChanged();
            onPurge_EventData.RaiseCanExecuteChanged();
            onPurge_Alliances.RaiseCanExecuteChanged();
            onPurge_Participants.RaiseCanExecuteChanged();
            onPurge_AwardAssignments.RaiseCanExecuteChanged();
            onPurge_LevelPractice.RaiseCanExecuteChanged();
            onPurge_LevelQual.RaiseCanExecuteChanged();
            onPurge_LevelPlayoffs.RaiseCanExecuteChanged();
            onPurgeIndividualMatch.RaiseCanExecuteChanged();
            onReassignMatchResult.RaiseCanExecuteChanged();
            onTruncateSchedule.RaiseCanExecuteChanged();
        }
        // More Data Actions

        // Recalc District Rankings / PointsAwarded
        private void onRecalcRankingsDistrictButton()
        {
            // Only an explicit true from ShowAreYouSure proceeds; any other response does nothing.
            // This handler does not call controller.Authorized before recalculating.
            var responseYes = messageBox.ShowAreYouSure($"Are you sure you would like to reclaculate all district rankings for the {CurrentlyActiveEventName} event?");
            if (responseYes == true) controller.DataTab_RecalcRankingsDistrict();
        }
        /// <summary>
        /// Uses the same test as the two purge predicates: an event id is set and the event name is
        /// neither null nor empty.
        /// </summary>
        private bool CanRecalcEventData()
        {
            if (RALVIDOREventId != null && !String.IsNullOrEmpty(CurrentlyActiveEventName)) return true;
            else return false;
        }

        // Purge Event Data
        private void onPurgeEventDataButton()
        {
            // Verify Authorization to modify event
            bool haveAuthorization = controller.Authorized(allowFtaIfOffSeason: true);

            // Prompt
            if (haveAuthorization == true && messageBox.ShowAreYouSure($"Are you sure you would like to purge all event data from the {CurrentlyActiveEventName} event?") == true) controller.Purge_AllEventData();
        }
        /// <summary>
        /// As in every purge handler, the &amp;&amp; short-circuits, so the confirmation dialog
        /// appears only after authorization succeeds. A failed check ends the handler silently from
        /// this class's point of view.
        /// </summary>
        private void onPurgeAlliancesButton()
        {
            // Verify Authorization to modify event
            bool haveAuthorization = controller.Authorized(allowFtaIfOffSeason: true);

            // Prompt
            if (haveAuthorization == true && messageBox.ShowAreYouSure($"Are you sure you would like to purge all alliances from the {CurrentlyActiveEventName} event? This will not change the results of any played matches.") == true) controller.Purge_Alliances();
        }
        private void onResetParticipantsButton()
        {
            // Verify Authorization to modify event
            bool haveAuthorization = controller.Authorized(allowFtaIfOffSeason: true);

            // Prompt
            if (haveAuthorization == true && messageBox.ShowAreYouSure($"Are you sure you would like to reset all event participants from the {CurrentlyActiveEventName} event? This will delete any participants added on site and restore any deleted on site.") == true) controller.Reset_EventParticipants();

        }
        /// <summary>
        /// The prompt warns that parent events are affected. Here, that work happens entirely
        /// inside the single Purge_AwardAssignments call.
        /// </summary>
        private void onPurgeAwardAssignmentsButton()
        {
            // Verify Authorization to modify event
            bool haveAuthorization = controller.Authorized(allowFtaIfOffSeason: true);

            // Prompt
            if (haveAuthorization == true && messageBox.ShowAreYouSure($"Are you sure you would like to purge all award assignments from the {CurrentlyActiveEventName} event? This will also clear the assignments from any parent event(s).") == true) controller.Purge_AwardAssignments();
        }
        /// <summary>
        /// Gates the alliance, participant, award and event-data purge buttons.
        /// </summary>
        private bool CanPurgeEventLevelData()
        {
            if (RALVIDOREventId != null && !String.IsNullOrEmpty(CurrentlyActiveEventName)) return true;
            else return false;
        }

        // Tournament Level Data Purges
        private void onPurgeTournamentLevel_PracticeButton()
        {
            // Verify Authorization to modify event
            bool haveAuthorization = controller.Authorized(allowFtaIfOffSeason: true);

            // Prompt
            if (haveAuthorization == true && messageBox.ShowAreYouSure($"Are you sure you would like to purge all Practice matches and results from the {CurrentlyActiveEventName} event?") == true) controller.Purge_MatchesAndResults(TournamentLevel.Practice);
        }
        private void onPurgeTournamentLevel_QualificationButton()
        {
            // Verify Authorization to modify event
            bool haveAuthorization = controller.Authorized(allowFtaIfOffSeason: true);

            // Prompt
            if (haveAuthorization == true && messageBox.ShowAreYouSure($"Are you sure you would like to purge all Qualification matches and results from the {CurrentlyActiveEventName} event?") == true) controller.Purge_MatchesAndResults(TournamentLevel.Qualification);
        }
        private void onPurgeTournamentLevel_PlayoffButton()
        {
            // Verify Authorization to modify event
            bool haveAuthorization = controller.Authorized(allowFtaIfOffSeason: true);

            // Prompt
            if (haveAuthorization == true && messageBox.ShowAreYouSure($"Are you sure you would like to purge all Playoff matches and results from the {CurrentlyActiveEventName} event?") == true) controller.Purge_MatchesAndResults(TournamentLevel.Playoff);
        }
        /// <summary>
        /// Gates the Practice, Qualification and Playoff level purges. The check does not depend on
        /// whether a schedule exists at that level.
        /// </summary>
        private bool CanPurgeTournamentLevelData()
        {
            if (RALVIDOREventId != null && !String.IsNullOrEmpty(CurrentlyActiveEventName)) return true;
            else return false;
        }
        /// <summary>
        /// Converts the stored enum to the strings offered by the combo box. Any value other than
        /// the three named levels, including None, reads back as "Test".
        /// </summary>
        public string IndividualPurge_TourneyLevel { get
            {
                if (individualPurge_TourneyLevel == TournamentLevel.Practice) return "Practice";
                if (individualPurge_TourneyLevel == TournamentLevel.Qualification) return "Qualification";
                if (individualPurge_TourneyLevel == TournamentLevel.Playoff) return "Playoff";
                return "Test";
            } set
            {
                // Strings must match exactly, including case. "Test" and any unknown text store
                // None. Only that branch refreshes the individual-purge command, and this setter
                // raises no PropertyChanged.
                if (value == "Practice") individualPurge_TourneyLevel = TournamentLevel.Practice;
                else if (value == "Qualification") individualPurge_TourneyLevel = TournamentLevel.Qualification;
                else if (value == "Playoff") individualPurge_TourneyLevel = TournamentLevel.Playoff;
                else
                {
                    individualPurge_TourneyLevel = TournamentLevel.None;
                    onPurgeIndividualMatch.RaiseCanExecuteChanged();
                }
            } }
        /// <summary>
        /// Returns a new collection on every read. The order here is the order of items in the
        /// list, and selecting "Test" stores None through the setter above.
        /// </summary>
        public ObservableCollection<string> IndividualPurge_PossibleTourneyLevels { get
            {
                return new ObservableCollection<string>{ "Test", "Practice", "Qualification", "Playoff" };
            } }
        /// <summary>
        /// Refreshes only the individual-purge command, because CanPurgeIndividualMatch is the only
        /// predicate that reads the match number.
        /// </summary>
        public int IndividualPurge_MatchNumber { get { return individualPurge_MatchNumber; } set 
            {
                SetProperty(ref individualPurge_MatchNumber, value);
                onPurgeIndividualMatch.RaiseCanExecuteChanged();
            } }
        DelegateCommand onPurgeIndividualMatch;
        public ICommand OnPurgeIndividualMatchButton => onPurgeIndividualMatch;
        /// <summary>
        /// Passes the stored enum, not the display string, to both the prompt and the controller.
        /// For example, choosing "Playoff" with match 3 asks about MATCH 3 of LEVEL Playoff and
        /// then purges that match.
        /// </summary>
        public void onPurgeIndividualMatchButton()
        {
            // Verify Authorization
            bool haveAuthorization = controller.Authorized(allowFtaIfOffSeason: true);
            // Confirm purge request
            if (haveAuthorization == true && messageBox.ShowAreYouSure($"Are you sure you would like to purge MATCH {IndividualPurge_MatchNumber} of LEVEL {individualPurge_TourneyLevel} at the {CurrentlyActiveEventName} event?") == true) controller.Purge_MatchesAndResults(individualPurge_TourneyLevel, IndividualPurge_MatchNumber);
        }
        private bool CanPurgeIndividualMatch()
        {
            // The match number must be at least 1, so 0 or a negative value disables the button
            // even when an event is loaded.
            if (IndividualPurge_MatchNumber > 0 && RALVIDOREventId != null && !String.IsNullOrEmpty(CurrentlyActiveEventName)) return true;
            else return false;
        }

        // Match Replacement
        public ICommand OnReassignMatchResultButton => onReassignMatchResult;
        /// <summary>
        /// This is the only guarded action that passes allowFtaIfOffSeason: false. Every other
        /// authorized action in this class passes true.
        /// </summary>
        public void onReassignMatchResultButton()
        {
            // Before we do anything, verify authorization
            if (controller.Authorized(allowFtaIfOffSeason: false) == true)
            {
                // Prompt them if they want to proceed w/ validation
                var proceedResult = messageBox.ShowAreYouSure("The action you are about to take is permanent and cannot be undone. This will trigger the replacement" +
                    " of the score details from: \n\n" + AssignToMatchSelected.Value + "\n\n with the score details from: \n\n" + AssignFromMatchSelected.Value +
                    "\n\n This WILL NOT RECALCULATE rankings or standings, that must be done manually from Match Play. This also WILL NOT transfer any station details" +
                    " (cards, dq, bypass, etc) which would need to be manually adjusted through Match Review after the transfer is complete. There is no validation" +
                    " (like playoff advancement, levels, etc). Are you sure you wish to do start this replacement?");
                // The prompt text shows the display values of both selections; the ids stored in
                // the keys are what the controller receives.
                if (proceedResult == true)
                {
                    // Argument order matters: the source match comes first and the target whose
                    // results get overwritten comes second. The success message appears only if
                    // ReplaceMatchResults returns without throwing. Any exception goes to
                    // ShowError instead.
                    try
                    {
                        // GO!
                        controller.ReplaceMatchResults(AssignFromMatchSelected.Key, AssignToMatchSelected.Key);
                        messageBox.ShowSuccess("Results Replaced", "The match results (score and score details) have been overwritten for " + AssignToMatchSelected.Value + ". " +
                            "Please re-calculate rankings/assign cards/do other actions as necessary.");
                    }
                    catch (Exception ex)
                    {
                        messageBox.ShowError("Could not complete replacement!", ex);
                    }
                }
            }
        }
        /// <summary>
        /// An unselected KeyValuePair holds a default-constructed Guid key, so both sides must have
        /// been chosen from the option lists before the button is enabled.
        /// </summary>
        private bool CanReassignMatchResult()
        {
            // We won't let them do it if either match is not selected
            if (AssignFromMatchSelected.Key != new Guid() && AssignToMatchSelected.Key != new Guid()) return true;
            else return false;
        }
        /// <summary>
        /// Replacing an option list leaves the current selection and the command state unchanged.
        /// Only the Selected setters trigger a refresh.
        /// </summary>
        public Dictionary<Guid,string> AssignFromMatchOptions { get { return assignFromMatchOptions; } set { SetProperty(ref assignFromMatchOptions, value); } }
        /// <summary>
        /// Setting either selection refreshes all commands, which enables the reassign button once
        /// both sides are set.
        /// </summary>
        public KeyValuePair<Guid, string> AssignFromMatchSelected { get { return assignFromMatchSelected; } set { SetProperty(ref assignFromMatchSelected, value); checkAllRaiseExecuteChanged(); } }
        public Dictionary<Guid, string> AssignToMatchOptions { get { return assignToMatchOptions; } set { SetProperty(ref assignToMatchOptions, value); } }
        public KeyValuePair<Guid, string> AssignToMatchSelected { get { return assignToMatchSelected; } set { SetProperty(ref assignToMatchSelected, value); checkAllRaiseExecuteChanged(); } }

        // Truncate Schedule
        public ICommand TruncateScheduleButton => onTruncateSchedule;
        /// <summary>
        /// Builds a confirmation prompt that compares the chosen per-team count with its neighbours
        /// from getMatchesPerTeamMatchNumbers. The truncation runs only if the user confirms, and
        /// the request is refused when the count leaves nothing to remove.
        /// </summary>
        public void onTruncateScheduleButton()
        {
            // Before we do anything, verify authorization
            if (controller.Authorized(allowFtaIfOffSeason: true) == true)
            {
                // Build prompt with appropriate details.
                var promptMessage = $"Proceeding will automatically truncate the Schedule adjusted down to {TruncateToMatchesPerTeam} Matches per Team (some Teams may receive DQs in the process).";
                // When the method runs through its command, CanTruncateSchedule has already
                // required Qualification, so this rankings warning is included.
                if (CurrentTourneyLevel == TournamentLevel.Qualification)
                {
                    promptMessage += " Since Qualification rounds are active, Rankings will need to be re-calculated as well. You must do this manually after this process completes.";
                }
                promptMessage += "\r\n\r\n You may wish to consider these alternatives as well:";
                // Collect existing limits for the schedule 
                var currentLimits = controller.getMatchesPerTeamMatchNumbers();
                // The choice must be above 1 and strictly below the largest key in the limits. For
                // example, with keys 1 to 10, choosing 6 passes, while choosing 1 or 10 falls
                // through to the "Not Possible" message.
                if (TruncateToMatchesPerTeam > 1 && currentLimits != null && currentLimits.Count > 0 && TruncateToMatchesPerTeam < currentLimits.Keys.Max())
                {
                    // Ceiling limit of the schedule
                    int ceilingPerTeam = (currentLimits.Count > 0) ? currentLimits.Keys.Max() : 0;
                    // Write prompt details and if they OK it fire the command
                    promptMessage += $"\r\n{TruncateToMatchesPerTeam-1} per Team: {currentLimits[TruncateToMatchesPerTeam-1]} Matches Total";
                    // With 6 selected, the prompt lists the totals for 5 and 6 per team, marking 6
                    // as SELECTED.
                    promptMessage += $"\r\n" + $"{TruncateToMatchesPerTeam} per Team: {currentLimits[TruncateToMatchesPerTeam]} Matches Total (SELECTED)";
                    // The next-higher row appears only when the ceiling is above it. With a
                    // ceiling of 10, choosing 6 adds a row for 7, while choosing 9 adds nothing
                    // because 10 is not greater than 10.
                    if (ceilingPerTeam > TruncateToMatchesPerTeam+1) promptMessage += $"\r\n" + $"{TruncateToMatchesPerTeam+1} per Team: {currentLimits[TruncateToMatchesPerTeam+1]} Matches Total";
                    // The controller receives the event id, the current tournament level and the
                    // chosen count. Nothing changes unless the user answers true.
                    if (messageBox.ShowAreYouSure(promptMessage + $"\r\n\r\nThis process *cannot be reversed.* Proceed at {TruncateToMatchesPerTeam} Matches per Team?") == true)
                    {
                        // RALVIDOREventId.Value cannot be null here, because CanTruncateSchedule
                        // requires a non-null id before this command can run.
                        controller.doTruncateMatchesPerTeam(RALVIDOREventId.Value, CurrentTourneyLevel, TruncateToMatchesPerTeam);
                    }
                }
                else
                {
                    // Reached when the choice is 1 or lower, when the limits are null or empty, or
                    // when the choice is not below the largest key.
                    messageBox.ShowMessage("Not Possible", "This request cannot be completed, because the truncate process wouldn't accomplish anything. " +
                        "Request value must remove at least, and leave at least, one (1) match per Team.", MessageBoxButton.OK);
                }
            }
        }
        /// <summary>
        /// Unlike the other event predicates, this one does not read the event name. It instead
        /// requires the Qualification level and a positive truncate count.
        /// </summary>
        private bool CanTruncateSchedule()
        {
            // Verify controls are set and available
            if (RALVIDOREventId != null && TruncateToMatchesPerTeam > 0 && CurrentTourneyLevel == TournamentLevel.Qualification) return true;
            else return false;
        }

        // Published Props
        public Guid? RALVIDOREventId { get { return ralvidorEventId; } set { SetProperty(ref ralvidorEventId, value); checkAllRaiseExecuteChanged(); } }
        /// <summary>
        /// Changing the level refreshes all commands, so the truncate button enables or disables as
        /// Qualification becomes active or inactive.
        /// </summary>
        public TournamentLevel CurrentTourneyLevel { get { return currentlyActiveTourneyLevel; } set { SetProperty(ref currentlyActiveTourneyLevel, value); checkAllRaiseExecuteChanged(); } }
        /// <summary>
        /// An empty or null name disables every event-level command even when an id is set.
        /// </summary>
        public string CurrentlyActiveEventName { get { return currentlyActiveEventName; } set { SetProperty(ref currentlyActiveEventName, value); checkAllRaiseExecuteChanged(); } }
        /// <summary>
        /// These schedule, match and ranking counters only raise PropertyChanged for display. No
        /// command predicate reads them.
        /// </summary>
        public bool ScheduleExists_Practice { get { return scheduleExists_Practice; } set { SetProperty(ref scheduleExists_Practice, value); } }
        public bool ScheduleExists_Qualification { get { return scheduleExists_Qualification; } set { SetProperty(ref scheduleExists_Qualification, value); } }
        public bool ScheduleExists_Playoffs { get { return scheduleExists_Playoffs; } set { SetProperty(ref scheduleExists_Playoffs, value); } }
        public int MatchesPlayed_Practice { get { return matchesPlayed_Practice; } set { SetProperty(ref matchesPlayed_Practice, value); } }
        public int MatchesPlayed_Qualification { get { return matchesPlayed_Qualification; } set { SetProperty(ref matchesPlayed_Qualification, value); } }
        public int MatchesPlayed_Playoffs { get { return matchesPlayed_Playoffs; } set { SetProperty(ref matchesPlayed_Playoffs, value); } }
        public int RankingRecords_Qualification { get { return rankingRecords_Qualification; } set { SetProperty(ref rankingRecords_Qualification, value); } }
        public int RankingRecords_Playoffs { get { return rankingRecords_Playoffs; } set { SetProperty(ref rankingRecords_Playoffs, value); } }
        /// <summary>
        /// Refreshes all commands, so the truncate button re-evaluates its greater-than-zero check
        /// on every edit.
        /// </summary>
        public int TruncateToMatchesPerTeam { get { return truncateToMatchesPerTeam; } set { SetProperty(ref truncateToMatchesPerTeam, value); checkAllRaiseExecuteChanged(); } }
    }
}
