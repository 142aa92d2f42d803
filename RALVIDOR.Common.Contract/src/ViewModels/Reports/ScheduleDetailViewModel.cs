/*
 * Report row for one scheduled match: id, start time, description, field type, match number, three
 * red and three blue stations with nullable team number and text for surrogate marker and pit, and
 * nullable final scores. Nullable numbers let a row exist before teams are assigned or scores are
 * known.
 */
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Common.Contract.ViewModels.Reports
{
    public class ScheduleDetailViewModel
    {
        public Guid RALVIDORScheduleDetailId { get; set; }
        public DateTime? StartTime { get; set; }
        public string Description { get; set; }
        public FieldTypes FieldType { get; set; }
        /// <summary>
        /// Lower camel case unlike the rest; a row-level flag apart from the per-station surrogate
        /// markers.
        /// </summary>
        public bool scheduleHasSurrogates { get; set; }
        public int? MatchNumber { get; set; }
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
        public int? RedFinalScore { get; set; }
        public int? BlueFinalScore { get; set; }
        /// <summary>
        /// A single team number apart from the six station numbers.
        /// </summary>
        public int? TeamNumber { get; set; }
    }
}
