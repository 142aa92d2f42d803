/*
 * Property bag that groups a list of matches at one tournament level with the event code and
 * season they belong to.
 */
using RALVIDOR.Base.ApiResources.Models;
using RALVIDOR.Common.Base.Enums;
using System.Collections.Generic;

namespace RALVIDOR.Base.WebResources.Models
{
    public class MatchTableModel
    {
        public List<ScheduleHybridModel_Version2_Full> Matches { get; set; }
        public TournamentLevel TournamentLevel { get; set; }
        public string TournamentCode { get; set; }
        public int Season { get; set; }
        /// <summary>
        /// Null when no team is to be highlighted, since 0 would also be a number.
        /// </summary>
        public int? TeamToHighlight { get; set; }
    }
}
