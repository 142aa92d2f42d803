/*
 * Holds one schedule row for reports, carrying either match data or break data. Match data is the
 * match number, three red and three blue stations with a team, surrogate marker and pit each, and
 * both final scores. Break data is a single team number. Most fields are nullable, so the group a
 * row does not use can stay null.
 */
using System;

using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract.ViewModels.Reports
{
    public class ScheduleDetailViewModel
    {
        public Guid RALVIDORScheduleDetailId { get; set; }
        public DateTime? StartTime { get; set; }
        public string Description { get; set; }
        public FieldTypes FieldType { get; set; }
        /// <summary>
        /// A bool on each row, separate from the string surrogate marker on each station.
        /// </summary>
        public bool scheduleHasSurrogates { get; set; }
        //Match data
        public int? MatchNumber { get; set; }
        /// <summary>
        /// Each station has a nullable team number and string surrogate and pit fields, so a blank
        /// station holds null.
        /// </summary>
        public int? RedStation1TeamNumber { get; set; }
        public string RedStation1IsSurrogate { get; set; }
        public string RedStation1Pit { get; set; }
        public int? RedStation2TeamNumber { get; set; }
        public string RedStation2IsSurrogate { get; set; }
        public string RedStation2Pit { get; set; }
        public int? RedStation3TeamNumber { get; set; }
        public string RedStation3IsSurrogate { get; set; }
        public string RedStation3Pit { get; set; }
        public int? BlueStation1TeamNumber { get; set; }
        public string BlueStation1IsSurrogate { get; set; }
        public string BlueStation1Pit { get; set; }
        public int? BlueStation2TeamNumber { get; set; }
        public string BlueStation2IsSurrogate { get; set; }
        public string BlueStation2Pit { get; set; }
        public int? BlueStation3TeamNumber { get; set; }
        public string BlueStation3IsSurrogate { get; set; }
        public string BlueStation3Pit { get; set; }
        /// <summary>
        /// Final scores are nullable, so a row that has no scores can leave them null.
        /// </summary>
        public int? RedFinalScore { get; set; }
        public int? BlueFinalScore { get; set; }
        //Break data
        public int? TeamNumber { get; set; }
    }
}
