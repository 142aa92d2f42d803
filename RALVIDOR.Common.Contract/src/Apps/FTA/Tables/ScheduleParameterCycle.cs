/*
 * Records a seconds adjustment tied to a match number within a schedule day. The adjustment is
 * synchronized under the day id plus AfterMatchNumber. A tracking class holds the same pair.
 */
using SyncCommon;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables
{
    #region Synchronized Data Model

    /// <summary>
    /// The key matches ScheduleParameterBreak, but the two live in separate tables. A break and an
    /// adjustment can therefore both sit after the same match number of a day.
    /// </summary>
    [SyncEntityType(TableGlobalName = "dbo.ScheduleParameterCycle", TableLocalName = "ScheduleParameterCycle", KeyFields = "RALVIDORScheduleParameterDayId,AfterMatchNumber")]
    public class ScheduleParameterCycle : OfflineEntityBase
    {
        #region Column Mapping

        public Guid RALVIDORScheduleParameterDayId { get; set; }
        public int AfterMatchNumber { get; set; }
        /// <summary>
        /// The value is a signed int, so negative adjustments can be stored as well as positive
        /// ones.
        /// </summary>
        public int AdjustmentSeconds { get; set; }

        public virtual ScheduleParameterDay ScheduleParameterDay { get; set; }

        #endregion Column Mapping
    }

    #endregion Synchronized Data Model

    #region Offline Tracking Data Model

    [Table("ScheduleParameterCycle_tracking")]
    public class ScheduleParameterCycleTracking : OfflineTrackingBase
    {
        public Guid RALVIDORScheduleParameterDayId { get; set; }
        public int AfterMatchNumber { get; set; }

        [NotMapped]
        public ScheduleParameterCycle Entity { get; set; }
    }

    #endregion Offline Tracking Data Model
}
