/*
 * Property bag for the live status of an event, combining its basic info, the current tournament
 * level, the last match played, and timing figures.
 */
using RALVIDOR.Base.ApiResources.Models;
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Base.WebResources.Models
{
    public class LiveEventViewModel
    {
        public EventBasicInfoModel BasicInfo { get; set; }
        public bool HasStartedMatches { get; set; }
        public TournamentLevel CurrentLevel { get; set; }
        public string LastMatchPlayedMax { get; set; }
        public string LastMatchPlayed { get; set; }
        /// <summary>
        /// Unset TimeSpan and DateTime fields read as TimeSpan.Zero and DateTime.MinValue, not
        /// null.
        /// </summary>
        public TimeSpan AheadBehind { get; set; }
        public TimeSpan SinceLastMatchPlayed { get; set; }
        public DateTime EtaLevelDay { get; set; }
        public bool LastMatchPlayedWasTest { get; set; }
        public bool DayOver { get; set; }
        public bool EventOver { get; set; }
    }
}
