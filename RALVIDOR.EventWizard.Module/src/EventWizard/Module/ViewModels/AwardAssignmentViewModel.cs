/*
 * Backs an awards screen where an operator goes through a list of award assignments, fills in
 * winners in a modal editor, and sends each award's name and then its winner to an audience
 * display. Assignments are rebuilt from the data service into AwardAssignments, and a day filter
 * copies them into AwardAssignmentsDisplay for the list. Changing SelectedAwardAssignment
 * recomputes the reveal, next and assign flags and the three button styles. The show and reveal
 * handlers override those styles after sending their messages. The modal editor writes its results
 * back through UpdateUnderlying, and toggling an award public persists its export status and can
 * start a district points recalculation.
 */
using Autofac;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Models;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.EventWizard.Module.Views;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;


namespace RALVIDOR.EventWizard.Module.ViewModels
{
    public class AwardAssignmentViewModel : BindableBase
    {
        /// <summary>
        /// Collaborators injected through the constructor: the controller drives the display and
        /// calculations, the service reads and writes award data, and the region manager hosts the
        /// modal editor.
        /// </summary>
        private EventWizard.Module.Interfaces.IEventWizardController controller { get; set; }

        private IEventWizardDataService service { get; set; }

        private IRegionManager regionManager { get; set; }

        private IMessageBoxService messageBox { get; set; }

        private IPromptBoxService promptBox { get; set; }

        private ILifetimeScope parentScope { get; set; }

        private ILogger logger { get; set; }

        /// <summary>
        /// Every command except TogglePublic is bound in the constructor with CanClickButtons,
        /// which returns true, so those commands can always execute.
        /// </summary>
        public ICommand OnAwardsMode { get; private set; }

        public ICommand OnShowAwardName { get; private set; }

        public ICommand OnRevealAwardWinner { get; private set; }

        public ICommand OnAssignAward { get; private set; }

        public ICommand OnDuplicateAward { get; private set; }

        public ICommand OnUploadAssignments { get; private set; }
        public ICommand OnProcessJudgeAssignments { get; private set; }
        public ICommand TogglePublic { get; private set; }

        public ICommand OnToggleStealthMode { get; private set; }

        public ICommand OnToggleAwardSet { get; private set; }

        public ICommand OnLoadNextAward { get; private set; }

        public ICommand OnEntryModeChanged { get; private set; }
        #region Fusion Flowers
        /// <summary>
        /// These three style properties are recomputed on each selection change and again after the
        /// award name or the winner is shown.
        /// </summary>
        public FCUIButtonStyleType LoadNextAwardFCUIButtonStyle
        {
            get { return loadNextAwardFCUIButtonStyle; }
            set { SetProperty(ref loadNextAwardFCUIButtonStyle, value); }
        }
        private FCUIButtonStyleType loadNextAwardFCUIButtonStyle;

        public FCUIButtonStyleType DisplayAwardFCUIButtonStyle
        {
            get { return displayAwardFCUIButtonStyle; }
            set { SetProperty(ref displayAwardFCUIButtonStyle, value); }
        }
        private FCUIButtonStyleType displayAwardFCUIButtonStyle;

        public FCUIButtonStyleType RevealAwardFCUIButtonStyle
        {
            get { return revealAwardFCUIButtonStyle; }
            set { SetProperty(ref revealAwardFCUIButtonStyle, value); }
        }
        private FCUIButtonStyleType revealAwardFCUIButtonStyle;
        #endregion
        public void onAwardsMode()
        {
            // Delegates entirely to the controller; no state in this view model changes.
            controller.SetFieldToAwardsMode();
        }

