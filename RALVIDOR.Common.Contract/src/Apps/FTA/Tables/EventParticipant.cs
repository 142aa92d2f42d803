using RALVIDOR.Common.Base.Enums;
using SyncCommon;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables
{
    #region Synchronized Data Model

    /// <summary>
    /// Composite sync key: one row per team per event.
    /// </summary>
    [SyncEntityType(TableGlobalName = "dbo.EventParticipant", TableLocalName = "EventParticipant", KeyFields = "RALVIDOREventId,RALVIDORTeamId")]
    [Table("EventParticipant")]
    public class EventParticipant : OfflineEntityBase, IEquatable<EventParticipant>
    {
        #region Constructor        

        /// <summary>
        /// Collections start empty, not null, so a new participant can be filled before it is
        /// saved.
        /// </summary>
        public EventParticipant()
        {
            StationStatuses = new List<MatchStationStatus>();
            Stations = new List<ScheduleStation>();
        }

        #endregion Constructor

        #region Column Mapping        

        public Guid RALVIDOREventId { get; set; }
        public Guid RALVIDORTeamId { get; set; }
        public bool IsActive { get; set; }
        public string WPAKey { get; set; }
        public WPAKeyStatusType? WPAKeyStatus { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }
        public virtual ICollection<ScheduleStation> Stations { get; set; }
        public virtual ICollection<MatchStationStatus> StationStatuses { get; set; }
        public virtual FIRSTEvent FIRSTEvent { get; set; }
        public virtual Team Team { get; set; }

        #region IEquatable Comparison Support
        /// <summary>
        /// XOR of the two key hashes keeps the hash consistent with Equals, which compares only the
        /// key. Other columns changing does not alter equality or hash.
        /// </summary>
        public override int GetHashCode()
        {
            // Get hash code for the key name field.
            int hashkey = RALVIDOREventId.GetHashCode();

            // Get hash code for the key code field.
            int hashcode = RALVIDORTeamId.GetHashCode();

            // Calculate the hash code for the Event.
            return hashkey ^ hashcode;
        }

        /// <summary>
        /// Any non-EventParticipant object, including null, compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as EventParticipant);
        }

        public bool Equals(EventParticipant other)
        {
            // Check if the other parameter is null.
            if (object.ReferenceEquals(other, null)) return false;

            // Check if the other parameter references the same object.
            if (object.ReferenceEquals(this, other)) return true;

            // Finally, check if the underlying fields are equivalent.
            return RALVIDOREventId == other.RALVIDOREventId && RALVIDORTeamId == other.RALVIDORTeamId;
        }

        /// <summary>
        /// Two nulls are equal; null and an instance are not. Instances compare by key, not by
        /// reference.
        /// </summary>
        public static bool operator ==(EventParticipant left, EventParticipant right)
        {
            // If one is null, check if both are null.
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(EventParticipant left, EventParticipant right)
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
    /// Tracking row keyed by the same pair as the participant, RALVIDOREventId and RALVIDORTeamId.
    /// </summary>
    [Table("EventParticipant_tracking")]
    public class EventParticipantTracking : OfflineTrackingBase
    {
        public Guid RALVIDOREventId { get; set; }
        public Guid RALVIDORTeamId { get; set; }

        [NotMapped]
        public EventParticipant Entity { get; set; }
    }

    #endregion Offline Tracking Data Model
}
