/*
 * Reads the current-profile Windows firewall state through the HNetCfg.FwMgr COM object, and pings
 * addresses through an async method with a synchronous wrapper.
 */
using System;
using System.Threading.Tasks;

namespace RALVIDOR.Common.Base
{
    public static class NetworkUtility
    {
        const int pingTimeoutMilliseconds = 500;

        public static bool GetFirewallStatus() {
            Type fwPolicy2Type = Type.GetTypeFromProgID("HNetCfg.FwMgr");
            NetFwTypeLib.INetFwMgr mgr = (NetFwTypeLib.INetFwMgr)Activator.CreateInstance(fwPolicy2Type);
            var fwStatus = mgr.LocalPolicy.CurrentProfile.FirewallEnabled;
            return fwStatus;
        }

        public static bool PingAddress(string address) => AsyncUtility.RunSync(() => PingAddressAsync(address));

        /// <summary>
        /// Pings the address up to 4 times, waiting a little longer after each failed attempt, and returns whether one of them succeeded.
        /// </summary>
        public static async Task<bool> PingAddressAsync(string address) {
            System.Net.NetworkInformation.Ping p = null;
            var status = System.Net.NetworkInformation.IPStatus.Unknown;
            try {
                p = new System.Net.NetworkInformation.Ping();
                // Makes up to four attempts of 500 ms each. After each failure the wait is i*i*50
                // ms, so 50, 200, 450 and 800 ms, including after the last try. A null reply keeps
                // the previous status. Any exception ends the loop with the last status seen, so
                // the method returns false unless that status was Success.
                for (var i = 1; i <= 4; i++) {
                    System.Net.NetworkInformation.PingReply reply = await p.SendPingAsync(address, pingTimeoutMilliseconds);
                    if(reply != null) {
                        status = reply.Status;
                        if (status == System.Net.NetworkInformation.IPStatus.Success) break;
                    }

                    await Task.Delay(i * i * 50);
                }
            } catch {
            } finally {
                p?.Dispose();
            }

            return status == System.Net.NetworkInformation.IPStatus.Success;
        }
    }
}
