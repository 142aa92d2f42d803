/*
 * Holds schedule settings for one event and tournament level, with day entries beneath them in
 * local and cloud variants.
 */
using RALVIDOR.Common.Base.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace RALVIDOR.DataModel.TablesV1
{
    /// <summary>
    /// Abstract, so only the local or the cloud subclass can be instantiated.
    /// </summary>
    public abstract class ScheduleParameterBase
    {
        //Public Properties
        public Guid RALVIDORScheduleParameterId { get; set; }
        public Guid RALVIDOREventId { get; set; }
        public TournamentLevel TournamentLevel { get; set; }
        public int CycleTime { get; set; }
        public int MatchesPerTeam { get; set; }
        public bool IsPublic { get; set; }
    }

    public class ScheduleParameter : ScheduleParameterBase
    {
        //Virtual Properties
        public virtual ICollection<ScheduleParameterDay> ScheduleParameterDays { get; set; }
    }

    public class ScheduleParameterAzure : ScheduleParameterBase
    {
        /// <summary>
        /// In both subclasses this collection has no initializer, so it is null on a new instance
        /// until assigned.
        /// </summary>
        public virtual ICollection<ScheduleParameterDayAzure> ScheduleParameterDays { get; set; }
        public virtual FIRSTEventAzure FIRSTEvent { get; set; }
    }
}
