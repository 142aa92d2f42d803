/*
 * Report row describing an event: its ids, name, place, code and dates, match counts and the
 * playoff and tournament type. A maintainer should note that two of its fields use enum types
 * rather than plain numbers.
 */
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Common.Contract.ViewModels.Reports
{
    public class FIRSTEventViewModel
    {
        public Guid RALVIDOREventId { get; set; }
        /// <summary>
        /// Null when the event has no district.
        /// </summary>
        public Guid? RALVIDORDistrictId { get; set; }
        public string EventName { get; set; }
        public int MatchesPerTeam { get; set; }
        public string TourneyLevel { get; set; }
        public string Venue { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string EventCode { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int QualMatchesPlayed { get; set; }
        public int BypassCount { get; set; }
        /// <summary>
        /// Typed as the PlayoffSizeTypes enum, not an int count, despite the name.
        /// </summary>
        public PlayoffSizeTypes AllianceCount { get; set; }
        public TournamentType TournamentType { get; set; }
    }
}
