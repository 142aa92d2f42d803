/*
 * Wraps one award assignment for the event wizard as a bindable item that raises a change
 * notification when most of its properties change. The constructor copies every value from an
 * AwardAssignmentsEventWizard record. Setting TeamNumber or either person name recomputes
 * IsAssigned, and setting Script recomputes HasScript. IsPublic accepts a new value only when a
 * winner is present. Outside construction, a refused IsPublic assignment shows a dialog through
 * the injected message box service.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Contract.Interfaces;
using Prism.Mvvm;
using System;
using System.Windows;

namespace RALVIDOR.EventWizard.Module.ViewModels
{
    public class AwardAssignmentsEventWizardModel : BindableBase
    {
        /// <summary>
        /// Read only by the IsPublic setter, and only after construction has finished.
        /// </summary>
        private IMessageBoxService messageBox;
        private AwardType awardFor;
        private AwardDayType day;
        private bool isAssigned;
        private int displayOrder;
        private bool isPublic;
        private bool cmpQualifying;
        private bool allowManualEntry;
        private bool receivedFromJudges;
        private bool releasedToScorekeeper;
        private int series;
        private string awardName;
        private int? teamNumber;
        private string teamName;
        private string personFirstName;
        private string personLastName;
        private string script;
        private bool hasScript;
        /// <summary>
        /// Stays false for the whole constructor, so any IsPublic assignment refused there is
        /// dropped without a dialog.
        /// </summary>
        private bool initComplete;
        /// <summary>
        /// RALVIDORTeamId and the person's names are assigned before IsPublic because the IsPublic
        /// setter reads them to decide whether the stored flag may be kept.
        /// </summary>
        public AwardAssignmentsEventWizardModel(IMessageBoxService messageBoxParam, AwardAssignmentsEventWizard param)
        {
            messageBox = messageBoxParam;
            RALVIDOREventId = param.RALVIDOREventId;
            RALVIDORAwardId = param.RALVIDORAwardId;
            RALVIDORTeamId = param.RALVIDORTeamId;
            Type = param.Type;
            Day = param.Day;
            DisplayOrder = param.DisplayOrder;
            CMPQualifying = param.CMPQualifying;
            AllowManualEntry = param.AllowManualEntry;
            ReceivedFromJudges = param.ReceivedFromJudges;
            ReleasedToScorekeeper = param.ReleasedToScorekeeper;
            AwardName = param.AwardName;
            Series = param.Series;
            TeamNumber = param.TeamNumber;
            TeamName = param.TeamName;
            PersonFirstName = param.PersonFirstName;
            PersonLastName = param.PersonLastName;
            // With no team id and both names null or empty, isPublic stays at its default of false
            // even when param.IsPublic is true, and no dialog appears because initComplete is
            // still false.
            IsPublic = param.IsPublic;
            Script = param.Script;
            // Set as the last step so that only assignments made after construction can show the
            // "No Winner" dialog.
            initComplete = true;
        }

        private void CheckIfAssigned()
        {
            // A non-empty last name alone gives true, as does a team number of 0. Only a null
            // TeamNumber together with two null or empty names gives false.
            IsAssigned = TeamNumber.HasValue || !string.IsNullOrEmpty(PersonFirstName) || !string.IsNullOrEmpty(PersonLastName);
        }

        public Guid RALVIDOREventId { get; set; }

        public Guid RALVIDORAwardId { get; set; }

        /// <summary>
        /// A plain property with no change notification. Changing it later does not re-check
        /// IsPublic or IsAssigned; the IsPublic gate reads it only at the moment IsPublic is set.
        /// </summary>
        public Guid? RALVIDORTeamId { get; set; }

        public AwardType Type
        {
            get { return awardFor; }
            set { SetProperty(ref awardFor, value); }
        }

        public AwardDayType Day
        {
            get { return day; }
            set { SetProperty(ref day, value); }
        }

        /// <summary>
        /// The public setter can be overridden at any time, because the next TeamNumber or name
        /// change replaces the value through CheckIfAssigned.
        /// </summary>
        public bool IsAssigned
        {
            get { return isAssigned; }
            set { SetProperty(ref isAssigned, value); }
        }

        public int DisplayOrder
        {
            get { return displayOrder; }
            set { SetProperty(ref displayOrder, value); }
        }

        /// <summary>
        /// The new value is stored only when a person name part or RALVIDORTeamId is present. Otherwise
        /// isPublic keeps its old value and no change notification is raised.
        /// </summary>
        public bool IsPublic
        {
            get { return isPublic; }
            set
            {
                // This check uses RALVIDORTeamId, not TeamNumber, so setting only TeamNumber does not
                // allow the award to be made public.
                if (!string.IsNullOrEmpty(PersonFirstName) || !string.IsNullOrEmpty(personLastName) || RALVIDORTeamId.HasValue)
                {
                    SetProperty(ref isPublic, value);
                }
                else
                {
                    // After construction, the dialog appears for any refused assignment, whether
                    // it asks for true or false, and isPublic keeps its previous value.
                    if (initComplete)
                    {
                        messageBox.ShowMessage("No Winner", "Award cannot be made public without a winner", MessageBoxButton.OK);
                    }
                }
            }
        }

        public bool CMPQualifying
        {
            get { return cmpQualifying; }
            set { SetProperty(ref cmpQualifying, value); }
        }

        public bool AllowManualEntry
        {
            get { return allowManualEntry; }
            set { SetProperty(ref allowManualEntry, value); }
        }

        public bool ReceivedFromJudges
        {
            get { return receivedFromJudges; }
            set { SetProperty(ref receivedFromJudges, value); }
        }

        public bool ReleasedToScorekeeper
        {
            get { return releasedToScorekeeper; }
            set { SetProperty(ref releasedToScorekeeper, value); }
        }

        public int Series
        {
            get { return series; }
            set { SetProperty(ref series, value); }
        }

        public string AwardName
        {
            get { return awardName; }
            set { SetProperty(ref awardName, value); }
        }

        public int? TeamNumber 
        { 
            get { return teamNumber; }
            set
            {
                SetProperty(ref teamNumber, value);
                // Called after the field is stored so the check sees the new value. It runs even
                // when SetProperty found no change, which re-asserts IsAssigned but raises nothing
                // if the result is the same.
                CheckIfAssigned();
            }
        }

        public string TeamName
        {
            get { return teamName; }
            set { SetProperty(ref teamName, value); }
        }

        public string PersonFirstName
        {
            get { return personFirstName; }
            set
            {
                SetProperty(ref personFirstName, value);
                // Same ordering as TeamNumber: store first, then recompute IsAssigned from all
                // three winner fields.
                CheckIfAssigned();
            }
        }

        public string PersonLastName
        {
            get { return personLastName; }
            set
            {
                SetProperty(ref personLastName, value);
                CheckIfAssigned();
            }
        }

        public string Script
        {
            get { return script; }
            set 
            {
                // Computed from the incoming value before script is stored, so HasScript's
                // notification fires before Script's. Null and "" both give false.
                HasScript = !string.IsNullOrEmpty(value);
                SetProperty(ref script, value); 
            }
        }

        public bool HasScript
        {
            get { return hasScript; }
            // Private, so HasScript can only change through the Script setter and always matches
            // whether Script is null or empty.
            private set { SetProperty(ref hasScript, value); }
        }
    }
}
