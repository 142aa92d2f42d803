/*
 * View model for the alliance-selection step of an event wizard. It keeps an editable collection
 * of alliances, each with a captain, a round 1, a round 2 and a round 3 (or backup) slot, and it
 * mirrors every placement into the data service, a hub broadcast and two lists of teams still
 * available. Typed text goes first through onTeamNumberChanged, which parses it and flags unknown
 * teams. It then goes through onTeamNumberLostFocus, which compares each slot's typed number with
 * its Hold value (the last committed team) and routes to remove, switch or new assignment.
 * newAllianceAssignment first vacates any slot that held the team, and when a captain leaves a
 * middle alliance it shifts later captains up one alliance. In alternate-replacement mode, onSave
 * instead promotes a typed backup into the checked slot, and onUndoBackupClicked reverses that;
 * the Hold fields, the ranking lists and CompetingTeams are the shared state all these paths must
 * keep in step.
 */
using System;
using Prism.Mvvm;
using Prism.Commands;
using RALVIDOR.EventWizard.Module.Interfaces;
using RALVIDOR.Contract;
using System.Collections.Generic;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.DataModel.TablesV1;
using System.Collections.ObjectModel;
using RALVIDOR.Contract.Interfaces;
using System.Linq.Expressions;
using System.Linq;
using RALVIDOR.Common.Base;
using System.Windows;
using System.Windows.Input;
using RALVIDOR.Base.Enums;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using System.Threading;
using System.Threading.Tasks;
using RALVIDOR.Common.Infrastructure;

namespace RALVIDOR.EventWizard.Module.ViewModels
{
    public class AllianceSelectionViewModel : BindableBase
    {
        #region Constructor/Destructor/IL
        /// <summary>
        /// The injected collaborators are stored once here and never replaced. Every handler below
        /// reaches storage, dialogs, the hub and logging through them.
        /// </summary>
        private IEventWizardController controller;
        private IEventWizardDataService service;
        private IMessageBoxService messageBox;
        private IPromptBoxService promptBox;
        private IInfrastructureHubClient hubClient;
        private ILogger logger;

        public AllianceSelectionViewModel(IEventWizardController controllerParam, IEventWizardDataService serviceParam, IMessageBoxService messageBoxParam, IPromptBoxService promptBoxParam,
            IInfrastructureHubClient hubClientParam, ILogger<AllianceSelectionViewModel> loggerParam)
        {
            controller = controllerParam;
            service = serviceParam;
            messageBox = messageBoxParam;
            promptBox = promptBoxParam;
            hubClient = hubClientParam;
            logger = loggerParam;

            // Every can-execute delegate returns true, so the commands never disable their
            // buttons. Parameterised commands cast their argument straight to
            // AllianceSelectionEventWizardModel, so any other parameter type throws
            // InvalidCastException.
            this.OnClearAlliances = new DelegateCommand(this.onClearAlliances, this.CanClickButtons);
            this.OnSave = new DelegateCommand(this.onSave, this.CanClickButtons);
            this.OnTeamNumberChanged = new DelegateCommand<object>(this.onTeamNumberChanged, this.CanButtonClick);
            this.OnTeamNumberLostFocus = new DelegateCommand<object>(this.onTeamNumberLostFocus, this.CanButtonClick);
            this.OnUndoBackup = new DelegateCommand<object>(this.onUndoBackupClicked, this.CanButtonClick);
            this.OnSubstitutionSelectionChangedCaptain = new DelegateCommand<object>(this.onSubstitutionSelectionChangedCaptain, this.CanButtonClick);
            this.OnSubstitutionSelectionChangedRound1 = new DelegateCommand<object>(this.onSubstitutionSelectionChangedRound1, this.CanButtonClick);
            this.OnSubstitutionSelectionChangedRound2 = new DelegateCommand<object>(this.onSubstitutionSelectionChangedRound2, this.CanButtonClick);
            this.OnAwardsMode = new DelegateCommand(this.onAwardsMode, this.CanClickButtons);

            HubClientConnected();
        }

        private void HubClientClosed(Exception obj)
        {
        }

        private void HubClientConnected()
        {
        }

        #endregion // Constructor/Destructor/IL

        #region Commands

        public ICommand OnClearAlliances { get; private set; }
        public ICommand OnSave { get; private set; }
        public ICommand OnUndoBackup { get; private set; }
        public ICommand OnTeamNumberChanged { get; private set; }
        public ICommand OnTeamNumberLostFocus { get; private set; }
        public ICommand OnSubstitutionSelectionChangedCaptain { get; private set; }
        public ICommand OnSubstitutionSelectionChangedRound1 { get; private set; }
        public ICommand OnSubstitutionSelectionChangedRound2 { get; private set; }
        public ICommand OnAwardsMode { get; private set; }

        /// <summary>
        /// Clears every alliance in storage after confirmation, returns each committed team to the
        /// ranking lists, then rebuilds the rows from what the service now reports.
        /// </summary>
        public void onClearAlliances()
        {
            // Nothing is touched unless the user confirms.
            if (this.messageBox.ShowAreYouSure("Are you sure you would like to clear all alliances? This cannot be undone."))
            {
                this.service.ClearAlliances();
                // The Hold values are used, not the typed numbers, because only committed teams
                // were taken out of the rankings. Re-adding a number that was typed but never
                // committed would put a second copy into the lists.
                foreach (AllianceSelectionEventWizardModel selected in this.AllAlliances)
                {
                    if (selected.CaptainTeamNumberHold != null) { this.updateRankingsList((int)selected.CaptainTeamNumberHold, false); }
                    if (selected.Round1TeamNumberHold != null) { this.updateRankingsList((int)selected.Round1TeamNumberHold, false); }
                    if (selected.Round2TeamNumberHold != null) { this.updateRankingsList((int)selected.Round2TeamNumberHold, false); }
                    if (selected.Round3TeamNumberHold != null) { this.updateRankingsList((int)selected.Round3TeamNumberHold, false); }
                }
                // Fresh row models are built from the service instead of blanking the old ones in
                // place. Assigning AllAlliances raises the change notification through
                // SetProperty, so the grid rebinds.
                ObservableCollection<AllianceSelectionEventWizardModel> newAlliances = new ObservableCollection<AllianceSelectionEventWizardModel>();
                foreach (AllianceSelectionEventWizard asew in this.service.GetAllAlliances())
                {
                    AllianceSelectionEventWizardModel asem = new AllianceSelectionEventWizardModel(asew);
                    asem.SubstituteButtonEnabled = false;

                    // Round 3 stays locked in ThreeTeamWithBackups, matching
                    // onTeamNumberLostFocus, which never commits round-3 edits in that mode; every
                    // other type opens it.
                    if (this.AllianceSelection == AllianceSelectionType.ThreeTeamWithBackups)
                    {
                        asem.Round3Enabled = false;
                    }
                    else
                    {
                        asem.Round3Enabled = true;
                    }
                    
                    newAlliances.Add(asem);
                }
                AllAlliances = newAlliances;
            }


        }

