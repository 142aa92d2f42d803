/*
 * Lists the reported versions for one alliance station; the DataMember names P1 to P3 set the
 * short serialized names.
 */
using RALVIDOR.Common.Base.Enums;
using System.Runtime.Serialization;

namespace RALVIDOR.Common.Contract
{
    public class RobotVersionData
    {
        [DataMember(Name = "P1")]
        public AllianceType Alliance { get; set; }

        [DataMember(Name = "P2")]
        public StationType Station { get; set; }
        
        [DataMember(Name = "P3")]
        public RobotVersion[] Versions { get; set; }
    }
}
