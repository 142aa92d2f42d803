/*
 * Groups a venue's network settings as plain properties with no checks between them: a DHCP flag,
 * plus static address, subnet mask, gateway and two DNS servers.
 */
using System.Net;

namespace RALVIDOR.Contract
{
    public class VenueInternetConfig
    {
        public bool UseDHCP { get; set; }

        public IPAddress StaticIP { get; set; }

        public IPAddress SubnetMask { get; set; }

        public IPAddress FirstDNSNameServer { get; set; }

        public IPAddress SecondDNSNameServer { get; set; }

        public IPAddress GatewayIP { get; set; }
    }
}