        /// <summary>
        /// Outside replacement mode, saving only starts the background district-points calculation,
        /// because slot assignments are already persisted one by one on lost focus. In replacement
        /// mode it applies each pending backup substitution.
        /// </summary>
        public void onSave()
        {
            if (!InAlternateReplacementMode)
            {
                //Old/InitialWizard Alliance Selection Save
                this.calculateDistrictPointsAlliancesAsync();
            }
            else
            {
                //Alternates Alliance Selection Save
                bool eligibility = false;
                // Only rows whose typed backup differs from the committed one are candidates. For
                // example, hold null with typed 1234 is a candidate, while hold 1234 with typed
                // 1234 is skipped, so a substitution already applied is not repeated.
                foreach (AllianceSelectionEventWizardModel asem in AllAlliances.Where(x => x.Round3TeamNumberHold != x.Round3TeamNumber))
                {
                    // A candidate needs a typed backup and one checked substitute slot. Otherwise
                    // it is passed over without a message and does not count as eligible.
                    if (asem.Round3TeamNumber != null)
                    {
                        //Someone indeed substituted an alternate
                        if (asem.CaptainSubstituteChecked == true || asem.Round1SubstituteChecked == true || asem.Round2SubstituteChecked == true)
                        {
                            //The alternate had a substitute selected
                            if (AllAlliances.SingleOrDefault(x => x.CaptainTeamNumberHold == asem.Round3TeamNumber || x.Round1TeamNumberHold == asem.Round3TeamNumber || x.Round2TeamNumberHold == asem.Round3TeamNumber || x.Round3TeamNumberHold == asem.Round3TeamNumber) != null)
                            {
                                //The alternate is already on an alliance - refuse it
                                this.messageBox.ShowWarning(String.Format("Cannot perform the substitution on Alliance {0} because the backup team is already on another alliance.", asem.Number), MessageBoxButton.OK);
                            }
                            else
                            {
                                //The alternate is eligble for a promotion
                                //We now have the team being substituted and the substitute

                                int? replaceTeamNumber = null;
                                // Slots are tried in the order captain, round 1, round 2. The
                                // selection handlers keep a single box checked, so normally
                                // exactly one branch matches.
                                AllianceParticipantType participant = AllianceParticipantType.None;

                                if (asem.CaptainSubstituteChecked == true)
                                {
                                    //Original party to be subbed in is the captain
                                    replaceTeamNumber = asem.CaptainTeamNumber;
                                    participant = AllianceParticipantType.Captain;
                                }
                                else if (asem.Round1SubstituteChecked == true)
                                {
                                    replaceTeamNumber = asem.Round1TeamNumber;
                                    participant = AllianceParticipantType.Round1;
                                }
                                else if (asem.Round2SubstituteChecked == true)
                                {
                                    replaceTeamNumber = asem.Round2TeamNumber;
                                    participant = AllianceParticipantType.Round2;
                                }

                                // If the user declines, nothing is written, yet eligibility is
                                // still set below, so the "no eligible" warning is not shown for
                                // this save.
                                if (this.messageBox.ShowAreYouSure((String.Format("Are you sure you would like to substitute Team {0} for Team {1}? This cannot be undone.", asem.Round3TeamNumber, replaceTeamNumber))))
                                {
                                    // The substitution is persisted first, then the backup leaves
                                    // the rankings, then it is committed to Round3TeamNumberHold.
                                    // That last step makes a second save skip this row through the
                                    // filter above.
                                    this.service.DoNewAlternateSubstitution(asem.Number, participant, (int)asem.Round3TeamNumber);
                                    this.updateRankingsList((int)asem.Round3TeamNumber, true);
                                    asem.Round3TeamNumberHold = asem.Round3TeamNumber;

                                    // Locks the row and shows the undo button, which leads to
                                    // onUndoBackupClicked, the only way to reverse the
                                    // substitution.
                                    asem.Round3Enabled = false;
                                    asem.SubstituteButtonEnabled = false;
                                    asem.ShowUndoSubstitution = true;
                                    this.messageBox.ShowSuccess("Alliance Updated", asem.Name + " Updated");

                                }
                                eligibility = true;//Yay - someone substituted in correctly :)
                            }

                        }
                    }
                }

                // Reached when no candidate passed every check, including the case where no row
                // differed at all.
                if (!eligibility)
                {
                    //If we get here - then no alternates were ready to be substituted in - we should let the user know no change was saved because of this... :)
                    this.messageBox.ShowWarning("No Eligible Substitutions Found", MessageBoxButton.OK);
                }
                // The match-play participant cache is reloaded after every replacement-mode save,
                // even when nothing was substituted.
                controller.doReloadMatchPlayParticipantCache();
            }
        }

