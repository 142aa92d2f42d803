/*
 * Drives the step-by-step event setup wizard by choosing which screen fills the wizard workspace
 * and loading that screen's view model from the event data, system and settings services.
 * OnOpenEventWizardStep must run first: it opens the child lifetime scope that every step view is
 * resolved from, places the navigation view in the main region, and keeps that view's model for
 * later step lookups. InitializeWizardSteps builds the ordered step list, and the game-specific
 * controller can extend it. ActivateStepView clears the workspace, runs the chosen step's
 * prerequisite checks, fills and activates the view, then saves the step index in settings and
 * scrolls the navigation view to that step. Prerequisite checks that fail show a message box and
 * leave the workspace empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Common.Contract.Models;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using RALVIDOR.Contract;
using System.Collections.ObjectModel;
using Autofac;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.EventWizard.Module.Interfaces;
using RALVIDOR.EventWizard.Module.ViewModels;
using RALVIDOR.EventWizard.Module.Views;
using RALVIDOR.Base.Enums;

namespace RALVIDOR.EventWizard.Module.Controllers
{
    /// <summary>
    /// Keeps one view instance per step type in each region, so revisiting a step reuses the cached
    /// view and refills its view model instead of building a new one.
    /// </summary>
    public class EventWizardStepController : IEventWizardStepController
    {
        private ISystemBaseDataService systemService;
        private IEventWizardDataService dataService;
        private ISettingsDataService settingsService;
        private IMessageBoxService messageBox;
        private IRegionManager regionManager;
        private IEventWizardGameGenericController gameGenericController;
        private Common.Contract.Interfaces.IAwardEligibilityService awardEligService;
        private ILogger logger;
        /// <summary>
        /// The container scope handed in by the constructor. It is only used as the parent of
        /// childScope and is never resolved from directly here.
        /// </summary>
        private ILifetimeScope parentScope;
        /// <summary>
        /// Null until the first OnOpenEventWizardStep call, then reused for the life of this
        /// controller. Every wizard view here is resolved from it, so ActivateStepView throws if it
        /// runs before the wizard is opened.
        /// </summary>
        private ILifetimeScope childScope;
        /// <summary>
        /// Set by OnOpenEventWizardStep from the navigation view's DataContext. ActivateStepView
        /// reads its WizardSteps list to turn a step into its number, so it must be set before any
        /// step is activated.
        /// </summary>
        private WizardNavigationViewModel wizardNavigationViewModel;

        /// <summary>
        /// Only stores the injected services. The settings service comes in as
        /// ISettingsWithNotifyDataService and is kept in the ISettingsDataService field. No scope,
        /// region or view work happens until OnOpenEventWizardStep.
        /// </summary>
        public EventWizardStepController(ISystemBaseDataService systemServiceParam,
            IEventWizardDataService dataServiceParam, 
            ISettingsWithNotifyDataService settingsServiceParam,
            IMessageBoxService messageBoxServiceParam,
            IRegionManager regionManagerParam,
            IEventWizardGameGenericController gameGenericControllerParam, 
            Common.Contract.Interfaces.IAwardEligibilityService awardEligServiceParam, ILogger<EventWizardController> loggerParam,
            ILifetimeScope scopeParam)
        {
            systemService = systemServiceParam;
            dataService = dataServiceParam;
            settingsService = settingsServiceParam;
            messageBox = messageBoxServiceParam;
            regionManager = regionManagerParam;
            gameGenericController = gameGenericControllerParam;
            awardEligService = awardEligServiceParam;
            logger = loggerParam;
            parentScope = scopeParam;
        }

        /// <summary>
        /// Gets the wizard shell ready: makes sure the child scope exists and the navigation view
        /// is in the main region, then keeps its view model. Calling it again is harmless because
        /// the scope and the view are each created at most once.
        /// </summary>
        public void OnOpenEventWizardStep()
        {
            logger.LogInformation($"EventWizard STEP Open Begin");

            // Opening the wizard again keeps the existing child scope, so views and view models
            // resolved earlier stay tied to that same scope.
            if (childScope == null)
            {
                childScope = parentScope.BeginLifetimeScope();
            }

            // The indexer on Regions throws if no region named "MainRegion" is registered, so the
            // shell must have defined it before the wizard opens.
            IRegion region = regionManager.Regions["MainRegion"];
            FrameworkElement view = (FrameworkElement)region.GetView(typeof(WizardNavigation).FullName);

            // The view is registered under its type's full name. A later call finds it by that
            // name and adds no second copy.
            if (view == null)
            {
                view = childScope.Resolve<WizardNavigation>();
                region.Add(view, typeof(WizardNavigation).FullName);
            }
            
            // The cast assumes the resolved WizardNavigation sets its DataContext to a
            // WizardNavigationViewModel. If it does not, the cast throws here.
            wizardNavigationViewModel = (WizardNavigationViewModel)view.DataContext;

            logger.LogInformation($"EventWizard STEP Open End");
        }

        /// <summary>
        /// Every read can show a message box as a side effect: one warning when no event is active,
        /// another when the event is active but its database is missing. The value is true only
        /// when both checks pass.
        /// </summary>
        public bool HasActiveEvent
        {
            get
            {
                bool retval = false;

                // The active event is checked first, so the missing-database warning can only
                // appear once an event is active.
                if(systemService.CurrentlyActiveEvent)
                {
                    if(dataService.CurrentlyActiveEventDbExists)
                    {
                        retval = true;
                    }
                    else
                    {
                        messageBox.ShowWarning("Database does not exist for currently active event", MessageBoxButton.OK);
                    }

                }
                else
                {
                    messageBox.ShowWarning("No currently active event", MessageBoxButton.OK);
                }

                return retval;
            }
        }

        /// <summary>
        /// Adds one more gate to HasActiveEvent for the playoff steps. Alliance selection must also
        /// be complete, and the error box is shown only when the event checks pass but that
        /// condition fails.
        /// </summary>
        private bool HasActiveEventWithAllianceSelectionComplete()
        {
            if(HasActiveEvent)
            {
                // This line runs only after HasActiveEvent is true, so a missing event never leads
                // to a query for alliance selection status.
                if(dataService.IsAllianceSelectionComplete())
                {
                    return true;
                }
                else
                {
                    messageBox.ShowError("Step Prerequisites Failed", 
                        new RALVIDORException("This Event Wizard step has prerequisites which are not complete. Please complete Alliance Selection and try again."));
                    return false;
                }
            }

            // Reached when HasActiveEvent is false. That getter has already shown its warning, so
            // no second message is added here.
            return false;
        }

        /// <summary>
        /// Reports whether the last data download is recent enough, meaning within 3 days and 12
        /// hours (84 hours) of the local clock. A missing timestamp counts as out of date.
        /// </summary>
        public bool RALVIDORDataDownloadIsUpToDate()
        {
            // Nullable because settings may hold no record of any download. That case is handled
            // as out of date just below.
            DateTime? latestDL = settingsService.TimeOfLastDataDownload;


            if (latestDL == null)
            {
                return false;
            }
            else
            {
                // The comparison is strictly greater than, so a gap of exactly 84 hours still
                // counts as up to date. For example, a download 80 hours ago returns true and one
                // 85 hours ago returns false. Both values use the local clock (DateTime.Now), so
                // the stored time is assumed to be local as well.
                if (DateTime.Now - latestDL.Value > new TimeSpan(3, 12, 0, 0))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the standard 18-step wizard sequence in display order, numbered 1 to 18, then
        /// lets the game-specific controller adjust it. Whatever that controller returns is the
        /// list the wizard uses.
        /// </summary>
        public LinkedList<WizardInfo> InitializeWizardSteps()
        {
            LinkedList<WizardInfo> retval = new LinkedList<WizardInfo>();

            // Post-increment gives the first step number 1 and each later AddLast the next whole
            // number. StepNumber is one-based, and ActivateStepView subtracts 1 before storing it.
            int i = 1;

            // Only Step, StepNumber, Title and Instructions are set. ActivateStepView later finds
            // an entry by comparing a probe that has only Step set.
            retval.AddLast(new WizardInfo() { Step = WizardStep.DataDownload, StepNumber = i++, Title = "Data Download", Instructions = "Download Updated Team and Event Lists from FIRST HQ" });
            retval.AddLast(new WizardInfo() { Step = WizardStep.EventSelection, StepNumber = i++, Title = "Event Selection", Instructions = "Select An Event To Play or Add New Unofficial Event" });
            retval.AddLast(new WizardInfo() { Step = WizardStep.TeamSelection_Practice, StepNumber = i++, Title = "Practice Team Selection", Instructions = "Select Teams to Participate In Practice Matches Or Add Unofficial Teams" });
            retval.AddLast(new WizardInfo() { Step = WizardStep.BuildSchedule_Practice, StepNumber = i++, Title = "Build Practice Schedule", Instructions = "Configure Practice Schedule Generation Parameters" });
            retval.AddLast(new WizardInfo() { Step = WizardStep.MatchMaker_Practice, StepNumber = i++, Title = "Run Match Maker", Instructions = "Randomly Generate Practice Match Alliances Using MatchMaker" });
            retval.AddLast(new WizardInfo() { Step = WizardStep.ActivateSchedule_Practice, StepNumber = i++, Title = "Activate Practice Schedule", Instructions = "Activate the Practice Schedule and Make Publicly Visible" });
            retval.AddLast(new WizardInfo() { Step = WizardStep.TeamSelection_Qualification, StepNumber = i++, Title = "Qual Team Selection", Instructions = "Select Teams to Participate in the Qualification Rounds Or Add Unofficial Teams" });
            retval.AddLast(new WizardInfo() { Step = WizardStep.BuildSchedule_Qualification, StepNumber = i++, Title = "Build Qual Schedule", Instructions = "Configure Qualification Schedule Generation Parameters" });
            retval.AddLast(new WizardInfo() { Step = WizardStep.MatchMaker_Qualification, StepNumber = i++, Title = "Run Match Maker", Instructions = "Randomly Generate Qualification Match Alliances Using MatchMaker" });
            retval.AddLast(new WizardInfo() { Step = WizardStep.ActivateSchedule_Qualification, StepNumber = i++, Title = "Activate Qual Schedule", Instructions = "Activate the Qualification Schedule and Make Publicly Visible" });
            // The award step appears twice, as AwardAssignment1 before alliance selection and
            // AwardAssignment2 near the end. Both entries use the same text, and ActivateStepView
            // sets them apart with the award day and whether judge assignments can be processed.
            retval.AddLast(new WizardInfo() { Step = WizardStep.AwardAssignment1, StepNumber = i++, Title = "Award Assignments", Instructions = "Enter Award Assignments and Make Assignments Publicly Visible. At most events, award assignments can be downloaded from the Judge Advisor using the below download button.There is no need to duplicate or adjust quantities of an award prior to download." });
            retval.AddLast(new WizardInfo() { Step = WizardStep.AllianceSelection, StepNumber = i++, Title = "Alliance Selection", Instructions = "Manage the Alliance Selection Process for Playoff Rounds" });
            retval.AddLast(new WizardInfo() { Step = WizardStep.BuildSchedule_Playoff, StepNumber = i++, Title = "Build Playoff Schedule", Instructions = "Configure Playoff Schedule Generation Parameters" });
            retval.AddLast(new WizardInfo() { Step = WizardStep.ActivateSchedule_Playoff, StepNumber = i++, Title = "Activate Playoff Schedule", Instructions = "Activate the Playoff Schedule and Make Publicly Visible" });
            retval.AddLast(new WizardInfo() { Step = WizardStep.AlternateSubstitution, StepNumber = i++, Title = "Alternate Substitution", Instructions = "Substitute in a Backup Team During Playoff Rounds" });
            retval.AddLast(new WizardInfo() { Step = WizardStep.AwardAssignment2, StepNumber = i++, Title = "Award Assignments", Instructions = "Enter Award Assignments and Make Assignments Publicly Visible. At most events, award assignments can be downloaded from the Judge Advisor using the below download button.There is no need to duplicate or adjust quantities of an award prior to download." });
            retval.AddLast(new WizardInfo() { Step = WizardStep.Wildcards, StepNumber = i++, Title = "Wildcards", Instructions = "Determine any Wildcard winning teams based on teams who have previously qualified, or qualified multiple times at this event." });
            retval.AddLast(new WizardInfo() { Step = WizardStep.EventUpload, StepNumber = i++, Title = "Event Upload", Instructions = "Create and Upload Complete Event Archive" });

            // The game-generic controller receives the base list and returns the one to use. It
            // can add entries for the GameSpecificStep values that ActivateStepView passes on to
            // it.
            return gameGenericController.InitializeWizardSteps(retval);
        }

        /// <summary>
        /// Changes the wizard workspace to the given step. It clears the active views, checks the
        /// step's prerequisites, finds or creates the step's view, fills its view model, and
        /// activates it. It then records the step in settings and scrolls the navigation view.
        /// OnOpenEventWizardStep must have run first, because this method uses childScope and
        /// wizardNavigationViewModel.
        /// </summary>
        public void ActivateStepView(WizardStep param)
        {
            // As with MainRegion, a missing "WizardWorkspace" region makes the indexer throw.
            IRegion region = regionManager.Regions["WizardWorkspace"];

            // Active views are only removed from the region, not disposed. Once removed, a view is
            // gone from the region, so the GetView lookup in the step below resolves and adds a
            // new one.
            foreach (object activeView in region.ActiveViews)
            {
                region.Remove(activeView);
            }
            
            // Each case that checks a prerequisite shows its message and leaves the workspace
            // empty when the check fails. The step number is still stored and the navigation still
            // scrolls below, because that code runs after the switch whatever the case did.
            switch (param)
            {
                // This step has no prerequisite. It only makes sure the view exists and activates
                // it, so the data download screen is available even before an event is active.
                case WizardStep.DataDownload:
                    {
                        FrameworkElement view = (FrameworkElement)region.GetView(typeof(DataDownload).FullName);

                        if (view == null)
                        {
                            view = childScope.Resolve<DataDownload>();
                            region.Add(view, typeof(DataDownload).FullName);
                        }
                        // The cast checks that the DataContext is a DataDownloadViewModel, but no
                        // properties are set here, so the view model keeps whatever state it
                        // already had.
                        DataDownloadViewModel viewModel = (DataDownloadViewModel)view.DataContext;
                        region.Activate(view);
                    }
                    break;
                // This step has no active-event check, because choosing an event is what sets up
                // the active event.
                case WizardStep.EventSelection:
                    {
                        FrameworkElement view = (FrameworkElement)region.GetView(typeof(EventSelection).FullName);

                        if (view == null)
                        {
                            view = childScope.Resolve<EventSelection>();
                            region.Add(view, typeof(EventSelection).FullName);
                        }

                        EventSelectionViewModel viewModel = (EventSelectionViewModel)view.DataContext;
                        // Only events with no child events are listed. An event that has child
                        // events is left out, and each remaining event is wrapped in a wizard
                        // model for display.
                        List<EventSelectionEventWizardModel> tempList = dataService.GetActiveSeasonEvents().Where(x => x.ChildEvents.Count == 0).Select(x => new EventSelectionEventWizardModel(x)).ToList();
                        viewModel.EventDetails = new ObservableCollection<EventSelectionEventWizardModel>(tempList);

                        // With an empty list there is nothing to preselect, and the view opens
                        // with no selection.
                        if (viewModel.EventDetails.Count > 0)
                        {
                            if (systemService.CurrentlyActiveEvent)
                            {
                                // SingleOrDefault throws if two listed events share an RALVIDOREventId,
                                // so the ids must be unique in this list. If the active event is
                                // not in the list, nothing is preselected.
                                EventSelectionEventWizardModel alias = viewModel.EventDetails.SingleOrDefault(x => x.RALVIDOREventId == systemService.CurrentlyActiveRALVIDOREventId);
                                if (alias != null)
                                {
                                    viewModel.SelectedEvent = alias;
                                }
                            }
                        }

                        region.Activate(view);
                    }
                    break;
                // Practice and qualification team selection share one cached TeamSelection view
                // and run the same steps. The view model is not told which level it is serving.
                case WizardStep.TeamSelection_Practice:
                    {
                        if (HasActiveEvent)
                        {
                            FrameworkElement view = (FrameworkElement)region.GetView(typeof(TeamSelection).FullName);

                            if (view == null)
                            {
                                view = childScope.Resolve<TeamSelection>();
                                region.Add(view, typeof(TeamSelection).FullName);
                            }

                            TeamSelectionViewModel viewModel = (TeamSelectionViewModel)view.DataContext;
                            // The team list is reloaded each time the step opens, so changes made
                            // on another step show up here. The field type is assigned after the
                            // load.
                            viewModel.loadTeamList();
                            viewModel.FieldType = settingsService.FieldType;
                            region.Activate(view);
                        }
                    }
                    break;
                // The practice, qualification and playoff schedule builders share one cached
                // Schedule view. The view model is fully reset here with TourneyLevel set to
                // Practice, so no values carry over from another level.
                case WizardStep.BuildSchedule_Practice:
                    {
                        if (HasActiveEvent)
                        {
                            FrameworkElement view = (FrameworkElement)region.GetView(typeof(RALVIDOR.EventWizard.Module.Views.Schedule).FullName);

                            if (view == null)
                            {
                                view = childScope.Resolve<RALVIDOR.EventWizard.Module.Views.Schedule>();
                                region.Add(view, typeof(RALVIDOR.EventWizard.Module.Views.Schedule).FullName);
                            }

                            RALVIDOR.EventWizard.Module.ViewModels.ScheduleViewModel viewModel = (RALVIDOR.EventWizard.Module.ViewModels.ScheduleViewModel)view.DataContext;

                            // TourneyLevel is set first because the parameter id, the default
                            // cycle time, the matches per team and the current schedule below are
                            // all looked up by it.
                            viewModel.TourneyLevel = TournamentLevel.Practice;
                            viewModel.FieldType = settingsService.FieldType;
                            viewModel.TotalNumberOfTeams = dataService.GetEventTeamsCount();
                            // FindSystemTimeZoneById throws TimeZoneNotFoundException when the
                            // stored time zone id is not known on this machine. In that case the
                            // step stops here and is not activated.
                            viewModel.EventTimeZone = TimeZoneInfo.FindSystemTimeZoneById(systemService.CurrentlyActiveEventTimeZone);
                            // The parameter id must be assigned before the cycle time and
                            // matches-per-team lookups, which take it as their key.
                            viewModel.RALVIDORScheduleParameterId = dataService.GetOrMakeRALVIDORScheduleParameterId(viewModel.TourneyLevel);
                            viewModel.CycleTimeDefault = dataService.GetScheduleParameterCycleTime(viewModel.RALVIDORScheduleParameterId);
                            viewModel.MatchesPerTeam = dataService.GetScheduleParameterMatchesPerTeam(viewModel.RALVIDORScheduleParameterId);
                            viewModel.CurrentSchedule = dataService.ViewSchedule(viewModel.TourneyLevel);


                            // Each stored schedule day is wrapped in its own view model so the
                            // view can edit it. The days are loaded for the parameter id of the
                            // current tournament level.
                            ObservableCollection<ScheduleParameterDaysEventWizardViewModel> tempDaysList = new ObservableCollection<ScheduleParameterDaysEventWizardViewModel>();

                            foreach (ScheduleParameterDaysEventWizard inner in dataService.GetScheduleDays(dataService.GetOrMakeRALVIDORScheduleParameterId(viewModel.TourneyLevel)))
                            {
                                ScheduleParameterDaysEventWizardViewModel temp = new ScheduleParameterDaysEventWizardViewModel(inner);
                                tempDaysList.Add(temp);
                            }

                            viewModel.Days = tempDaysList;

                            // Called only after every property above, including Days, has been
                            // set, so prepareToOpen sees the complete state for this level.
                            viewModel.prepareToOpen();

                            region.Activate(view);
                        }
                    }
                    break;
                // Practice match maker. It shares the MatchMaker view with the qualification step
                // and is loaded with the Practice schedule parameters, the event's team list and
                // schedule statistics.
                case WizardStep.MatchMaker_Practice:
                    {
                        if (HasActiveEvent)
                        {
                            FrameworkElement view = (FrameworkElement)region.GetView(typeof(MatchMaker).FullName);

                            if (view == null)
                            {
                                view = (FrameworkElement)childScope.Resolve<MatchMaker>();
                                region.Add(view, typeof(MatchMaker).FullName);
                            }

                            // The schedule parameter id for Practice is looked up once and then
                            // used for both the detail id and the matches-per-team lookup.
                            Guid tempSchedDetailsId = dataService.GetOrMakeRALVIDORScheduleParameterId(TournamentLevel.Practice);

                            MatchMakerViewModel viewModel = (MatchMakerViewModel)view.DataContext;
                            viewModel.TourneyLevel = TournamentLevel.Practice;
                            viewModel.FieldType = settingsService.FieldType;
                            viewModel.RALVIDORScheduleDetailId = tempSchedDetailsId;
                            viewModel.RALVIDOREventId = systemService.CurrentlyActiveRALVIDOREventId;
                            viewModel.CurrentSchedule = dataService.ViewSchedule(viewModel.TourneyLevel);
                            viewModel.MatchesPerTeam = dataService.GetScheduleParameterMatchesPerTeam(tempSchedDetailsId);
                            viewModel.EventTeamList = dataService.GetAllTeamsFromEventAsTeamType(true);
                            viewModel.CurrentScheduleStatistics = dataService.GetMatchMakerScheduleStatistics(viewModel.TourneyLevel);
                            // The practice step always starts with an empty rounds dictionary. The
                            // qualification step instead fills ScheduleRounds from the data
                            // service.
                            viewModel.ScheduleRounds = new Dictionary<int, int>();

                            region.Activate(view);
                        }
                    }
                    break;
                // Shared schedule activation view set to Practice. It is given the list of
                // schedules that are already publicly visible.
                case WizardStep.ActivateSchedule_Practice:
                    {
                        if (HasActiveEvent)
                        {
                            FrameworkElement view = (FrameworkElement)region.GetView(typeof(ScheduleActivate).FullName);

                            if (view == null)
                            {
                                view = childScope.Resolve<ScheduleActivate>();
                                region.Add(view, typeof(ScheduleActivate).FullName);
                            }

                            ScheduleActivateViewModel viewModel = (ScheduleActivateViewModel)view.DataContext;
                            viewModel.TourneyLevel = TournamentLevel.Practice;
                            viewModel.RALVIDOREventId = systemService.CurrentlyActiveRALVIDOREventId;
                            // The visible schedules are loaded before SetActivateButtonText runs,
                            // because the button text is computed from the state set on the lines
                            // above.
                            viewModel.SchedulesCurrentlyPubliclyVisible = dataService.GetCurrentlyPubliclyVisibleSchedulesAsString();
                            viewModel.SetActivateButtonText();

                            region.Activate(view);
                        }
                    }
                    break;
                // Same steps as the practice team selection, and it reuses the same cached
                // TeamSelection view.
                case WizardStep.TeamSelection_Qualification:
                    {
                        if (HasActiveEvent)
                        {
                            FrameworkElement view = (FrameworkElement)region.GetView(typeof(TeamSelection).FullName);

                            if (view == null)
                            {
                                view = childScope.Resolve<TeamSelection>();
                                region.Add(view, typeof(TeamSelection).FullName);
                            }

                            TeamSelectionViewModel viewModel = (TeamSelectionViewModel)view.DataContext;
                            viewModel.loadTeamList();
                            viewModel.FieldType = settingsService.FieldType;
                            region.Activate(view);
                        }
                    }
                    break;
                // Same loading steps as the practice schedule builder, for the Qualification
                // level. This case writes the shared types as Module.Views.Schedule and
                // Module.ViewModels.ScheduleViewModel, which resolve to the same types as the
                // fully qualified names in the practice case.
                case WizardStep.BuildSchedule_Qualification:
                    {
                        if (HasActiveEvent)
                        {
                            FrameworkElement view = (FrameworkElement)region.GetView(typeof(Module.Views.Schedule).FullName);

                            if (view == null)
                            {
                                view = childScope.Resolve<Module.Views.Schedule>();
                                region.Add(view, typeof(Module.Views.Schedule).FullName);
                            }

                            // The cast assumes the cached Schedule view's DataContext is a
                            // ScheduleViewModel, as in the practice case.
                            Module.ViewModels.ScheduleViewModel viewModel = (Module.ViewModels.ScheduleViewModel)view.DataContext;

                            viewModel.TourneyLevel = TournamentLevel.Qualification;
                            viewModel.FieldType = settingsService.FieldType;
                            viewModel.TotalNumberOfTeams = dataService.GetEventTeamsCount();
                            viewModel.EventTimeZone = TimeZoneInfo.FindSystemTimeZoneById(systemService.CurrentlyActiveEventTimeZone);
                            viewModel.RALVIDORScheduleParameterId = dataService.GetOrMakeRALVIDORScheduleParameterId(viewModel.TourneyLevel);
                            viewModel.CycleTimeDefault = dataService.GetScheduleParameterCycleTime(viewModel.RALVIDORScheduleParameterId);
                            viewModel.MatchesPerTeam = dataService.GetScheduleParameterMatchesPerTeam(viewModel.RALVIDORScheduleParameterId);
                            viewModel.CurrentSchedule = dataService.ViewSchedule(viewModel.TourneyLevel);



                            ObservableCollection<ScheduleParameterDaysEventWizardViewModel> tempDaysList = new ObservableCollection<ScheduleParameterDaysEventWizardViewModel>();

                            foreach (ScheduleParameterDaysEventWizard inner in dataService.GetScheduleDays(dataService.GetOrMakeRALVIDORScheduleParameterId(viewModel.TourneyLevel)))
                            {
                                ScheduleParameterDaysEventWizardViewModel temp = new ScheduleParameterDaysEventWizardViewModel(inner);
                                tempDaysList.Add(temp);
                            }

                            viewModel.Days = tempDaysList;

                            viewModel.prepareToOpen();

                            region.Activate(view);                     
                        }
                    }
                    break;
                // Qualification match maker. It works like the practice case except that
                // ScheduleRounds is filled from the data service for the active event at this
                // level.
                case WizardStep.MatchMaker_Qualification:
                    {
                        if (HasActiveEvent)
                        {
                            FrameworkElement view = (FrameworkElement)region.GetView(typeof(MatchMaker).FullName);

                            if (view == null)
                            {
                                view = childScope.Resolve<MatchMaker>();
                                region.Add(view, typeof(MatchMaker).FullName);
                            }

                            // The active event id is read once and used for the view model. The
                            // ScheduleRounds lookup below reads the same id again from the system
                            // service.
                            Guid tempEventId = systemService.CurrentlyActiveRALVIDOREventId;
                            Guid tempSchedDetailsId = dataService.GetOrMakeRALVIDORScheduleParameterId(TournamentLevel.Qualification);
                            
                            MatchMakerViewModel viewModel = (MatchMakerViewModel)view.DataContext;
                            viewModel.TourneyLevel = TournamentLevel.Qualification;
                            viewModel.FieldType = settingsService.FieldType;
                            viewModel.RALVIDORScheduleDetailId = tempSchedDetailsId;
                            viewModel.RALVIDOREventId = tempEventId;
                            viewModel.CurrentSchedule = dataService.ViewSchedule(viewModel.TourneyLevel);
                            viewModel.MatchesPerTeam = dataService.GetScheduleParameterMatchesPerTeam(tempSchedDetailsId);
                            viewModel.EventTeamList = dataService.GetAllTeamsFromEventAsTeamType(true);
                            viewModel.CurrentScheduleStatistics = dataService.GetMatchMakerScheduleStatistics(viewModel.TourneyLevel);
                            // Unlike the practice step, this step receives the data service's
                            // mapping from team plays to match numbers for the qualification
                            // level.
                            viewModel.ScheduleRounds = dataService.TeamPlaysToMatchNumbers(systemService.CurrentlyActiveRALVIDOREventId, viewModel.TourneyLevel);

                            region.Activate(view);                     
                        }
                    }
                    break;
                // Shared schedule activation view set to Qualification, loaded the same way as the
                // practice case.
                case WizardStep.ActivateSchedule_Qualification:
                    {
                        if (HasActiveEvent)
                        {
                            FrameworkElement view = (FrameworkElement)region.GetView(typeof(ScheduleActivate).FullName);

                            if (view == null)
                            {
                                view = childScope.Resolve<ScheduleActivate>();
                                region.Add(view, typeof(ScheduleActivate).FullName);
                            }

                            ScheduleActivateViewModel viewModel = (ScheduleActivateViewModel)view.DataContext;
                            viewModel.TourneyLevel = TournamentLevel.Qualification;
                            viewModel.RALVIDOREventId = systemService.CurrentlyActiveRALVIDOREventId;
                            viewModel.SchedulesCurrentlyPubliclyVisible = dataService.GetCurrentlyPubliclyVisibleSchedulesAsString();
                            viewModel.SetActivateButtonText();

                            region.Activate(view);                     
                        }
                    }
                    break;
                // First award step, for award day one. Judge assignment processing is turned off
                // here, which sets it apart from AwardAssignment2.
                case WizardStep.AwardAssignment1:
                    {
                        if (HasActiveEvent)
                        {
                            FrameworkElement view = (FrameworkElement)region.GetView(typeof(AwardAssignment).FullName);

                            if (view == null)
                            {
                                view = childScope.Resolve<AwardAssignment>();
                                region.Add(view, typeof(AwardAssignment).FullName);
                            }

                            AwardAssignmentViewModel viewModel = (AwardAssignmentViewModel)view.DataContext;

                            viewModel.RALVIDOREventId = systemService.CurrentlyActiveRALVIDOREventId;
                            viewModel.TournamentType = systemService.CurrentlyActiveTournamentType;
                            viewModel.EventTeamList = dataService.GetAllTeamsFromEventAsTeamType(true);
                            // The award day and judge processing flag are set before the two
                            // Update calls, which may read them when refreshing local assignments.
                            viewModel.AwardDay = AwardDayType.One;
                            viewModel.CanProcessJudgeAssignments = false;
                            viewModel.UpdateLocalAwardAssignments(true);
                            viewModel.UpdateLocalAwardAssignmentJudges();

                            // These empty lists are placeholders only. PrepareAwardEligibility
                            // assigns both out parameters to lists taken from the services.
                            List<AwardEligibilityAwardModel> allAwardsOut = new List<AwardEligibilityAwardModel>();
                            List<AwardEligibilityTeamModel> allTeamsOut = new List<AwardEligibilityTeamModel>();
                            // Returns the eligibility results for this event and, through its out
                            // parameters, the full award and team lists that were used to compute
                            // them.
                            viewModel.EligibilityForThisEvent = PrepareAwardEligibility(out allAwardsOut, out allTeamsOut);
                            viewModel.EligibilityAllAwardInfo = allAwardsOut;
                            viewModel.EligibilityAllTeams = allTeamsOut;
                            // The starting rookie number is looked up for the active event and is
                            // the same value PrepareAwardEligibility passes to the eligibility
                            // service.
                            viewModel.SeasonStartingRookieNumber = systemService.GetStartingRookieNumber(systemService.CurrentlyActiveRALVIDOREventId);
                            // The three boolean flags each pick one award category. Exactly one
                            // flag is true in each call, so each call returns one category's
                            // nominees.
                            viewModel.NomineesChairmans = dataService.TeamsPersonsAppliedForAward(true, false, false);
                            viewModel.NomineesDeansList = dataService.TeamsPersonsAppliedForAward(false, true, false);
                            viewModel.NomineesWoodieFlowers = dataService.TeamsPersonsAppliedForAward(false, false, true);
                            viewModel.WoodieFlowersWinningAppId = dataService.WoodieFlowersWinningAppId(systemService.CurrentlyActiveRALVIDOREventId);

                            region.Activate(view);                     
                        }
                    }
                    break;
                // Alliance selection in normal mode, not alternate replacement. Editing is locked
                // once any playoff match has been played, and a video switcher is placed inside
                // the view the first time it is created.
                case WizardStep.AllianceSelection:
                    {
                        // Stays null unless a new AllianceSelection view is added in this call. It
                        // controls whether the video switcher setup below runs.
                        IRegionManager innerRegionManager = null;

                        if (HasActiveEvent)
                        {
                            FrameworkElement view = (FrameworkElement)region.GetView(typeof(AllianceSelection).FullName);

                            if (view == null)
                            {
                                view = childScope.Resolve<AllianceSelection>();

                                // The third argument asks Prism to give the view its own scoped
                                // region manager, which is returned here, and the view is added
                                // with no name. That scoped manager owns the regions declared
                                // inside this view, such as the video switcher region.
                                innerRegionManager = region.Add(view, null, true);
                            }

                            AllianceSelectionViewModel viewModel = (AllianceSelectionViewModel)view.DataContext;
                            viewModel.RALVIDOREventId = systemService.CurrentlyActiveRALVIDOREventId;
                            viewModel.TourneyType = systemService.CurrentlyActiveTournamentType;
                            viewModel.AllianceSelection = systemService.CurrentlyActiveAllianceSelectionType;
                            viewModel.NumberOfAlliances = systemService.CurrentlyActiveNumberOfAlliances;
                            viewModel.CompetingTeams = dataService.GetAllTeamsFromEventAsTeamType(true);
                            // Normal mode. The AlternateSubstitution case sets this to true on the
                            // same view model type.
                            viewModel.InAlternateReplacementMode = false;


                            // After the first playoff match, the column and clear-alliance
                            // controls are hidden or disabled so the alliances can no longer be
                            // changed.
                            bool match1Played = dataService.OneOrMoreMatchesPlayed(TournamentLevel.Playoff);

                            if (match1Played == true)
                            {
                                viewModel.ColumnsLeftEnabled = false;
                                viewModel.ClearAlliancesVis = false;
                            }
                            else
                            {
                                viewModel.ColumnsLeftEnabled = true;
                                viewModel.ClearAlliancesVis = true;
                            }

                            // Each stored alliance is wrapped with substitution and undo turned
                            // off. The third-round pick is turned on only for four-team alliances
                            // before any playoff match has been played.
                            ObservableCollection<AllianceSelectionEventWizardModel> tempAllAlliances = new ObservableCollection<AllianceSelectionEventWizardModel>();

                            foreach (RALVIDOR.Contract.AllianceSelectionEventWizard inner in dataService.GetAllAlliances())
                            {
                                AllianceSelectionEventWizardModel aliasing = new AllianceSelectionEventWizardModel(inner);
                                aliasing.SubstituteButtonEnabled = false;
                                aliasing.ShowUndoSubstitution = false;
                                aliasing.Round3Enabled = false;

                                // Example: with four-team alliances and no playoff match played,
                                // Round3Enabled is true. With three-team alliances, or once a
                                // match has been played, it stays false.
                                if ((viewModel.AllianceSelection == AllianceSelectionType.FourTeam) &&
                                    (match1Played == false))
                                {
                                    aliasing.Round3Enabled = true;
                                }

                                tempAllAlliances.Add(aliasing);
                            }
                            viewModel.AllAlliances = tempAllAlliances;

                            ObservableCollection<AllianceSelectionRankingEventWizardModel> tempRankView = new ObservableCollection<AllianceSelectionRankingEventWizardModel>();


                            foreach (AllianceSelectionRankingEventWizard inner in dataService.ViewAllianceSelectionTypeRankings())
                            {
                                AllianceSelectionRankingEventWizardModel aliasing = new AllianceSelectionRankingEventWizardModel(inner);
                                tempRankView.Add(aliasing);
                            }
                            viewModel.TeamRankingsDisplay = tempRankView;


                            // Holds one placeholder ranking row per team that carries only the
                            // team number. These rows are sorted by team number for the by-number
                            // display.
                            List<AllianceSelectionRankingEventWizardModel> tempRankViewByTeamNum = new List<AllianceSelectionRankingEventWizardModel>();

                            foreach (TeamDetailEventWizard inner in dataService.GetAllTeams(true))
                            {
                                AllianceSelectionRankingEventWizardModel aliasing = new AllianceSelectionRankingEventWizardModel(new AllianceSelectionRankingEventWizard() { TeamNumber = inner.TeamNumber });
                                tempRankViewByTeamNum.Add(aliasing);
                            }

                            viewModel.TeamRankingsDisplayByTeamNum = new ObservableCollection<AllianceSelectionRankingEventWizardModel>(tempRankViewByTeamNum.OrderBy(x => x.TeamNumber));

                            // The rankings are fetched again from the data service for
                            // MasterTeamRankings instead of reusing the display collection.
                            viewModel.MasterTeamRankings = dataService.ViewAllianceSelectionTypeRankings();
                            // Runs after both display collections and MasterTeamRankings are set,
                            // so the removal can use the master rankings.
                            viewModel.RemoveAlreadySelectedFromRankings();


                            // The view is activated before its inner region is filled. The inner
                            // region belongs to the view's own scoped region manager.
                            region.Activate(view);

                            // Runs only in the call that created the view. Later visits leave
                            // whatever the inner region already holds.
                            if (innerRegionManager != null)
                            {
                                IRegion innerRegion = innerRegionManager.Regions["AllianceVideoSwitcherRegion"];
                                FrameworkElement videoView = (FrameworkElement)innerRegion.GetView(typeof(Infrastructure.Views.VideoSwitcher).FullName);

                                if (videoView == null)
                                {
                                    // The video switcher is created directly with new, not
                                    // resolved from childScope, so the container does not manage
                                    // its lifetime.
                                    videoView = new Infrastructure.Views.VideoSwitcher();
                                    innerRegion.Add(videoView, typeof(Infrastructure.Views.VideoSwitcher).FullName);
                                }
                                innerRegion.Activate(videoView);
                            }

                        }

                    }
                    break;
                // Playoff schedule builder. It uses the same loading steps as the other levels,
                // but its gate also requires alliance selection to be complete.
                case WizardStep.BuildSchedule_Playoff:
                    {
                        // A failed check shows either the active-event warning or the prerequisite
                        // error, and the workspace stays empty.
                        if (HasActiveEventWithAllianceSelectionComplete())
                        {
                            FrameworkElement view = (FrameworkElement)region.GetView(typeof(Module.Views.Schedule).FullName);

                            if (view == null)
                            {
                                view = childScope.Resolve<Module.Views.Schedule>();
                                region.Add(view, typeof(Module.Views.Schedule).FullName);
                            }

                            Module.ViewModels.ScheduleViewModel viewModel = (Module.ViewModels.ScheduleViewModel)view.DataContext;

                            viewModel.TourneyLevel = TournamentLevel.Playoff;
                            viewModel.FieldType = settingsService.FieldType;
                            viewModel.TotalNumberOfTeams = dataService.GetEventTeamsCount();
                            viewModel.EventTimeZone = TimeZoneInfo.FindSystemTimeZoneById(systemService.CurrentlyActiveEventTimeZone);
                            viewModel.RALVIDORScheduleParameterId = dataService.GetOrMakeRALVIDORScheduleParameterId(viewModel.TourneyLevel);
                            viewModel.CycleTimeDefault = dataService.GetScheduleParameterCycleTime(viewModel.RALVIDORScheduleParameterId);
                            viewModel.MatchesPerTeam = dataService.GetScheduleParameterMatchesPerTeam(viewModel.RALVIDORScheduleParameterId);
                            viewModel.CurrentSchedule = dataService.ViewSchedule(viewModel.TourneyLevel);



                            ObservableCollection<ScheduleParameterDaysEventWizardViewModel> tempDaysList = new ObservableCollection<ScheduleParameterDaysEventWizardViewModel>();

                            foreach (ScheduleParameterDaysEventWizard inner in dataService.GetScheduleDays(dataService.GetOrMakeRALVIDORScheduleParameterId(viewModel.TourneyLevel)))
                            {
                                ScheduleParameterDaysEventWizardViewModel temp = new ScheduleParameterDaysEventWizardViewModel(inner);
                                tempDaysList.Add(temp);
                            }

                            viewModel.Days = tempDaysList;

                            viewModel.prepareToOpen();

                            region.Activate(view);
                        }
                    }
                    break;
                // Shared schedule activation view set to Playoff. It is loaded the same way as the
                // practice and qualification activation steps.
                case WizardStep.ActivateSchedule_Playoff:
                    {
                        // Playoff activation needs completed alliance selection.
                        if (HasActiveEventWithAllianceSelectionComplete())
                        {
                            FrameworkElement view = (FrameworkElement)region.GetView(typeof(ScheduleActivate).FullName);

                            if (view == null)
                            {
                                view = childScope.Resolve<ScheduleActivate>();
                                region.Add(view, typeof(ScheduleActivate).FullName);
                            }

                            ScheduleActivateViewModel viewModel = (ScheduleActivateViewModel)view.DataContext;
                            viewModel.TourneyLevel = TournamentLevel.Playoff;
                            viewModel.RALVIDOREventId = systemService.CurrentlyActiveRALVIDOREventId;
                            viewModel.SchedulesCurrentlyPubliclyVisible = dataService.GetCurrentlyPubliclyVisibleSchedulesAsString();
                            viewModel.SetActivateButtonText();

                            region.Activate(view);
                        }
                    }
                    break;
                // Reuses the alliance selection view in alternate replacement mode. It is refused
                // for four-team alliances, and like the playoff schedule steps it requires
                // alliance selection to be complete.
                case WizardStep.AlternateSubstitution:
                    {
                        IRegionManager innerRegionManager = null;

                        if (HasActiveEventWithAllianceSelectionComplete())
                        {
                            // With four-team alliances only an informational message appears. No
                            // view is added or activated, so the workspace stays empty.
                            if(systemService.CurrentlyActiveAllianceSelectionType == AllianceSelectionType.FourTeam)
                            {
                                messageBox.ShowMessage("Step Unavailable", "The Alternate Substitution step is unavailable when 4-team Alliances are in use.", MessageBoxButton.OK);
                            }
                            else
                            {

                                FrameworkElement view = (FrameworkElement)region.GetView(typeof(AllianceSelection).FullName);

                                if (view == null)
                                {
                                    view = childScope.Resolve<AllianceSelection>();
                                    innerRegionManager = region.Add(view, null, true);
                                }

                                AllianceSelectionViewModel viewModel = (AllianceSelectionViewModel)view.DataContext;
                                viewModel.RALVIDOREventId = systemService.CurrentlyActiveRALVIDOREventId;
                                viewModel.TourneyType = systemService.CurrentlyActiveTournamentType;
                                viewModel.AllianceSelection = systemService.CurrentlyActiveAllianceSelectionType;
                                viewModel.NumberOfAlliances = systemService.CurrentlyActiveNumberOfAlliances;
                                viewModel.CompetingTeams = dataService.GetAllTeamsFromEventAsTeamType(true);
                                // Replacement mode always hides the clear-alliances control and
                                // disables the left columns, whether or not any playoff match has
                                // been played.
                                viewModel.InAlternateReplacementMode = true;
                                viewModel.ClearAlliancesVis = false;
                                viewModel.ColumnsLeftEnabled = false;

                                ObservableCollection<AllianceSelectionEventWizardModel> tempAllAlliances = new ObservableCollection<AllianceSelectionEventWizardModel>();

                                foreach (RALVIDOR.Contract.AllianceSelectionEventWizard inner in dataService.GetAllAlliances())
                                {

                                    AllianceSelectionEventWizardModel aliasing = new AllianceSelectionEventWizardModel(inner);
                                    // For three-team alliances with backups, an alliance with no
                                    // third-round team gets an open third-round slot. Every other
                                    // alliance instead gets the undo-substitution option. For
                                    // example, with three-team alliances and backups, an alliance
                                    // whose Round3TeamNumber is null gets Round3Enabled = true,
                                    // and one that has a team number gets ShowUndoSubstitution =
                                    // true.
                                    if ((viewModel.AllianceSelection == AllianceSelectionType.ThreeTeamWithBackups) && (inner.Round3TeamNumber == null))
                                    {
                                        aliasing.Round3Enabled = true;
                                    }
                                    else
                                    {
                                        aliasing.Round3Enabled = false;
                                        aliasing.ShowUndoSubstitution = true;
                                    }
                                    tempAllAlliances.Add(aliasing);
                                }
                                viewModel.AllAlliances = tempAllAlliances;

                                ObservableCollection<AllianceSelectionRankingEventWizardModel> tempRankView = new ObservableCollection<AllianceSelectionRankingEventWizardModel>();

                                foreach (AllianceSelectionRankingEventWizard inner in dataService.ViewAllianceSelectionTypeRankings())
                                {
                                    AllianceSelectionRankingEventWizardModel aliasing = new AllianceSelectionRankingEventWizardModel(inner);
                                    tempRankView.Add(aliasing);
                                }
                                viewModel.TeamRankingsDisplay = tempRankView;

                                // Here the master rankings are set before the by-team-number list
                                // is built. That is a different order from the normal alliance
                                // selection case, but both assign the master rankings before
                                // RemoveAlreadySelectedFromRankings runs.
                                viewModel.MasterTeamRankings = dataService.ViewAllianceSelectionTypeRankings();


                                List<AllianceSelectionRankingEventWizardModel> tempRankViewByTeamNum = new List<AllianceSelectionRankingEventWizardModel>();

                                foreach (TeamDetailEventWizard inner in dataService.GetAllTeams(true))
                                {
                                    AllianceSelectionRankingEventWizardModel aliasing = new AllianceSelectionRankingEventWizardModel(new AllianceSelectionRankingEventWizard() { TeamNumber = inner.TeamNumber });
                                    tempRankViewByTeamNum.Add(aliasing);
                                }

                                viewModel.TeamRankingsDisplayByTeamNum = new ObservableCollection<AllianceSelectionRankingEventWizardModel>(tempRankViewByTeamNum.OrderBy(x => x.TeamNumber));

                                viewModel.RemoveAlreadySelectedFromRankings();


                                region.Activate(view);

                                // As in the normal alliance selection case, this runs only when
                                // this call created the view. videoView is typed as object here,
                                // which is enough for the Add and Activate calls.
                                if (innerRegionManager != null)
                                {
                                    IRegion innerRegion = innerRegionManager.Regions["AllianceVideoSwitcherRegion"];
                                    object videoView = innerRegion.GetView(typeof(Infrastructure.Views.VideoSwitcher).FullName);

                                    if (videoView == null)
                                    {
                                        videoView = new Infrastructure.Views.VideoSwitcher();
                                        innerRegion.Add(videoView, typeof(Infrastructure.Views.VideoSwitcher).FullName);
                                    }
                                    innerRegion.Activate(videoView);
                                }

                            }
                        }
                    }
                    break;
                // Second award step, for award day two. Judge assignment processing is turned on,
                // and event results are filled in before the team list is loaded.
                case WizardStep.AwardAssignment2:
                    {
                        if (HasActiveEvent)
                        {
                            FrameworkElement view = (FrameworkElement)region.GetView(typeof(AwardAssignment).FullName);

                            if (view == null)
                            {
                                view = childScope.Resolve<AwardAssignment>();
                                region.Add(view, typeof(AwardAssignment).FullName);
                            }

                            AwardAssignmentViewModel viewModel = (AwardAssignmentViewModel)view.DataContext;

                            viewModel.RALVIDOREventId = systemService.CurrentlyActiveRALVIDOREventId;
                            viewModel.TournamentType = systemService.CurrentlyActiveTournamentType;

                            //attempts to fill in CmpPM, CmpAM, etc based on prior levels
                            dataService.AttemptFillInEventCompleteResults();

                            // The team list is loaded after AttemptFillInEventCompleteResults, so
                            // it includes any results that call just wrote.
                            viewModel.EventTeamList = dataService.GetAllTeamsFromEventAsTeamType(true);
                            viewModel.AwardDay = AwardDayType.Two;
                            // Day two is the only award step that turns on judge assignment
                            // processing. AwardAssignment1 sets this to false.
                            viewModel.CanProcessJudgeAssignments = true;
                            viewModel.UpdateLocalAwardAssignments(true);
                            viewModel.UpdateLocalAwardAssignmentJudges();

                            List<AwardEligibilityAwardModel> allAwardsOut = new List<AwardEligibilityAwardModel>();
                            List<AwardEligibilityTeamModel> allTeamsOut = new List<AwardEligibilityTeamModel>();
                            viewModel.EligibilityForThisEvent = PrepareAwardEligibility(out allAwardsOut, out allTeamsOut);
                            viewModel.EligibilityAllAwardInfo = allAwardsOut;
                            viewModel.EligibilityAllTeams = allTeamsOut;
                            viewModel.SeasonStartingRookieNumber = systemService.GetStartingRookieNumber(systemService.CurrentlyActiveRALVIDOREventId);
                            viewModel.NomineesChairmans = dataService.TeamsPersonsAppliedForAward(true, false, false);
                            viewModel.NomineesDeansList = dataService.TeamsPersonsAppliedForAward(false, true, false);
                            viewModel.NomineesWoodieFlowers = dataService.TeamsPersonsAppliedForAward(false, false, true);
                            viewModel.WoodieFlowersWinningAppId = dataService.WoodieFlowersWinningAppId(systemService.CurrentlyActiveRALVIDOREventId);

                            region.Activate(view);
                        }
                    }
                    break;
                // Wildcard calculation. The view model is given flags for whether the event is
                // wildcard eligible, whether the downloaded data is recent, whether the final
                // playoff sublevel is complete, and whether all required awards are assigned.
                case WizardStep.Wildcards:
                    {
                        if (HasActiveEvent)
                        {
                            FrameworkElement view = (FrameworkElement)region.GetView(typeof(Wildcards).FullName);

                            if (view == null)
                            {
                                view = childScope.Resolve<Wildcards>();
                                region.Add(view, typeof(Wildcards).FullName);
                            }

                            WildcardsViewModel viewModel = (WildcardsViewModel)view.DataContext;
                            // Only regional events that are not single-day child events can award
                            // wildcards. For example, a regional flagged as a single-day child
                            // event gets false here.
                            if ((systemService.CurrentlyActiveTournamentType == TournamentType.Regional) && (systemService.CurrentlyActiveIsSingleDayChildEvent == false))
                            {
                                viewModel.WildcardEligibleEvent = true;
                            }
                            else
                            {
                                viewModel.WildcardEligibleEvent = false;
                            }

                            // Uses the 84-hour rule from RALVIDORDataDownloadIsUpToDate. A
                            // download older than that, or no recorded download, sets this to
                            // false.
                            viewModel.RALVIDORDataUpToDate = RALVIDORDataDownloadIsUpToDate();
                            
                            // Playoffs count as complete only when the Final sublevel reports
                            // Completed. Any other status of the final leaves this false.
                            if (dataService.GetPlayoffSublevelStatus(PlayoffSublevel.Final) == LevelStatus.Completed)
                            {
                                viewModel.PlayoffsComplete = true;
                            }
                            else
                            {
                                viewModel.PlayoffsComplete = false;
                            }

                            viewModel.AllCmpQualAwardsAssigned = dataService.AllRequiredCmpQualAwardsAssigned();

                            // The results table is refreshed after all four flags are set. Then
                            // the Calculate command's can-execute state is re-evaluated against
                            // them. The cast throws if OnCalculate is not a DelegateCommand.
                            viewModel.updateResultsTable();
                            ((DelegateCommand)viewModel.OnCalculate).RaiseCanExecuteChanged();

                            region.Activate(view);
                        }
                    }
                    break;
                // Event upload needs only an active event. Its view model receives just the
                // tournament type.
                case WizardStep.EventUpload:
                    {
                        if(HasActiveEvent)
                        {
                            FrameworkElement view = (FrameworkElement)region.GetView(typeof(EventUpload).FullName);

                            if (view == null)
                            {
                                view = childScope.Resolve<EventUpload>();
                                region.Add(view, typeof(EventUpload).FullName);
                            }

                            EventUploadViewModel viewModel = (EventUploadViewModel)view.DataContext;

                            viewModel.TourneyType = systemService.CurrentlyActiveTournamentType;

                            region.Activate(view);
                        }
                    }
                    break;
                // The base switch has no views for these game-specific steps, so the game-generic
                // controller activates them, using its own views and logic.
                case WizardStep.GameSpecificStepA:
                case WizardStep.GameSpecificStepB:
                case WizardStep.GameSpecificStepC:
                case WizardStep.GameSpecificStepD:
                case WizardStep.GameSpecificStepE:
                case WizardStep.GameSpecificStepF:
                case WizardStep.GameSpecificStepG:
                case WizardStep.GameSpecificStepH:
                    {
                        // The workspace was already cleared above, so the game-generic controller
                        // starts from an empty region.
                        gameGenericController.ActivateStepView(param);
                    }
                    break;
            }

            //this finds the number of the step the user is on - highlights it and opens the corresponding event wizard steps view
            WizardInfo searchValue = new WizardInfo() { Step = param };

            //find the node containing the specified value
            LinkedListNode<WizardInfo> node = wizardNavigationViewModel.WizardSteps.Find(searchValue);
            // Throws a NullReferenceException if no entry matches, so every step passed in must
            // appear in the navigation list. LinkedList.Find compares entries with WizardInfo's
            // equality, and the probe above sets only Step. Settings stores a zero-based index, so
            // step number 5 is stored as 4.
            settingsService.CurrentWizardStep = node.Value.StepNumber - 1;


            // Checked with ContainsRegionWithName rather than the indexer, so scrolling is skipped
            // instead of throwing when the main region is not present.
            if (regionManager.Regions.ContainsRegionWithName("MainRegion"))
            {
                object navControlObj = regionManager.Regions["MainRegion"].GetView(typeof(WizardNavigation).FullName);

                if (navControlObj != null)
                {
                    WizardNavigation navControl = (WizardNavigation)navControlObj;
                    // Adds 1 to turn the stored zero-based index back into the one-based step
                    // number, and passes the total step count, including any game-specific steps.
                    navControl.ScrollToStep(settingsService.CurrentWizardStep + 1, wizardNavigationViewModel.WizardSteps.Count);
                }
            }
        }


        /// <summary>
        /// Collects every input the eligibility service needs, mostly from the system service and
        /// partly from the data service. It passes them to EligibilityByEventType and returns its
        /// result. The award and team lists that were used also go back to the caller, so the view
        /// shows the same data the results were computed from.
        /// </summary>
        private List<AwardEligibilityResultModel> PrepareAwardEligibility(out List<AwardEligibilityAwardModel> allAwardsOut, out List<AwardEligibilityTeamModel> allTeamsOut)
        {
            // The event id is read once, so the team query, the rookie number and the eligibility
            // call all refer to the same event.
            Guid eventId = systemService.CurrentlyActiveRALVIDOREventId;

            List<AwardEligibilityEventModel> allEventsList = systemService.GetAwardEligibility_AllEvents();

            List<AwardEligibilityAwardModel> allAwards = systemService.GetAwardEligibility_AllAwards();
            // The out parameter points to the same list that is passed to the eligibility service
            // below.
            allAwardsOut = allAwards;

            List<AwardEligibilityTeamModel> allTeams = dataService.GetAwardEligibility_AllTeams(eventId);
            allTeamsOut = allTeams;

            List<AwardEligibilityAwardAssignmentModel> historicalAssignments = dataService.GetAwardEligibility_HistoricalAssignments();

            // The starting rookie number is looked up again for the same event id, just as the
            // AwardAssignment steps do when they set SeasonStartingRookieNumber.
            return awardEligService.EligibilityByEventType(eventId, systemService.GetStartingRookieNumber(eventId),
                allEventsList, allTeams, allAwards, historicalAssignments);

        }

    }


}
