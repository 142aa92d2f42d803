/*
 * Holds an event's details for the wizard's event selection step as bindable properties, filled
 * once from an EventDetailEventWizard. Text, date and enum fields raise PropertyChanged through
 * SetProperty when they change. The two ids and WasAddedFromUI are auto-properties with no
 * notification. Unlike the other models, the backing fields here are public.
 */
using System;

using RALVIDOR.Common.Base.Enums;

using Prism.Mvvm;

namespace RALVIDOR.Contract
{
    public class EventSelectionEventWizardModel : BindableBase
    {
        public EventSelectionEventWizardModel(EventDetailEventWizard param)
        {
            // Each value is copied through its property, so SetProperty runs once per field, but
            // no handler exists yet to receive those events.
            RALVIDOREventId = param.RALVIDOREventId;
            RALVIDORSeasonId = param.RALVIDORSeasonId;
            EventCode = param.EventCode;
            Description = param.Description;
            Location = param.Location;
            City = param.City;
            Country = param.Country;
            State = param.State;
            Venue = param.Venue;
            StartDate = param.StartDate; ;
            EndDate = param.EndDate;
            SelectionType = param.SelectionType;
            AllianceCount = param.AllianceCount;
            TournamentType = param.TournamentType;
            WasAddedFromUI = param.WasAddedFromUI;
        }

        public Guid RALVIDOREventId { get; set; }

        public Guid RALVIDORSeasonId { get; set; }

        public string EventCode
        {
            get => eventCode;
            set => SetProperty(ref eventCode, value, nameof(EventCode));
        }
        /// <summary>
        /// Public backing field: assigning eventCode directly changes the value without
        /// SetProperty, so no PropertyChanged is raised and bound views keep the old text. The same
        /// holds for each public field below.
        /// </summary>
        public string eventCode;

        public string Description
        {
            get => description;
            set => SetProperty(ref description, value, nameof(Description));
        }
        public string description;

        public string Location
        {
            get => location;
            set => SetProperty(ref location, value, nameof(Location));
        }
        public string location;

        public string City
        {
            get => city;
            set => SetProperty(ref city, value, nameof(City));
        }
        public string city;

        public string State
        {
            get => state;
            set => SetProperty(ref state, value, nameof(State));
        }
        public string state;

        public string Country
        {
            get => country;
            set => SetProperty(ref country, value, nameof(Country));
        }
        public string country;

        public string Venue
        {
            get => venue;
            set => SetProperty(ref venue, value, nameof(Venue));
        }
        public string venue;

        /// <summary>
        /// DateTime equality compares ticks and ignores Kind, so setting the same instant with a
        /// different Kind raises nothing and keeps the old Kind. No check ties EndDate to
        /// StartDate, so an end before the start is stored as given.
        /// </summary>
        public DateTime StartDate
        {
            get => startDate;
            set => SetProperty(ref startDate, value, nameof(StartDate));
        }
        public DateTime startDate;

        public DateTime EndDate
        {
            get => endDate;
            set => SetProperty(ref endDate, value, nameof(EndDate));
        }
        public DateTime endDate;

        /// <summary>
        /// Qualified with the Base namespace so the right enum is used, even though
        /// RALVIDOR.Common.Base.Enums is also imported.
        /// </summary>
        public Base.Enums.AllianceSelectionType SelectionType
        {
            get => selectionType;
            set => SetProperty(ref selectionType, value, nameof(SelectionType));
        }
        public Base.Enums.AllianceSelectionType selectionType;

        /// <summary>
        /// Typed by the PlayoffSizeTypes enum, not a count. An enum cast from any int, even one
        /// with no named member, is stored and announced.
        /// </summary>
        public Base.Enums.PlayoffSizeTypes AllianceCount
        {
            get => allianceCount;
            set => SetProperty(ref allianceCount, value, nameof(AllianceCount));
        }
        public Base.Enums.PlayoffSizeTypes allianceCount;

        /// <summary>
        /// Left unqualified, so TournamentType resolves through the using directives at the top of
        /// the file.
        /// </summary>
        public TournamentType TournamentType
        {
            get => tournamentType;
            set => SetProperty(ref tournamentType, value, nameof(TournamentType));
        }
        public TournamentType tournamentType;

        /// <summary>
        /// Auto-property with no notification; its value comes only from the constructor or a
        /// direct assignment.
        /// </summary>
        public bool WasAddedFromUI { get; set; }
    }
}
