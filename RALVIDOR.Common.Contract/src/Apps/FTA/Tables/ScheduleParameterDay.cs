/*
 * Describes one day of a schedule parameter set, giving its start time and match count,
 * synchronized by RALVIDORScheduleParameterDayId. The day is the parent of the breaks and cycle
 * adjustments that reference it by that id. A tracking class keys offline changes the same way.
 */
using SyncCommon;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables
{
    #region Synchronized Data Model

    [SyncEntityType(TableGlobalName = "dbo.ScheduleParameterDay", TableLocalName = "ScheduleParameterDay", KeyFields = "RALVIDORScheduleParameterDayId")]
    public class ScheduleParameterDay : OfflineEntityBase
    {
        #region Constructor        

        /// <summary>
        /// Both child lists start empty, so breaks and cycles can be added to a new day without
        /// null checks. Unlike ScheduleDetail, these setters are public, so callers may also
        /// replace the lists.
        /// </summary>
        public ScheduleParameterDay()
        {
            ScheduleParameterBreaks = new List<ScheduleParameterBreak>();
            ScheduleParameterCycles = new List<ScheduleParameterCycle>();
        }

        #endregion Constructor

        #region Column Mapping

        public Guid RALVIDORScheduleParameterDayId { get; set; }
        /// <summary>
        /// This is the id of the owning ScheduleParameter, which lists this day in
        /// ScheduleParameterDays.
        /// </summary>
        public Guid RALVIDORScheduleParameterId { get; set; }
        public DateTime StartTime { get; set; }
        /// <summary>
        /// Breaks and cycle rows place themselves within the day by AfterMatchNumber rather than by
        /// clock time.
        /// </summary>
        public int HowManyMatches { get; set; }

        public virtual ScheduleParameter ScheduleParameter { get; set; }
        public virtual ICollection<ScheduleParameterBreak> ScheduleParameterBreaks { get; set; }
        public virtual ICollection<ScheduleParameterCycle> ScheduleParameterCycles { get; set; }

        #endregion Column Mapping
    }

    #endregion Synchronized Data Model

    #region Offline Tracking Data Model

    /// <summary>
    /// Offline tracking row keyed by RALVIDORScheduleParameterDayId.
    /// </summary>
    [Table("ScheduleParameterDay_tracking")]
    public class ScheduleParameterDayTracking : OfflineTrackingBase
    {
        [System.ComponentModel.DataAnnotations.Key]
        public Guid RALVIDORScheduleParameterDayId { get; set; }

        [NotMapped]
        public ScheduleParameterDay Entity { get; set; }
    }

    #endregion Offline Tracking Data Model
}
