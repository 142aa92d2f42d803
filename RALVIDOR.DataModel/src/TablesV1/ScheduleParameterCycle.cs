/*
 * Records a timing adjustment of AdjustmentSeconds that applies after match AfterMatchNumber
 * within one schedule day; the local and cloud subclasses each link to their own day type.
 */
using RALVIDOR.Common.Base;

using System;
using System.ComponentModel.DataAnnotations;

namespace RALVIDOR.DataModel.TablesV1
{
    public abstract class ScheduleParameterCycleBase
    {
        //Public Properties
        public Guid RALVIDORScheduleParameterDayId { get; set; }
        public int AfterMatchNumber { get; set; }
        /// <summary>
        /// A signed int, so the value may be negative as well as positive.
        /// </summary>
        public int AdjustmentSeconds { get; set; }
    }

    public class ScheduleParameterCycle : ScheduleParameterCycleBase
    {
        //Virtual Properties
        public virtual ScheduleParameterDay ScheduleParameterDay { get; set; }
    }

    public class ScheduleParameterCycleAzure : ScheduleParameterCycleBase
    {
        public virtual ScheduleParameterDayAzure ScheduleParameterDay { get; set; }

    }
}
