/*
 * Reply data for an audience ping: UTC time, machine name, version, mute state and volume, and a
 * Wi-Fi flag.
 */
using System;

namespace RALVIDOR.Contract {
    public class AudiencePingResponse {
        public DateTime UtcNow { get; set; }
        public string MachineName { get; set; }
        public Version Version { get; set; }
        public bool IsMuted { get; set; }
        public int Volume { get; set; }
        public bool IsUsingWiFi { get; set; }
    }
}
