/*
 * Drives the wizard's wildcard step: it reports whether wildcards can be calculated at this event,
 * runs the calculation after confirmation, and shows up to four resulting assignments. The flags
 * WildcardEligibleEvent, RALVIDORDataUpToDate, PlayoffsComplete and AllCmpQualAwardsAssigned are
 * set from outside. The first three gate the Calculate command; the fourth only adds a warning
 * prompt and an orange status. updateResultsTable pulls assignments from the data service into
 * four Info/Vis slot pairs and then calls determineValidationMessage. That method asks the service
 * whether wildcards are already calculated and picks the status text and colour. The calculation
 * itself is handed to the controller.
 */
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prism.Commands;
using Prism.Mvvm;
using RALVIDOR.EventWizard.Module.Interfaces;
using Microsoft.Extensions.Logging;

namespace RALVIDOR.EventWizard.Module.ViewModels
{
    public class WildcardsViewModel : BindableBase
    {

        /// <summary>
        /// Eligibility flags read by CanClickCalculate and determineValidationMessage.
        /// </summary>
        private bool ralvidorDataUpToDate;
        private bool wildcardEligibleEvent;
        private bool playoffsComplete;
        private bool allCmpQualAwardsAssigned;
        /// <summary>
        /// Status text and a colour name (ForestGreen, Orange or Red), always set together in
        /// determineValidationMessage.
        /// </summary>
        private string eligibilityTableValidationMessage;
        private string eligibilityTableValidationColor;
        private bool wildcardsCalculated;
        /// <summary>
        /// Set in determineValidationMessage: true only when wildcards are calculated and all four
        /// slots are hidden.
        /// </summary>
        private bool wildcardsCalculated_NoneAwarded;

        /// <summary>
        /// Four fixed display slots; a Vis flag says whether its Info holds a current assignment,
        /// and a hidden slot may still keep an older Info.
        /// </summary>
        private bool wildcard1Vis, wildcard2Vis, wildcard3Vis, wildcard4Vis;
        private WildcardAssignmentEventWizard wildcard1Info, wildcard2Info, wildcard3Info, wildcard4Info;

        /// <summary>
        /// Download command; CanDataDownload returns false, so it reports itself disabled.
        /// </summary>
        private DelegateCommand onDataDownload;
        public ICommand DataDownloadCommand => onDataDownload;


        private IEventWizardController controller;
        private IEventWizardDataService service;
        private IMessageBoxService messageBox;
        private ILogger logger;

        public ICommand OnCalculate { get; private set; }
       
        #region Get/Set

        public bool WildcardEligibleEvent { get => wildcardEligibleEvent; set => SetProperty(ref wildcardEligibleEvent, value); }
        /// <summary>
        /// Also raises CanExecuteChanged on the download command; onDataDownload is null until the
        /// constructor creates it.
        /// </summary>
        public bool RALVIDORDataUpToDate { get => ralvidorDataUpToDate; set { SetProperty(ref ralvidorDataUpToDate, value); onDataDownload.RaiseCanExecuteChanged(); } }
        public bool PlayoffsComplete { get => playoffsComplete; set => SetProperty(ref playoffsComplete, value); }
        public bool AllCmpQualAwardsAssigned { get => allCmpQualAwardsAssigned; set => SetProperty(ref allCmpQualAwardsAssigned, value); }
        public string EligibilityTableValidationMessage { get => eligibilityTableValidationMessage; set => SetProperty(ref eligibilityTableValidationMessage, value); }
        public string EligibilityTableValidationColor { get => eligibilityTableValidationColor; set => SetProperty(ref eligibilityTableValidationColor, value); }
        public bool WildcardsCalculated { get => wildcardsCalculated; set => SetProperty(ref wildcardsCalculated, value); }
        public bool WildcardsCalculated_NoneAwarded { get => wildcardsCalculated_NoneAwarded; set => SetProperty(ref wildcardsCalculated_NoneAwarded, value); }

