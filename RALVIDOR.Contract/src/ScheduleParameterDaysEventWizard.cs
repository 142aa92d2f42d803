/*
 * Settings for one schedule day: start and end times, match count, and its breaks and cycle-time
 * changes.
 */
using System;
using System.Collections.Generic;

namespace RALVIDOR.Contract
{
    public class ScheduleParameterDaysEventWizard
    {
        private DateTime startTime;

        public Guid RALVIDORScheduleParameterDayId { get; set; }

        public DateTime StartTime
        {
            get => startTime;
            // DOW is written only here, so it follows StartTime's date; a Saturday start gives
            // DayOfWeek.Saturday, and EndTime never changes it.
            set
            {
                this.startTime = value;
                DOW = this.startTime.DayOfWeek;
            }
        }

        public DateTime EndTime { get; set; }

        public DayOfWeek DOW { get; private set; }

        public int HowManyMatches { get; set; }

        public List<ScheduleParameterBreaksEventWizard> Breaks { get; set; }

        public List<ScheduleParameterCyclesEventWizard> Cycles { get; set; }
    }
}
