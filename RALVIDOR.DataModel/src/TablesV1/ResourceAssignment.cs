/*
 * Defines resource assignment rows, shared by a local and a cloud class, whose identity is the
 * triple of event, resource and assignment type. The base overrides Equals, GetHashCode and the ==
 * and != operators on that triple. ResourceAssignmentComparer applies the same triple to cloud
 * rows for LINQ and hashed collections.
 */
using RALVIDOR.DataModel.TablesV1;

using System;
using System.Collections.Generic;

namespace RALVIDOR.DataModel.TablesV1
{
    public class ResourceAssignmentBase:IEquatable<ResourceAssignmentBase>
    {
        public Guid RALVIDOREventId { get; set; }
        public Guid RALVIDORResourceId { get; set; }
        public string AssignmentType { get; set; }
        /// <summary>
        /// Not part of equality or hashing, so two rows that differ only here are equal.
        /// </summary>
        public bool? IsPrimary { get; set; }

        public override int GetHashCode()
        {
            // Hashes the same three fields that Equals compares, so equal rows share a hash;
            // AssignmentType must be non-null here or this call throws.
            var hash = this.RALVIDOREventId.GetHashCode() ^ 
                this.RALVIDORResourceId.GetHashCode() ^ 
                this.AssignmentType.GetHashCode();

            return hash;
        }

        public override bool Equals(object obj)
        {
            // Through as, any object that is not a ResourceAssignmentBase becomes null and yields
            // false.
            return this.Equals(obj as ResourceAssignmentBase);
        }
        public bool Equals(ResourceAssignmentBase other)
        {
            // This == is the overloaded operator; a null other returns true through
            // ReferenceEquals, and a non-null other calls other.Equals(null), which ends at this
            // same line, so the recursion stops after one step.
            if (other == null) return false;
            if (object.ReferenceEquals(this, other)) return true;

            // Only base fields are compared, so a ResourceAssignment and a ResourceAssignmentAzure
            // with the same triple are equal.
            return this.RALVIDOREventId == other.RALVIDOREventId &&
                this.RALVIDORResourceId == other.RALVIDORResourceId &&
                this.AssignmentType == other.AssignmentType;
                }

        /// <summary>
        /// Chosen from the compile-time operand types; through variables typed as object, == still
        /// compares references.
        /// </summary>
        public static bool operator ==(ResourceAssignmentBase left, ResourceAssignmentBase right)
        {
            if (ReferenceEquals(left, right)) { return true; }
            if (ReferenceEquals(left, null)) { return false; }
            return left.Equals(right);
        }

        public static bool operator !=(ResourceAssignmentBase left, ResourceAssignmentBase right)
        {
            if (ReferenceEquals(left, right)) { return false; }
            if (ReferenceEquals(left, null)) { return true; }
            return !left.Equals(right);
        }
    }

    public class ResourceAssignment : ResourceAssignmentBase
    {
        
    }

    public class ResourceAssignmentAzure : ResourceAssignmentBase
    {
        public  ResourceAzure Resource { get; set; }
        public  FIRSTEventAzure FIRSTEvent { get; set; }
    }


    public class ResourceAssignmentComparer : IEqualityComparer<ResourceAssignmentAzure>
    {

        public bool Equals(ResourceAssignmentAzure b1 , ResourceAssignmentAzure b2)
        {
            // The casts send both checks through the overloaded operator; the result is false
            // whenever either argument is null, including when both are.
            if ((ResourceAssignmentBase)b1 == null || (ResourceAssignmentBase)b2 == null )
                return false;
            return b1.RALVIDOREventId == b2.RALVIDOREventId && b1.RALVIDORResourceId == b2.RALVIDORResourceId && b1.AssignmentType == b2.AssignmentType;
        }

        /// <summary>
        /// Matches the fields of Equals above, so rows equal under this comparer land in the same
        /// bucket.
        /// </summary>
        public int GetHashCode(ResourceAssignmentAzure bx)
        {
            var hash = (bx.RALVIDOREventId.GetHashCode()) ^ (bx.RALVIDORResourceId.GetHashCode()) ^ (bx.AssignmentType.GetHashCode());

            return hash;
        }
    }
}