        /// <summary>
        /// Truncates long display strings on the incoming object itself before storing it. An award
        /// name over 15 characters keeps 14 plus "...", so a 16-character name becomes 17. An event
        /// name over 22 keeps 20 plus "...", and a team name over 40 keeps 38 plus "...". The value
        /// and its three names must be non-null or Length throws.
        /// </summary>
        public WildcardAssignmentEventWizard Wildcard1Info
        {
            get => wildcard1Info;
            set
            {
                if (value.GeneratingAwardName.Length > 15)
                {
                    value.GeneratingAwardName = value.GeneratingAwardName.Substring(0, 14) + "...";
                }
                if (value.GeneratingEventName.Length > 22)
                {
                    value.GeneratingEventName = value.GeneratingEventName.Substring(0, 20) + "...";
                }
                if(value.TeamName.Length > 40)
                {
                    value.TeamName = value.TeamName.Substring(0, 38) + "...";
                }
                SetProperty(ref wildcard1Info, value);                
            }
        }
        /// <summary>
        /// Same truncation limits as Wildcard1Info; the four setters must be changed together to
        /// stay consistent.
        /// </summary>
        public WildcardAssignmentEventWizard Wildcard2Info
        {
            get => wildcard2Info;
            set
            {
                if (value.GeneratingAwardName.Length > 15)
                {
                    value.GeneratingAwardName = value.GeneratingAwardName.Substring(0, 14) + "...";
                }
                if (value.GeneratingEventName.Length > 22)
                {
                    value.GeneratingEventName = value.GeneratingEventName.Substring(0, 20) + "...";
                }
                if (value.TeamName.Length > 40)
                {
                    value.TeamName = value.TeamName.Substring(0, 38) + "...";
                }
                SetProperty(ref wildcard2Info, value);
            }
        }
        /// <summary>
        /// Same truncation as the other slots, mutating the passed assignment.
        /// </summary>
        public WildcardAssignmentEventWizard Wildcard3Info
        {
            get => wildcard3Info;
            set
            {
                if (value.GeneratingAwardName.Length > 15)
                {
                    value.GeneratingAwardName = value.GeneratingAwardName.Substring(0, 14) + "...";
                }
                if (value.GeneratingEventName.Length > 22)
                {
                    value.GeneratingEventName = value.GeneratingEventName.Substring(0, 20) + "...";
                }
                if (value.TeamName.Length > 40)
                {
                    value.TeamName = value.TeamName.Substring(0, 38) + "...";
                }
                SetProperty(ref wildcard3Info, value);
            }
        }
        /// <summary>
        /// Same truncation as the other slots, mutating the passed assignment.
        /// </summary>
        public WildcardAssignmentEventWizard Wildcard4Info
        {
            get => wildcard4Info;
            set
            {
                if (value.GeneratingAwardName.Length > 15)
                {
                    value.GeneratingAwardName = value.GeneratingAwardName.Substring(0, 14) + "...";
                }
                if (value.GeneratingEventName.Length > 22)
                {
                    value.GeneratingEventName = value.GeneratingEventName.Substring(0, 20) + "...";
                }
                if (value.TeamName.Length > 40)
                {
                    value.TeamName = value.TeamName.Substring(0, 38) + "...";
                }
                SetProperty(ref wildcard4Info, value);
            }
        }

        public bool Wildcard1Vis { get => wildcard1Vis; set => SetProperty(ref wildcard1Vis, value); }
        public bool Wildcard2Vis { get => wildcard2Vis; set => SetProperty(ref wildcard2Vis, value); }
        public bool Wildcard3Vis { get => wildcard3Vis; set => SetProperty(ref wildcard3Vis, value); }
        public bool Wildcard4Vis { get => wildcard4Vis; set => SetProperty(ref wildcard4Vis, value); }
        #endregion

        public WildcardsViewModel(IEventWizardController controllerParam, IEventWizardDataService serviceParam, IMessageBoxService messageBoxParam, ILogger<WildcardsViewModel> loggerParam)
        {
            controller = controllerParam;
            service = serviceParam;
            messageBox = messageBoxParam;
            logger = loggerParam;

            // CanClickCalculate is only re-evaluated when the command raises CanExecuteChanged,
            // which the observed properties below trigger.
            OnCalculate = new DelegateCommand(onCalculate, CanClickCalculate)
                .ObservesProperty(() => WildcardEligibleEvent)
                .ObservesProperty(() => RALVIDORDataUpToDate)
                .ObservesProperty(() => PlayoffsComplete);
            // CanDataDownload returns false, so this command reports itself as unable to execute.
            onDataDownload = new DelegateCommand(onDoDataDownload, CanDataDownload);
        }

        /// <summary>
        /// Asks up to two confirmations in order. If culture awards are incomplete, the user must
        /// first accept that warning; then each run asks to confirm clearing earlier wildcards.
        /// Declining either one returns without calculating. The results table is not refreshed
        /// here.
        /// </summary>
        public void onCalculate()
        {
            if (!AllCmpQualAwardsAssigned && !messageBox.ShowAreYouSure("Not all FIRST Championship Qualifying Awards (Culture Awards) were assigned. Please carefully review the awards assignments with the FTA to make sure there all awards that were presented have been entered, or a team may be mistakenly assigned a Wildcard position. If you're sure the data entered is accurate, you can proceed. \r\n\r\n Would you like to Calculate Wildcards?"))
            {
                return;
            }

            if (messageBox.ShowAreYouSure("Calculating Wildcards will clear any previously assigned Wildcards at this event. Proceed?"))
            {
                controller.onCalculateInsertWildcardResults();
            }
        }

