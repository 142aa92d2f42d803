/*
 * A message announcing a power-up played by an alliance, with the teleop time remaining, relayed
 * by the game-specific hub. Serializers that honor DataContract, including Newtonsoft JSON, use
 * the short member names P1, P2 and P3 instead of the property names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;
using RALVIDOR.Contract;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2018.Enums;

namespace RALVIDOR.GameSpecific.S2018
{
    [DataContract]
    public class PowerupPlayed
    {
        [DataMember(Name = "P1")]
        public AllianceType Alliance { get; set; }

        [DataMember(Name = "P2")]
        public VaultType Powerup { get; set; }

        /// <summary>
        /// As a ushort, this value can range only from 0 to 65535.
        /// </summary>
        [DataMember(Name = "P3")]
        public ushort TimeRemainingTeleop { get; set; }
    }
}
