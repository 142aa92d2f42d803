/*
 * One row of the schedule view, which may be a match or a break as IsBreak marks. Start time,
 * match number and the six team numbers are nullable so a row can leave them empty, while
 * LastMatchNumber and each station's surrogate flag always hold a value.
 */
using System;

namespace RALVIDOR.Contract
{
    public class ScheduleViewEventWizard
    {
        public string Description { get; set; }

        public DateTime? StartTime { get; set; }

        public int? MatchNumber { get; set; }

        public int LastMatchNumber { get; set; }

        public bool IsBreak { get; set; }

        public int? Red1TeamNumber { get; set; }

        public bool Red1IsSurrogate { get; set; }

        public int? Red2TeamNumber { get; set; }

        public bool Red2IsSurrogate { get; set; }

        public int? Red3TeamNumber { get; set; }

        public bool Red3IsSurrogate { get; set; }

        public int? Blue1TeamNumber { get; set; }

        public bool Blue1IsSurrogate { get; set; }

        public int? Blue2TeamNumber { get; set; }

        public bool Blue2IsSurrogate { get; set; }

        public int? Blue3TeamNumber { get; set; }

        public bool Blue3IsSurrogate { get; set; }
    }
}