        /// <summary>
        /// Status decision table. If the service reports wildcards calculated, the status is green
        /// either way: a calculated message, or not applicable when the event is not eligible.
        /// Otherwise the checks run in the order eligible, data up to date, playoffs complete,
        /// awards assigned, and the first one that fails picks the message. For example, an
        /// eligible event with stale data shows the stale-data message in Red even if playoffs are
        /// also incomplete. Only the missing-awards case gives Orange.
        /// </summary>
        public void determineValidationMessage()
        {
            // Re-read from the service on each call, not kept from an earlier call.
            WildcardsCalculated = service.WildcardsCalculatedIfRequired();

            if (WildcardsCalculated)
            {
                if (!WildcardEligibleEvent)
                {
                    EligibilityTableValidationMessage = "Wildcards do not apply to this event. You can skip this step of the wizard and move to the next step.";
                    EligibilityTableValidationColor = "ForestGreen";
                }
                else
                {
                    EligibilityTableValidationMessage = "Wildcards have been calculated. If you need to re-calculate, you can do so using the \"Calculate\" button.";
                    EligibilityTableValidationColor = "ForestGreen";
                }
                
            }
            else
            {
                if (WildcardEligibleEvent)
                {
                    if (RALVIDORDataUpToDate)
                    {
                        if (PlayoffsComplete)
                        {
                            if (AllCmpQualAwardsAssigned)
                            {
                                EligibilityTableValidationMessage = "Requirements met. Click \"Calculate\" to determine Wildcards";
                                EligibilityTableValidationColor = "ForestGreen";
                            }
                            else
                            {
                                EligibilityTableValidationMessage = "Not all FIRST Championship Qualifying Awards (Culture Awards) have been assigned. Proceed with caution.";
                                EligibilityTableValidationColor = "Orange";
                            }
                        }
                        else
                        {
                            EligibilityTableValidationMessage = "Playoff Matches must be complete. Please complete the tournament level.";
                            EligibilityTableValidationColor = "Red";
                        }
                    }
                    else
                    {
                        EligibilityTableValidationMessage = "RALVIDOR downloaded data from HQ is stale. Please return to the \"Data Download\" step and complete an update.";
                        EligibilityTableValidationColor = "Red";
                    }
                }
                else
                {
                    EligibilityTableValidationMessage = "Wildcards do not apply to this event. You can skip this step of the wizard and move to the next step.";
                    EligibilityTableValidationColor = "ForestGreen";
                }
            }

            // Uses the Vis flags as they currently stand, so the slots must be filled before this
            // runs, as updateResultsTable does.
            if(!Wildcard1Vis && !Wildcard2Vis && !Wildcard3Vis && !Wildcard4Vis)
            {
                if(WildcardsCalculated)
                {
                    WildcardsCalculated_NoneAwarded = true;
                }
                else
                {
                    WildcardsCalculated_NoneAwarded = false;
                }
            }
            else
            {
                WildcardsCalculated_NoneAwarded = false;
            }
        }

        /// <summary>
        /// Forwards to the controller's download command with a null parameter.
        /// </summary>
        void onDoDataDownload()
        {
            controller.DataDownloadCommand.Execute(null);
        }

        bool CanDataDownload()
        {
            return false;
        }

        /// <summary>
        /// Runs only for eligible events; for others the slots keep their previous state and only
        /// the status is refreshed. Each of the first four list entries fills its slot and shows
        /// it. A missing or null entry hides its slot without clearing its Info, and entries after
        /// the fourth are ignored. For example, a list of two shows slots 1 and 2 and hides slots 3
        /// and 4.
        /// </summary>
        public void updateResultsTable()
        {
            if (WildcardEligibleEvent)
            {
                try
                {
                    List<WildcardAssignmentEventWizard> TempWildcardList = service.ViewWildcardAssignments();

                    if (TempWildcardList.Count > 0 && TempWildcardList[0] != null)
                    {
                        Wildcard1Info = TempWildcardList[0];
                        Wildcard1Vis = true;
                    }
                    else
                    {
                        Wildcard1Vis = false;
                    }

                    if (TempWildcardList.Count > 1 && TempWildcardList[1] != null)
                    {
                        Wildcard2Info = TempWildcardList[1];
                        Wildcard2Vis = true;
                    }
                    else
                    {
                        Wildcard2Vis = false;
                    }

                    if (TempWildcardList.Count > 2 && TempWildcardList[2] != null)
                    {
                        Wildcard3Info = TempWildcardList[2];
                        Wildcard3Vis = true;
                    }
                    else
                    {
                        Wildcard3Vis = false;
                    }

                    if (TempWildcardList.Count > 3 && TempWildcardList[3] != null)
                    {
                        Wildcard4Info = TempWildcardList[3];
                        Wildcard4Vis = true;
                    }
                    else
                    {
                        Wildcard4Vis = false;
                    }

                }
                catch (Exception e)
                {
                    // Any exception from the service or a slot setter, such as a null name, is
                    // shown as an error. Slots filled before the failure keep their new values,
                    // and later slots keep their old ones.
                    messageBox.ShowError("Wildcard Error", e);
                }
            }

            // Runs even after an error or for an ineligible event, so the status and the
            // none-awarded flag are always refreshed against the current slots.
            determineValidationMessage();
        }

        /// <summary>
        /// Completeness of the awards is not required here; onCalculate handles it with a warning
        /// prompt instead.
        /// </summary>
        private bool CanClickCalculate()
        {
            return (WildcardEligibleEvent && RALVIDORDataUpToDate && PlayoffsComplete);
        }
    }

}
