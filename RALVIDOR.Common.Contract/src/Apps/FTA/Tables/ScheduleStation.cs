/*
 * Assigns a team, or no team, to one alliance station of a scheduled match slot. The assignment is
 * synchronized under the ScheduleDetail id, the alliance and the station. A tracking class carries
 * the same three columns.
 */
using RALVIDOR.Common.Base.Enums;
using SyncCommon;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables
{
    #region Synchronized Data Model

    [SyncEntityType(TableGlobalName = "dbo.ScheduleStation", TableLocalName = "ScheduleStation", KeyFields = "RALVIDORScheduleDetailId,Alliance,Station")]
    public class ScheduleStation : OfflineEntityBase
    {
        #region Column Mapping

        public Guid RALVIDORScheduleDetailId { get; set; }
        public AllianceType Alliance { get; set; }
        public StationType Station { get; set; }
        /// <summary>
        /// When writing, keep this equal to the owning ScheduleDetail's RALVIDOREventId.
        /// </summary>
        public Guid RALVIDOREventId { get; set; } // Denormalized for Performance
        /// <summary>
        /// This is nullable, so a station row can exist before a team is placed. Together with
        /// RALVIDOREventId it forms the pair that keys EventParticipant.
        /// </summary>
        public Guid? RALVIDORTeamId { get; set; }
        /// <summary>
        /// DistrictRankingMatchModel has a flag of the same name, and a true value there excludes
        /// the match from district rankings.
        /// </summary>
        public bool IsSurrogate { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }

        public virtual ScheduleDetail ScheduleDetail { get; set; }
        public virtual EventParticipant EventParticipant { get; set; }
        public virtual Team Team { get; set; }

        #endregion Column Mapping
    }

    #endregion Synchronized Data Model

    #region Offline Tracking Data Model

    [Table("ScheduleStation_tracking")]
    public class ScheduleStationTracking : OfflineTrackingBase
    {
        public Guid RALVIDORScheduleDetailId { get; set; }
        public AllianceType Alliance { get; set; }
        public StationType Station { get; set; }

        [NotMapped]
        public ScheduleStation Entity { get; set; }
    }

    #endregion Offline Tracking Data Model
}
