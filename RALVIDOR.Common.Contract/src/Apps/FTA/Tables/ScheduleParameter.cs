/*
 * Holds the scheduling settings for one event and tournament level, synchronized by
 * RALVIDORScheduleParameterId. Each parameter owns the days that refer back to it. A tracking
 * class keys offline changes the same way.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using RALVIDOR.Common.Base.Enums;
using SyncCommon;
using System;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables
{
    #region Synchronized Data Model

    [SyncEntityType(TableGlobalName = "dbo.ScheduleParameter", TableLocalName = "ScheduleParameter", KeyFields = "RALVIDORScheduleParameterId")]
    public class ScheduleParameter : OfflineEntityBase
    {
        #region Constructor
        /// <summary>
        /// The day list starts empty, so days can be added to a new parameter without a null check.
        /// </summary>
        public ScheduleParameter()
        {
            ScheduleParameterDays = new List<ScheduleParameterDay>();
        }
        #endregion Constructor

        #region Column Mapping
        public Guid RALVIDORScheduleParameterId { get; set; }
        public Guid RALVIDOREventId { get; set; }
        public TournamentLevel TournamentLevel { get; set; }
        /// <summary>
        /// CycleTime is stored as a plain int here, unlike the TimeSpan? CycleTime on Match.
        /// </summary>
        public int CycleTime { get; set; }
        public int MatchesPerTeam { get; set; }
        public bool IsPublic { get; set; }
        /// <summary>
        /// Each ScheduleParameterDay links back to its parent through its own
        /// RALVIDORScheduleParameterId.
        /// </summary>
        public virtual ICollection<ScheduleParameterDay> ScheduleParameterDays { get; set; }
        #endregion Column Mapping
    }

    #endregion Synchronized Data Model

    #region Offline Tracking Data Model

    /// <summary>
    /// Offline tracking row keyed by RALVIDORScheduleParameterId.
    /// </summary>
    [Table("ScheduleParameter_tracking")]
    public class ScheduleParameterTracking : OfflineTrackingBase
    {
        [System.ComponentModel.DataAnnotations.Key]
        public Guid RALVIDORScheduleParameterId { get; set; }

        [NotMapped]
        public ScheduleParameter Entity { get; set; }
    }

    #endregion Offline Tracking Data Model
}