        public void onAssignAward()
        {
            // The null check has to run first because AwardIsForPerson, further down, dereferences
            // SelectedAwardAssignment.
            if (SelectedAwardAssignment == null)
            {
                messageBox.ShowError("You must select an award in order to assign it.", new RALVIDORException("No Selection"));
                return;
            }

            if (SelectedAwardAssignment.IsPublic)
            {
                messageBox.ShowError("You cannot manipulate a public award assignment.", new RALVIDORException("Cannot Edit Public Award"));
                return;
            }

            // The editor view is created lazily and registered under its type's full name. Later
            // calls find it by that key and reuse the same instance and its view model, so every
            // field below must be reassigned on each call.
            IRegion region = regionManager.Regions["MainModalRegion"];
            var view = (FrameworkElement)region.GetView(typeof(AwardAssignmentDo).FullName);
            ((RALVIDOR.Infrastructure.IShellView)Application.Current.MainWindow).ShowModal = true;
            if (view == null)
            {
                // On the first use the view comes from the controller's child scope, and its
                // DataContext is expected to already be an AwardAssignmentDoViewModel, because the
                // cast two lines down depends on it.
                view = this.controller.ChildScope.Resolve<AwardAssignmentDo>();
                region.Add(view, typeof(AwardAssignmentDo).FullName);
            }

            AwardAssignmentDoViewModel viewModel = (AwardAssignmentDoViewModel)view.DataContext;

            // Gives the editor a reference back to this view model so it can push its results in
            // through UpdateUnderlying.
            viewModel.VM = this;


            // because of binding race we set viewmodel's init flag theis way
            viewModel.InitLoadComplete = false;

            // pass viewmodel Data
            viewModel.EventTeamList = EventTeamList;
            viewModel.RALVIDOREventId = SelectedAwardAssignment.RALVIDOREventId;
            viewModel.TournamentType = TournamentType;
            viewModel.RALVIDORAwardId = SelectedAwardAssignment.RALVIDORAwardId;
            viewModel.Series = SelectedAwardAssignment.Series;
            viewModel.AwardName = SelectedAwardAssignment.AwardName;
            viewModel.AwardType = SelectedAwardAssignment.Type;
            viewModel.SelectedIndex = SelectedIndex;
            viewModel.Script = SelectedAwardAssignment.Script;
            viewModel.ReceivedFromJudges = SelectedAwardAssignment.ReceivedFromJudges;
            viewModel.AssignmentsThisEvent = EligibilityAwardsThisEvent;
            viewModel.EligibilityAllTeams = EligibilityAllTeams;
            viewModel.EligibilityForThisEvent = EligibilityForThisEvent;
            viewModel.EligibilityAllAwardInfo = EligibilityAllAwardInfo;
            viewModel.SeasonStartingRookieNumber = SeasonStartingRookieNumber;


            // The name match is case-insensitive, and the award's type must also agree: CHAIRMAN
            // applies only to non-person awards, while DEAN and WOODIE apply only to person
            // awards. The checks run in order, so a non-person award whose name contains both
            // CHAIRMAN and DEAN gets NomineesChairmans. A person award named "Dean's List" gets
            // NomineesDeansList, and any award that matches none of these gets null.
            if (SelectedAwardAssignment.AwardName.ToUpperInvariant().Contains("CHAIRMAN") && !AwardIsForPerson)
            {
                viewModel.Nominees = NomineesChairmans;
            }
            else if (SelectedAwardAssignment.AwardName.ToUpperInvariant().Contains("DEAN") && AwardIsForPerson)
            {
                viewModel.Nominees = NomineesDeansList;
            }// WoodieFlowers change
            else if (SelectedAwardAssignment.AwardName.ToUpperInvariant().Contains("WOODIE") && AwardIsForPerson)
            {
                viewModel.Nominees = NomineesWoodieFlowers;
            }
            else
            {
                viewModel.Nominees = null;
            }

            viewModel.ForPersonVisible = AwardIsForPerson;

            viewModel.TeamNumber = SelectedAwardAssignment.TeamNumber;
            viewModel.TeamName = SelectedAwardAssignment.TeamName;
            viewModel.PersonFirstName = SelectedAwardAssignment.PersonFirstName;
            viewModel.PersonLastName = SelectedAwardAssignment.PersonLastName;

            // reset flag
            viewModel.InitLoadComplete = true;

            // Activation comes last, after InitLoadComplete has been set back to true, so the
            // editor is shown only once all of its data has been assigned.
            regionManager.Regions["MainModalRegion"].Activate(view);
        }

