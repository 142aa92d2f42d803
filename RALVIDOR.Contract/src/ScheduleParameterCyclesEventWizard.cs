/*
 * A cycle-time change for one schedule day from a given match on, with the resulting cycle time
 * and its adjustment.
 */
using System;

namespace RALVIDOR.Contract
{
    public class ScheduleParameterCyclesEventWizard
    {
        public Guid RALVIDORScheduleParameterDayId { get; set; }

        public int AfterMatchNumber { get; set; }
        public int AfterMatchNumberHistory { get; set; }

        public TimeSpan ResultingCycleTime { get; set; }

        public double AdjustmentMinutes { get; set; }

        public double AdjustmentSeconds { get; private set; }
    }
}
