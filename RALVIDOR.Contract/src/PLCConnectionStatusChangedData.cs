using System.Runtime.Serialization;
using RALVIDOR.Base.Enums;

namespace RALVIDOR.Contract
{
    /// <summary>
    /// Connection counterpart of the eStop, IO and match messages. Both fields use the PLC
    /// connection status type.
    /// </summary>
    public class PLCConnectionStatusChangedData
    {
        /// <summary>
        /// The status this PLC connection value was changed to.
        /// </summary>
        [DataMember(Name = "P1")]
        public PLC_CONNECTION_STATUS_Type ConnectionStatusChanged { get; set; }

        /// <summary>
        /// The value of the connection status. This lets us know for certain what the connection status is.
        /// </summary>
        [DataMember(Name = "P2")]
        public PLC_CONNECTION_STATUS_Type ConnectionStatusValue { get; set; }
    }
}
