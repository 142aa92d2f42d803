/*
 * Describes one scheduled match slot for an event's tournament level, synchronized by
 * RALVIDORScheduleDetailId. Each slot owns its station assignments and the played Match rows that
 * refer back to it. A tracking class holds the same key for offline change tracking.
 */
using RALVIDOR.Common.Base.Enums;
using SyncCommon;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables
{
    #region Synchronized Data Model

    [SyncEntityType(TableGlobalName = "dbo.ScheduleDetail", TableLocalName = "ScheduleDetail", KeyFields = "RALVIDORScheduleDetailId")]
    public class ScheduleDetail : OfflineEntityBase
    {
        #region Constructor        

        /// <summary>
        /// Both collections start empty, so a new slot can take stations and matches without a null
        /// check.
        /// </summary>
        public ScheduleDetail()
        {
            Stations = new List<ScheduleStation>();
            Matches = new List<Match>();
        }

        #endregion Constructor

        #region Column Mapping

        public Guid RALVIDORScheduleDetailId { get; set; }
        public Guid RALVIDOREventId { get; set; }
        public TournamentLevel TournamentLevel { get; set; }
        public int MatchNumber { get; set; }
        public FieldTypes FieldType { get; set; }
        public string Description { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime ModifiedOn { get; set; } // When Record Updates
        public string ModifiedBy { get; set; } // Who Updated Record
        /// <summary>
        /// The setter is private, so outside code can add or remove stations but cannot swap in a
        /// different collection.
        /// </summary>
        public virtual ICollection<ScheduleStation> Stations { get; private set; }
        /// <summary>
        /// Each Match here points back through RALVIDORScheduleDetailId. Several matches can share
        /// this slot and are told apart by PlayNumber, so a replayed slot shows up as a second
        /// Match rather than a new detail.
        /// </summary>
        public virtual ICollection<Match> Matches { get; private set; }

        #endregion Column Mapping
    }

    #endregion Synchronized Data Model

    #region Offline Tracking Data Model

    /// <summary>
    /// Offline tracking row keyed by RALVIDORScheduleDetailId.
    /// </summary>
    [Table("scheduledetail_tracking")]
    public class ScheduleDetailTracking : OfflineTrackingBase
    {
        [System.ComponentModel.DataAnnotations.Key]
        public Guid RALVIDORScheduleDetailId { get; set; }

        [NotMapped]
        public ScheduleDetail Entity { get; set; }
    }

    #endregion Offline Tracking Data Model
}
