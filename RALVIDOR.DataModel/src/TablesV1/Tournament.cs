/*
 * Defines tournament rows for the local and cloud models, equal and hashed by RALVIDOREventId
 * through the base's Equals, GetHashCode and operators. A tournament can have a parent and child
 * tournaments of its own type, and it links to its event and season. The cloud class also holds
 * award assignment collections.
 */
using RALVIDOR.Common.Base.Enums;
using System;
using System.Collections.Generic;

namespace RALVIDOR.DataModel.TablesV1
{
    /// <summary>
    /// Tournaments are equal by RALVIDOREventId alone, which is also the only field hashed. TournamentId
    /// is nullable and plays no part in identity.
    /// </summary>
    public class TournamentBase:IEquatable<TournamentBase> {
        public Guid RALVIDOREventId { get; set; }
        public Guid RALVIDORSeasonId { get; set; }
        public int? TournamentId { get; set; }
        public TournamentType TournamentType { get; set; }
        public string TournamentCode { get; set; }
        /// <summary>
        /// Nullable Guid, so a tournament need not carry a division event id.
        /// </summary>
        public Guid? DivisionRALVIDOREventId { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }


        public override int GetHashCode()
        {
            var hash = this.RALVIDOREventId.GetHashCode();

            return hash;
        }

        public override bool Equals(object obj)
        {
            // Through as, any object that is not a TournamentBase becomes null and compares
            // unequal.
            return this.Equals(obj as TournamentBase);
        }
        public bool Equals(TournamentBase other)
        {
            if (other == null) return false;
            if (object.ReferenceEquals(this, other)) return true;
            // Guid.Equals gives the same result as ==; since the runtime type is not checked, a
            // Tournament and a TournamentAzure with the same RALVIDOREventId are equal.
            return this.RALVIDOREventId.Equals(other.RALVIDOREventId);
        }

        /// <summary>
        /// Chosen from compile-time operand types; through object variables the comparison is by
        /// reference.
        /// </summary>
        public static bool operator ==(TournamentBase left, TournamentBase right)
        {
            if (ReferenceEquals(left, right)) { return true; }
            if (ReferenceEquals(left, null)) { return false; }
            return left.Equals(right);
        }

        public static bool operator !=(TournamentBase left, TournamentBase right)
        {
            if (ReferenceEquals(left, right)) { return false; }
            if (ReferenceEquals(left, null)) { return true; }
            return !left.Equals(right);
        }
    }

    public class Tournament : TournamentBase
    {
        public virtual FIRSTEvent FIRSTEvent { get; set; }
        public virtual Season Season { get; set; }
        /// <summary>
        /// No constructor creates this list and the setter is private, so on a new Tournament it
        /// stays null unless code inside the class assigns it.
        /// </summary>
        public virtual ICollection<Tournament> ChildTournaments { get; private set; }
        public virtual Tournament ParentTournament { get; set; } 
    }

    public class TournamentAzure: TournamentBase
    {
        public TournamentAzure()
        {
            // Only the award collections are created; ChildTournaments has no initializer, so it
            // stays null on a new instance.
            AwardAssignmentJudges = new List<AwardAssignmentJudgesAzure>();
            AwardAssignments = new List<AwardAssignmentAzure>();
        }
        public virtual ICollection<TournamentAzure>     ChildTournaments           { get; private set; }
        /// <summary>
        /// Together with ChildTournaments this forms the self-reference between cloud tournaments.
        /// </summary>
        public virtual TournamentAzure                  ParentTournament           { get; set; } 
        public virtual FIRSTEventAzure                  FIRSTEvent                 { get; set; }
        public virtual SeasonAzure                      Season                     { get; set; }
        public virtual ICollection<AwardAssignmentJudgesAzure> AwardAssignmentJudges { get; private set; }
        public virtual ICollection<AwardAssignmentAzure> AwardAssignments { get; private set; }
    }

    
}
