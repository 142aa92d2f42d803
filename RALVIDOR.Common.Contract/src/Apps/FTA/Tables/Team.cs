using RALVIDOR.Common.Base.Enums;
using SyncCommon;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables
{
    #region Synchronized Data Model

    /// <summary>
    /// Identity is RALVIDORTeamId alone; Equals and GetHashCode below rely on it.
    /// </summary>
    [SyncEntityType(TableGlobalName = "dbo.Team", TableLocalName = "Team", KeyFields = "RALVIDORTeamId")]
    public class Team : OfflineEntityBase, IEquatable<Team>
    {
        #region Constructor        

        /// <summary>
        /// Collections are set here and have private setters, so they are never null on a new team
        /// and cannot be swapped out.
        /// </summary>
        public Team()
        {
            EventNotes = new List<EventNote>();
            EventNotesHistorical = new List<EventNoteHistorical>();
            Stations = new List<ScheduleStation>();
        }

        #endregion Constructor

        #region Column Mapping

        public Guid RALVIDORTeamId { get; set; }
        /// <summary>
        /// TeamNumber is a plain column and plays no part in equality.
        /// </summary>
        public int TeamNumber { get; set; }
        public string TeamNameLong { get; set; }
        public string TeamNameShort { get; set; }
        public string City { get; set; }
        public string StateProv { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// Nullable, so a team may have no rookie year recorded.
        /// </summary>
        public int? RookieYear { get; set; }
        public DateTime ModifiedOn { get; set; } // When Record Updates
        public string ModifiedBy { get; set; } // Who Updated Record

        public virtual ICollection<EventNote> EventNotes { get; private set; }
        public virtual ICollection<EventNoteHistorical> EventNotesHistorical { get; private set; }
        public virtual ICollection<ScheduleStation> Stations { get; private set; }
        public virtual EventParticipant EventParticipant { get; set; }

        #region IEquatable Comparison Support

        /// <summary>
        /// Hash uses only RALVIDORTeamId so it matches Equals. Edits to names or numbers do not change
        /// it.
        /// </summary>
        public override int GetHashCode()
        {
            // Get hash code for the RALVIDORTeamId field.
            return RALVIDORTeamId.GetHashCode();
        }

        /// <summary>
        /// Any non-Team object, including null, compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as Team);
        }

        public bool Equals(Team other)
        {
            // Check if the other parameter is null.
            if (object.ReferenceEquals(other, null)) return false;

            // Check if the other parameter references the same object.
            if (object.ReferenceEquals(this, other)) return true;

            // Finally, check if the underlying fields are equivalent.
            return RALVIDORTeamId == other.RALVIDORTeamId; ;
        }

        /// <summary>
        /// Two nulls are equal; null and an instance are not. Instances compare by RALVIDORTeamId.
        /// </summary>
        public static bool operator ==(Team left, Team right)
        {
            // If one is null, check if both are null.
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(Team left, Team right)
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
    /// Offline tracking row keyed by RALVIDORTeamId.
    /// </summary>
    [Table("Team_tracking")]
    public class TeamTracking : OfflineTrackingBase
    {
        [System.ComponentModel.DataAnnotations.Key]
        public Guid RALVIDORTeamId { get; set; }

        [NotMapped]
        public Team Entity { get; set; }
    }

    #endregion Offline Tracking Data Model
}
