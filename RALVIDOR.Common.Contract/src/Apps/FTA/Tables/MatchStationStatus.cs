/*
 * Records one alliance station's status within one match. The MatchStationStatus row is
 * synchronized under a three-part key of RALVIDORMatchId, Alliance and Station. A tracking class
 * carries the same three columns for offline change tracking.
 */
using RALVIDOR.Common.Base.Enums;
using SyncCommon;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables
{
    #region Synchronized Data Model

    /// <summary>
    /// Because KeyFields names three columns, a match can hold at most one status row for each
    /// alliance and station pair.
    /// </summary>
    [SyncEntityType(TableGlobalName = "dbo.MatchStationStatus", TableLocalName = "MatchStationStatus", KeyFields = "RALVIDORMatchId,Alliance,Station")]
    public class MatchStationStatus : OfflineEntityBase
    {
        #region Column Mapping

        public Guid RALVIDORMatchId { get; set; }
        public AllianceType Alliance { get; set; }
        public StationType Station { get; set; }
        public Guid? RALVIDOREventId { get; set; }
        /// <summary>
        /// Together with RALVIDOREventId this holds the pair that keys EventParticipant, and either
        /// one may be null.
        /// </summary>
        public Guid? RALVIDORTeamId { get; set; }
        public bool Disqualified { get; set; }
        public CardStatusType Card { get; set; }
        public CardStatusType CardEffective { get; set; }
        public bool BypassedAtStart { get; set; }

        public virtual Match Match { get; set; }
        public virtual EventParticipant EventParticipant { get; set; }

        #endregion Column Mapping
    }

    #endregion Synchronized Data Model

    #region Offline Tracking Data Model

    [Table("matchstationstatus_tracking")]
    public class MatchStationStatusTracking : OfflineTrackingBase
    {
        /// <summary>
        /// These three columns mirror the status row's KeyFields, so each tracking row points at
        /// exactly one status row.
        /// </summary>
        public Guid RALVIDORMatchId { get; set; }
        public AllianceType Alliance { get; set; }
        public StationType Station { get; set; }

        [NotMapped]
        public MatchStationStatus Entity { get; set; }
    }

    #endregion Offline Tracking Data Model
}
