/*
 * Column set for an award with value equality: Equals, GetHashCode and the == and != operators all
 * look only at AwardId and AwardSubtypeId, so they agree with each other and with
 * AwardAzureEqualityComparer. Two rows with different RALVIDORAwardId values can therefore
 * collapse into one entry in a set or dictionary.
 */
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.DataModel.TablesV1
{
    public partial class AwardBase : IEquatable<AwardBase>
    {
        public Guid RALVIDORAwardId { get; set; }
        public Guid RALVIDORSeasonId { get; set; }
        public int AwardId { get; set; }
        public int AwardSubtypeId { get; set; }
        public TournamentType TournamentType { get; set; }
        public AwardType AwardType { get; set; }
        public AwardCultureType? CultureType { get; set; }
        public AwardDayType Day { get; set; }
        public string AwardName { get; set; }
        public string Description { get; set; }
        public int DefaultQuantity { get; set; }
        public byte[] SponsorDetails { get; set; }
        public int? DisplayOrderUi { get; set; }
        public int? DisplayOrderOnline { get; set; }
        public bool CMPQualifying { get; set; }
        public bool AllowManualEntry { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }

        /// <summary>
        /// Uses the same two fields as Equals, so equal awards hash alike; changing either field
        /// while the object is a set member or dictionary key leaves it stored under its old hash.
        /// </summary>
        public override int GetHashCode()
        {
            int hc1 = AwardId.GetHashCode();
            int hc2 = AwardSubtypeId.GetHashCode();
            return hc1 ^ hc2;
        }
        /// <summary>
        /// Any object that is not an AwardBase becomes null through the cast and so compares
        /// unequal.
        /// </summary>
        public override bool Equals(Object obj)
        {
            return Equals(obj as AwardBase);
        }
        /// <summary>
        /// Awards are equal when AwardId and AwardSubtypeId match, whatever their RALVIDORAwardId or
        /// other columns. An Award and an AwardAzure with the same pair are equal.
        /// </summary>
        public bool Equals(AwardBase other)
        {
            if (ReferenceEquals(other, null))
                return false;
            if (ReferenceEquals(this, other))
                return true;

            return (AwardId == other.AwardId) && (AwardSubtypeId == other.AwardSubtypeId);
        }
        /// <summary>
        /// Two nulls are equal; a null left against a non-null right is unequal; otherwise Equals
        /// decides, and it returns false for a null right.
        /// </summary>
        public static bool operator ==(AwardBase left, AwardBase right)
        {
            if (ReferenceEquals(left, right))
                return true;
            if (ReferenceEquals(left, null))
                return false;

            return left.Equals(right);
        }
        /// <summary>
        /// Defined through == so both operators always give opposite results.
        /// </summary>
        public static bool operator !=(AwardBase left, AwardBase right)
        {
            return !(left == right);
        }
    }
}
