using RALVIDOR.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2018.Enums;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace RALVIDOR.GameSpecific.S2018
{
    [DataContract]
    public class PLCIOStatusChangedData_GameSpecific
    {
        /// <summary>
        /// These keys are read by name. ResetArenaResult is only meaningful for the one
        /// IOStatusChanged value named in its comment.
        /// </summary>
        [DataMember(Name = "P1")]
        public PLC_IO_STATUS_Type_GameSpecific IOStatusChanged { get; set; }

        //NOT ALL IO VALUES EQAUL THIS VALUE
        [DataMember(Name = "P2")]
        public PLC_IO_STATUS_Type_GameSpecific IOStatusValue { get; set; }

        //ResetArenaResults are only valid when IOStatusChanged == PLC_IO_STATUS_Type_GameSpecific.ResetArena
        [DataMember(Name = "P3")]
        public ResetArenaResults ResetArenaResult { get; set; }
    }

}
