/*
 * Event details edited in an event wizard, covering identifiers, location, start and end dates,
 * selection type, playoff size and tournament type. Instances nest through ChildEvents, so one
 * event can hold a tree of sub-events.
 */
using RALVIDOR.Common.Base.Enums;

using System;
using System.Collections.Generic;

namespace RALVIDOR.Contract
{
    public class EventDetailEventWizard
    {
        /// <summary>
        /// ChildEvents starts as an empty list, so callers can add to it or enumerate it without a
        /// null check. The public setter can still replace it, including with null.
        /// </summary>
        public EventDetailEventWizard()
        {
            ChildEvents = new List<EventDetailEventWizard>();
        }

        public Guid RALVIDOREventId { get; set; }
        public Guid RALVIDORSeasonId { get; set; }
        public string EventCode { get; set; }
        public string EventName { get; set; }
        public string Location { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Venue { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public AllianceSelectionType SelectionType { get; set; }
        public PlayoffSizeTypes AllianceCount { get; set; }
        public TournamentType TournamentType { get; set; }
        public bool WasAddedFromUI { get; set; }

        public List<EventDetailEventWizard> ChildEvents { get; set; }
    }
}
