/*
 * Places a break within a schedule day. The break is synchronized under the composite key of the
 * day id and AfterMatchNumber. A tracking class carries the same two columns for offline change
 * tracking.
 */
using SyncCommon;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables
{
    #region Synchronized Data Model

    /// <summary>
    /// A break placed in a day's schedule after the given match number. It belongs to a day through
    /// RALVIDORScheduleParameterDayId.
    /// </summary>
    [SyncEntityType(TableGlobalName = "dbo.ScheduleParameterBreak", TableLocalName = "ScheduleParameterBreak", KeyFields = "RALVIDORScheduleParameterDayId,AfterMatchNumber")]
    public class ScheduleParameterBreak : OfflineEntityBase
    {
        #region Column Mapping

        public Guid RALVIDORScheduleParameterDayId { get; set; }
        /// <summary>
        /// Since this number is part of the key, a day can hold only one break after any given
        /// match number. Adding a second break at the same point collides with the first.
        /// </summary>
        public int AfterMatchNumber { get; set; }
        public string Description { get; set; }
        public int Length { get; set; }
        public bool IsLunch { get; set; }

        public virtual ScheduleParameterDay ScheduleParameterDay { get; set; }

        #endregion Column Mapping
    }

    #endregion Synchronized Data Model

    #region Offline Tracking Data Model

    [Table("ScheduleParameterBreak_tracking")]
    public class ScheduleParameterBreakTracking : OfflineTrackingBase
    {
        /// <summary>
        /// These two columns mirror the break's KeyFields, so a tracking row identifies one break.
        /// </summary>
        public Guid RALVIDORScheduleParameterDayId { get; set; }
        public int AfterMatchNumber { get; set; }

        [NotMapped]
        public ScheduleParameterBreak Entity { get; set; }
    }

    #endregion Offline Tracking Data Model
}
