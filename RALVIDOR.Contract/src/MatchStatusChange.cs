/*
 * Carries a new status for one schedule entry; the final scores are nullable so they can be left
 * unset.
 */
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Contract
{
    public class MatchStatusChange
    {
        public Guid ScheduleDetailId { get; set; }

        public MatchStatusTypes MatchStatus { get; set; }

        public int? FinalScoreBlue { get; set; }

        public int? FinalScoreRed { get; set; }
    }
}
