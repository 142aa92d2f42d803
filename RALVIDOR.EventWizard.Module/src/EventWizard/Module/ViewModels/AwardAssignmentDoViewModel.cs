/*
 * Drives a modal dialog that assigns one award, with its series number, to a team or to a named
 * person at an event, then writes the result to the data service and to the parent
 * AwardAssignmentViewModel. A loader fills the ids, team lists, eligibility data and nominees.
 * After that, edits to TeamNumber and the name fields keep TeamName, WinningTeamGuid, the red-flag
 * state and ScriptEnabled current through the property setters. Save runs onSave through a chain
 * of gates: a person-name check, a nominee match, off-event team handling, then the eligibility
 * service. Any of these can stop with a message or ask for confirmation. Clear blanks the fields
 * and saves with the clear flag, which skips most gates. Cancel closes the modal region, and so
 * does every save path that reaches the write step.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Common.Contract.Models;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.Infrastructure;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace RALVIDOR.EventWizard.Module.ViewModels
{
    public class AwardAssignmentDoViewModel : BindableBase
    {
        /// <summary>
        /// All three commands use CanClickButtons, which returns true, so they are always
        /// executable and no CanExecuteChanged refresh is needed.
        /// </summary>
        public ICommand OnSave { get; private set; }
        public ICommand OnCancel { get; private set; }
        public ICommand OnClear { get; private set; }
        private IEventWizardDataService service;
        private IRegionManager regionManager;
        private IMessageBoxService messageBox;
        private IPromptBoxService promptBox;
        private IAwardEligibilityService awardEligService;
        private ILogger logger;
        private int selectedIndex;
        private Guid ralvidorEventId;
        private TournamentType tournamentType;
        private Guid ralvidorAwardId;
        private int series;
        private string awardName;
        private AwardType type;
        /// <summary>
        /// Holds the teams competing at this event, and TeamNumber lookups search only this list.
        /// It must be set before TeamNumber or a save, since checkTeamNumberUpdateFlag queries it
        /// without a null check.
        /// </summary>
        private List<Team> eventTeamList;
        private bool forPersonVisible;
        private AwardAssignmentViewModel vm;
        private bool teamNumberRedFlagVis;
        /// <summary>
        /// Guid of the winning team, null when there is none. checkTeamNumberUpdateFlag sets it
        /// from EventTeamList, and onSave can set it from a lookup across all teams for an
        /// off-event team.
        /// </summary>
        private Guid? winningTeamGuid;
        private string script;
        private bool scriptEnabled;
        /// <summary>
        /// When true, doUpdateAwardAssignmentDbVm asks for confirmation before overwriting. onClear
        /// sets it false first, so clearing never asks.
        /// </summary>
        private bool receivedFromJudges;
        /// <summary>
        /// Until this is set true, changing TeamNumber keeps Script, so a loader can fill
        /// TeamNumber and Script in either order. Afterwards, a changed number wipes the script.
        /// </summary>
        private bool initLoadComplete;
        /// <summary>
        /// These eligibility lists are passed unchanged to the eligibility service.
        /// EligibilityAllTeams and EligibilityForThisEvent must be non-null before a save that
        /// reaches the eligibility step, because LINQ's SingleOrDefault throws on a null source.
        /// </summary>
        private List<AwardEligibilityAwardAssignmentModel> assignmentsThisEvent;
        private List<AwardEligibilityTeamModel> eligibilityAllTeams;
        private List<AwardEligibilityResultModel> eligibilityForThisEvent;
        private List<AwardEligibilityAwardModel> eligibilityAllAwardInfo;
        private int seasonStartingRookieNumber;
        private List<AwardNomineeModel> nomineesThisAward;
        private AwardNomineeModel selectedNominee;
        private bool nomineeBoxVisible;

        /// <summary>
        /// Only stores dependencies and builds the commands. The ids, team lists, eligibility data,
        /// VM and Nominees are read by onSave, so they must be assigned before a save.
        /// </summary>
        public AwardAssignmentDoViewModel(IEventWizardDataService serviceParam, IRegionManager regionManagerParam, IMessageBoxService messageBoxParam,
            IPromptBoxService promptBoxParam, IAwardEligibilityService awardEligServiceParam, ILogger<AwardAssignmentDoViewModel> loggerParam)
        {
            service = serviceParam;
            regionManager = regionManagerParam;
            messageBox = messageBoxParam;
            promptBox = promptBoxParam;
            awardEligService = awardEligServiceParam;
            logger = loggerParam;
            WinningTeamGuid = null;
            OnSave = new DelegateCommand(onDoSave, CanClickButtons);
            OnCancel = new DelegateCommand(onCancel, CanClickButtons);
            OnClear = new DelegateCommand(onClear, CanClickButtons);
        }

        public void onDoSave()
        {
            onSave(false);
        }

        /// <summary>
        /// Runs the save gates in order and returns early at the first one that fails or is
        /// declined. With clearAwardAssignment true, the person-name and nominee checks are skipped
        /// and, unless the red flag is set, the write happens straight away.
        /// </summary>
        public void onSave(bool clearAwardAssignment)
        {
            // This only fails when both names are empty. A person award with just a first or just
            // a last name passes this gate, but it must then satisfy the two-name test further
            // down unless a team is set.
            if (!clearAwardAssignment && AwardType == AwardType.ForPerson && string.IsNullOrEmpty(PersonFirstName) && string.IsNullOrEmpty(PersonLastName))
            {
                messageBox.ShowError("Award requires a person first and/or last name", new Exception("Missing person information"));
            }
            else
            {
                // Recomputes TeamNumberRedFlag, TeamName and WinningTeamGuid from the current
                // number, so the gates below see current values.
                checkTeamNumberUpdateFlag();
                if (Nominees?.Count > 0 && !clearAwardAssignment)
                {
                    int startingApps;
                    // Starts at 1, so the winner test passes when no nominee is marked as winner.
                    int selectedWinner = 1;
                    // When a name is present, a nominee matches on team number plus first and last
                    // name, trimmed and case-insensitive. So an edit that only changes letter case
                    // still counts as a match. A name that is missing compares as an empty name.
                    if (!string.IsNullOrEmpty(PersonFirstName) || !string.IsNullOrEmpty(PersonLastName))
                    {
                        startingApps = Nominees.Count(x => x.TeamNumber == TeamNumber && x.FirstName.Trim().ToUpperInvariant() == (PersonFirstName ?? "").Trim().ToUpperInvariant() && x.LastName.Trim().ToUpperInvariant() == (PersonLastName ?? "").Trim().ToUpperInvariant());
                    }
                    else
                    {
                        startingApps = Nominees.Count(x => x.TeamNumber == TeamNumber);
                    }

                    if (Nominees.Count(x => x.Winner) > 0)
                    {
                        // Unlike startingApps, this always compares names, so with no name entered
                        // it matches only a winner nominee whose names trim to empty. Nominee
                        // names must be non-null, because Trim is called on them.
                        selectedWinner = Nominees.Count(x => x.TeamNumber == TeamNumber && x.FirstName.Trim().ToUpperInvariant() == (PersonFirstName ?? "").Trim().ToUpperInvariant() && x.LastName.Trim().ToUpperInvariant() == (PersonLastName ?? "").Trim().ToUpperInvariant() && x.Winner);
                    }

                    // Example: the only nominee is team 123, Ann Lee, marked winner. Entering 123
                    // with first name "ann" and last name "lee " gives startingApps 1 and
                    // selectedWinner 1, so saving continues. Entering 124 gives 0 and 0, so the
                    // override question appears.
                    if (startingApps == 0 || selectedWinner == 0)
                    {
                        var result = messageBox.ShowMessage("Save not Allowed",
                            "Cannot save because the nominee/applicant has been edited or the expected winner is not the selected application. Only case changes to the name are allowed. Would you like to override and save anyway?", MessageBoxButton.YesNo);
                        if (result == MessageBoxResult.Yes)
                        {
                            // An override needs a Yes answer and then a true result from the
                            // restricted prompt; anything else leaves without saving.
                            if (!promptBox.Prompt(PromptBoxTypes.FTARestricted, true))
                            {
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                }

                // This is true here only when a team number was entered that is not in
                // EventTeamList, as set by the refresh above.
                if (TeamNumberRedFlag)
                {
                    if (TeamNumber != null)
                    {
                        // A non-person award must go to a team that competes at the event. Team
                        // 9999 is the one exception.
                        if (AwardType != AwardType.ForPerson)
                        {
                            if (TeamNumber != 9999)
                            {
                                messageBox.ShowError("Team must compete at event to win this award", new Exception("Ineligible Team"));
                                return;
                            }
                        }

                        // The second question is asked only if the first is accepted, because ||
                        // stops at the first declined answer.
                        if (!messageBox.ShowAreYouSure($"You are assigning this award to a Team ({TeamNumber}) who is not attending this event. Proceed?") ||
                            !messageBox.ShowAreYouSure($"The selected Team, {TeamNumber} will NOT be checked against the eligibility list. Proceed?"))
                        {
                            return;
                        }
                        else
                        {
                            // Looks the number up across all teams known to the service rather
                            // than the event list. A person award reaches this point for any
                            // number, a team award only for 9999.
                            Team t = service.GetTeamFromNumber((int)TeamNumber);
                            if (t == null)
                            {
                                messageBox.ShowWarning("The Team entered was not found. Please confirm the number and try again.", MessageBoxButton.OK);
                                return;
                            }

                            // This path writes and closes without consulting the eligibility
                            // service.
                            WinningTeamGuid = t.RALVIDORTeamId;
                            doUpdateAwardAssignmentDbVm(clearAwardAssignment);
                            onCloseAssignmentWindow();
                            return;
                        }
                    }
                }

                // A person-only save needs no winning team and both names at least two characters
                // long. For example, "Al" and "Li" pass, while "A" and "Lee" fall to the warning
                // below.
                if (clearAwardAssignment || (!WinningTeamGuid.HasValue && !string.IsNullOrEmpty(PersonFirstName) && !string.IsNullOrEmpty(PersonLastName) && PersonFirstName.Length > 1 && PersonLastName.Length > 1))
                {
                    doUpdateAwardAssignmentDbVm(clearAwardAssignment);
                    onCloseAssignmentWindow();
                }
                else if (WinningTeamGuid.HasValue)
                {
                    bool proceed = true;
                    // SingleOrDefault throws if a team appears twice in either list. A null result
                    // from either list sends the flow to the cannot-validate question instead of
                    // the service.
                    AwardEligibilityTeamModel teamEligInfo = EligibilityAllTeams.SingleOrDefault(x => x.RALVIDORTeamId == WinningTeamGuid);
                    AwardEligibilityResultModel avardEligInfo = EligibilityForThisEvent.SingleOrDefault(x => x.RALVIDORTeamId == WinningTeamGuid);

                    if (teamEligInfo != null && avardEligInfo != null)
                    {
                        // The service returns false with a reason in eligFailReason, and that
                        // reason is shown to the user.
                        if (!awardEligService.EligibileForAwardAssignment(out string eligFailReason, SeasonStartingRookieNumber, RALVIDOREventId, RALVIDORAwardId, teamEligInfo, EligibilityAllAwardInfo, AssignmentsThisEvent, avardEligInfo))
                        {
                            if (!messageBox.ShowAreYouSure($"Team {TeamNumber} is not eligible for the award \"{AwardName}\" because of {eligFailReason}. " + "Would you like to proceed anyway? Please do not do this without consulting event support."))
                            {
                                proceed = false;
                                onCloseAssignmentWindow();
                            }
                        }
                    }
                    else
                    {
                        if (!messageBox.ShowAreYouSure($"Cannot validate the eligibility of the Team entered for the award selected. Proceed anyway?"))
                        {
                            proceed = false;
                            onCloseAssignmentWindow();
                        }
                    }

                    // A declined question skips the write, but the window still closes, so the
                    // edit is discarded.
                    if (proceed)
                    {
                        doUpdateAwardAssignmentDbVm(clearAwardAssignment);
                    }

                    onCloseAssignmentWindow();
                }
                else
                {
                    // Reached when no winning team is set and the two-name test above fails.
                    messageBox.ShowWarning("A valid winning Team or person (first and last name) must be supplied to save an award assignment.", MessageBoxButton.OK);
                }
            }
        }

        /// <summary>
        /// This is the shared write step for every save path. Declining the Judge Advisor
        /// confirmation returns without writing, yet each caller still closes the window
        /// afterwards.
        /// </summary>
        private void doUpdateAwardAssignmentDbVm(bool clearAwardAssignment)
        {
            if (ReceivedFromJudges && !messageBox.ShowAreYouSure("This assignment was received from the Judge Advisor. Are you sure you want to change it?"))
            {
                return;
            }

            // The data service receives the winning team's Guid, while the parent view model
            // receives the team number, so both must describe the same team. TeamNumber and
            // WinningTeamGuid stay paired through checkTeamNumberUpdateFlag or the red-flag
            // lookup.
            service.UpdateInsertAwardAssignment(RALVIDOREventId, RALVIDORAwardId, Series, WinningTeamGuid, PersonFirstName, PersonLastName, Script, false);
            VM.UpdateUnderlying(RALVIDORAwardId, Series, TeamNumber, PersonFirstName, PersonLastName, Script, false);
        }

        public void onCancel()
        {
            onCloseAssignmentWindow();
        }

        /// <summary>
        /// Blanks every input, then saves with the clear flag. Setting TeamNumber to null runs its
        /// setter, which nulls WinningTeamGuid, so the write stores no winner. ReceivedFromJudges
        /// is reset first, so the write asks nothing.
        /// </summary>
        public void onClear()
        {
            TeamNumberRedFlag = false;
            TeamNumber = null;
            PersonFirstName = null;
            PersonLastName = null;
            Script = null;
            ReceivedFromJudges = false;
            onSave(true);
        }

        /// <summary>
        /// Removes each active view from the region named MainModalRegion, then hides the shell's
        /// modal layer. The main window must implement IShellView, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public void onCloseAssignmentWindow()
        {
            IRegion modalRegion = regionManager.Regions["MainModalRegion"];
            foreach (var view in regionManager.Regions["MainModalRegion"].ActiveViews)
            {
                modalRegion.Remove(view);
            }
            ((IShellView)Application.Current.MainWindow).ShowModal = false;
        }

        private void checkTeamNumberUpdateFlag()
        {
            // SingleOrDefault throws if two event teams share the number.
            Team t = EventTeamList.Where(x => x.TeamNumber == TeamNumber).SingleOrDefault();
            // There are three outcomes. A number found in the event list fills TeamName and
            // WinningTeamGuid and clears the flag. A number not found raises the flag and clears
            // both. No number clears the flag and both.
            if (t == null)
            {
                if (TeamNumber != null)
                {
                    TeamNumberRedFlag = true;
                }
                else
                {
                    TeamNumberRedFlag = false;
                }
                TeamName = "";
                WinningTeamGuid = null;
            }
            else
            {
                TeamNumberRedFlag = false;
                TeamName = t.TeamNameShort;
                WinningTeamGuid = t.RALVIDORTeamId;
            }
        }

        private void checkScriptEnabled()
        {
            // The script field opens as soon as a team number, first name or last name is present;
            // for example, a first name alone enables it.
            if (TeamNumber != null || !string.IsNullOrEmpty(PersonFirstName) || !string.IsNullOrEmpty(PersonLastName))
            {
                ScriptEnabled = true;
            }
            else
            {
                ScriptEnabled = false;
            }
        }

        public AwardNomineeModel SelectedNominee
        {
            get
            {
                return selectedNominee;
            }

            // value must not be null, because its members are read right after it is stored. Only
            // a non-empty name or a positive team number is copied, so picking a nominee with no
            // last name keeps whatever last name was already typed.
            set
            {
                SetProperty(ref selectedNominee, value);
                if (!string.IsNullOrEmpty(value.FirstName))
                {
                    PersonFirstName = value.FirstName;
                }

                if (!string.IsNullOrEmpty(value.LastName))
                {
                    PersonLastName = value.LastName;
                }

                if (value.TeamNumber > 0)
                {
                    // Going through TeamNumber runs its setter, which may clear Script and
                    // refreshes the team name, winner Guid and flags.
                    TeamNumber = value.TeamNumber;
                }
            }
        }

        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }

            set
            {
                SetProperty(ref selectedIndex, value);
            }
        }

        public Guid RALVIDOREventId
        {
            get
            {
                return ralvidorEventId;
            }

            set
            {
                SetProperty(ref ralvidorEventId, value);
            }
        }

        public TournamentType TournamentType
        {
            get
            {
                return tournamentType;
            }

            set
            {
                SetProperty(ref tournamentType, value);
            }
        }

        public Guid RALVIDORAwardId
        {
            get
            {
                return ralvidorAwardId;
            }

            set
            {
                SetProperty(ref ralvidorAwardId, value);
            }
        }

        public int Series
        {
            get
            {
                return series;
            }

            set
            {
                SetProperty(ref series, value);
            }
        }

        public string AwardName
        {
            get
            {
                return awardName;
            }

            set
            {
                SetProperty(ref awardName, value);
            }
        }

        public AwardType AwardType
        {
            get
            {
                return type;
            }

            set
            {
                SetProperty(ref type, value);
            }
        }

        public List<Team> EventTeamList
        {
            get
            {
                return eventTeamList;
            }

            set
            {
                SetProperty(ref eventTeamList, value);
            }
        }

        private int? teamNumber;

        public int? TeamNumber
        {
            get
            {
                return teamNumber;
            }

            set
            {
                // Checked before storing, because the old value is gone afterwards. Example: with
                // InitLoadComplete true, changing 100 to 200 nulls Script, while setting 100 again
                // keeps it.
                if (value != teamNumber && InitLoadComplete)
                {
                    Script = null;
                }

                SetProperty(ref teamNumber, value);
                // Runs after SetProperty, so the lookup and ScriptEnabled use the new number.
                checkTeamNumberUpdateFlag();
                checkScriptEnabled();
            }
        }

        private string teamName;

        public string TeamName
        {
            get
            {
                return teamName;
            }

            set
            {
                SetProperty(ref teamName, value);
            }
        }

        private string personFirstName;

        public string PersonFirstName
        {
            get
            {
                return personFirstName;
            }

            set
            {
                SetProperty(ref personFirstName, value);
                // Name edits only refresh ScriptEnabled; they do not clear Script or touch the
                // team fields.
                checkScriptEnabled();
            }
        }

        private string personLastName;

        public string PersonLastName
        {
            get
            {
                return personLastName;
            }

            set
            {
                SetProperty(ref personLastName, value);
                checkScriptEnabled();
            }
        }

        public bool ForPersonVisible
        {
            get
            {
                return forPersonVisible;
            }

            set
            {
                SetProperty(ref forPersonVisible, value);
            }
        }

        public AwardAssignmentViewModel VM
        {
            get
            {
                return vm;
            }

            set
            {
                SetProperty(ref vm, value);
            }
        }

        public bool TeamNumberRedFlag
        {
            get
            {
                return teamNumberRedFlagVis;
            }

            set
            {
                SetProperty(ref teamNumberRedFlagVis, value);
            }
        }

        public Guid? WinningTeamGuid
        {
            get
            {
                return winningTeamGuid;
            }

            set
            {
                SetProperty(ref winningTeamGuid, value);
            }
        }

        public string Script
        {
            get
            {
                return script;
            }

            set
            {
                SetProperty(ref script, value);
            }
        }

        public bool ScriptEnabled
        {
            get
            {
                return scriptEnabled;
            }

            set
            {
                SetProperty(ref scriptEnabled, value);
            }
        }

        public bool ReceivedFromJudges
        {
            get
            {
                return receivedFromJudges;
            }

            set
            {
                SetProperty(ref receivedFromJudges, value);
            }
        }

        public bool InitLoadComplete
        {
            get
            {
                return initLoadComplete;
            }

            set
            {
                SetProperty(ref initLoadComplete, value);
            }
        }

        public List<AwardEligibilityAwardAssignmentModel> AssignmentsThisEvent
        {
            get
            {
                return assignmentsThisEvent;
            }

            set
            {
                SetProperty(ref assignmentsThisEvent, value);
            }
        }

        public List<AwardEligibilityTeamModel> EligibilityAllTeams
        {
            get
            {
                return eligibilityAllTeams;
            }

            set
            {
                SetProperty(ref eligibilityAllTeams, value);
            }
        }

        public List<AwardEligibilityResultModel> EligibilityForThisEvent
        {
            get
            {
                return eligibilityForThisEvent;
            }

            set
            {
                SetProperty(ref eligibilityForThisEvent, value);
            }
        }

        public List<AwardEligibilityAwardModel> EligibilityAllAwardInfo
        {
            get
            {
                return eligibilityAllAwardInfo;
            }

            set
            {
                SetProperty(ref eligibilityAllAwardInfo, value);
            }
        }

        public int SeasonStartingRookieNumber
        {
            get
            {
                return seasonStartingRookieNumber;
            }

            set
            {
                SetProperty(ref seasonStartingRookieNumber, value);
            }
        }

        public List<AwardNomineeModel> Nominees
        {
            get
            {
                return nomineesThisAward;
            }

            set
            {
                SetProperty(ref nomineesThisAward, value);
                // A null or empty list hides the nominee box: on a null list the null-conditional
                // yields null, and null > 0 is false.
                NomineeBoxVisible = value?.Count > 0;
            }
        }

        public bool NomineeBoxVisible
        {
            get
            {
                return nomineeBoxVisible;
            }

            set
            {
                SetProperty(ref nomineeBoxVisible, value);
            }
        }

        private bool CanClickButtons()
        {
            return true;
        }
    }
}
