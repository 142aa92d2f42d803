using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2019.Enums;
using System.Runtime.Serialization;

namespace RALVIDOR.GameSpecific.S2019
{
    /// <summary>
    /// Custom RALVIDORRobot_2019 To Server IO ChangedData
    /// </summary>
    [DataContract]
    public class PLCIOStatusChangedData_GameSpecific
    {
        /// <summary>
        /// What part of the system status is being reported.
        /// </summary>
        [DataMember(Name = "P1")]
        public PLC_IO_STATUS_Type_GameSpecific IOStatusChanged { get; set; }
        /// <summary>
        /// The value of the system status associated with the status type.
        /// </summary>
        [DataMember(Name = "P2")]
        public PLC_IO_STATUS_Type_GameSpecific IOStatusValue { get; set; }

        /// <summary>
        /// Result of the ACT_PLC_RESETARENA on PLC
        /// </summary>
        [DataMember(Name = "P3")]
        public ResetArenaResults ResetArenaResult { get; set; }
    }
}
