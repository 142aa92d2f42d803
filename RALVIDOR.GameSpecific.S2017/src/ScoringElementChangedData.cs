/*
 * Raw scoring-element state for one alliance: robot auto states, fuel counts, touchpads, rotors
 * and steam flow speed. A ScoringElementChangeType flag set names the members the sender marks as
 * changed. Unlike ScoreChangedData, this message carries no timestamp.
 */
using System.Runtime.Serialization;
using RALVIDOR.GameSpecific.S2017.Enums;

namespace RALVIDOR.GameSpecific.S2017
{
    [DataContract]
    public class ScoringElementChangedData
    {
        /// <summary>
        /// Each flag bit names one member below; for example, TeleopFuelHigh with Rotor3Engaged
        /// gives 0x1040.
        /// </summary>
        [DataMember(Name = "P1")]
        public ScoringElementChangeType ScoringElementChanged {get;set;}

        [DataMember(Name = "P2")]
        public RobotAutoType AutoRobot1Auto { get; set; }
        
        [DataMember(Name = "P3")]
        public RobotAutoType AutoRobot2Auto { get; set; }

        [DataMember(Name = "P4")]
        public RobotAutoType AutoRobot3Auto { get; set; }

        /// <summary>
        /// Fuel counts are short, the same type the PLC service returns.
        /// </summary>
        [DataMember(Name = "P5")]
        public short AutoFuelLow { get; set; }

        [DataMember(Name = "P6")]
        public short AutoFuelHigh { get; set; }

        [DataMember(Name = "P7")]
        public short TeleopFuelLow { get; set; }

        [DataMember(Name = "P8")]
        public short TeleopFuelHigh { get; set; }

        [DataMember(Name = "P9")]
        public EndGameType TouchpadNear { get; set; }

        [DataMember(Name = "PA")]
        public EndGameType TouchpadMiddle { get; set; }

        [DataMember(Name = "PB")]
        public EndGameType TouchpadFar { get; set; }

        [DataMember(Name = "PC")]
        public bool Rotor1Engaged { get; set; }

        [DataMember(Name = "PD")]
        public bool Rotor2Engaged { get; set; }

        [DataMember(Name = "PE")]
        public bool Rotor3Engaged { get; set; }

        [DataMember(Name = "PF")]
        public bool Rotor4Engaged { get; set; }

        [DataMember(Name = "PG")]
        public bool Rotor1Auto { get; set; }

        [DataMember(Name = "PH")]
        public bool Rotor2Auto { get; set; }

        /// <summary>
        /// Uses SteamFlowLightingType, the same type the PLC service returns from
        /// GetSteamflowSpeed.
        /// </summary>
        [DataMember(Name = "PI")]
        public SteamFlowLightingType Steamflow_Speed { get; set; }

        public ScoringElementChangedData()
        {
        }
    }
}
