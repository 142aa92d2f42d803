using RALVIDOR.Common.Base.Enums;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using SyncCommon;

namespace RALVIDOR.Common.Contract.Apps.FTA.Tables
{
    /// <summary>
    /// Sync identifies a row by RALVIDOREventId, the same field Equals and GetHashCode use, so a synced
    /// row and an in-memory instance compare equal when their ids match.
    /// </summary>
    [SyncEntityType(TableGlobalName = "dbo.Tournament", TableLocalName = "Tournament", KeyFields = nameof(RALVIDOREventId))]
    public class Tournament : OfflineEntityBase, IEquatable<Tournament>
    {
        public Tournament()
        {
            // ChildTournaments starts as an empty list and has a private setter, so callers can
            // add children without a null check.
            ChildTournaments = new List<Tournament>();
        }

        public Guid RALVIDOREventId {get;set;}
        public TournamentType TournamentType { get; set; }
        public string TournamentCode { get; set; }
        public Guid? DivisionRALVIDOREventId { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }

        // Navigation Properties
        public virtual FIRSTEvent FIRSTEvent { get;set;}
        public virtual ICollection<Tournament> ChildTournaments{ get; private set; }
        public virtual Tournament ParentTournament { get; set; }

        #region overrides

        /// <summary>
        /// The hash uses only RALVIDOREventId, consistent with Equals. Changing RALVIDOREventId while the
        /// instance is in a hash set or dictionary key makes it unfindable.
        /// </summary>
        public override int GetHashCode()
        {
            return RALVIDOREventId.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Any non-Tournament object, or null, becomes null here and compares unequal.
            return Equals(obj as Tournament);    
        }

        public bool Equals(Tournament other)
        {
            if (other == null)return false;
            if (ReferenceEquals(this, other)) return true;

            // Other fields, such as TournamentType or ModifiedOn, do not affect equality.
            return RALVIDOREventId.Equals(other.RALVIDOREventId);
        }

        /// <summary>
        /// Checks if two Tournament instances represent the same entity.
        /// </summary>      
        public static bool operator == (Tournament left, Tournament right)
        {
            if (ReferenceEquals(left, right)) return true; 
            if (left is null) return false; // reference equality check passed so left is not null and right(or both) is null
            return left.Equals(right);
        }

        public static bool operator !=(Tournament left, Tournament right)
        {
            // This mirrors == so that != is always its exact negation, including when both sides
            // are null.
            if (ReferenceEquals(left, right)) return false;
            if (left is null) return true;
            return !left.Equals(right);
        }

        #endregion
    }

    /// <summary>
    /// There is one tracking row per tournament, keyed by the same RALVIDOREventId.
    /// </summary>
    [Table("Tournament_tracking")]
    public class TournamentTracking : OfflineTrackingBase
    {


        public TournamentTracking()
        {
        }

        [System.ComponentModel.DataAnnotations.Key]
        public Guid RALVIDOREventId {get;set;}

        /// <summary>
        /// This is not a column. It only carries the tournament alongside its tracking row.
        /// </summary>
        [NotMapped]
        public Tournament Entity{get;set;}

    }
}
