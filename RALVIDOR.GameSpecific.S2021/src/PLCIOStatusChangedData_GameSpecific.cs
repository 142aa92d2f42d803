/*
 * Data contract holding two game-specific PLC I/O status values and an arena reset result,
 * serialized under the short member names P1, P2 and P3.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2021.Enums;
using System.Runtime.Serialization;

namespace RALVIDOR.GameSpecific.S2021
{
    [DataContract]
    public class PLCIOStatusChangedData_GameSpecific
    {
        [DataMember(Name = "P1")]
        public PLC_IO_STATUS_Type_GameSpecific IOStatusChanged { get; set; }

        [DataMember(Name = "P2")]
        public PLC_IO_STATUS_Type_GameSpecific IOStatusValue { get; set; }

        [DataMember(Name = "P3")]
        public ResetArenaResults ResetArenaResult { get; set; }
    }
}
