/*
 * Azure award row with its season and two assignment lists created empty, plus an
 * IEqualityComparer that matches awards on AwardId and AwardSubtypeId alone.
 */
using System.Collections.Generic;

namespace RALVIDOR.DataModel.TablesV1
{
    public partial class AwardAzure : AwardBase
    {
        public AwardAzure() 
        {
            Assignments = new List<AwardAssignmentAzure>();
            AssignmentJudges = new List<AwardAssignmentJudgesAzure>();
        }

        public virtual SeasonAzure Season { get; set; }
        public virtual ICollection<AwardAssignmentJudgesAzure> AssignmentJudges { get; set; }
        public virtual ICollection<AwardAssignmentAzure> Assignments { get; set; }
    }

    public class AwardAzureEqualityComparer : IEqualityComparer<AwardAzure>
    {
        public bool Equals(AwardAzure b1, AwardAzure b2)
        {
            // The casts select AwardBase's == operator; any null argument, even both being null,
            // gives false here.
            if (b1 == (AwardBase)null || b2 == (AwardBase)null)
                return false;
            return (b1.AwardId == b2.AwardId && b1.AwardSubtypeId == b2.AwardSubtypeId);
        }

        /// <summary>
        /// XOR of the two ids: AwardId 3 and subtype 5 give 6, and the pair (5,3) gives 6 too,
        /// leaving Equals to tell them apart.
        /// </summary>
        public int GetHashCode(AwardAzure bx)
        {
            int hc1 = bx.AwardId.GetHashCode();
            int hc2 = bx.AwardSubtypeId.GetHashCode();
            return hc1 ^ hc2;
        }
    }
}