        /// <summary>
        /// Reverses one alliance's backup substitution behind two gates: an are-you-sure box and a
        /// prompt of type FTARestricted. Declining either one leaves the row and storage untouched.
        /// </summary>
        public void onUndoBackupClicked(object param)
        {
            AllianceSelectionEventWizardModel asem = (AllianceSelectionEventWizardModel)param;

            if (this.messageBox.ShowAreYouSure("Are you sure you want to undo the backup robot for " + asem.Name + "?"))
            {
                if (this.promptBox.Prompt(PromptBoxTypes.FTARestricted, true))
                {
                    // A failure anywhere in the block, including the service call, is shown as an
                    // error, and the row fields are only reset after the service and ranking steps
                    // succeed.
                    try
                    {
                        this.service.UndoAlternateSubstitution(asem.Number);
                        // The released backup goes back into both ranking lists. Casting a null
                        // Round3TeamNumberHold throws InvalidOperationException, which the catch
                        // below reports.
                        this.updateRankingsList((int)asem.Round3TeamNumberHold, false);

                        // Every round-3 field is reset and the row re-opened, so a different
                        // backup can be typed and saved again.
                        asem.ShowUndoSubstitution = false;
                        asem.Round3TeamNumberHold = null;
                        asem.Round3TeamNumberRaw = null;
                        asem.Round3TeamNumber = null;
                        asem.Round3Enabled = true;
                        asem.SubstituteButtonEnabled = true;
                        this.messageBox.ShowSuccess("Alliance Updated", asem.Name + " Updated");
                    }
                    catch (Exception ex)
                    {
                        this.messageBox.ShowError("Unable to Undo Backup Robot", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on each edit of a row and turns the raw text of all four slots into typed numbers
        /// plus a not-found flag per slot. It persists nothing; committing is left to
        /// onTeamNumberLostFocus.
        /// </summary>
        public void onTeamNumberChanged(object param)
        {
            AllianceSelectionEventWizardModel asem = (AllianceSelectionEventWizardModel)param;

            int captainTry;
            // TryParse sets captainTry to 0 when the text is not a whole number, so a failed parse
            // still feeds the team lookup below with 0. The typed number is rewritten only when
            // parsing succeeds and the value differs.
            if (Int32.TryParse(asem.CaptainTeamNumberRaw, out captainTry))
            {
                //If the captian team number is an int (no letters) - set the property
                if (captainTry != asem.CaptainTeamNumber)
                {
                    asem.CaptainTeamNumber = captainTry;
                }
            }
            int round1Try;
            if (Int32.TryParse(asem.Round1TeamNumberRaw, out round1Try))
            {
                //If the round1 team number is an int (no letters) - set the property
                if (round1Try != asem.Round1TeamNumber)
                {
                    asem.Round1TeamNumber = round1Try;
                }
            }
            int round2Try;
            if (Int32.TryParse(asem.Round2TeamNumberRaw, out round2Try))
            {
                //If the round2 team number is an int (no letters) - set the property
                if (round2Try != asem.Round2TeamNumber)
                {
                    asem.Round2TeamNumber = round2Try;
                }
            }
            int round3Try;
            if (Int32.TryParse(asem.Round3TeamNumberRaw, out round3Try))
            {
                //If the round3 team number is an int (no letters) - set the property
                if (round3Try != asem.Round3TeamNumber)
                {
                    asem.Round3TeamNumber = round3Try;
                }
            }

            // SingleOrDefault yields null when no competing team has that number and throws if two
            // teams share it.
            Team captainTeam = this.CompetingTeams.Where(t => t.TeamNumber == captainTry).SingleOrDefault();
            Team round1Team = this.CompetingTeams.Where(t => t.TeamNumber == round1Try).SingleOrDefault();
            Team round2Team = this.CompetingTeams.Where(t => t.TeamNumber == round2Try).SingleOrDefault();
            Team round3Team = this.CompetingTeams.Where(t => t.TeamNumber == round3Try).SingleOrDefault();

            // Raw "254" with no team 254 competing sets the flag and nulls the number. Raw "25x"
            // parses to 0 and, unless some team is numbered 0, is flagged the same way. Empty text
            // clears the flag and leaves the number as it was.
            if (captainTeam == null && !String.IsNullOrEmpty(asem.CaptainTeamNumberRaw))
            {
                //No team found via the team number typed in - we're going to use the Team Name Flag
                asem.CaptainFlag = true;
                asem.CaptainTeamNumber = null;
            }
            else
            {
                asem.CaptainFlag = false;
            }

            if (round1Team == null && !String.IsNullOrEmpty(asem.Round1TeamNumberRaw))
            {
                //No team found via the team number typed in - we're going to use the Team Name Flag
                asem.Round1Flag = true;
                asem.Round1TeamNumber = null;
            }
            else
            {
                asem.Round1Flag = false;
            }

            if (round2Team == null && !String.IsNullOrEmpty(asem.Round2TeamNumberRaw))
            {
                //No team found via the team number typed in - we're going to use the Team Name Flag
                asem.Round2Flag = true;
                asem.Round2TeamNumber = null;
            }
            else
            {
                asem.Round2Flag = false;
            }

            if (round3Team == null && !String.IsNullOrEmpty(asem.Round3TeamNumberRaw))
            {
                //No team found via the team number typed in - we're going to use the Team Name Flag
                asem.Round3Flag = true;
                asem.Round3TeamNumber = null;
            }
            else
            {
                asem.Round3Flag = false;
            }

            // A 0 never stands for a team. Raw "0" parses to 0, and whether or not the flag branch
            // already nulled it, this step ends with null, so the slot reads as empty.
            if (asem.CaptainTeamNumber == 0)
            {
                //Captain Team Number is 0 - no alliance participant
                asem.CaptainTeamNumber = null;
            }

            if (asem.Round1TeamNumber == 0)
            {
                //Round1 is 0 - no alliance participant
                asem.Round1TeamNumber = null;
            }

            if (asem.Round2TeamNumber == 0)
            {
                //Round2 is 0 - no alliance participant
                asem.Round2TeamNumber = null;

            }

            if (asem.Round3TeamNumber == 0)
            {
                //Round3 is 0 - no alliance participant
                asem.Round3TeamNumber = null;
            }

        }

        /// <summary>
        /// Commits at most one slot per call: the first whose typed number differs from its Hold,
        /// checked in the order captain, round 1, round 2, round 3. A second changed slot waits for
        /// a later lost-focus event, and round-3 edits are committed only when the selection type
        /// is not ThreeTeamWithBackups.
        /// </summary>
        public void onTeamNumberLostFocus(object param)
        {
            AllianceSelectionEventWizardModel asem = (AllianceSelectionEventWizardModel)param;

            // Each slot uses three cases. Typed empty but held means remove; both set and
            // different means switch; otherwise the hold was null and a new team was typed, so it
            // is a new assignment. For example, hold 118 with typed 254 calls
            // switchAllianceAssignment with 118 out and 254 in.
            if (asem.CaptainTeamNumber != asem.CaptainTeamNumberHold)
            {
                //The team number is different
                if (asem.CaptainTeamNumber == null && asem.CaptainTeamNumberHold != null)
                {
                    //Number is now empty, and was not empty before
                    removeTeamFromAllianceAssignment(asem.Number, (int)asem.CaptainTeamNumberHold, AllianceParticipantType.Captain);
                }
                else if (asem.CaptainTeamNumber != null && asem.CaptainTeamNumberHold != null && asem.CaptainTeamNumber != asem.CaptainTeamNumberHold)
                {
                    //Both are not null, but different numbers
                    switchAllianceAssignment(asem.Number, (int)asem.CaptainTeamNumberHold, (int)asem.CaptainTeamNumber, AllianceParticipantType.Captain);
                }
                else if (asem.CaptainTeamNumber != null)
                {
                    //Only the new team number is not null, new number was added
                    newAllianceAssignment(asem.Number, (int)asem.CaptainTeamNumber, AllianceParticipantType.Captain);
                }

            }
            else if (asem.Round1TeamNumber != asem.Round1TeamNumberHold)
            {
                //The team number is different
                if (asem.Round1TeamNumber == null && asem.Round1TeamNumberHold != null)
                {
                    //Number is now empty, and was not empty before
                    removeTeamFromAllianceAssignment(asem.Number, (int)asem.Round1TeamNumberHold, AllianceParticipantType.Round1);
                }
                else if (asem.Round1TeamNumber != null && asem.Round1TeamNumberHold != null && asem.Round1TeamNumber != asem.Round1TeamNumberHold)
                {
                    //Both are not null, but different numbers
                    switchAllianceAssignment(asem.Number, (int)asem.Round1TeamNumberHold, (int)asem.Round1TeamNumber, AllianceParticipantType.Round1);
                }
                else if (asem.Round1TeamNumber != null)
                {
                    newAllianceAssignment(asem.Number, (int)asem.Round1TeamNumber, AllianceParticipantType.Round1);
                }

            }
            else if (asem.Round2TeamNumber != asem.Round2TeamNumberHold)
            {
                //The team number is different

                if (asem.Number == 1)
                {
                    //Checks to make sure you really meant your round2 choice for the first alliance
                    AllianceSelectionEventWizardModel alliance2 = this.AllAlliances.Single(x => x.Number == 2);
                    // Serpentine check for alliance 1's round-2 pick, which requires an alliance
                    // numbered 2 to exist. If alliance 2's round-2 box is still empty, the user
                    // must confirm before the pick is committed.
                    if (String.IsNullOrEmpty(alliance2.Round2TeamNumberRaw))
                    {
                        //Round2 is still open for 2nd alliance - let them know they're possibly about to do something wrong and select again
                        if (!this.messageBox.ShowAreYouSure("It looks like you may be selecting out of the serpentine order. Are you sure you want to continue?"))
                        {
                            // Declining blanks the text and restores the number from Hold, so the
                            // slot no longer differs and nothing is committed.
                            asem.Round2TeamNumberRaw = "";
                            asem.Round2TeamNumber = asem.Round2TeamNumberHold;
                            return;
                        }
                    }
                }

                if (asem.Round2TeamNumber == null && asem.Round2TeamNumberHold != null)
                {
                    //Number is now empty, and was not empty before
                    removeTeamFromAllianceAssignment(asem.Number, (int)asem.Round2TeamNumberHold, AllianceParticipantType.Round2);
                }
                else if (asem.Round2TeamNumber != null && asem.Round2TeamNumberHold != null && asem.Round2TeamNumber != asem.Round2TeamNumberHold)
                {
                    //Both are not null, but different numbers
                    switchAllianceAssignment(asem.Number, (int)asem.Round2TeamNumberHold, (int)asem.Round2TeamNumber, AllianceParticipantType.Round2);
                }
                else if (asem.Round2TeamNumber != null)
                {
                    newAllianceAssignment(asem.Number, (int)asem.Round2TeamNumber, AllianceParticipantType.Round2);
                }

                // Once alliance 1 has a round-2 team after the commit, the district-points
                // calculation starts in the background. Clearing that slot does not start it.
                if (asem.Number == 1)
                {
                    if (asem.Round2TeamNumber != null)
                    {
                        this.calculateDistrictPointsAlliancesAsync();
                    }
                }
            }
            else if (asem.Round3TeamNumber != asem.Round3TeamNumberHold && AllianceSelection != AllianceSelectionType.ThreeTeamWithBackups)
            {
                //The team number is different

                if (asem.Round3TeamNumber == null && asem.Round3TeamNumberHold != null)
                {
                    //Number is now empty, and was not empty before
                    removeTeamFromAllianceAssignment(asem.Number, (int)asem.Round3TeamNumberHold, AllianceParticipantType.Round3);
                }
                else if (asem.Round3TeamNumber != null && asem.Round3TeamNumberHold != null && asem.Round3TeamNumber != asem.Round3TeamNumberHold)
                {
                    //Both are not null, but different numbers
                    switchAllianceAssignment(asem.Number, (int)asem.Round3TeamNumberHold, (int)asem.Round3TeamNumber, AllianceParticipantType.Round3);
                }
                else if (asem.Round3TeamNumber != null)
                {
                    newAllianceAssignment(asem.Number, (int)asem.Round3TeamNumber, AllianceParticipantType.Round3);
                }
            }
        }

        /// <summary>
        /// The three substitution handlers behave like a radio group: the chosen slot is checked
        /// and the other two are cleared, so onSave finds at most one checked slot per alliance.
        /// </summary>
        public void onSubstitutionSelectionChangedCaptain(object param)
        {
            AllianceSelectionEventWizardModel asem = (AllianceSelectionEventWizardModel)param;

            asem.CaptainSubstituteChecked = true;

            //Unselect the other alternates to ensure only one substitution per alliance
            asem.Round1SubstituteChecked = false;
            asem.Round2SubstituteChecked = false;
        }

        public void onSubstitutionSelectionChangedRound1(object param)
        {
            AllianceSelectionEventWizardModel asem = (AllianceSelectionEventWizardModel)param;

            asem.Round1SubstituteChecked = true;

            //Unselect the other alternates to ensure only one substitution per alliance
            asem.CaptainSubstituteChecked = false;
            asem.Round2SubstituteChecked = false;
        }

        public void onSubstitutionSelectionChangedRound2(object param)
        {
            AllianceSelectionEventWizardModel asem = (AllianceSelectionEventWizardModel)param;

            asem.Round2SubstituteChecked = true;

            //Unselect the other alternates to ensure only one substitution per alliance
            asem.Round1SubstituteChecked = false;
            asem.CaptainSubstituteChecked = false;
        }

        #endregion

        #region Functions
        /// <summary>
        /// Releases a team from one slot. It persists participant type None for that team and
        /// alliance, clears the slot's number and Hold, broadcasts an empty slot, and returns the
        /// team to the rankings.
        /// </summary>
        private void removeTeamFromAllianceAssignment(int allianceNumber, int teamNumber, AllianceParticipantType participantType)
        {
            // Single throws unless exactly one competing team has this number, so the team must be
            // present in CompetingTeams.
            Guid removeTeamId = this.CompetingTeams.Where(t => t.TeamNumber == teamNumber).Select(t => t.RALVIDORTeamId).Single();
            service.UpdateAllianceAssignment(removeTeamId, allianceNumber, AllianceParticipantType.None);

            //Update the backing model
            if (participantType == AllianceParticipantType.Captain)
            {
                this.AllAlliances.Single(x => x.Number == allianceNumber).CaptainTeamNumber = null;
                this.AllAlliances.Single(x => x.Number == allianceNumber).CaptainTeamNumberHold = null;
            }
            else if (participantType == AllianceParticipantType.Round1)
            {
                this.AllAlliances.Single(x => x.Number == allianceNumber).Round1TeamNumber = null;
                this.AllAlliances.Single(x => x.Number == allianceNumber).Round1TeamNumberHold = null;
            }
            else if (participantType == AllianceParticipantType.Round2)
            {
                this.AllAlliances.Single(x => x.Number == allianceNumber).Round2TeamNumber = null;
                this.AllAlliances.Single(x => x.Number == allianceNumber).Round2TeamNumberHold = null;
            }
            else if (participantType == AllianceParticipantType.Round3)
            {
                this.AllAlliances.Single(x => x.Number == allianceNumber).Round3TeamNumber = null;
                this.AllAlliances.Single(x => x.Number == allianceNumber).Round3TeamNumberHold = null;
            }

            fireChangeEvent(allianceNumber, participantType, null);

            updateRankingsList(teamNumber, false);
        }

        /// <summary>
        /// Places a team into a slot, first vacating any slot that currently holds it, so a team is
        /// never committed in two places. It then commits the slot, broadcasts, updates the
        /// rankings and persists. promoteCaptains passes skipPromote as true so that its own moves
        /// do not start another cascade.
        /// </summary>
        private void newAllianceAssignment(int allianceNumber, int teamNumber, AllianceParticipantType participantType, bool skipPromote = false)
        {
            bool promoted = false;
            Guid newTeamId = this.CompetingTeams.Where(t => t.TeamNumber == teamNumber).Select(t => t.RALVIDORTeamId).Single();
            // Searches the Hold values of all alliances. A null result means the team is free, and
            // SingleOrDefault throws if more than one alliance holds it.
            AllianceSelectionEventWizardModel asemHold = this.AllAlliances.SingleOrDefault(x => x.CaptainTeamNumberHold == teamNumber || x.Round1TeamNumberHold == teamNumber || x.Round2TeamNumberHold == teamNumber || x.Round3TeamNumberHold == teamNumber);
            // The slot to vacate is chosen by typed numbers, checked captain first, then round 1
            // and round 2. When none of those matches, round 3 is cleared.
            if (asemHold != null)
            {
                //Allaince is already somewhere - null that alliances corresponding id - else we're good
                if (asemHold.CaptainTeamNumber == teamNumber)
                {
                    //promote all captains so only vacant alliance has null captain
                    if (!skipPromote)
                    {
                        // The enclosing check already matched the captain, so this reduces to the
                        // target type. A captain placed again as a captain needs no promotion, but
                        // a captain picked into a round slot leaves a gap to fill.
                        if (asemHold.CaptainTeamNumber == teamNumber && participantType == AllianceParticipantType.Captain)
                        {
                            //No promotion needed - team is captain and being put back
                            promoted = false;
                        }
                        else
                        {
                            promoted = true;
                        }
                    }


                    // Clearing number, Hold and text, then broadcasting null, empties the old slot
                    // for every listener before the team appears in its new one.
                    asemHold.CaptainTeamNumber = null;
                    asemHold.CaptainTeamNumberHold = null;
                    asemHold.CaptainTeamNumberRaw = "";
                    fireChangeEvent(asemHold.Number, AllianceParticipantType.Captain, null);
                }
                else if (asemHold.Round1TeamNumber == teamNumber)
                {
                    asemHold.Round1TeamNumber = null;
                    asemHold.Round1TeamNumberHold = null;
                    asemHold.Round1TeamNumberRaw = "";
                    fireChangeEvent(asemHold.Number, AllianceParticipantType.Round1, null);
                }
                else if (asemHold.Round2TeamNumber == teamNumber)
                {
                    asemHold.Round2TeamNumber = null;
                    asemHold.Round2TeamNumberHold = null;
                    asemHold.Round2TeamNumberRaw = "";
                    fireChangeEvent(asemHold.Number, AllianceParticipantType.Round2, null);
                }
                else
                {
                    asemHold.Round3TeamNumber = null;
                    asemHold.Round3TeamNumberHold = null;
                    asemHold.Round3TeamNumberRaw = "";
                    fireChangeEvent(asemHold.Number, AllianceParticipantType.Round3, null);
                }

                //Allaince is being put back into the empty slot
                if (asemHold.Number == allianceNumber)
                {
                    if (participantType == AllianceParticipantType.Captain)
                    {
                        if (asemHold.Round1TeamNumber == teamNumber)
                        {
                            asemHold.Round1TeamNumber = null;
                            asemHold.Round1TeamNumberHold = null;
                            asemHold.Round1TeamNumberRaw = "";
                            fireChangeEvent(asemHold.Number, AllianceParticipantType.Round1, null);
                        }
                        if (asemHold.Round2TeamNumber == teamNumber)
                        {
                            asemHold.Round2TeamNumber = null;
                            asemHold.Round2TeamNumberHold = null;
                            asemHold.Round2TeamNumberRaw = "";
                            fireChangeEvent(asemHold.Number, AllianceParticipantType.Round2, null);
                        }
                        if (asemHold.Round3TeamNumber == teamNumber)
                        {
                            asemHold.Round3TeamNumber = null;
                            asemHold.Round3TeamNumberHold = null;
                            asemHold.Round3TeamNumberRaw = "";
                            fireChangeEvent(asemHold.Number, AllianceParticipantType.Round3, null);
                        }
                    }

                    if (participantType == AllianceParticipantType.Round1)
                    {
                        if (asemHold.Round2TeamNumber == teamNumber)
                        {
                            asemHold.Round2TeamNumber = null;
                            asemHold.Round2TeamNumberHold = null;
                            asemHold.Round2TeamNumberRaw = "";
                            fireChangeEvent(asemHold.Number, AllianceParticipantType.Round2, null);
                        }
                        if (asemHold.Round3TeamNumber == teamNumber)
                        {
                            asemHold.Round3TeamNumber = null;
                            asemHold.Round3TeamNumberHold = null;
                            asemHold.Round3TeamNumberRaw = "";
                            fireChangeEvent(asemHold.Number, AllianceParticipantType.Round3, null);
                        }
                    }
                }
            }

            // Promotion example on eight alliances: alliance 3's captain is picked into round 1 of
            // alliance 1, so promoteCaptains(3) moves captains 4→3, 5→4 and so on up to 8→7.
            // Alliance 1 and the last alliance (4 or 8) are excluded, and other playoff sizes
            // never promote.
            if (promoted)
            {
                if ((NumberOfAlliances == PlayoffSizeTypes.FourAlliance && asemHold.Number != 1 && asemHold.Number != 4)
                    || (NumberOfAlliances == PlayoffSizeTypes.EightAlliance && asemHold.Number != 1 && asemHold.Number != 8))
                {
                    promoteCaptains(asemHold.Number);
                }
            }

            // Only the Hold and the text of the target slot are written here; the typed number
            // field is not set by this method.
            if (participantType == AllianceParticipantType.Captain)
            {
                this.AllAlliances.Single(x => x.Number == allianceNumber).CaptainTeamNumberHold = teamNumber;
                this.AllAlliances.Single(x => x.Number == allianceNumber).CaptainTeamNumberRaw = teamNumber.ToString();
            }
            else if (participantType == AllianceParticipantType.Round1)
            {
                this.AllAlliances.Where(x => x.Number == allianceNumber).Single().Round1TeamNumberHold = teamNumber;
                this.AllAlliances.Single(x => x.Number == allianceNumber).Round1TeamNumberRaw = teamNumber.ToString();
            }
            else if (participantType == AllianceParticipantType.Round2)
            {
                this.AllAlliances.Single(x => x.Number == allianceNumber).Round2TeamNumberHold = teamNumber;
                this.AllAlliances.Single(x => x.Number == allianceNumber).Round2TeamNumberRaw = teamNumber.ToString();
            }
            else if (participantType == AllianceParticipantType.Round3)
            {
                this.AllAlliances.Single(x => x.Number == allianceNumber).Round3TeamNumberHold = teamNumber;
                this.AllAlliances.Single(x => x.Number == allianceNumber).Round3TeamNumberRaw = teamNumber.ToString();
            }

            // Broadcast, rankings removal and persistence come last, after any vacating and
            // promotion. Listeners therefore see old slots emptied before the new placement
            // arrives.
            fireChangeEvent(allianceNumber, participantType, teamNumber);
            updateRankingsList(teamNumber, true);
            service.UpdateAllianceAssignment(newTeamId, allianceNumber, participantType);



        }

        /// <summary>
        /// Removal runs first, so the outgoing team is back in the rankings and the slot's Hold is
        /// cleared before newAllianceAssignment searches the Holds for the incoming team.
        /// </summary>
        private void switchAllianceAssignment(int allianceNumber, int teamNumberOut, int teamNumberIn, AllianceParticipantType participantType)
        {
            removeTeamFromAllianceAssignment(allianceNumber, teamNumberOut, participantType);
            newAllianceAssignment(allianceNumber, teamNumberIn, participantType);
        }

        /// <summary>
        /// Shifts each captain behind the vacated alliance up by one, in ascending order so every
        /// destination was just emptied by the previous step. For example, allianceMovedFrom 5 on
        /// eight alliances moves 6→5, 7→6, 8→7. An alliance without a captain is skipped, leaving
        /// its destination as it was.
        /// </summary>
        private void promoteCaptains(int allianceMovedFrom)
        {
            if (allianceMovedFrom <= 2)
            {
                //3.Captain should move to 2
                AllianceSelectionEventWizardModel asem3 = this.AllAlliances.Where(asem => asem.Number == 3).Single();
                if (asem3.CaptainTeamNumber != null)
                {
                    newAllianceAssignment(2, (int)asem3.CaptainTeamNumber, AllianceParticipantType.Captain, true);
                }
            }
            if (allianceMovedFrom <= 3)
            {
                //4.Captain should move to 3
                AllianceSelectionEventWizardModel asem4 = this.AllAlliances.Where(asem => asem.Number == 4).Single();
                if (asem4.CaptainTeamNumber != null)
                {
                    newAllianceAssignment(3, (int)asem4.CaptainTeamNumber, AllianceParticipantType.Captain, true);
                }
            }
            // Alliances 5 to 8 are touched only outside four-alliance play. Alliances 2 to 4 must
            // exist, since Single throws otherwise.
            if (allianceMovedFrom <= 4 && this.NumberOfAlliances != PlayoffSizeTypes.FourAlliance)
            {
                //5.Captain should move to 4
                AllianceSelectionEventWizardModel asem5 = this.AllAlliances.Where(asem => asem.Number == 5).Single();
                if (asem5.CaptainTeamNumber != null)
                {
                    newAllianceAssignment(4, (int)asem5.CaptainTeamNumber, AllianceParticipantType.Captain, true);
                }
            }
            if (allianceMovedFrom <= 5 && this.NumberOfAlliances != PlayoffSizeTypes.FourAlliance)
            {
                //6.Captain should move to 5
                AllianceSelectionEventWizardModel asem6 = this.AllAlliances.Where(asem => asem.Number == 6).Single();
                if (asem6.CaptainTeamNumber != null)
                {
                    newAllianceAssignment(5, (int)asem6.CaptainTeamNumber, AllianceParticipantType.Captain, true);
                }
            }
            if (allianceMovedFrom <= 6 && this.NumberOfAlliances != PlayoffSizeTypes.FourAlliance)
            {
                //7.Captain should move to 6
                AllianceSelectionEventWizardModel asem7 = this.AllAlliances.Where(asem => asem.Number == 7).Single();
                if (asem7.CaptainTeamNumber != null)
                {
                    newAllianceAssignment(6, (int)asem7.CaptainTeamNumber, AllianceParticipantType.Captain, true);
                }
            }
            if (allianceMovedFrom <= 7 && this.NumberOfAlliances != PlayoffSizeTypes.FourAlliance)
            {
                //8.Captain should move to 7
                AllianceSelectionEventWizardModel asem8 = this.AllAlliances.Where(asem => asem.Number == 8).Single();
                if (asem8.CaptainTeamNumber != null)
                {
                    newAllianceAssignment(7, (int)asem8.CaptainTeamNumber, AllianceParticipantType.Captain, true);
                }
            }
        }

        /// <summary>
        /// Every slot change is pushed through the hub client, with a null team number meaning the
        /// slot was emptied.
        /// </summary>
        private void fireChangeEvent(int alliance, AllianceParticipantType participantType, int? teamNumber)
        {
            AllianceSelectionChange change = new AllianceSelectionChange()
            {
                AllianceNumber = alliance,
                AllianceParticipant = participantType,
                TeamNumber = teamNumber
            };
            this.hubClient.AllianceSelectionChanged(change);
        }

        /// <summary>
        /// Keeps the two display lists, one sorted by rank and one by team number, in step.
        /// removeTeam true takes a team out; false rebuilds it from MasterTeamRankings and puts it
        /// back.
        /// </summary>
        private void updateRankingsList(int teamNumber, bool removeTeam)
        {
            if (removeTeam)
            {
                //Take team OUt of rankings
                try
                {
                    // A missing team gives null from SingleOrDefault, and Remove then returns
                    // false without error. A team listed twice makes SingleOrDefault throw, which
                    // is reported as out of sync.
                    this.TeamRankingsDisplay.Remove(TeamRankingsDisplay.Where(asrem => asrem.TeamNumber == teamNumber).SingleOrDefault());
                    this.TeamRankingsDisplayByTeamNum.Remove(TeamRankingsDisplayByTeamNum.Where(num => num.TeamNumber == teamNumber).SingleOrDefault());
                }
                catch
                {
                    this.messageBox.ShowMessage("Out of Sync", "Something has happened, and RALVIDOR is out of sync with the available teams list. Please go back one step on the wizard and return to this step to reload the current data.", MessageBoxButton.OK);
                }


            }
            else
            {
                //Put team into rankings
                try
                {
                    // One model is built from the master entry and that same instance is added to
                    // both lists.
                    AllianceSelectionRankingEventWizardModel model = new AllianceSelectionRankingEventWizardModel(this.MasterTeamRankings.Where(asrem => asrem.TeamNumber == teamNumber).SingleOrDefault());
                    this.TeamRankingsDisplay.Add(model);
                    this.TeamRankingsDisplayByTeamNum.Add(model);
                    //Resort 
                    this.TeamRankingsDisplay = new ObservableCollection<AllianceSelectionRankingEventWizardModel>(this.TeamRankingsDisplay.OrderBy(x => x.Rank));
                    this.TeamRankingsDisplayByTeamNum = new ObservableCollection<AllianceSelectionRankingEventWizardModel>(this.TeamRankingsDisplayByTeamNum.OrderBy(x => x.TeamNumber));
                }
                catch (Exception ex)
                {
                    this.logger.LogError(ex, "Rankings not updated");
                    this.messageBox.ShowMessage("Rankings Not Updated", "The rankings table could not be updated. Please go back one step on the wizard and return to update the list, or proceed with caution.", MessageBoxButton.OK);
                }
            }
        }

        /// <summary>
        /// Walks the typed numbers, not the Holds, of every alliance and takes each placed team out
        /// of both ranking lists. A team already absent is passed over by Remove.
        /// </summary>
        public void RemoveAlreadySelectedFromRankings()
        {
            foreach (AllianceSelectionEventWizardModel asem in this.AllAlliances)
            {
                if (asem.CaptainTeamNumber != null)
                {
                    updateRankingsList((int)asem.CaptainTeamNumber, true);
                }
                if (asem.Round1TeamNumber != null)
                {
                    updateRankingsList((int)asem.Round1TeamNumber, true);
                }
                if (asem.Round2TeamNumber != null)
                {
                    updateRankingsList((int)asem.Round2TeamNumber, true);
                }
                if (asem.Round3TeamNumber != null)
                {
                    updateRankingsList((int)asem.Round3TeamNumber, true);
                }
            }
        }

        /// <summary>
        /// Delegates the switch to awards mode to the controller.
        /// </summary>
        public void onAwardsMode()
        {
            this.controller.SetFieldToAwardsMode();
        }

        /// <summary>
        /// Starts the district-points calculation and returns at once, without a task to await. A
        /// failure is reported only through an error box.
        /// </summary>
        public void calculateDistrictPointsAlliancesAsync()
        {
            //Start the process of prediciting awards
            bool calcSuccessful = false;

            // FromCurrentSynchronizationContext throws InvalidOperationException when the calling
            // thread has no synchronization context, so this must be called from such a thread.
            // The continuation runs on that context, so the error box appears there.
            var scheduler = TaskScheduler.FromCurrentSynchronizationContext();
            // The controller task is waited on inside a StartNew task, so the caller is not
            // blocked. If it faults, Wait throws, calcSuccessful stays false, and the continuation
            // still runs because of TaskContinuationOptions.None and shows the error.
            Task.Factory.StartNew(() =>
            {
                Task<bool> calcTask = this.controller.CalculateDistrictPointsAllianceSelection();

                calcTask.Wait();
                calcSuccessful = calcTask.Result;
            }).ContinueWith(antecedent =>
            {
                // calcSuccessful is written only by the first task and read only after that task
                // has finished.
                if(!calcSuccessful)
                {
                    this.messageBox.ShowError("District Points Calculation", new RALVIDOR.Common.Base.RALVIDORException("There was an issue calculating district points."));
                }
            }, CancellationToken.None, TaskContinuationOptions.None, scheduler);
        }

        #endregion // Functions

        #region Properties



        /// <summary>
        /// Rows are looked up by Number with Single throughout, so alliance numbers must be unique
        /// and every number referenced must exist.
        /// </summary>
        private ObservableCollection<AllianceSelectionEventWizardModel> allAlliances;
        public ObservableCollection<AllianceSelectionEventWizardModel> AllAlliances
        {
            get { return allAlliances; }
            set { SetProperty(ref allAlliances, value); }
        }

        private Guid ralvidorEventId;
        public Guid RALVIDOREventId
        {
            get { return ralvidorEventId; }
            set { SetProperty(ref ralvidorEventId, value); }
        }

        private TournamentType tourneyType;
        public TournamentType TourneyType
        {
            get { return tourneyType; }
            set { SetProperty(ref tourneyType, value); }
        }

        private AllianceSelectionType allianceSelection;
        public AllianceSelectionType AllianceSelection
        {
            get { return allianceSelection; }
            // Setting the type also renames the third column: FourTeam shows "Round 3", any other
            // type "Backup". The title is reassigned even when the type did not change.
            set
            {
                SetProperty(ref allianceSelection, value);
                if (allianceSelection == AllianceSelectionType.FourTeam)
                {
                    this.Column3title = "Round 3";
                }
                else
                {
                    this.Column3title = "Backup";
                }
            }
        }

        /// <summary>
        /// Sets the promotion bounds in newAllianceAssignment and promoteCaptains; only
        /// FourAlliance and EightAlliance are treated specially.
        /// </summary>
        private PlayoffSizeTypes numberOfAlliances;
        public PlayoffSizeTypes NumberOfAlliances
        {
            get { return numberOfAlliances; }
            set { SetProperty(ref numberOfAlliances, value); }
        }

        private String column3title;
        public String Column3title
        {
            get { return column3title; }
            set { SetProperty(ref column3title, value); }
        }

        private bool clearAlliancesVis;
        public bool ClearAlliancesVis
        {
            get { return clearAlliancesVis; }
            set { SetProperty(ref clearAlliancesVis, value); }
        }

        private bool columnsLeftEnabled;
        public bool ColumnsLeftEnabled
        {
            get { return columnsLeftEnabled; }
            set { SetProperty(ref columnsLeftEnabled, value); }
        }


        /// <summary>
        /// Team lookups by number use Single, so each number committed to a slot must appear
        /// exactly once here.
        /// </summary>
        private List<Team> competingTeams;
        public List<Team> CompetingTeams
        {
            get
            {
                return competingTeams;
            }
            set { SetProperty(ref competingTeams, value); }
        }

        /// <summary>
        /// Source for re-adding released teams to the display lists; this class never changes it.
        /// </summary>
        private List<AllianceSelectionRankingEventWizard> masterTeamRankings;
        public List<AllianceSelectionRankingEventWizard> MasterTeamRankings
        {
            get { return masterTeamRankings; }
            set { SetProperty(ref masterTeamRankings, value); }
        }

        /// <summary>
        /// This list and TeamRankingsDisplayByTeamNum hold the same model instances, ordered by
        /// Rank and by TeamNumber.
        /// </summary>
        private ObservableCollection<AllianceSelectionRankingEventWizardModel> viewableTeamRankings;
        public ObservableCollection<AllianceSelectionRankingEventWizardModel> TeamRankingsDisplay
        {
            get { return viewableTeamRankings; }
            set { SetProperty(ref viewableTeamRankings, value); }
        }

        private ObservableCollection<AllianceSelectionRankingEventWizardModel> viewableTeamRankingsByNumber;
        public ObservableCollection<AllianceSelectionRankingEventWizardModel> TeamRankingsDisplayByTeamNum
        {
            get { return viewableTeamRankingsByNumber; }
            set { SetProperty(ref viewableTeamRankingsByNumber, value); }
        }

        /// <summary>
        /// Switches onSave between starting the district-points calculation and applying backup
        /// substitutions.
        /// </summary>
        private bool inAlternateReplacementMode;
        public bool InAlternateReplacementMode
        {
            get { return inAlternateReplacementMode; }
            set { SetProperty(ref inAlternateReplacementMode, value); }
        }
        #endregion // Properties

        #region Queries
        private bool CanClickButtons()
        {
            return true;
        }

        private bool CanButtonClick(object param)
        {
            return true;
        }

        #endregion // Queries
    }
}
