/*
 * Presents one award assignment for the event wizard as a bindable object, copying every field
 * from an AwardAssignmentsEventWizard in its constructor. The three ids are plain auto-properties
 * without notification. The award details, team fields and person fields raise PropertyChanged
 * through SetProperty when their value changes. Team and person fields sit side by side, and the
 * class does not require either to be filled.
 */
using System;

using RALVIDOR.Common.Base.Enums;

using Prism.Mvvm;

namespace RALVIDOR.Contract
{
    public class AwardAssignmentsEventWizardModel : BindableBase
    {
        public AwardAssignmentsEventWizardModel(AwardAssignmentsEventWizard param)
        {
            RALVIDOREventId = param.RALVIDOREventId;
            RALVIDORAwardId = param.RALVIDORAwardId;
            RALVIDORTeamId = param.RALVIDORTeamId;
            Type = param.Type;
            IsPublic = param.IsPublic;
            DisplayOrder = param.DisplayOrder;
            CMPQualifying = param.CMPQualifying;
            AllowManualEntry = param.AllowManualEntry;
            Description = param.Description;
            Series = param.Series;
            TeamNumber = param.TeamNumber;
            TeamName = param.TeamName;
            PersonFirstName = param.PersonFirstName;
            PersonLastName = param.PersonLastName;
        }

        /// <summary>
        /// Plain auto-properties: changing an id after construction raises no PropertyChanged, so a
        /// view bound to it keeps showing the old value.
        /// </summary>
        public Guid RALVIDOREventId { get; set; }

        public Guid RALVIDORAwardId { get; set; }

        /// <summary>
        /// Nullable, like TeamNumber, so an assignment can exist with no team; the two are not
        /// checked against each other.
        /// </summary>
        public Guid? RALVIDORTeamId { get; set; }

        /// <summary>
        /// Enum values compare by their underlying number, so reassigning the same award type
        /// raises nothing; the backing field is named awardFor.
        /// </summary>
        public AwardType Type
        {
            get => awardFor;
            set => SetProperty(ref awardFor, value, nameof(Type));
        }

        private AwardType awardFor;

        /// <summary>
        /// No range or uniqueness check; two assignments may share a display order.
        /// </summary>
        public int DisplayOrder
        {
            get => displayOrder;
            set => SetProperty(ref displayOrder, value, nameof(DisplayOrder));
        }

        private int displayOrder;

        public bool IsPublic
        {
            get => isPublic;
            set => SetProperty(ref isPublic, value, nameof(IsPublic));
        }

        private bool isPublic;

        public bool CMPQualifying
        {
            get => cmpQualifying;
            set => SetProperty(ref cmpQualifying, value, nameof(CMPQualifying));
        }

        private bool cmpQualifying;

        public bool AllowManualEntry
        {
            get => allowManualEntry;
            set => SetProperty(ref allowManualEntry, value, nameof(AllowManualEntry));
        }

        private bool allowManualEntry;


        public int Series
        {
            get => series;
            set => SetProperty(ref series, value, nameof(Series));
        }

        private int series;

        public string Description
        {
            get => description;
            set => SetProperty(ref description, value, nameof(Description));
        }

        private string description;

        public int? TeamNumber
        {
            get => teamNumber;
            set => SetProperty(ref teamNumber, value, nameof(TeamNumber));
        }

        private int? teamNumber;

        public string TeamName
        {
            get => teamName;
            set => SetProperty(ref teamName, value, nameof(TeamName));
        }

        private string teamName;

        /// <summary>
        /// The person names are stored apart from the team fields, and null or empty names are
        /// accepted as given.
        /// </summary>
        public string PersonFirstName
        {
            get => personFirstName;
            set => SetProperty(ref personFirstName, value, nameof(PersonFirstName));
        }

        private string personFirstName;

        public string PersonLastName
        {
            get => personLastName;
            set => SetProperty(ref personLastName, value, nameof(PersonLastName));
        }

        private string personLastName;
    }
}
