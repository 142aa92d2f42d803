using System;
using System.Collections.Generic;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract
{
    /// <summary>
    /// The public events the WPA kiosk can choose from.
    /// </summary>
    public class WPAKioskEventListings
    {
        public int Count { get; set; }
        public List<WPAKioskEventListing> EventList { get; set; }
    }

    public class WPAKioskEventListing
    {
        public int Week { get; set; }
        public string EventCode { get; set; }
        public string Description { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public TournamentType TournamentType { get; set; }
    }
}
