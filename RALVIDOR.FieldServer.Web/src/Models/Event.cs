/*
 * Holds an event code, a tournament level and a list of match numbers; the constructor starts the
 * code and the list empty so neither is null.
 */
using RALVIDOR.Common.Base.Enums;
using System.Collections.Generic;

namespace RALVIDOR.FieldServer.Web.Models
{
    public class Event
    {
        // Valid code from match data
        public string EventCode { get; set; }
        public TournamentLevel TournementType { get; set; }
        public List<int> Matches { get; set; }

        public Event()
        {
            this.EventCode = "";
            this.Matches = new List<int>();
        }
    }
}
