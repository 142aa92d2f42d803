using System.Net;
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    /// <summary>
    /// The static fields are nullable references with no defaults, and nothing here ties them to
    /// UseDHCP. Check UseDHCP before reading them; when DHCP is used they may be null.
    /// </summary>
    [DataContract]
    public class InternetConfig
    {
        /// <summary>
        /// Determines whether to use DHCP for the internet connection.
        /// </summary>
        [DataMember]
        public bool UseDHCP { get; set; }

        /// <summary>
        /// If not DHCP, this is the static IP of the team.
        /// </summary>
        [DataMember]
        public IPAddress StaticIP { get; set; }

        /// <summary>
        /// If not DHCP, this is the static subnet mask of the router.
        /// </summary>
        [DataMember]
        public IPAddress SubnetMask { get; set; }

        /// <summary>
        /// If not DHCP, this is the static first DNS Name Server
        /// </summary>
        [DataMember]
        public IPAddress FirstDNSNameServer { get; set; }

        /// <summary>
        /// If not DHCP, this is the static second DNS Name Server.
        /// </summary>
        [DataMember]
        public IPAddress SecondDNSNameServer { get; set; }

        /// <summary>
        /// If not DHCP, this is the static gateway IP of the Internet.
        /// </summary>
        [DataMember]
        public IPAddress GatewayIP { get; set; }
    }
}
