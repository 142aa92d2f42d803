/*
 * Maps a router's JSON status report onto typed objects, with JsonProperty names giving the
 * lowercase keys the payload uses. SmartRouterStatus extends the shared error and success fields
 * of SmartRouterResult and nests WAN, LAN, VPN, firewall and venue sections. Most string fields
 * start as empty strings, so a key missing from the payload reads as empty text instead of null.
 */
using System;
using System.Runtime.Serialization;
using RALVIDOR.Base.Enums;
using Newtonsoft.Json;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class SmartRouterResult
    {
        [DataMember]
        [JsonProperty("error")]
        public string ErrorMessage { get; set; }

        [DataMember]
        [JsonProperty("success")]
        public bool Success { get; set; }

    }

    [DataContract]
    public class SmartRouterStatus : SmartRouterResult
    {

        [DataMember]
        [JsonProperty("version")]
        public string Version { get; set; }

        /// <summary>
        /// The "wan" and "lan" sections land in External and Internal, so the C# names do not match
        /// the JSON keys.
        /// </summary>
        [DataMember]
        [JsonProperty("wan")]
        public SmartRouterWan External { get; set; }

        [DataMember]
        [JsonProperty("lan")]
        public SmartRouterLan Internal { get; set; }

        [DataMember]
        [JsonProperty("vpn")]
        public SmartRouterVPN VPN { get; set; }

        [DataMember]
        [JsonProperty("firewall")]
        public SmartRouterFirewall Firewall { get; set; }

        [DataMember]
        [JsonProperty("venue")]
        public SmartRouterVenue Venue { get; set; }


    }

    public class SmartRouterWan
    {
        /// <summary>
        /// This is a write-only bridge for the "dhcp_dns" value, which arrives as text.
        /// bool.TryParse accepts "true" or "false" in any letter case, so "False" sets IsDhcp to
        /// false. Anything else, such as "1" or an empty string, leaves IsDhcp unchanged.
        /// </summary>
        [DataMember]
        [JsonProperty("dhcp_dns")]
        public string IsDhcp_string
        {
            set
            {
                bool result;
                if (bool.TryParse(value, out result))
                    IsDhcp = result;
            }
        }

        /// <summary>
        /// Defaults to true and can only change through IsDhcp_string, so a payload without a
        /// parsable dhcp_dns value reports DHCP as on.
        /// </summary>
        [DataMember()]
        public bool IsDhcp { get; private set; } = true;

        [DataMember]
        [JsonProperty("ip")]
        public string IPAddress { get; set; } = string.Empty;

        [DataMember]
        [JsonProperty("mac")]
        public string MAC { get; set; } = string.Empty;

        [DataMember]
        [JsonProperty("netmask")]
        public string NetMask { get; set; } = string.Empty;

        [DataMember]
        [JsonProperty("gateway")]
        public string Gateway { get; set; } = string.Empty;

        [DataMember]
        [JsonProperty("dns1")]
        public string DNS1 { get; set; } = string.Empty;

        [DataMember]
        [JsonProperty("dns2")]
        public string DNS2 { get; set; } = string.Empty;


    }

    public class SmartRouterLan
    {
        [DataMember]
        [JsonProperty("ip")]
        public string IPAddress { get; set; } = string.Empty;

        [DataMember]
        [JsonProperty("netmask")]
        public string NetMask { get; set; } = string.Empty;

    }

    public class SmartRouterVPN
    {
        [DataMember]
        [JsonProperty("active")]
        public bool active { get; set; }

        [DataMember]
        [JsonProperty("tunneled")]
        public bool tunneled { get; set; }

        [DataMember]
        [JsonProperty("truckID")]
        public string TruckID { get; set; }

        [DataMember]
        [JsonProperty("externalIP")]
        public string ExternalIP { get; set; }

        [DataMember]
        [JsonProperty("validProfiles")]
        public string[] ValidProfiles { get; set; }

    }

    public class SmartRouterFirewall
    {
        /// <summary>
        /// The port lists have no default, so a missing "open" or "closed" key leaves them null
        /// rather than empty. Callers need a null check before iterating.
        /// </summary>
        [DataMember]
        [JsonProperty("open")]
        public int[] Open_Ports { get; set; }

        [DataMember]
        [JsonProperty("closed")]
        public int[] Closed_Ports { get; set; }


    }


    public class SmartRouterVenue
    {
        [DataMember]
        [JsonProperty("speed")]
        public string Speed { get; set; } = string.Empty;

        [DataMember]
        [JsonProperty("link")]
        public string Link { get; set; } = string.Empty;

        [DataMember]
        [JsonProperty("duplex")]
        public string Duplex { get; set; } = string.Empty;

    }
}
