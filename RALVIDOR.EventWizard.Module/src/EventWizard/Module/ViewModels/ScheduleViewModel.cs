using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.EventWizard.Module.Interfaces;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace RALVIDOR.EventWizard.Module.ViewModels
{
    /// <summary>
    /// Schedule View Model
    /// </summary>
    public class ScheduleViewModel : BindableBase
    {
        /// <summary>
        /// Application Controller
        /// </summary>
        IEventWizardController controller;
        /// <summary>
        /// System Service
        /// </summary>
        ISystemBaseDataService systemService;
        /// <summary>
        /// Event Wizard Integration Service
        /// </summary>
        IEventWizardDataService service;
        /// <summary>
        /// Message Box Service
        /// </summary>
        IMessageBoxService messageBox;
        /// <summary>
        /// Prompt Box Service
        /// </summary>
        IPromptBoxService promptBoxService;
        /// <summary>
        /// Logging Service
        /// </summary>
        private ILogger logger;

        /// <summary>
        /// Active RALVIDOR Event
        /// </summary>
        Guid RALVIDOREventId;

        /// <summary>
        /// Currently Active Match Schedule for This Level
        /// </summary>
        List<ScheduleViewEventWizard> currentSchedule;

        /// <summary>
        /// Currently Active Tournament Level
        /// </summary>
        TournamentLevel tourneyLevel;

        /// <summary>
        /// Active Validation Message
        /// </summary>
        private string validationMessage;

        /// <summary>
        /// Default Cycle Time
        /// </summary>
        int defaultCycleTime;
        /// <summary>
        /// Matches Per Team
        /// </summary>
        int matchesPerTeam;

        /// <summary>
        /// Verifies that inputs have been processed prior to database update
        /// There was some race condition here causing database inputs to be updated by default prior to user input
        /// </summary>
        bool initializerComplete = false;

        /// <summary>
        /// Total Number of Teams
        /// </summary>
        int totalNumberOfTeams;

        /// <summary>
        /// Controls whether or not quals and ref options are visible.
        /// </summary>
        private bool nonPlayoffOptionsVisible;

        /// <summary>
        /// Determines whether or not the "Generate" button is clickable
        /// </summary>
        bool generateButtonClickable;

        /// <summary>
        /// Total Number of Matches Required to be Scheduled
        /// </summary>
        int totalNumberOfMatches_Needed;

        /// <summary>
        /// Total Number of Matches Scheduled
        /// </summary>
        int totalNumberOfMatches_Scheduled;

        /// <summary>
        /// Active RALVIDORScheduleParameterId
        /// </summary>
        Guid ralvidorScheduleParameterId;

        /// <summary>
        /// Currently Active Start Date
        /// </summary>
        DateTime eventStartDate;

        /// <summary>
        /// Currently Active End Date
        /// </summary>
        DateTime eventEndDate;

        /// <summary>
        /// Local Field Type
        /// </summary>
        FieldTypes fieldType;

        /// <summary>
        /// Active Event Time Zone
        /// </summary>
        TimeZoneInfo eventTimeZone;

        /// <summary>
        /// Constructor
        /// </summary>
        public ScheduleViewModel(
            IEventWizardController controllerParam,
            ISystemBaseDataService systemServiceParam,
            IEventWizardDataService serviceParam, 
            IMessageBoxService messageBoxParam,
            IPromptBoxService promptBoxServiceParam,
            ILogger<ScheduleViewModel> loggerParam
            )
        {
            controller = controllerParam;
            systemService = systemServiceParam;
            service = serviceParam;
            messageBox = messageBoxParam;
            promptBoxService = promptBoxServiceParam;
            logger = loggerParam;

            // The event id and date range are read once here. Later changes to the active event
            // are not seen by this view model.
            RALVIDOREventId = systemService.CurrentlyActiveRALVIDOREventId;
            eventStartDate = systemService.CurrentlyActiveEventStartDate;
            eventEndDate = systemService.CurrentlyActiveEventEndDate;

            onAddDayCommand = new DelegateCommand(onAddDay, CanClickButtons);
            onDeleteDayCommand = new DelegateCommand<object>(onDeleteDay, CanButtonClick);
            onAddDayBreakCommand = new DelegateCommand<object>(onAddDayBreak, CanButtonClick);
            onDeleteDayBreakCommand = new DelegateCommand<object>(onDeleteDayBreak, CanButtonClick);
            onAddDayCycleChangeCommand = new DelegateCommand<object>(onAddDayCycleChange, CanButtonClick);
            onDeleteDayCycleChangeCommand = new DelegateCommand<object>(onDeleteDayCycleChange, CanButtonClick);
            onUpdateStartTimeHowManyMatchesCommand = new DelegateCommand<object>(onUpdateStartTimeHowManyMatches, CanButtonClick);
            onUpdateBreakDetailsCommand = new DelegateCommand<object>(onUpdateBreakDetails, CanButtonClick);
            onUpdateCycleChangeDetailsCommand = new DelegateCommand<object>(onUpdateCycleChangeDetails, CanButtonClick);
            onClearScheduleCommand = new DelegateCommand(onClearSchedule, CanClickButtons);
            onGenerateScheduleCommand = new DelegateCommand(onGenerateSchedule, CanClickButtons);
        }

        //----ON COMMANDS-----------------------------------------------------------------------

        /// <summary>
        /// Add Day Command
        /// </summary>
        DelegateCommand onAddDayCommand;
        /// <summary>
        /// Add Day Command
        /// </summary>
        public System.Windows.Input.ICommand OnAddDay
        {
            get
            {
                return onAddDayCommand;
            }
        }

        /// <summary>
        /// Delete Day Command
        /// </summary>
        DelegateCommand<object> onDeleteDayCommand;
        /// <summary>
        /// Delete Day Command
        /// </summary>
        public System.Windows.Input.ICommand OnDeleteDay
        {
            get
            {
                return onDeleteDayCommand;
            }
        }

        /// <summary>
        /// Add Break Command
        /// </summary>
        DelegateCommand<object> onAddDayBreakCommand;
        /// <summary>
        /// Add Break Command
        /// </summary>
        public System.Windows.Input.ICommand OnAddDayBreak
        {
            get
            {
                return onAddDayBreakCommand;
            }
        }

        /// <summary>
        /// On Delete Day Break Command
        /// </summary>
        DelegateCommand<object> onDeleteDayBreakCommand;
        /// <summary>
        /// On Delete Day Break Command
        /// </summary>
        public System.Windows.Input.ICommand OnDeleteDayBreak
        {
            get
            {
                return onDeleteDayBreakCommand;
            }
        }

        /// <summary>
        /// On Add Day Cycle Change Command
        /// </summary>
        DelegateCommand<object> onAddDayCycleChangeCommand;
        /// <summary>
        /// On Add Day Cycle Change Command
        /// </summary>
        public System.Windows.Input.ICommand OnAddDayCycleChange
        {
            get
            {
                return onAddDayCycleChangeCommand;
            }
        }

        /// <summary>
        /// On Delete Day Cycle Change Command
        /// </summary>
        DelegateCommand<object> onDeleteDayCycleChangeCommand;
        /// <summary>
        /// On Delete Day Cycle Change Command
        /// </summary>
        public System.Windows.Input.ICommand OnDeleteDayCycleChange
        {
            get
            {
                return onDeleteDayCycleChangeCommand;
            }
        }

        /// <summary>
        /// On Update Updata Start Time or Matches Per Day Command
        /// </summary>
        DelegateCommand<object> onUpdateStartTimeHowManyMatchesCommand;
        /// <summary>
        /// On Update Updata Start Time or Matches Per Day Command
        /// </summary>
        public System.Windows.Input.ICommand OnUpdateStartTimeHowManyMatches
        {
            get
            {
                return onUpdateStartTimeHowManyMatchesCommand;
            }
        }

        /// <summary>
        /// On Update Break Details Command
        /// </summary>
        DelegateCommand<object> onUpdateBreakDetailsCommand;
        /// <summary>
        /// On Update Break Details Command
        /// </summary>
        public System.Windows.Input.ICommand OnUpdateBreakDetails
        {
            get
            {
                return onUpdateBreakDetailsCommand;
            }
        }

        /// <summary>
        /// On Update Cycle Change Details Command
        /// </summary>
        DelegateCommand<object> onUpdateCycleChangeDetailsCommand;
        /// <summary>
        /// On Update Cycle Change Details Command
        /// </summary>
        public System.Windows.Input.ICommand OnUpdateCycleChangeDetails
        {
            get
            {
                return onUpdateCycleChangeDetailsCommand;
            }
        }

        /// <summary>
        /// On Clear Schedule Command
        /// </summary>
        DelegateCommand onClearScheduleCommand;
        /// <summary>
        /// On Clear Schedule Command
        /// </summary>
        public System.Windows.Input.ICommand OnClearSchedule
        {
            get
            {
                return onClearScheduleCommand;
            }
        }

        /// <summary>
        /// On Generate Schedule Command
        /// </summary>
        DelegateCommand onGenerateScheduleCommand;
        /// <summary>
        /// On Generate Schedule Command
        /// </summary>
        public System.Windows.Input.ICommand OnGenerateSchedule
        {
            get
            {
                return onGenerateScheduleCommand;
            }
        }

        /// <summary>
        /// List of Days
        /// </summary>
        ObservableCollection<ScheduleParameterDaysEventWizardViewModel> days = new ObservableCollection<ScheduleParameterDaysEventWizardViewModel>();
        /// <summary>
        /// List of Days
        /// </summary>
        public ObservableCollection<ScheduleParameterDaysEventWizardViewModel> Days
        {
            get
            {
                return days;
            }
            set
            {
                this.SetProperty(ref days, value);
            }
        }


        /// <summary>
        /// On Add Day
        /// </summary>
        public void onAddDay()
        {
            // Add the day
            service.AddScheduleDay(this.RALVIDORScheduleParameterId);

            // Refresh the screen displays
            refreshScheduleParametersDisplay();
            refreshEndTimesAndTotalMatchesScheduled();

            // With a playoff level and only one day, that day is preset to the full playoff match
            // count and saved right away.
            if (this.TourneyLevel == TournamentLevel.Playoff && Days.Count == 1)
            {
                // This sets the match count on a fresh view model that the update call below reads
                // and stores.
                Days.Single().HowManyMatches = this.TotalNumberOfMatches_Needed;
                this.onUpdateStartTimeHowManyMatches(Days.Single());
            }
        }
        /// <summary>
        /// On Delete Day
        /// </summary>
        /// <param name="param"></param>
        public void onDeleteDay(object param)
        {
            var day = (ScheduleParameterDaysEventWizardViewModel) param;
            // Nothing is deleted if the confirmation is declined.
            if (messageBox.ShowAreYouSure("Are you should you would like to remove this day from the schedule?"))
            {
                service.DeleteScheduleDay(day.RALVIDORScheduleParameterDayId);
                refreshScheduleParametersDisplay();
                refreshEndTimesAndTotalMatchesScheduled();
            }
        }

        /// <summary>
        /// How Many Matches Changed
        /// </summary>
        public void HowManyMatches()
        {
            refreshEndTimesAndTotalMatchesScheduled();
        }

        /// <summary>
        /// Start Time Changed
        /// </summary>
        public void StartTime()
        {
            refreshEndTimesAndTotalMatchesScheduled();
        }

        /// <summary>
        /// On Add Day Break
        /// </summary>
        /// <param name="param"></param>
        public void onAddDayBreak(object param)
        {
            var day = (ScheduleParameterDaysEventWizardViewModel)param;
            service.AddScheduleDayBreak(day.RALVIDORScheduleParameterDayId);
            refreshScheduleParametersDisplay();
            refreshEndTimesAndTotalMatchesScheduled();
        }
        /// <summary>
        /// On Remove Day Break
        /// </summary>
        /// <param name="param"></param>
        public void onDeleteDayBreak(object param)
        {
            var breaks = (ScheduleParameterBreaksEventWizardViewModel)param;
            // The break is identified by its day and AfterMatchNumber, so two breaks after the
            // same match on one day cannot be told apart.
            if (messageBox.ShowAreYouSure("Are you should you would like to remove this break from this day on the schedule?"))
            {
                service.DeleteScheduleDayBreak(breaks.RALVIDORScheduleParameterDayId, breaks.AfterMatchNumber);
                refreshScheduleParametersDisplay();
                refreshEndTimesAndTotalMatchesScheduled();
            }
        }
        /// <summary>
        /// On Update Break Details
        /// </summary>
        /// <param name="param"></param>
        public void onUpdateBreakDetails(object param)
        {
            bool refreshRequired = false;

            var breaks = (ScheduleParameterBreaksEventWizardViewModel)param;

            try
            {
                // The old AfterMatchNumber is passed alongside the new one so the service can find
                // the existing break before moving it.
                service.UpdateBreakDetails(breaks.RALVIDORScheduleParameterDayId, breaks.AfterMatchNumberHistory, breaks.Description, breaks.AfterMatchNumber, breaks.Length, breaks.IsLunch);
            }
            catch (Exception)
            {
                // On failure the position is reverted, so the comparison below sees no change and
                // skips the full reload.
                breaks.AfterMatchNumber = breaks.AfterMatchNumberHistory;
                messageBox.ShowWarning("Update could not be made. Please make sure there is a valid match number before and after the break, and you are not trying to put two breaks after the same match number.", MessageBoxButton.OK);
            }


            // The display is fully reloaded only when a break moved. Other edits keep the same
            // view models and only recompute the times.
            if (breaks.AfterMatchNumber != breaks.AfterMatchNumberHistory)
            {
                // The "before" positioning changed, we need a full refresh.
                refreshRequired = true;
            }

            if (refreshRequired)
            {
                refreshScheduleParametersDisplay();
            }
            refreshEndTimesAndTotalMatchesScheduled();
        }

        /// <summary>
        /// On Add Day Cycle Change
        /// </summary>
        /// <param name="param"></param>
        public void onAddDayCycleChange(object param)
        {
            var day = (ScheduleParameterDaysEventWizardViewModel)param;
            service.AddScheduleDayCycleChange(day.RALVIDORScheduleParameterDayId);
            refreshScheduleParametersDisplay();
            refreshEndTimesAndTotalMatchesScheduled();
        }
        /// <summary>
        /// On Delete Day Cycle Change
        /// </summary>
        /// <param name="param"></param>
        public void onDeleteDayCycleChange(object param)
        {
            var cycles = (ScheduleParameterCyclesEventWizardViewModel)param;
            if (messageBox.ShowAreYouSure("Are you should you would like to remove this cycle change from this day on the schedule?"))
            {
                // The cycle change is identified by its day and AfterMatchNumber, in the same way
                // as breaks.
                service.DeleteScheduleDayCycleChange(cycles.RALVIDORScheduleParameterDayId, cycles.AfterMatchNumber);
                refreshScheduleParametersDisplay();
                refreshEndTimesAndTotalMatchesScheduled();
            }
        }
        /// <summary>
        /// On Update Cycle Change Details
        /// </summary>
        /// <param name="param"></param>
        public void onUpdateCycleChangeDetails(object param)
        {
            bool refreshRequired = false;

            var cycles = (ScheduleParameterCyclesEventWizardViewModel)param;

            try
            {
                // AdjustmentSeconds is truncated to whole seconds when stored.
                service.UpdateCycleChangeDetails(cycles.RALVIDORScheduleParameterDayId, cycles.AfterMatchNumberHistory, cycles.AfterMatchNumber, (int)cycles.AdjustmentSeconds);

            }
            catch (Exception)
            {
                // On failure the position is reverted, so the comparison below sees no change and
                // skips the full reload.
                cycles.AfterMatchNumber = cycles.AfterMatchNumberHistory;
                messageBox.ShowWarning("Update could not be made. Please make sure there is a valid match number before and after the cycle change, and you are not trying to put two changes after the same match number.", MessageBoxButton.OK);
            }

            if (cycles.AfterMatchNumber != cycles.AfterMatchNumberHistory)
            {
                // The "before" positioning changed, we need a full refresh.
                refreshRequired = true;
            }

            if (refreshRequired)
            {
                refreshScheduleParametersDisplay();
            }
            refreshEndTimesAndTotalMatchesScheduled();
        }
        /// <summary>
        /// Update Start Time or Matches Per Day
        /// </summary>
        /// <param name="param"></param>
        public void onUpdateStartTimeHowManyMatches(object param)
        {
            var day = (ScheduleParameterDaysEventWizardViewModel)param;
            // Both the match count and the start time are saved together, whichever of the two was
            // edited.
            service.UpdateScheduleDay(day.RALVIDORScheduleParameterDayId, day.HowManyMatches, day.StartTime);
            refreshScheduleParametersDisplay();
            refreshEndTimesAndTotalMatchesScheduled();
        }
        /// <summary>
        /// On Clear Schedule
        /// </summary>
        public void onClearSchedule()
        {
            if (messageBox.ShowAreYouSure("Are you sure you would like to clear the " + TourneyLevelString + " schedule parameters?"))
            {
                service.ClearScheduleParameterDaysBreaksCycles(this.RALVIDORScheduleParameterId);
                // Clearing may remove the parameter record, so the id is fetched again for this
                // level before anything is saved.
                RALVIDORScheduleParameterId = service.GetOrMakeRALVIDORScheduleParameterId(this.TourneyLevel);
                // Each of these setters recalculates the totals and saves on its own; the explicit
                // save below writes the final zeros again.
                this.MatchesPerTeam = 0;
                this.CycleTimeDefault = 0;
                updateScheduleParametersDb();

                refreshScheduleParametersDisplay();
            }
        }
        /// <summary>
        /// On Generate Schedule
        /// </summary>
        public void onGenerateSchedule()
        {
            // First check if the existing cached schedule is not empty and give them a sanity check.
            if (currentSchedule.Count(x => x.MatchNumber.HasValue) > 0)
            {
                if (!messageBox.ShowAreYouSure("Generating a new " + TourneyLevelString + " schedule will permanently erase any existing match schedule from the " + TourneyLevelString + " tournament. Proceed?"))
                { return; }
            }

            // The check for missing radio keys comes before every other prompt. If any competing
            // team lacks a key, no confirmation is shown and nothing is cleared; only the message
            // in the else branch appears.
            bool verifyAllWpaKeysExist = service.VerifyAllCompetingTeamsHaveWpaKeys();
            if (verifyAllWpaKeysExist)
            {

                // User is going to accept the time zone as correct
                bool proceedToGenerate = false;
                bool ignoreErrors = false;
                // The event time zone is compared with the zone this process loaded at startup. If
                // the user accepts the mismatch, ignoreErrors is set, so an HQ password will be
                // required later.
                if (!EventTimeZone.Equals(TimeZoneInfo.Local))
                {
                    if (messageBox.ShowAreYouSure(string.Format(
                        "WARNING: The server timezone is set to: \n {0} \n\n " +
                        "but the expected timezone for this event is: \n {1} \n\n" +
                        "If you've changed the server timezone after opening RALVIDOR, but never restarted RALVIDOR, please stop and restart RALVIDOR " +
                        "before you generate the schedule. \n\n " +
                        "Would you like to proceed with the incorrect timezone?", TimeZoneInfo.Local, EventTimeZone))
                    )
                    {
                        proceedToGenerate = true;
                        ignoreErrors = true;
                    }
                }
                else
                {
                    proceedToGenerate = true;
                }

                

                bool unsualTimeExists = false;
                foreach(var day in Days)
                {
                    // Hours 8 through 17 inclusive count as normal, so a day starting at 17:59
                    // raises no alert. Only the hour is checked, never the minutes.
                    if (day.StartTime.Hour >= 8 && day.StartTime.Hour <= 17) { }
                    else
                    {
                        // This hour is outside of normal work hours
                        if(TourneyLevel != TournamentLevel.None)
                        {
                            // This is not valid for the test event, so we don't need to raise an alert.
                            unsualTimeExists = true;
                        }                       
                    }
                }

                // The unusual-hour prompt is skipped when the time zone prompt was already
                // declined, so declining once stops generation without a second question.
                if (unsualTimeExists && proceedToGenerate)
                {
                    if (messageBox.ShowAreYouSure(
                        "WARNING: One of more of your days appear to start at an unusual time, early morning or late evening. " +
                        "Are you sure you want to proceed?")
                    )
                    {
                        // Accepting an unusual start hour also sets ignoreErrors, so either
                        // override leads to the HQ password prompt.
                        proceedToGenerate = true;
                        ignoreErrors = true;
                    }
                    else
                    {
                        proceedToGenerate = false;
                    }
                }



                // User is acknowledging that the time zone is correct.
                if (proceedToGenerate)
                {
                    // The controller gets the final say before anything is erased. If it refuses,
                    // the existing schedule and parameters stay untouched.
                    if (controller.VerifyReadyForGenerateSchedule(RALVIDOREventId, RALVIDORScheduleParameterId, this.TourneyLevel))
                    {
                        // An override is only honoured after the HQ password prompt succeeds. A
                        // failed or cancelled prompt returns before any data is cleared.
                        if(ignoreErrors)
                        {
                            if(!promptBoxService.Prompt(Base.Enums.PromptBoxTypes.HQRestricted, true))
                            {
                                messageBox.ShowError("HQ Permission Required to Ignore Exceptions", new Exception("HQ Permission Required"));
                                return;
                            }
                        }


                        // Clear the match and schedule data associated with this tournament level
                        service.ClearMatchAndScheduleData(this.TourneyLevel);
                        // Make the new schedule
                        controller.OnGenerateMatchSchedule(RALVIDORScheduleParameterId, this.TourneyLevel);
                        // The parameters are reloaded after generation so that the days, end times
                        // and totals reflect what was stored.
                        refreshScheduleParametersDisplay();
                        refreshEndTimesAndTotalMatchesScheduled();
                    }
                }
            }
            else
            {
                if(systemService.CurrentlyActiveTournamentType != TournamentType.OffSeason)
                {
                    messageBox.ShowMessage("WPA Keys Needed", "One or more of the competing teams are missing their WPA Key. Please go back and generate keys before creating a schedule.", MessageBoxButton.OK);
                }
                else
                {
                    messageBox.ShowMessage(
                        "WPA Keys Needed", 
                        "One or more of the competing teams are missing their WPA Key.  Please go back and generate keys before creating a schedule. " +
                        "\n\n If you are running an Off-Season event without full field electronics, WPA Keys must still be generated, but can subsequently be " +
                        "ignored in favor of the instructions listed in the user guide included with the software. " +
                        "\n\nOff-Season events using full electronics, just like in-season events, will need to program team radios to use the RALVIDOR generated WPA Keys.", 
                        MessageBoxButton.OK);
                }
            }
        }




        /// <summary>
        /// Prepare the View to Open
        /// </summary>
        public void prepareToOpen()
        {
            // Playoff totals come from the number of alliances, not from matches per team, so the
            // matches-per-team options are hidden.
            if(tourneyLevel == TournamentLevel.Playoff)
            {
                NonPlayoffOptionsVisible = false;
                TotalNumberOfMatches_Needed = RALVIDORStaticValues.NumberOfPlayoffMatches(systemService.CurrentlyActiveNumberOfAlliances);
            }
            else
            {
                NonPlayoffOptionsVisible = true;
            }
            refreshEndTimesAndTotalMatchesScheduled();
        }

        /// <summary>
        /// Check That We Can Generate a Valid Schedule
        /// </summary>
        private void checkScheduleParametersValid()
        {
            // For any field other than Field 1, only the message is set and
            // GenerateButtonClickable is left as it was. The commands themselves are disabled
            // through CanClickButtons.
            if(FieldType != FieldTypes.Primary)
            {
                // These checks only matter if field 1.
                this.ValidationMessage = "Only Field #1 Can Generate Schedules";
                return;
            }

            // CycleTimeDefault is in minutes. The 300-second floor further down enforces the same
            // 5-minute minimum after cycle changes.
            if(this.CycleTimeDefault < 5 /* minutes */)
            {
                ValidationMessage = "Default Cycle Time must be five (5) or greater.";
                GenerateButtonClickable = false;
                return;
            }

            if(this.MatchesPerTeam <= 0 && this.TourneyLevel != TournamentLevel.Playoff)
            {
                ValidationMessage = "Number of matches per team must be greater than zero (0).";
                GenerateButtonClickable = false;
                return;
            }

            // The totals must match exactly. Scheduling more matches than needed is rejected the
            // same way as scheduling fewer.
            if(TotalNumberOfMatches_Needed != TotalNumberOfMatches_Scheduled)
            {
                ValidationMessage = "You have requested " + TotalNumberOfMatches_Needed + " total matches, but scheduled for " + TotalNumberOfMatches_Scheduled + ".";
                GenerateButtonClickable = false;
                return;
            }

            foreach (var scheduleParameterDay in Days)
            {
                // StartTime is compared with the event start and end as full date-times, not just
                // dates, so the time of day on those bounds matters.
                if(scheduleParameterDay.StartTime < eventStartDate || scheduleParameterDay.StartTime > eventEndDate)
                {
                    ValidationMessage = "The date " + scheduleParameterDay.StartTime.ToString("M/d/yy") + " is not within the event date range. The event runs from "
                        + this.eventStartDate.ToString("M/d/yy") + " to " + this.eventEndDate.ToString("M/d/yy");
                    GenerateButtonClickable = false;
                    return;
                }

                if(scheduleParameterDay.HowManyMatches <= 0)
                {
                    ValidationMessage = scheduleParameterDay.StartTime.ToString("M/d/yy") + ": There must be at least one (1) match played.";
                    GenerateButtonClickable = false;
                    return;
                }

                // Should have break before and after properly
                foreach (var break_ in scheduleParameterDay.Breaks)
                {
                    // AfterMatchNumber is an event-wide match number. It must be at least 1 and
                    // below the total needed, so the last match overall can never have a break
                    // after it.
                    if (break_.AfterMatchNumber <= 0 || break_.AfterMatchNumber >= this.TotalNumberOfMatches_Needed)
                    {
                        ValidationMessage = scheduleParameterDay.StartTime.ToString("M/d/yy") + ": All breaks must have at least one (1) match before and one (1) after.";
                        GenerateButtonClickable = false;
                        return;
                    }

                    if(break_.Length <= 0)
                    {
                        ValidationMessage = scheduleParameterDay.StartTime.ToString("M/d/yy") + ": All breaks must have a length of one (1) minute or longer.";
                        GenerateButtonClickable = false;
                        return;
                    }

                    if(string.IsNullOrEmpty(break_.Description))
                    {
                        ValidationMessage = scheduleParameterDay.StartTime.ToString("M/d/yy") + ": All breaks must have a description.";
                        GenerateButtonClickable = false;
                        return;
                    }
                }

                

                // Must have a cycle change before and after properly
                int currentCycleTimeSeconds = this.CycleTimeDefault * 60;
                foreach (var cycle_ in scheduleParameterDay.Cycles)
                {
                    // The value must be exact to a tenth of a minute. For example, 0.1 (6 s)
                    // passes, but 0.15 (9 s) is rejected.
                    if (Math.Round(cycle_.AdjustmentMinutes, 1) != cycle_.AdjustmentMinutes)
                    {
                        // Accuracy is only valid to 1/10th minute
                        ValidationMessage = scheduleParameterDay.StartTime.ToString("M/d/yy") + ": All cycle changes cannot be more precise than tenths.";
                        GenerateButtonClickable = false;
                        return;
                    }

                    if (cycle_.AfterMatchNumber <= 0 || cycle_.AfterMatchNumber >= this.TotalNumberOfMatches_Needed)
                    {
                        ValidationMessage = scheduleParameterDay.StartTime.ToString("M/d/yy") + ": All cycle changes must have at least one (1) match before and one (1) after.";
                        GenerateButtonClickable = false;
                        return;
                    }

                    if(cycle_.AfterMatchNumber <= 0 || cycle_.AfterMatchNumber >= this.TotalNumberOfMatches_Needed)
                    {
                        ValidationMessage = scheduleParameterDay.StartTime.ToString("M/d/yy") + ": All cycle changes must have at least one (1) match before and one (1) after.";
                        GenerateButtonClickable = false;
                        return;
                    }

                    if (cycle_.AdjustmentSeconds == 0)
                    {
                        ValidationMessage = scheduleParameterDay.StartTime.ToString("M/d/yy") + ": All cycle changes must be non-zero.";
                        GenerateButtonClickable = false;
                        return;
                    }

                    // Each single change is limited to ±5 minutes. The running total is checked
                    // separately below.
                    if(cycle_.AdjustmentMinutes < -5 || cycle_.AdjustmentMinutes > 5)
                    {
                        ValidationMessage = scheduleParameterDay.StartTime.ToString("M/d/yy") + ": Cycle time changes cannot change the cycle time by more than five (5) minutes.";
                        GenerateButtonClickable = false;
                        return;
                    }

                    // The changes accumulate in order. For example, from a 6-minute default, a -60
                    // s change leaves 300 s, which is still allowed, while another -1 s would
                    // fail.
                    currentCycleTimeSeconds += (int) cycle_.AdjustmentSeconds;
                    if(currentCycleTimeSeconds < 300)
                    {
                        // less than 5 minutes per cycle way too fast
                        ValidationMessage = scheduleParameterDay.StartTime.ToString("M/d/yy") + ": Cycle time changes cannot result in cycle time of less than five (5) minutes.";
                        GenerateButtonClickable = false;
                        return;
                    }
                }
            }

            this.ValidationMessage = "";
            this.GenerateButtonClickable = true;
        }

        /// <summary>
        /// Update Schedule Parameters to the Database
        /// </summary>
        private void updateScheduleParametersDb()
        {
            // The first call after construction only sets the flag and writes nothing to the
            // database. Every later call writes CycleTimeDefault and MatchesPerTeam together.
            if(this.initializerComplete)
            {
                service.UpdateScheduleParameters(RALVIDORScheduleParameterId, CycleTimeDefault, MatchesPerTeam);
            }
            else
            {
                // The scheduler doesn't save changes to the database until the user has input something into the first text box.
                initializerComplete = true;
            }
        }

        /// <summary>
        /// Change the parameter display
        /// </summary>
        public void refreshScheduleParametersDisplay()
        {
            var newParameters = new ObservableCollection<ScheduleParameterDaysEventWizardViewModel>();
            var parameters = service.GetScheduleDays(RALVIDORScheduleParameterId);
            // The days are ordered by start time because the end-time calculation numbers matches
            // in this order.
            foreach (var param in parameters.OrderBy(x => x.StartTime))
            {
                var viewModel = new ScheduleParameterDaysEventWizardViewModel(param);


                // Breaks and Cycles are already sorted by Match Number in the service application.
                newParameters.Add(viewModel);
            }
            // A new collection replaces the old one, so any references to the previous day view
            // models become stale.
            this.Days = newParameters;
        }


        /// <summary>
        /// Update the end times as a user makes changes
        /// </summary>
        private void refreshEndTimesAndTotalMatchesScheduled()
        {
            int matchCounter = 0;
            int currentMatchNumber = 0;
            int totalMatches = 0;  
            
            foreach(var day in Days)
            {
                // The cycle time resets to the default at the start of each day, so cycle changes
                // never carry over into the next day.
                TimeSpan currentCycleTime = new TimeSpan(0, this.CycleTimeDefault, 0);
                int totalSecondsMatch = 0;

                // First determine all the match play times
                currentMatchNumber = totalMatches + 1;
                totalMatches = currentMatchNumber + (day.HowManyMatches - 1);

                // Count of last match to have the given cycle time
                if (day.Cycles != null && day.Cycles.Count > 0)
                {
                    // Cycle-change AfterMatchNumber values are event-wide match numbers, so
                    // counting starts from the match just before this day's first match.
                    int fromMatchNumber = currentMatchNumber-1;
                    foreach (var cycle_ in day.Cycles.OrderBy(x => x.AfterMatchNumber))
                    {
                        // times number of seconds in between cycle changes in seconds
                        int upToMatchNumber = (cycle_.AfterMatchNumber - fromMatchNumber);

                        // counts it up to the last cycle time cap value
                        totalSecondsMatch += upToMatchNumber * (int)currentCycleTime.TotalSeconds;

                        // Sets the new From and Current for the Next Iteration.
                        fromMatchNumber += upToMatchNumber;

                        // Updates the New Cycle Time for the Next Iteration
                        TimeSpan seconds = new TimeSpan(0, 0, (int)cycle_.AdjustmentSeconds);
                        // Changes add up. Two changes of -30 s each take a 7-minute cycle down to
                        // 6 minutes, and ResultingCycleTime shows the running value after each
                        // one.
                        currentCycleTime = currentCycleTime.Add(seconds);

                        // Saves Previously Calculated Cycle Time into the Datastructure
                        cycle_.ResultingCycleTime = currentCycleTime;
                    }

                    // Trailer in the last step
                    int lastMatches = (totalMatches - fromMatchNumber);
                    totalSecondsMatch += lastMatches * (int)currentCycleTime.TotalSeconds;
                }
                else
                {
                    // Without cycle changes, every match uses the default. For example, 10 matches
                    // at 7 minutes give 4200 s.
                    totalSecondsMatch += day.HowManyMatches * (this.CycleTimeDefault * 60);
                }


                // Now determine all the times right after each break and cycle change. 
                if (day.Breaks != null && day.Breaks.Count > 0)
                {
                    foreach (var breaks in day.Breaks.OrderBy(x => x.AfterMatchNumber))
                    {
                        // Gets the time for the prefix part.
                        breaks.StartTime = day.StartTime;


                        int fromMatchNumber = currentMatchNumber - 1;
                        // The cycle time is reset here because the loop above left
                        // currentCycleTime at the day's final value. Only cycle changes before
                        // this break should apply.
                        currentCycleTime = new TimeSpan(0, this.CycleTimeDefault, 0);
                        if (day.Cycles != null && day.Cycles.Count > 0)
                        {
                            // Increment the time based on the set cycle time.
                            foreach (var cycle_ in day.Cycles.Where(x => x.AfterMatchNumber < breaks.AfterMatchNumber).OrderBy(x => x.AfterMatchNumber))
                            {
                                int upToMatchNumber = cycle_.AfterMatchNumber - fromMatchNumber;

                                breaks.StartTime = breaks.StartTime.AddSeconds(upToMatchNumber * (int)currentCycleTime.TotalSeconds);
                                fromMatchNumber += upToMatchNumber;
                                // Updates the New Cycle Time for the Next Iteration
                                TimeSpan seconds = new TimeSpan(0, 0, (int)cycle_.AdjustmentSeconds);
                                currentCycleTime = currentCycleTime.Add(seconds);
                            }
                        }

                        // Add last Steps for Matches
                        int lastMatchesAllOnCurrentCycleTime = breaks.AfterMatchNumber  - fromMatchNumber;
                        breaks.StartTime = breaks.StartTime.AddSeconds(lastMatchesAllOnCurrentCycleTime * (int)currentCycleTime.TotalSeconds);


                        // preceding break length
                        int currentBreaksSeconds = day.Breaks.Where(x => x.AfterMatchNumber < breaks.AfterMatchNumber).Select(x => x.Length).Sum() * 60;


                        // While we're at it, add the length of the break 
                        totalSecondsMatch += breaks.Length * 60;

                        // Update the Break and End Time starts
                        if (breaks.AfterMatchNumber >= currentMatchNumber && breaks.AfterMatchNumber < totalMatches)
                        {
                            // Should have normal breaks say based on match cycle time
                            breaks.StartTime = breaks.StartTime.AddSeconds(currentBreaksSeconds);
                        }
                        else
                        {
                            // Should ignore cycle times
                            breaks.StartTime = day.StartTime;
                        }
                    }
                }


                // The scheduled total is the plain sum of each day's HowManyMatches. It is
                // compared with TotalNumberOfMatches_Needed during validation.
                matchCounter += day.HowManyMatches;
                day.EndTime = day.StartTime.AddSeconds(totalSecondsMatch);
            }

            // Do nothing...forces reload..
            this.Days = this.Days;
            this.TotalNumberOfMatches_Scheduled = matchCounter;


            // Make sure everything is valid
            checkScheduleParametersValid();
        }

        /// <summary>
        /// Validation Message
        /// </summary>
        public string ValidationMessage
        {
            get
            {
                return validationMessage;
            }
            set
            {
                this.SetProperty(ref validationMessage, value);
            }
        }

        /// <summary>
        /// Default Cycle Time
        /// </summary>
        public int CycleTimeDefault
        {
            get
            {
                return defaultCycleTime;
            }
            set
            {
                this.SetProperty(ref defaultCycleTime, value);
                // Here the database is updated before the recompute. The MatchesPerTeam setter
                // does these two steps in the opposite order.
                updateScheduleParametersDb();
                refreshEndTimesAndTotalMatchesScheduled();
            }
        }
        /// <summary>
        /// Matches Per Team
        /// </summary>
        public int MatchesPerTeam
        {
            get
            {
                return matchesPerTeam;
            }
            set
            {
                this.SetProperty(ref matchesPerTeam, value);

                // The matches needed fall to zero when there are no matches per team or no teams
                // yet. Unless days are also empty, this makes the totals check fail.
                if (matchesPerTeam > 0)
                {
                    if(totalNumberOfTeams > 0)
                    {
                        // This recomputes only when MatchesPerTeam is set. Changing
                        // TotalNumberOfTeams later does not refresh the total needed.
                        this.TotalNumberOfMatches_Needed = controller.CalculateTotalNumberOfMatchesRequired(this.TotalNumberOfTeams, this.MatchesPerTeam, this.tourneyLevel);
                    }
                    else
                    {
                        this.TotalNumberOfMatches_Needed = 0;
                    }
                    
                }
                else
                {
                    this.TotalNumberOfMatches_Needed = 0;
                }
                refreshEndTimesAndTotalMatchesScheduled();
                updateScheduleParametersDb();
            }
        }
        /// <summary>
        /// Total Number of Teams
        /// </summary>
        public int TotalNumberOfTeams
        {
            get
            {
                return totalNumberOfTeams;
            }
            set
            {
                this.SetProperty(ref totalNumberOfTeams, value);
            }
        }


        /// <summary>
        /// Total Number of Matches Required to be Scheduled
        /// </summary>
        public int TotalNumberOfMatches_Needed
        {
            get
            {
                return totalNumberOfMatches_Needed;
            }
            set
            {
                this.SetProperty(ref totalNumberOfMatches_Needed, value);
            }
        }
        /// <summary>
        /// Total Number of Matches Scheduled
        /// </summary>
        public int TotalNumberOfMatches_Scheduled
        {
            get
            {
                return totalNumberOfMatches_Scheduled;
            }
            set
            {
                this.SetProperty(ref totalNumberOfMatches_Scheduled, value);
            }
        }

        /// <summary>
        /// Determines whether or not the "Generate" button is clickable
        /// </summary>
        public bool GenerateButtonClickable
        {
            get
            {
                return generateButtonClickable;
            }
            set
            {
                this.SetProperty(ref generateButtonClickable, value);
            }
        }

        /// <summary>
        /// Controls whether or not quals and ref options are visible.
        /// </summary>
        public bool NonPlayoffOptionsVisible
        {
            get
            {
                return nonPlayoffOptionsVisible;
            }
            set
            {
                this.SetProperty(ref nonPlayoffOptionsVisible, value);
            }
        }

        /// <summary>
        /// Currently Active RALVIDORScheduleParameterId
        /// </summary>
        public Guid RALVIDORScheduleParameterId
        {
            get
            {
                return ralvidorScheduleParameterId;
            }
            set
            {
                this.SetProperty(ref ralvidorScheduleParameterId, value);
            }
        }

        /// <summary>
        /// Currently Active Tournament Level
        /// </summary>
        public TournamentLevel TourneyLevel
        {
            get
            {
                return tourneyLevel;
            }
            set
            {
                this.SetProperty(ref tourneyLevel, value);
            }
        }
        /// <summary>
        /// Currently Active Tournament Level String
        /// </summary>
        public string TourneyLevelString
        {
            get
            {
                return tourneyLevel.ToString();
            }
        }

        /// <summary>
        /// Currently Active Match Schedule for This Level
        /// </summary>
        public List<ScheduleViewEventWizard> CurrentSchedule
        {
            get
            {
                return currentSchedule;
            }
            set
            {
                this.SetProperty(ref currentSchedule, value);
            }
        }


        /// <summary>
        /// If field 1 - allow operations
        /// otherwise refuse to make changes.
        /// </summary>
        public FieldTypes FieldType
        {
            get
            {
                return fieldType;
            }
            set
            {
                this.SetProperty(ref fieldType, value);
                // Every command's enabled state depends on FieldType, so each one is told to
                // re-query after a change.
                this.onAddDayBreakCommand.RaiseCanExecuteChanged();
                this.onAddDayCycleChangeCommand.RaiseCanExecuteChanged();
                this.onAddDayCommand.RaiseCanExecuteChanged();
                this.onClearScheduleCommand.RaiseCanExecuteChanged();
                this.onDeleteDayBreakCommand.RaiseCanExecuteChanged();
                this.onDeleteDayCycleChangeCommand.RaiseCanExecuteChanged();
                this.onDeleteDayCommand.RaiseCanExecuteChanged();
                this.onGenerateScheduleCommand.RaiseCanExecuteChanged();
                this.onUpdateBreakDetailsCommand.RaiseCanExecuteChanged();
                this.onUpdateCycleChangeDetailsCommand.RaiseCanExecuteChanged();
                this.onUpdateStartTimeHowManyMatchesCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Active Event Time Zone
        /// </summary>
        public TimeZoneInfo EventTimeZone
        {
            get
            {
                return eventTimeZone;
            }
            set
            {
                this.SetProperty(ref eventTimeZone, value);
            }
        }

        /// <summary>
        /// Determines whether we can click the "Generate Schedule"
        /// </summary>
        /// <returns></returns>
        private bool CanClickButtons()
        {
            // Only Field 1 may change parameters or generate a schedule.
            if(this.FieldType == FieldTypes.Primary)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether we can click "Delete" or "Add Break" buttons.
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private bool CanButtonClick(object param)
        {
            if(this.FieldType == FieldTypes.Primary)
            {
                return true;
            }
            return false;
        }
    }
}