        public void onDuplicateAward()
        {
            // SelectedAwardAssignment is dereferenced without a null check, so a selection must
            // already exist when the user confirms.
            if (messageBox.ShowAreYouSure("You are about to create another copy of this award. Proceed?"))
            {
                service.DuplicateAward(this.SelectedAwardAssignment.RALVIDORAwardId);
                // The list is rebuilt from a fresh query so that it includes the new copy. Passing
                // false below then only reapplies the day filter, because AwardAssignments has
                // already been replaced.
                ObservableCollection<AwardAssignmentsEventWizardModel> lcAwardAssignments = new ObservableCollection<AwardAssignmentsEventWizardModel>();
                foreach (var award in service.ViewAwardAssignments())
                {
                    var evwizAward = new AwardAssignmentsEventWizardModel(messageBox, award);
                    lcAwardAssignments.Add(evwizAward);
                }
                AwardAssignments = lcAwardAssignments;
                UpdateLocalAwardAssignments(false);
                // Hides the assign button. The previous selection is not re-evaluated here, so the
                // button stays hidden until the selection setter runs again.
                AssignButtonVis = false;
            }
        }

        public void onProcessJudgeAssignments()
        {
            var proceed = true;
            // proceed becomes false only when judge assignments already exist and the user
            // declines to re-download them. With no existing assignments, or with consent, proceed
            // stays true.
            if (AwardAssignmentJudges.Any() && !messageBox.ShowAreYouSure("There are existing downloaded Award Assignments from the Judge Advisor. Would you like to continue with re-downloading Award Assignments before processing?"))
            {
                proceed = false;
            }

            if (proceed)
            {
                // When proceed is true the handler shows this message and returns. Collation is
                // reached only through the else branch, which processes the assignments that were
                // already downloaded.
                messageBox.ShowMessage("Not Applicable", "There are no awards to download in the Off-Season Version", MessageBoxButton.OK);
                return;

            }
            else
            {
                messageBox.ShowWarning("Download skipped, continuing with processing of previously downloaded assignments.", MessageBoxButton.OK);
            }

            collateDownloadedAwardAssignments();
        }

        public void collateDownloadedAwardAssignments()
        {
            // Passes ToList snapshots of both collections to the controller, then reloads from the
            // database. That reload is what lets the controller's changes appear in the list.
            controller.onCollateDownloadedAwardAssignments(this.AwardAssignments.ToList(), this.awardAssignmentJudges.ToList());
            UpdateLocalAwardAssignments(true);
            // After any collation stealth mode is left on, whatever its previous value was.
            if (!StealthModeEnabled)
            {
                StealthModeEnabled = true;
            }
        }

        public void onEntryModeChanged()
        {
            // Switching to ManualOrDownload requires the prompt to succeed. If it is refused, the
            // mode goes back to Download, so manual entry is only possible after permission has
            // been granted.
            if (AllowManualAssignment == EntryMode.ManualOrDownload)
            {
                var permission = promptBox.Prompt(PromptBoxTypes.FTARestricted, true);
                if (!permission)
                {
                    AllowManualAssignment = EntryMode.Download;
                }
            }

            // This will re-evaluate assign button visibility
            SelectedAwardAssignment = this.SelectedAwardAssignment;
        }

        /// <summary>
        /// This parameterless overload lets a plain DelegateCommand bind to the handler. It
        /// forwards with confirmation not suppressed.
        /// </summary>
        public void onUploadAssignments()
        {
            onUploadAssignments(false);
        }

        public void onUploadAssignments(bool supressConfirmation = false)
        {
        }

        public void onShowAwardName()
        {
            if (SelectedAwardAssignment != null)
            {
                // RevealWinner false tells the controller to show only the award, identified by
                // its id and series, without the winner.
                var message = new AudienceShowAwardAssignment
                {
                    RALVIDORAwardId = SelectedAwardAssignment.RALVIDORAwardId,
                    Series = SelectedAwardAssignment.Series,
                    RevealWinner = false,
                };

                controller.AudienceShowAwardAssignment(message);

                // Update Button Colour
                LoadNextAwardFCUIButtonStyle = CanLoadNextAward ? CanRevealToAudience ? FCUIButtonStyleType.PrimaryFlow : FCUIButtonStyleType.AlternateFlow : FCUIButtonStyleType.ExceptionFlow;
                DisplayAwardFCUIButtonStyle = FCUIButtonStyleType.PrimaryFlow;
                // Once the name is showing, the reveal button is styled as available only if a
                // winner is already known.
                RevealAwardFCUIButtonStyle = CanRevealToAudience ? FCUIButtonStyleType.AlternateFlow : FCUIButtonStyleType.ExceptionFlow;
            }
            else
            {
                messageBox.ShowMessage("No Award Selected", "No Award Selected", MessageBoxButton.OK);
            }
        }

