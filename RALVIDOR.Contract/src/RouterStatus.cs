/*
 * Data contract describing the router's internet-side interface: address, mask, status, protocol,
 * method and MAC, each kept as a plain string without parsing or validation.
 */
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class RouterStatus
    {
        [DataMember]
        public string InternetIPAddress { get; set; }

        [DataMember]
        public string InternetIPMask { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public string Protocol { get; set; }

        [DataMember]
        public string Method { get; set; }

        [DataMember]
        public string MAC { get; set; }
    }
}
