/*
 * A data holder for one alliance's score in a match. The first group of properties holds raw field
 * inputs: autonomous robot results, fuel counts, rotor states, touchpad states and foul counts.
 * The group after "Calculated Scores" holds point totals derived from those inputs. The class
 * computes nothing itself, so the calculated fields stay at their zero or false defaults until
 * other code assigns them. MatchScore compares two instances to log edits, and
 * DeterminePlayoffWinner reads the calculated totals to break ties.
 */
using RALVIDOR.GameSpecific.S2017.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace RALVIDOR.GameSpecific.S2017
{
    public class AllianceScore
    {
        /// <summary>
        /// StringEnumConverter makes Json.NET write and read these enums by member name rather than
        /// by number, so renaming an enum member changes the JSON.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public RobotAutoType AutoRobot1Auto { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public RobotAutoType AutoRobot2Auto { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public RobotAutoType AutoRobot3Auto { get; set; }
        /// <summary>
        /// Fuel counts are short, so each one holds at most 32767.
        /// </summary>
        public short AutoFuelLow { get; set; } = 0;
        public short AutoFuelHigh { get; set; } = 0;

        public bool Rotor1Auto { get; set; } = false;
        public bool Rotor2Auto { get; set; } = false;
        
        public short TeleopFuelLow { get; set; } = 0;
        public short TeleopFuelHigh { get; set; } = 0;

        public bool Rotor1Engaged { get; set; } = false;
        public bool Rotor2Engaged { get; set; } = false;
        public bool Rotor3Engaged { get; set; } = false;
        public bool Rotor4Engaged { get; set; } = false;

        [JsonConverter(typeof(StringEnumConverter))]
        public EndGameType TouchpadNear { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public EndGameType TouchpadMiddle { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public EndGameType TouchpadFar { get; set; }

        /// <summary>
        /// Foul counts are inputs, while FoulPoints below is the derived value that the playoff
        /// tiebreak compares.
        /// </summary>
        public int FoulCount { get; set; } = 0;
        public int TechFoulCount { get; set; } = 0;

        // Calculated Scores
        public int AutoPoints { get; set; } = 0;
        public int AutoMobilityPoints { get; set; } = 0;
        public int AutoRotorPoints { get; set; } = 0;
        public int AutoFuelPoints { get; set; } = 0;
        public int TeleopPoints { get; set; } = 0;
        public int TeleopRotorPoints { get; set; } = 0;
        public int TeleopFuelPoints { get; set; } = 0;
        public int TeleopTakeoffPoints { get; set; } = 0;
        /// <summary>
        /// Total_kPa is the last comparison in the playoff tiebreak chain.
        /// </summary>
        public int Total_kPa { get; set; } = 0;
        public bool KpaRankingPointAchieved { get; set; } = false;
        public bool RotorRankingPointAchieved { get; set; } = false;
        public int KpaBonusPoints { get; set; } = 0;
        public int RotorBonusPoints { get; set; } = 0;
        /// <summary>
        /// Besides TotalPoints, AdjustPoints is the only field in this calculated group that
        /// MatchScore reports when it changes.
        /// </summary>
        public int AdjustPoints { get; set; } = 0;
        public int FoulPoints { get; set; } = 0;
        public int TotalPoints { get; set; } = 0;
    }
}
