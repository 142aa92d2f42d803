using RALVIDOR.Common.Base.Enums;
using SyncCommon;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables
{
    #region Base Data Model

    /// <summary>
    /// Columns shared by live and historical notes, so both tables keep the same shape and
    /// RALVIDOREventNoteId key.
    /// </summary>
    public abstract class EventNoteBase : OfflineEntityBase
    {
        /// <summary>
        /// Sync key for both note tables and for their tracking rows.
        /// </summary>
        public Guid RALVIDOREventNoteId { get; set; }
        public Guid RALVIDOREventId { get; set; }
        /// <summary>
        /// Nullable because a note may concern no match or no team.
        /// </summary>
        public Guid? RALVIDORMatchId { get; set; }
        public Guid? RALVIDORTeamId { get; set; }
        public string EventNoteType { get; set; }
        public string Note { get; set; }
        public string IssueType { get; set; }
        public string ResolutionStatus { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }
        public bool IsPrivate { get; set; }
        public bool IsDeleted { get; set; }
        public byte[] RowVersion { get; set; }
    }

    #endregion

    #region Synchronized Data Model

    /// <summary>
    /// Live notes, linked to event, match and team.
    /// </summary>
    [SyncEntityType(TableGlobalName = "dbo.EventNote", TableLocalName = "EventNote", KeyFields = "RALVIDOREventNoteId")]
    public class EventNote : EventNoteBase
    {
        // Entity Linkages
        public virtual FIRSTEvent FIRSTEvent { get; set; }
        public virtual Match Match { get; set; }
        public virtual Team Team { get; set; }
    }

    /// <summary>
    /// Historical notes keep RALVIDORMatchId as a value but have no Match navigation.
    /// </summary>
    [SyncEntityType(TableGlobalName = "dbo.EventNoteHistorical", TableLocalName = "EventNoteHistorical", KeyFields = "RALVIDOREventNoteId")]
    public class EventNoteHistorical : EventNoteBase
    {
        // Entity Linkages
        public virtual FIRSTEvent FIRSTEvent { get; set; }
        public virtual Team Team { get; set; }
    }

    #endregion

    #region Offline Tracking Data Model

    /// <summary>
    /// Offline change tracking keyed by the same RALVIDOREventNoteId as the live note.
    /// </summary>
    [Table("eventnote_tracking")]
    public class EventNoteTracking : OfflineTrackingBase
    {
        [Key]
        public Guid RALVIDOREventNoteId { get; set; }

        [NotMapped]
        public EventNote Entity { get; set; }
    }

    [Table("eventnotehistorical_tracking")]
    public class EventNoteHistoricalTracking : OfflineTrackingBase
    {
        [Key]
        public Guid RALVIDOREventNoteId { get; set; }

        [NotMapped]
        public EventNoteHistorical Entity { get; set; }
    }

    #endregion
}
