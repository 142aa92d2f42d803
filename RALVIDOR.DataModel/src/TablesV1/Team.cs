/*
 * Defines team rows for the local and cloud models. TeamBase gives teams equality and hashing by
 * RALVIDORTeamId through Equals, GetHashCode and the == and != operators. TeamIdComparer offers a
 * second identity by TeamId for cloud rows. Team links to its season, district, home event,
 * details and registrations. TeamAzure also links to participants, award assignments and district
 * rankings.
 */
using RALVIDOR.Common.Base.Enums;
using System;
using System.Collections.Generic;

namespace RALVIDOR.DataModel.TablesV1
{
    /// <summary>
    /// Teams are equal by RALVIDORTeamId alone. TeamId and TeamNumber play no part here, unlike in
    /// TeamIdComparer.
    /// </summary>
    public class TeamBase:IEquatable<TeamBase> 
    {
        public Guid RALVIDORTeamId { get; set; }
        public Guid RALVIDORSeasonId { get; set; }
        /// <summary>
        /// Nullable, so a team may belong to no district.
        /// </summary>
        public Guid? RALVIDORDistrictId { get; set; }
        public int TeamId { get; set; }
        public int TeamNumber { get; set; }
        public string TeamNameLong { get; set; }
        public string TeamNameShort { get; set; }
        public string City { get; set; }
        public string StateProv { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// Nullable: an unknown rookie year is stored as null, not as 0.
        /// </summary>
        public int? RookieYear { get; set; }
        public bool WasAddedFromUI { get; set; }
        public bool HallOfFame { get; set; }
        public string SchoolName { get; set; }
        public bool DemoTeam { get; set; }
        public Guid? RALVIDORHomeCMPId { get; set; }
        public byte[] GameSpecifics { get; set; }
        public bool IsActive { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }
        

        /// <summary>
        /// Hashes only RALVIDORTeamId, matching Equals.
        /// </summary>
        public override int GetHashCode()
        {
            // Int32 and Guid hashing aside, only this one field feeds the hash, so edits to names
            // or numbers never move a team to another bucket.
            var hash = this.RALVIDORTeamId.GetHashCode();

            return hash;
        }

        public override bool Equals(object obj)
        {
            // Through as, any object that is not a TeamBase becomes null and compares unequal.
            return this.Equals(obj as TeamBase);
        }
        public bool Equals(TeamBase other)
        {
            // The overloaded == handles a null other by ReferenceEquals; a non-null other passes
            // once through other.Equals(null) and stops at this line.
            if (other == null) return false;
            if (object.ReferenceEquals(this, other)) return true;
            // Nothing checks the runtime type, so a Team and a TeamAzure with the same
            // RALVIDORTeamId are equal.
            return this.RALVIDORTeamId == other.RALVIDORTeamId;
        }

        /// <summary>
        /// Chosen from compile-time operand types; two teams held in object variables compare by
        /// reference instead.
        /// </summary>
        public static bool operator ==(TeamBase left, TeamBase right)
        {
            if (ReferenceEquals(left, right)) { return true; }
            if (ReferenceEquals(left, null)) { return false; }
            return left.Equals(right);
        }

        public static bool operator !=(TeamBase left, TeamBase right)
        {
            if (ReferenceEquals(left, right)) { return false; }
            if (ReferenceEquals(left, null)) { return true; }
            return !left.Equals(right);
        }
    }

    public class Team : TeamBase
    {

        /// <summary>
        /// Only these two collections are created; Season, District and HomeCMP start null.
        /// </summary>
        public Team()
        {
            TeamDetails = new List<TeamDetail>();
            EventRegistrations = new List<EventRegistration>();
        }
        public virtual Season Season { get; set; }
        public virtual District District { get; set; }
        public virtual FIRSTEvent HomeCMP { get; set; }
        public virtual ICollection<TeamDetail> TeamDetails { get; set; }
        public virtual ICollection<EventRegistration> EventRegistrations { get; set; }
    }

    public class TeamAzure : TeamBase
    {
        /// <summary>
        /// Starts all six collections empty; the single links Season, District, HomeCMP,
        /// DistrictRanking_Old and DistrictRanking start null.
        /// </summary>
        public TeamAzure()
        {
            EventParticipants = new List<EventParticipantAzure>();
            EventRegistrations = new List<EventRegistrationAzure>();
            AwardAssignmentJudges = new List<AwardAssignmentJudgesAzure>();
            AwardAssignments = new List<AwardAssignmentAzure>();
            TeamDetails = new List<TeamDetailAzure>();
            DistrictRankingEvents = new List<DistrictRankingEventAzure>();
        }
        public virtual SeasonAzure Season { get; set; }
        public virtual DistrictAzure District { get; set; }
        public virtual FIRSTEventAzure HomeCMP { get; set; }

        /// <summary>
        /// Both rankings are single references on a team, whereas SeasonAzure holds them as
        /// collections.
        /// </summary>
        public virtual DistrictRankingAzure_old DistrictRanking_Old { get; set; }
        public virtual DistrictRankingAzure DistrictRanking { get; set; }

        public virtual ICollection<DistrictRankingEventAzure> DistrictRankingEvents { get;  set; }
        public virtual ICollection<TeamDetailAzure> TeamDetails { get;  set; }
        public virtual ICollection<EventParticipantAzure> EventParticipants { get; set; }
        public virtual ICollection<EventRegistrationAzure> EventRegistrations { get; set; }
        
        public virtual ICollection<AwardAssignmentJudgesAzure> AwardAssignmentJudges { get; set; }
        public virtual ICollection<AwardAssignmentAzure> AwardAssignments { get; set; }

    }

    /// <summary>
    /// Compares cloud teams by TeamId instead of RALVIDORTeamId. Two rows with different Guids but the
    /// same TeamId are treated as one, for example in Distinct. Both arguments must be non-null.
    /// </summary>
    public class TeamIdComparer : IEqualityComparer<TeamAzure>
    {
        public bool Equals(TeamAzure x, TeamAzure y)
        {
            // Reads only TeamId; names, numbers and Guids may all differ between the two rows.
            return x.TeamId == y.TeamId;
        }

        public int GetHashCode(TeamAzure obj)
        {
            // Hashes the field that Equals compares; Int32 hashes to itself, so TeamId 1234 gives
            // 1234.
            return obj.TeamId.GetHashCode();
        }
    }
}
