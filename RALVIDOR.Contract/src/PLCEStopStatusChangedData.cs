using System.Runtime.Serialization;
using RALVIDOR.Base.Enums;

namespace RALVIDOR.Contract
{
    /// <summary>
    /// This class relays eStop status changes between the RALVIDOR.WindowsServices and the plc viewmodel.
    /// </summary>
    public class PLCEStopStatusChangedData
    {
        /// <summary>
        /// The eStop status this PLC value was changed to.
        /// </summary>
        [DataMember(Name = "P1")]
        public PLC_ESTOP_STATUS_Type EStopStatusChanged { get; set; }

        /// <summary>
        /// The value of the eStop status. This lets us know for certain what the eStop status is.
        /// </summary>
        [DataMember(Name = "P2")]
        public PLC_ESTOP_STATUS_Type EStopStatusValue { get; set; }

        /// <summary>
        /// Text naming where the eStop change came from. Nothing in this class restricts it, and it
        /// stays null unless set.
        /// </summary>
        [DataMember(Name = "P3")]
        public string Source { get; set; }
    }
}
