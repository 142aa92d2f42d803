/*
 * Models the days within a schedule parameter set. The abstract base holds the keys, the start
 * time and the match count. The local and cloud subclasses add the parent link plus collections of
 * breaks and cycle adjustments of the matching flavor.
 */
using RALVIDOR.Common.Base;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace RALVIDOR.DataModel.TablesV1
{
    /// <summary>
    /// One day of a schedule: the day begins at StartTime and plans HowManyMatches matches. Breaks
    /// and cycle adjustments belong to the day through RALVIDORScheduleParameterDayId.
    /// </summary>
    public abstract class ScheduleParameterDayBase
    {
        //Public Properties
        public Guid RALVIDORScheduleParameterDayId { get; set; }
        /// <summary>
        /// Foreign key value for the parent schedule parameter, the row that the ScheduleParameter
        /// navigation in each subclass refers to.
        /// </summary>
        public Guid RALVIDORScheduleParameterId { get; set; }
        public DateTime StartTime { get; set; }
        public int HowManyMatches { get; set; }
    }

    public class ScheduleParameterDay : ScheduleParameterDayBase
    {
        /// <summary>
        /// Creates empty break and cycle lists so code can add to them at once; the setters stay
        /// public, so the lists can still be replaced, even with null.
        /// </summary>
        public ScheduleParameterDay()
        {
            ScheduleParameterBreaks = new List<ScheduleParameterBreak>();
            ScheduleParameterCycles = new List<ScheduleParameterCycle>();
        }
        //Virtual Properties
        public virtual ScheduleParameter ScheduleParameter { get; set; }
        public virtual ICollection<ScheduleParameterBreak> ScheduleParameterBreaks { get; set; }
        public virtual ICollection<ScheduleParameterCycle> ScheduleParameterCycles { get; set; }
    }

    public class ScheduleParameterDayAzure : ScheduleParameterDayBase
    {
        /// <summary>
        /// Same setup as the local constructor, using the cloud break and cycle types.
        /// </summary>
        public ScheduleParameterDayAzure()
        {
            ScheduleParameterBreaks = new List<ScheduleParameterBreakAzure>();
            ScheduleParameterCycles = new List<ScheduleParameterCycleAzure>();
        }
        public virtual ScheduleParameterAzure ScheduleParameter { get; set; }
        public virtual ICollection<ScheduleParameterBreakAzure> ScheduleParameterBreaks { get; set; }
        public virtual ICollection<ScheduleParameterCycleAzure> ScheduleParameterCycles { get; set; }

    }
}
