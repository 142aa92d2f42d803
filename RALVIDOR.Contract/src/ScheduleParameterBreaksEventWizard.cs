/*
 * One break in a schedule day, placed after a match number, with its start time, description,
 * length and a lunch flag.
 */
using System;

namespace RALVIDOR.Contract
{
    public class ScheduleParameterBreaksEventWizard
    {
        public Guid RALVIDORScheduleParameterDayId { get; set; }

        public int AfterMatchNumber { get; set; }

        public int AfterMatchNumberHistory { get; set; }

        public DateTime StartTime { get; set; }

        public string Description { get; set; }

        public int Length { get; set; }

        public bool IsLunch { get; set; }
    }
}
