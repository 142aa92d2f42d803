/*
 * Holds one district's settings for a season, including DCMP and FCMP capacities,
 * advancement-display flags, DCMP award quantities and audit stamps. Its equality is keyed on
 * DistrictId, and Equals, GetHashCode, == and != agree with each other.
 */
using System;

namespace RALVIDOR.DataModel.TablesV1
{
    public class DistrictBase : IEquatable<DistrictBase>
    {
        public Guid RALVIDORDistrictId { get; set; }
        public Guid RALVIDORSeasonId { get; set; }
        public int DistrictId { get; set; }
        public String DistrictName { get; set; }
        public String DistrictCode { get; set; }
        public int CapacityDCMP { get; set; }
        public bool ShowDCMPAdvancement { get; set; }
        public int CapacityFCMP { get; set; }
        public bool ShowFCMPAdvancement { get; set; }
        public int AwardsDCMPQtyChairmans { get; set; }
        public int AwardsDCMPQtyDeansList { get; set; }
        public int AwardsDCMPQtyEngInsp { get; set; }
        public int AwardsDCMPQtyRookieAS { get; set; }

        public DateTime CreatedOn { get; set; }
        public String CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public String ModifiedBy { get; set; }

        public override int GetHashCode()
        {
            // Hashing only the field that Equals compares keeps equal objects in the same hash
            // bucket. Changing DistrictId after the object is stored in a HashSet or dictionary
            // would leave the entry under its old hash.
            return DistrictId.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // The as-cast gives null for any argument that is not a DistrictBase, so such
            // comparisons fall to the null check and return false.
            return Equals(obj as DistrictBase);
        }

        /// <summary>
        /// Equality rests on DistrictId alone: records that differ only in RALVIDORDistrictId, season,
        /// name or code still compare equal.
        /// </summary>
        public bool Equals(DistrictBase other)
        {
            // Casting to object makes this a plain reference null test rather than a call to the
            // overloaded ==, which would call Equals again and recurse.
            if ((object)other == null)
                return false;

            // Optimization for a common success case.
            if (Object.ReferenceEquals(this, other))
                return true;

            return DistrictId == other.DistrictId;
        }

        public static bool operator ==(DistrictBase left, DistrictBase right)
        {
            if (Object.ReferenceEquals(left, right))
                return true;

            // A null left here means right is non-null, since two nulls already passed the
            // reference test above.
            if ((object)left == null)
                return false;

            return left.Equals(right);
        }

        public static bool operator !=(DistrictBase left, DistrictBase right)
        {
            // This mirrors == so that != is always its exact negation, including when both sides
            // are null.
            if (Object.ReferenceEquals(left, right))
                return false;

            if ((object)left == null)
                return true; // null != b

            return !left.Equals(right);
        }
    }
}
