using System.Runtime.Serialization;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract
{
    /// <summary>
    /// This class relays IO status changes between the RALVIDOR.WindowsServices and the plc viewmodel.
    /// </summary>
    [DataContract]
    public class PLCIOStatusChangedData
    {
        /// <summary>
        /// The IO status this PLC value was changed to.
        /// </summary>
        [DataMember(Name = "P1")]
        public PLC_IO_STATUS_Type IOStatusChanged { get; set; }

        /// <summary>
        /// The value of the IO status. This lets us know for certain what the IO status is.
        /// </summary>
        [DataMember(Name = "P2")]
        public PLC_IO_STATUS_Type IOStatusValue { get; set; }

        /// <summary>
        /// The short Name values are the serialized keys. Renaming a property keeps the format, but
        /// changing a Name changes it.
        /// </summary>
        [DataMember(Name = "P3")]
        public SCCSwitchTypes SCCSwitchType { get; set; }

        /// <summary>
        /// The result of an arena reset, carried in the same message as the IO status.
        /// </summary>
        [DataMember(Name = "P4")]
        public ResetArenaResults ResetArenaResult { get; set; }
    }
}
