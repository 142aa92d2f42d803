/*
 * The message payload for a game-specific PLC I/O update pairs two PLC_IO_STATUS_Type_GameSpecific
 * values, changed and value, serialized as P1 and P2.
 */
using RALVIDOR.GameSpecific.S2017.Enums;
using System.Runtime.Serialization;

namespace RALVIDOR.GameSpecific.S2017
{
    [DataContract()]
    public class PLCIOStatusChangedData_GameSpecific
    {
        [DataMember(Name = "P1")]
        public PLC_IO_STATUS_Type_GameSpecific IOStatusChanged { get; set; }
        [DataMember(Name = "P2")]
        public PLC_IO_STATUS_Type_GameSpecific IOStatusValue { get; set; }
    }

}
