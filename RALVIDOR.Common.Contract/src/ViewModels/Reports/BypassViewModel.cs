/*
 * Report rows for bypassed robots: a summary class with two text fields, and a per-match row with
 * start time, description and match number, then team number and bypass marker for three red and
 * three blue stations.
 */
using System;

namespace RALVIDOR.Common.Contract.ViewModels.Reports
{
    public class BypassDetailsViewModel
    {
        public string TeamsAndBypassCount { get; set; }
        public string AllRobotsPlayed { get; set; }
    }

    public class BypassViewModel
    {
        /// <summary>
        /// All numbers and the start time are nullable, so a row can exist before a match has a
        /// time or a team is set.
        /// </summary>
        public DateTime? StartTime { get; set; }
        public string Description { get; set; }
        public int? MatchNumber { get; set; }
        public int? RedStation1TeamNumber { get; set; }
        /// <summary>
        /// Text rather than bool, so its value is whatever the code building the report writes;
        /// this holds for each station's IsBypassed.
        /// </summary>
        public string RedStation1IsBypassed { get; set; }
        public int? RedStation2TeamNumber { get; set; }
        public string RedStation2IsBypassed { get; set; }
        public int? RedStation3TeamNumber { get; set; }
        public string RedStation3IsBypassed { get; set; }
        public int? BlueStation1TeamNumber { get; set; }
        public string BlueStation1IsBypassed { get; set; }
        public int? BlueStation2TeamNumber { get; set; }
        public string BlueStation2IsBypassed { get; set; }
        public int? BlueStation3TeamNumber { get; set; }
        public string BlueStation3IsBypassed { get; set; }
    }
}
