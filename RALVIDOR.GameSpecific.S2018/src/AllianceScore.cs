/*
 * Holds one alliance's score for a match: autonomous, teleop, vault and endgame counts and points,
 * fouls, ranking point flags and the total. It has only settable properties and computes nothing.
 * DeterminePlayoffWinner reads TotalPoints and then the tiebreak fields from two instances, one
 * per alliance. The robot auto and endgame enums are written to JSON by name through
 * StringEnumConverter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using RALVIDOR.GameSpecific.S2018.Enums;

namespace RALVIDOR.GameSpecific.S2018
{
	public class AllianceScore
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public RobotAutoType AutoRunRobot1 { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public RobotAutoType AutoRunRobot2 { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public RobotAutoType AutoRunRobot3 { get; set; }

        public int AutoSwitchOwnershipSec { get; set; }

        public int AutoScaleOwnershipSec { get; set; }

        /// <summary>
        /// Unlike the robot enum properties, this one has no StringEnumConverter, so Newtonsoft
        /// writes it as its numeric value.
        /// </summary>
        public SwitchAutoType AutoSwitchAtZero { get; set; }

        /// <summary>
        /// This is playoff tiebreak level 3: on equal totals, fouls and endgame, the alliance with
        /// the larger value wins.
        /// </summary>
        public int AutoPoints { get; set; }

        public int AutoRunPoints { get; set; }

        /// <summary>
        /// This is summed with TeleopOwnershipPoints for playoff tiebreak level 4, so the two are
        /// never compared on their own.
        /// </summary>
        public int AutoOwnershipPoints { get; set; }

        public int TeleopSwitchOwnershipSec { get; set; }

        public int TeleopScaleOwnershipSec { get; set; }

        public int TeleopSwitchOwnershipBoostSec { get; set; }

        public int TeleopScaleOwnershipBoostSec { get; set; }

        public int TeleopSwitchForceSec { get; set; }

        public int TeleopScaleForceSec { get; set; }

        public int VaultForceTotalCubes { get; set; }

        public int VaultForcePlayedCubes { get; set; }

        public int VaultLevitateTotalCubes { get; set; }

        public int VaultLevitatePlayedCubes { get; set; }

        public int VaultBoostTotalCubes { get; set; }

        public int VaultBoostPlayedCubes { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public EndGameType EndgameRobot1Entry { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public EndGameType EndgameRobot2Entry { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public EndGameType EndgameRobot3Entry { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public EndGameType EndgameRobot1Effective { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public EndGameType EndgameRobot2Effective { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public EndGameType EndgameRobot3Effective { get; set; }

        public int TeleopPoints { get; set; }

        public int TeleopOwnershipPoints { get; set; }

        /// <summary>
        /// This is playoff tiebreak level 5, the last one checked before a true tie.
        /// </summary>
        public int TeleopVaultPoints { get; set; }

        /// <summary>
        /// This is playoff tiebreak level 2, used only when totals and FoulPoints are both equal.
        /// </summary>
        public int EndgamePoints { get; set; }

        public bool AutoQuestRankingPoint { get; set; }

        public bool FaceTheBossRankingPoint { get; set; }

        public int FoulCount { get; set; }

        public int TechFoulCount { get; set; }

        public int AdjustPoints { get; set; }

        /// <summary>
        /// This is playoff tiebreak level 1: when totals are equal, the alliance with the larger
        /// FoulPoints value wins.
        /// </summary>
        public int FoulPoints { get; set; }

        /// <summary>
        /// This is compared first when a playoff winner is decided; the tiebreak fields are read
        /// only when both alliances' totals are equal.
        /// </summary>
        public int TotalPoints { get; set; }
    }
}
