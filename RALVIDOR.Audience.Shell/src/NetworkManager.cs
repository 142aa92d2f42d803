using System.Linq;
using System.Net.NetworkInformation;

namespace RALVIDOR.Audience.Shell
{
    /// <summary>
    /// Network facts reported in the audience ping response.
    /// </summary>
    internal static class NetworkManager
    {
        /// <summary>
        /// True when a wireless network interface of this machine is up.
        /// </summary>
        public static bool IsUsingWiFi()
        {
            return NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up
                                                                        && n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211);
        }
    }
}
