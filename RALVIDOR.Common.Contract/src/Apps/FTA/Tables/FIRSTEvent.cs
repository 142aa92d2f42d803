using RALVIDOR.Common.Base.Enums;
using SyncCommon;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables
{
    #region Synchronized Data Model

    /// <summary>
    /// Identity is RALVIDOREventId alone; Equals and GetHashCode below rely on it.
    /// </summary>
    [SyncEntityType(TableGlobalName = "dbo.FIRSTEvent", TableLocalName = "FIRSTEvent", KeyFields = "RALVIDOREventId")]
    public class FIRSTEvent : OfflineEntityBase, IEquatable<FIRSTEvent>
    {
        #region Column Mapping

        public Guid RALVIDOREventId { get; set; }
        public string EventName { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string City { get; set; }
        public string StateProv { get; set; }
        public string Country { get; set; }
        public string TimeZone { get; set; }
        public bool IsActive { get; set; }
        public TournamentLevel ActiveTournamentLevel { get; set; }
        /// <summary>
        /// The property name and its PlayoffSizeTypes enum type differ, so keep them aligned when
        /// renaming either.
        /// </summary>
        public PlayoffSizeTypes AllianceCount { get; set; }
        public int NumberOfFields { get; set; }
        public int WeekNumber { get; set; } // week number during event that results are associated with.
        public DateTime ModifiedOn { get; set; } // When Record Updates
        public string ModifiedBy { get; set; } // Who Updated Record


        // Child Linkages
        public virtual Tournament Tournament { get; set; }
        /// <summary>
        /// No constructor sets these collections, so on a new instance they stay null until
        /// assigned or loaded.
        /// </summary>
        public virtual ICollection<EventNote> EventNotes { get; set; }
        public virtual ICollection<EventNoteHistorical> EventNotesHistorical { get; set; }
        public virtual ICollection<EventParticipant> EventParticipants { get; set; }

        #region IEquatable Comparison Support
        /// <summary>
        /// Hash uses only RALVIDOREventId, so two instances with the same id and different names hash
        /// and compare as equal.
        /// </summary>
        public override int GetHashCode()
        {
            // Get hash code for the Key field.
            return RALVIDOREventId.GetHashCode();
        }

        /// <summary>
        /// Any non-FIRSTEvent object, including null, compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as FIRSTEvent);
        }

        public bool Equals(FIRSTEvent other)
        {
            // Check if the other parameter is null.
            if (object.ReferenceEquals(other, null)) return false;

            // Check if the other parameter references the same object.
            if (object.ReferenceEquals(this, other)) return true;

            // Finally, check if the underlying fields are equivalent.
            return RALVIDOREventId == other.RALVIDOREventId;
        }

        /// <summary>
        /// Two nulls are equal; null and an instance are not. Instances compare by RALVIDOREventId.
        /// </summary>
        public static bool operator ==(FIRSTEvent left, FIRSTEvent right)
        {
            // If one is null, check if both are null.
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(FIRSTEvent left, FIRSTEvent right)
        {
            // If one is null, check if both are not null.
            return ReferenceEquals(left, null) ? !ReferenceEquals(right, null) : !left.Equals(right);
        }
        #endregion IEquatable Comparison Support



        #endregion Column Mapping
    }

    #endregion Synchronized Data Model

    #region Offline Tracking Data Model

    /// <summary>
    /// Offline tracking row keyed by RALVIDOREventId.
    /// </summary>
    [Table("firstevent_tracking")]
    public class FIRSTEventTracking : OfflineTrackingBase
    {
        [System.ComponentModel.DataAnnotations.Key]
        public Guid RALVIDOREventId { get; set; }

        [NotMapped]
        public FIRSTEvent Entity { get; set; }
    }

    #endregion Offline Tracking Data Model
}