        public void onRevealAwardWinner()
        {
            // Confirmation is asked before the selection is checked, so with no award selected the
            // user confirms first and only then sees "No Award Selected".
            if (messageBox.ShowAreYouSure("You are about to reveal the winner to the crowd on the Audience Display. Proceed?"))
            {
                if (SelectedAwardAssignment != null)
                {
                    var message = new AudienceShowAwardAssignment
                    {
                        RALVIDORAwardId = SelectedAwardAssignment.RALVIDORAwardId,
                        Series = SelectedAwardAssignment.Series,
                        RevealWinner = true,
                    };

                    controller.AudienceShowAwardAssignment(message);

                    // Update Button Colour
                    LoadNextAwardFCUIButtonStyle = CanLoadNextAward ? CanRevealToAudience ? FCUIButtonStyleType.PrimaryFlow : FCUIButtonStyleType.AlternateFlow : FCUIButtonStyleType.ExceptionFlow;
                    DisplayAwardFCUIButtonStyle = FCUIButtonStyleType.PrimaryFlow;
                    // After a reveal, the reveal style is set to ExceptionFlow, the same style the
                    // selection setter gives it.
                    RevealAwardFCUIButtonStyle = FCUIButtonStyleType.ExceptionFlow;
                }
                else
                {
                    messageBox.ShowMessage("No Award Selected", "No Award Selected", MessageBoxButton.OK);
                }
            }
        }

        public void onToggleStealthMode()
        {
        }

        public void onToggleAwardSet()
        {
            // Recomputes only the filtered display from the current in-memory assignments, without
            // querying the database again.
            UpdateLocalAwardAssignments(false);
        }

        public void onLoadNextAward()
        {
            if (this.CanLoadNextAward)
            {
                // SelectedIndex -1 (its initial value) or an empty selection starts at the first
                // row instead of advancing. SelectedAwardAssignment is assumed to follow
                // SelectedIndex through binding, which is how the setter's flag updates run.
                if (SelectedIndex == -1 || SelectedAwardAssignment == null)
                {
                    SelectedIndex = 0;
                    return;
                }
                else
                {
                    // No bound check is made here; CanLoadNextAward, which the selection setter
                    // sets false on the last row, is the only guard.
                    SelectedIndex++;
                }
            }
        }

        public void calculateDistrictPointsAwardsAsync(Guid RALVIDORTeamId)
        {
            bool calcSuccessful = false;

            // The scheduler is captured before the task starts, so this must be called on the UI
            // thread for the error message below to show there.
            var scheduler = TaskScheduler.FromCurrentSynchronizationContext();

            // The calculation runs on the thread pool and that thread blocks until the
            // controller's task finishes. If the task faults, Wait throws, calcSuccessful stays
            // false, and the continuation still runs because it uses TaskContinuationOptions.None.
            Task.Factory.StartNew(() =>
            {
                var calcTask = controller.CalculateDistrictPointsAwardAssignments(RALVIDORTeamId);
                // WAIT!!!
                calcTask.Wait();
                calcSuccessful = calcTask.Result;

            }).ContinueWith(antecedent =>
            {
                // Only a false result, or a failure that left the flag false, produces a message;
                // a successful run is silent.
                if (!calcSuccessful)
                {
                    messageBox.ShowError("District Points Calculation", new RALVIDORException($"There was an issue calculating district points (Team {RALVIDORTeamId})."));
                }
            }, CancellationToken.None,
                TaskContinuationOptions.None,
                scheduler);

        }

