/*
 * Describes a break within a schedule day, placed after match AfterMatchNumber and lasting Length,
 * with IsLunch marking a lunch break; each subclass links to its own day type.
 */
using RALVIDOR.Common.Base;
using System;
using System.ComponentModel.DataAnnotations;

namespace RALVIDOR.DataModel.TablesV1
{
    public abstract class ScheduleParameterBreakBase
    {
        //Public Properties
        public Guid RALVIDORScheduleParameterDayId { get; set; }
        /// <summary>
        /// Places the break by match order rather than by clock time.
        /// </summary>
        public int AfterMatchNumber { get; set; }
        public string Description { get; set; }
        public int Length { get; set; }
        public bool IsLunch { get; set; }
    }

    public class ScheduleParameterBreak : ScheduleParameterBreakBase
    {
        //Virtual Properties
        public virtual ScheduleParameterDay ScheduleParameterDay { get; set; }
    }

    public class ScheduleParameterBreakAzure : ScheduleParameterBreakBase
    {
        public virtual ScheduleParameterDayAzure ScheduleParameterDay { get; set; }
    }
}
