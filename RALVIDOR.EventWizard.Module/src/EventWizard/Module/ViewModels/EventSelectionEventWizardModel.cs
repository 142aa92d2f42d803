/*
 * Bindable view of an event's details for the wizard's event-selection step. The constructor
 * copies each field from an EventDetailEventWizard once, and later edits stay in this object
 * without being written back to that source. Most properties raise change notifications through
 * SetProperty. The two ids and WasAddedFromUI are plain auto-properties, so changing them after
 * construction notifies no bound view.
 */
using Prism.Mvvm;
using RALVIDOR.Common.Base.Enums;
using System;
using RALVIDOR.Contract;

namespace RALVIDOR.EventWizard.Module.ViewModels
{
    public class EventSelectionEventWizardModel : BindableBase
    {
        /// <summary>
        /// These backing fields are public, so assigning one directly skips SetProperty and raises
        /// no change notification; go through the property when bound views must refresh.
        /// </summary>
        public string eventCode;
        public string eventName;
        public string location;
        public string city;
        public string state;
        public string country;
        public string venue;
        public DateTime startDate;
        public DateTime endDate;
        public AllianceSelectionType selectionType;  
        public PlayoffSizeTypes allianceCount;
        public TournamentType tournamentType;

        /// <summary>
        /// Values are assigned through the properties, so the notifying ones run SetProperty during
        /// construction.
        /// </summary>
        public EventSelectionEventWizardModel(EventDetailEventWizard param)
        {
            RALVIDOREventId = param.RALVIDOREventId;
            RALVIDORSeasonId = param.RALVIDORSeasonId;
            EventCode = param.EventCode;
            EventName = param.EventName;
            Location = param.Location;
            City = param.City;
            Country = param.Country;
            State = param.State;
            Venue = param.Venue;
            StartDate = param.StartDate;
            EndDate = param.EndDate;
            SelectionType = param.SelectionType;
            AllianceCount = param.AllianceCount;
            TournamentType = param.TournamentType;
            WasAddedFromUI = param.WasAddedFromUI;
        }

        /// <summary>
        /// Copied once in the constructor; setting these later raises no PropertyChanged.
        /// </summary>
        public Guid RALVIDOREventId { get; set; }
        public Guid RALVIDORSeasonId { get; set; }
        public string EventCode { get => eventCode; set => SetProperty(ref eventCode, value); }
        public string EventName { get => eventName; set => SetProperty(ref eventName, value); }
        public string Location { get => location; set => SetProperty(ref location, value); }
        public string City { get => city; set => SetProperty(ref city, value); }
        public string State { get => state; set => SetProperty(ref state, value); }
        public string Country { get => country; set => SetProperty(ref country, value); }
        public string Venue { get => venue; set => SetProperty(ref venue, value); }
        public DateTime StartDate { get => startDate; set => SetProperty(ref startDate, value); }
        public DateTime EndDate { get => endDate; set => SetProperty(ref endDate, value); }
        public AllianceSelectionType SelectionType { get => selectionType; set => SetProperty(ref selectionType, value); }
        public PlayoffSizeTypes AllianceCount { get => allianceCount; set => SetProperty(ref allianceCount, value); }
        public TournamentType TournamentType { get => tournamentType; set => SetProperty(ref tournamentType, value); }
        public bool WasAddedFromUI { get; set; }
    }
}