        public List<AwardNomineeModel> NomineesChairmans
        {
            get
            {
                return nomChairmans;
            }

            set
            {
                SetProperty(ref nomChairmans, value);
            }
        }
        private List<AwardNomineeModel> nomChairmans = new List<AwardNomineeModel>();

        public List<AwardNomineeModel> NomineesDeansList
        {
            get
            {
                return nomDeansList;
            }

            set
            {
                SetProperty(ref nomDeansList, value);
            }
        }
        private List<AwardNomineeModel> nomDeansList = new List<AwardNomineeModel>();

        public List<AwardNomineeModel> NomineesWoodieFlowers
        {
            get
            {
                return nomWoodieFlowers;
            }

            set
            {
                // After a new nominee list is stored, the current winning id is assigned back to
                // itself, which runs that setter's loop again and marks the winner in the new
                // list.
                SetProperty(ref nomWoodieFlowers, value);
                // grab just a copy
                var tempCacheOfId = WoodieFlowersWinningAppId;
                // set back
                WoodieFlowersWinningAppId = tempCacheOfId;
            }
        }
        private List<AwardNomineeModel> nomWoodieFlowers = new List<AwardNomineeModel>();

        public int WoodieFlowersWinningAppId
        {
            get
            {
                return woodieFlowersWinningAppId;
            }
            set
            {
                // A value of 0 marks nobody. Any other value sets Winner on every nominee whose
                // ItAwardId matches it. Flags set on nominees by earlier values are not cleared.
                if (value != 0)
                {
                    foreach (AwardNomineeModel an in NomineesWoodieFlowers)
                    {
                        if (value == an.ItAwardId)
                        {
                            an.Winner = true;
                        }
                    }
                }
                SetProperty(ref woodieFlowersWinningAppId, value);
            }
        }
        public int woodieFlowersWinningAppId = 0;

