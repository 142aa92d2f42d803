using SyncCommon;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables
{
    #region Synchronized Data Model

    /// <summary>
    /// One played attempt of a scheduled match, keyed by RALVIDORMatchId. Several may share one
    /// RALVIDORScheduleDetailId, told apart by PlayNumber.
    /// </summary>
    [SyncEntityType(TableGlobalName = "dbo.Match", TableLocalName = "Match", KeyFields = "RALVIDORMatchId")]
    public class Match : OfflineEntityBase
    {
        #region Constructor        

        /// <summary>
        /// Only StationStatuses is set here; EventNotes stays null on a new instance until assigned
        /// or loaded.
        /// </summary>
        public Match()
        {
            StationStatuses = new List<MatchStationStatus>();
        }

        #endregion Constructor

        #region Column Mapping

        public Guid RALVIDORMatchId { get; set; }
        public Guid RALVIDORScheduleDetailId { get; set; }
        public int PlayNumber { get; set; }
        public DateTime? AutoStartTime { get; set; }
        /// <summary>
        /// Nullable like AutoStartTime, so it may stay unset on a match record.
        /// </summary>
        public TimeSpan? CycleTime { get; set; }
        public int RedScore { get; set; }
        public int BlueScore { get; set; }
        public DateTime ModifiedOn { get; set; } // When Record Updates
        public string ModifiedBy { get; set; } // Who Updated Record
        /// <summary>
        /// Nullable, unlike RALVIDORScheduleDetailId.
        /// </summary>
        public Guid? RALVIDOREventId { get; set; }



        public virtual ICollection<MatchStationStatus> StationStatuses { get; set; }
        public virtual ICollection<EventNote> EventNotes { get; set; }
        public virtual ScheduleDetail ScheduleDetail { get; set; }

        #endregion Column Mapping
    }

    #endregion Synchronized Data Model

    #region Offline Tracking Data Model

    /// <summary>
    /// Offline tracking row keyed by RALVIDORMatchId.
    /// </summary>
    [Table("match_tracking")]
    public class MatchTracking : OfflineTrackingBase
    {
        [System.ComponentModel.DataAnnotations.Key]
        public Guid RALVIDORMatchId { get; set; }

        [NotMapped]
        public Match Entity { get; set; }
    }

    #endregion Offline Tracking Data Model
}
