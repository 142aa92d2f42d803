/*
 * Defines season rows whose equality and hash rest on SeasonId alone, through the base's Equals,
 * GetHashCode and the == and != operators. The local class links a season to its tournaments,
 * teams, awards and districts. The cloud class also holds two district ranking collections. Both
 * constructors start every collection empty rather than null.
 */
using System;
using System.Collections.Generic;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.DataModel.TablesV1
{
    /// <summary>
    /// Seasons are equal by SeasonId alone, not by RALVIDORSeasonId. Two rows with different Guids but
    /// the same SeasonId count as one season.
    /// </summary>
    public class SeasonBase:IEquatable<SeasonBase>
    {
        public Guid RALVIDORSeasonId { get; set; }

        public ProgramType Program { get; set; }
        public int SeasonId { get; set; }
        public string SeasonName { get; set; }
        public int Year { get; set; }
        public bool IsActive { get; set; }
        public byte[] ExpectedVersions { get; set; }
        public byte[] GameSpecifics { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }

        public override int GetHashCode()
        {
            // Int32 hashes to its own value, so SeasonId 2024 gives hash 2024; this agrees with
            // Equals, so a HashSet of seasons keeps one entry per SeasonId.
            var hash = this.SeasonId.GetHashCode();

            return hash;
        }

        public override bool Equals(object obj)
        {
            // Through as, any object that is not a SeasonBase becomes null and compares unequal.
            return this.Equals(obj as SeasonBase);
        }
        /// <summary>
        /// Nothing checks the runtime type, so a Season and a SeasonAzure with the same SeasonId
        /// are equal.
        /// </summary>
        public bool Equals(SeasonBase other)
        {
            // Goes through the overloaded ==, which settles a null other by ReferenceEquals and so
            // returns false here without looping.
            if (other == null) return false;
            if (object.ReferenceEquals(this, other)) return true;
            return this.SeasonId == other.SeasonId;
        }

        /// <summary>
        /// Used only when both operands are typed as SeasonBase or a subclass; through object
        /// variables, == stays a reference comparison.
        /// </summary>
        public static bool operator ==(SeasonBase left, SeasonBase right)
        {
            if (ReferenceEquals(left, right)) { return true; }
            if (ReferenceEquals(left, null)) { return false; }
            return left.Equals(right);
        }

        public static bool operator !=(SeasonBase left, SeasonBase right)
        {
            if (ReferenceEquals(left, right)) { return false; }
            if (ReferenceEquals(left, null)) { return true; }
            return !left.Equals(right);
        }
    }

    public class Season : SeasonBase
    {
        public Season()
        {
            Tournaments = new List<Tournament>();
            Teams = new List<Team>();
            Awards = new List<Award>();
            Districts = new List<District>();
        }
        public virtual ICollection<Tournament> Tournaments { get; set; }
        public virtual ICollection<Team> Teams { get; set; }
        public virtual ICollection<Award> Awards { get; set; }
        public virtual ICollection<District> Districts { get; set; }
    }

    public class SeasonAzure:SeasonBase
    {
        public SeasonAzure()
        {
            Tournaments = new List<TournamentAzure>();
            Teams = new List<TeamAzure>();
            Awards = new List<AwardAzure>();
            Districts = new List<DistrictAzure>();
            DistrictRankings_Old = new List<DistrictRankingAzure_old>();
            DistrictRankings = new List<DistrictRankingAzure>();
        }
        public virtual ICollection<TournamentAzure> Tournaments { get; set; }
        public virtual ICollection<TeamAzure> Teams { get; set; }
        public virtual ICollection<AwardAzure> Awards { get; set; }
        public virtual ICollection<DistrictAzure> Districts { get; set; }

        /// <summary>
        /// The cloud season carries both an _old and a current district ranking collection, each
        /// typed to its own entity.
        /// </summary>
        public virtual ICollection<DistrictRankingAzure_old> DistrictRankings_Old { get; set; }
        public virtual ICollection<DistrictRankingAzure> DistrictRankings { get; set; }
    }
}