        /// <summary>
        /// Bound without a can-execute check. The command parameter must be an
        /// AwardAssignmentsEventWizardModel, whose IsPublic has already been changed by the toggle
        /// and is saved here as the award's export status.
        /// </summary>
        private void onPublicToggled(object param)
        {
            var award = (AwardAssignmentsEventWizardModel)param;
            service.UpdateAwardExportStatus(award.RALVIDOREventId, award.RALVIDORAwardId, award.Series, award.IsPublic);

            // District points are recalculated only for awards tied to a team; person-only awards
            // just save their status.
            if (award.RALVIDORTeamId.HasValue)
            {
                calculateDistrictPointsAwardsAsync(award.RALVIDORTeamId.Value);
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
        private Guid ralvidorEventId;

        public TournamentType TournamentType
        {
            get { return tournamentType; }
            set { SetProperty(ref tournamentType, value); }
        }
        private TournamentType tournamentType;

        public void UpdateLocalAwardAssignments(bool refreshFromDb)
        {
            // Passing true re-queries the service and replaces AwardAssignments with new wrapper
            // objects, so any reference held to an old item stops being part of the list.
            if (refreshFromDb)
            {
                ObservableCollection<AwardAssignmentsEventWizardModel> lcAwardAssignments = new ObservableCollection<AwardAssignmentsEventWizardModel>();
                // This will re-query the award assignment table
                foreach (var award in this.service.ViewAwardAssignments())
                {
                    var evwizAward = new AwardAssignmentsEventWizardModel(messageBox, award);
                    lcAwardAssignments.Add(evwizAward);
                }
                AwardAssignments = lcAwardAssignments;
            }

            // The underlying assignment collection is updated with any value changes as they
            // are made - therefore it is always up-to-date
            ObservableCollection<AwardAssignmentsEventWizardModel> localDisplayCollection = new ObservableCollection<AwardAssignmentsEventWizardModel>();

            // For each award assignment, filter for the 'display awards' flag and the selected DAY
            foreach (var assignment in AwardAssignments)
            {
                // AllAwards keeps every assignment. TodayOnly keeps only those whose Day equals
                // AwardDay; for example, with three assignments where one matches AwardDay, the
                // display collection holds one. Any other DisplayMode value keeps none.
                if ((DisplayMode == DayDisplayMode.AllAwards) ||
                   (DisplayMode == DayDisplayMode.TodayOnly && assignment.Day == AwardDay))
                {
                    localDisplayCollection.Add(assignment);
                }
            }

            // The display collection is replaced as a whole rather than edited in place, so
            // bindings see a single property change.
            AwardAssignmentsDisplay = localDisplayCollection;
        }
        public void UpdateLocalAwardAssignmentJudges()
        {
            // Judge assignments are wrapped the same way as the main list but kept in a separate
            // collection, which onProcessJudgeAssignments checks and collation passes to the
            // controller.
            ObservableCollection<AwardAssignmentsEventWizardModel> lcAwardAssignments = new ObservableCollection<AwardAssignmentsEventWizardModel>();
            // This will re-query the award assignment table
            var awardAssignJudges = this.service.ViewJudgeAwardAssignments();
            foreach (var award in awardAssignJudges)
            {
                var evwizAward = new AwardAssignmentsEventWizardModel(messageBox, award);
                lcAwardAssignments.Add(evwizAward);
            }
            AwardAssignmentJudges = lcAwardAssignments;
        }

        public ObservableCollection<AwardAssignmentsEventWizardModel> AwardAssignments
        {
            get
            {
                return awardAssignments;
            }

            set
            {
                SetProperty(ref awardAssignments, value);
            }
        }
        private ObservableCollection<AwardAssignmentsEventWizardModel> awardAssignments;

        public ObservableCollection<AwardAssignmentsEventWizardModel> AwardAssignmentsDisplay
        {
            get
            {
                return awardAssignmentsDisplay;
            }

            set
            {
                SetProperty(ref awardAssignmentsDisplay, value);
            }
        }
        private ObservableCollection<AwardAssignmentsEventWizardModel> awardAssignmentsDisplay;

        public ObservableCollection<AwardAssignmentsEventWizardModel> AwardAssignmentJudges
        {
            get
            {
                return awardAssignmentJudges;
            }

            set
            {
                SetProperty(ref awardAssignmentJudges, value);
            }
        }
        private ObservableCollection<AwardAssignmentsEventWizardModel> awardAssignmentJudges;

        public AwardAssignmentsEventWizardModel SelectedAwardAssignment
        {
            get
            {
                return selectedAwardAssignment;
            }
            set
            {
                SetProperty(ref selectedAwardAssignment, value);

                // The flags are first reset to their defaults and then raised only by the checks
                // below, so no value carries over from the previous selection.
                CanRevealToAudience = false;
                CanDisplayAward = true;
                AssignButtonVis = false;

                // AwardAssignments must be non-null here. For example, with 5 assignments
                // SelectedIndex 4 gives false and 2 gives true. SelectedIndex -1 gives true unless
                // the list has no items.
                CanLoadNextAward = this.SelectedIndex != AwardAssignments.Count() - 1;

                if (value != null)
                {
                    // The assign button needs both the award's own AllowManualEntry and the
                    // view-wide ManualOrDownload mode.
                    if (value.AllowManualEntry && this.AllowManualAssignment == EntryMode.ManualOrDownload)
                    {
                        AssignButtonVis = true;
                    }

                    // A winner counts as known if the award has a team number or a non-empty first
                    // name; the last name is not checked here.
                    if (value.TeamNumber.HasValue || !string.IsNullOrEmpty(value.PersonFirstName))
                    {
                        CanRevealToAudience = true;
                    }
                }

                // Update Button Colour
                LoadNextAwardFCUIButtonStyle = CanLoadNextAward ? CanRevealToAudience ? FCUIButtonStyleType.PrimaryFlow : FCUIButtonStyleType.AlternateFlow : FCUIButtonStyleType.ExceptionFlow;
                // With a winner known, the display button drops to AlternateFlow; with none, it is
                // PrimaryFlow. Reveal always starts as ExceptionFlow until the name has been
                // shown.
                DisplayAwardFCUIButtonStyle = CanRevealToAudience ? FCUIButtonStyleType.AlternateFlow : FCUIButtonStyleType.PrimaryFlow;
                RevealAwardFCUIButtonStyle = FCUIButtonStyleType.ExceptionFlow;
            }
        }
        private AwardAssignmentsEventWizardModel selectedAwardAssignment;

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
        private List<AwardEligibilityResultModel> eligibilityForThisEvent;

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
        private List<AwardEligibilityAwardModel> eligibilityAllAwardInfo;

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
        private List<AwardEligibilityTeamModel> eligibilityAllTeams;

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
        private int seasonStartingRookieNumber;

        /// <summary>
        /// Computed on each read from the current AwardAssignments and passed to the editor as the
        /// awards already given to teams at this event. Each entry copies the award, event and team
        /// ids of an assignment that has a team.
        /// </summary>
        private List<AwardEligibilityAwardAssignmentModel> EligibilityAwardsThisEvent
        {
            get
            {
                List<AwardEligibilityAwardAssignmentModel> awards = new List<AwardEligibilityAwardAssignmentModel>();
                foreach (var award in AwardAssignments.Where(x => x.RALVIDORTeamId.HasValue))
                {
                    if (award.RALVIDORTeamId.HasValue)
                    {
                        awards.Add(new AwardEligibilityAwardAssignmentModel { RALVIDORAwardId = award.RALVIDORAwardId, RALVIDOREventId = award.RALVIDOREventId, RALVIDORTeamId = award.RALVIDORTeamId.Value });
                    }
                }
                return awards;
            }
        }

        /// <summary>
        /// Called by the editor to write its result into the matching in-memory row. Single
        /// requires exactly one row with this award id and series and throws on zero or several
        /// matches.
        /// </summary>
        public void UpdateUnderlying(Guid RALVIDORAwardId, int series, int? teamNumber, string firstName, string lastName, string script, bool fromJudges = false)
        {
            var local = AwardAssignments.Single(x => x.RALVIDORAwardId == RALVIDORAwardId && x.Series == series);
            local.PersonFirstName = firstName;
            local.PersonLastName = lastName;
            local.TeamNumber = teamNumber;
            local.Script = script;
            local.ReceivedFromJudges = fromJudges;

            if (teamNumber.HasValue)
            {
                // The event's own team list is tried first. Only when the number is not found
                // there is the service asked, which covers teams outside the event.
                var eventTeam = EventTeamList.SingleOrDefault(x => x.TeamNumber == teamNumber);
                if (eventTeam == null)
                {
                    eventTeam = service.GetTeamFromNumber(teamNumber.Value);
                }
                local.TeamName = eventTeam.TeamNameShort;
                local.RALVIDORTeamId = eventTeam.RALVIDORTeamId;
            }
            else
            {
                local.TeamName = null;
                local.TeamNumber = null;
                local.RALVIDORTeamId = null;
            }

            // && binds tighter than ||, so this reads as "team number, or both first and last
            // name". For example, no team with first "A" and last "" gives false.
            // CanRevealToAudience is only ever raised here and never lowered.
            if (teamNumber.HasValue || !string.IsNullOrEmpty(firstName) && !string.IsNullOrEmpty(lastName))
            {
                CanRevealToAudience = true;
            }
        }

        public bool AssignButtonVis
        {
            get
            {
                return assignButtonVis;
            }
            set
            {
                SetProperty(ref assignButtonVis, value);
            }
        }
        private bool assignButtonVis;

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
        private List<Team> eventTeamList;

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
        /// <summary>
        /// -1 means no row is selected; onLoadNextAward treats it as "start at row 0".
        /// </summary>
        private int selectedIndex = -1;

        public bool StealthModeEnabled
        {
            get
            {
                return stealthModeEnabled;
            }

            set
            {
                SetProperty(ref stealthModeEnabled, value);
            }
        }
        /// <summary>
        /// Starts true, and collation turns it back on if it is off.
        /// </summary>
        private bool stealthModeEnabled = true;

        private bool AwardIsForPerson
        {
            get
            {
                // Dereferences SelectedAwardAssignment, so callers must first make sure a
                // selection exists.
                return this.SelectedAwardAssignment.Type == Common.Base.Enums.AwardType.ForPerson;
            }
        }

        public EntryMode AllowManualAssignment
        {
            get
            {
                return allowManualAssignment;
            }
            set
            {
                SetProperty(ref allowManualAssignment, value);
            }
        }
        /// <summary>
        /// Starts in Download, so manual assignment stays off until onEntryModeChanged's prompt
        /// grants permission.
        /// </summary>
        private EntryMode allowManualAssignment = EntryMode.Download;

        public AwardDayType AwardDay
        {
            get
            {
                return awardDay;
            }
            set
            {
                SetProperty(ref awardDay, value);
            }
        }
        private AwardDayType awardDay;

        public DayDisplayMode DisplayMode
        {
            get
            {
                return displayMode;
            }
            set
            {
                SetProperty(ref displayMode, value);
            }
        }
        /// <summary>
        /// Starts by showing only the awards for the current AwardDay.
        /// </summary>
        private DayDisplayMode displayMode = DayDisplayMode.TodayOnly;

        private bool CanClickButtons()
        {
            return true;
        }

        public bool CanRevealToAudience
        {
            get
            {
                return canRevealToAudience;
            }

            set
            {
                SetProperty(ref canRevealToAudience, value);
            }
        }
        private bool canRevealToAudience;

        public bool CanDisplayAward
        {
            get
            {
                return canDisplayAward;
            }

            set
            {
                SetProperty(ref canDisplayAward, value);
            }
        }
        private bool canDisplayAward;

        public bool CanLoadNextAward
        {
            get
            {
                return canLoadNextAward;
            }
            set
            {
                SetProperty(ref canLoadNextAward, value);
            }
        }
        private bool canLoadNextAward = true;

        public bool CanProcessJudgeAssignments
        {
            get
            {
                return canProcessJudgeAssignments;
            }

            set
            {
                SetProperty(ref canProcessJudgeAssignments, value);
            }
        }
        private bool canProcessJudgeAssignments;


        public AwardAssignmentViewModel(EventWizard.Module.Interfaces.IEventWizardController controllerParam,
            IEventWizardDataService serviceParam,
            IRegionManager regionManagerParam,
            IMessageBoxService messageBoxParam,
            IPromptBoxService promptBoxParam,
            ILifetimeScope parentScopeParam,
            ILogger<AwardAssignmentViewModel> loggerParam)
        {
            this.controller = controllerParam;
            this.service = serviceParam;
            this.regionManager = regionManagerParam;
            this.messageBox = messageBoxParam;
            this.promptBox = promptBoxParam;
            this.parentScope = parentScopeParam;
            this.logger = loggerParam;

            // No assignment is selected yet, so the assign button starts hidden.
            AssignButtonVis = false;

            // All commands except TogglePublic use CanClickButtons, which always returns true, so
            // their enabled state is never re-evaluated.
            this.OnAwardsMode = new DelegateCommand(this.onAwardsMode, this.CanClickButtons);
            this.OnShowAwardName = new DelegateCommand(this.onShowAwardName, this.CanClickButtons);
            this.OnRevealAwardWinner = new DelegateCommand(this.onRevealAwardWinner, this.CanClickButtons);
            this.OnAssignAward = new DelegateCommand(this.onAssignAward, this.CanClickButtons);
            this.OnDuplicateAward = new DelegateCommand(this.onDuplicateAward, this.CanClickButtons);
            this.OnUploadAssignments = new DelegateCommand(this.onUploadAssignments, this.CanClickButtons);
            this.OnProcessJudgeAssignments = new DelegateCommand(this.onProcessJudgeAssignments, this.CanClickButtons);
            // This one command takes the clicked row as its parameter, which onPublicToggled casts
            // back to the row type.
            this.TogglePublic = new DelegateCommand<Object>(onPublicToggled);
            this.OnUploadAssignments = new DelegateCommand(this.onUploadAssignments, this.CanClickButtons);
            this.OnToggleStealthMode = new DelegateCommand(this.onToggleStealthMode, this.CanClickButtons);
            this.OnToggleAwardSet = new DelegateCommand(this.onToggleAwardSet, this.CanClickButtons);
            this.OnLoadNextAward = new DelegateCommand(this.onLoadNextAward, this.CanClickButtons);
            this.OnEntryModeChanged = new DelegateCommand(this.onEntryModeChanged, this.CanClickButtons);
        }
    }
}
