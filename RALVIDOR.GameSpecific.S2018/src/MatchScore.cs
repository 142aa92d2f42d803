/*
 * Holds a match's plate layout and the two alliance scores, and turns two snapshots of a match
 * into readable change text. A three-letter plate string is decoded on demand by six read-only
 * properties into near and far colours for the left switch, the scale and the right switch. These
 * properties are marked JsonIgnore, so only the string itself goes into JSON.
 * MatchScoreDifferences compares a current and a previous MatchScore alliance by alliance through
 * AllianceScoreDifferences and returns one line per changed field, blue lines before red ones.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2018.Enums;
using System.Collections.Generic;
using System.Text;

namespace RALVIDOR.GameSpecific.S2018
{
    /// <summary>
    /// Plain container with no validation. AlliancePlateStates and both AllianceScore properties
    /// can be null until a caller sets them, and the diff methods dereference the scores directly.
    /// </summary>
    public class MatchScore
    {
        //AlliancePlateStates, first char: L or R for switch Left
        //  last char is for Switch Right.
        //  middle char is for the scale.
        //  Left: means Red is on que left side when looking in. so Red on que left is NEAR
        //  Right: means Blue is on que left side when looking in. so Blue on que left is NEAR 
        public string AlliancePlateStates { get; set; }
        
        /// <summary>
        /// Decoded from the first letter of AlliancePlateStates. "L" gives Red and "R" gives Blue.
        /// Any other letter (lowercase included, since the comparison is exact) and a null or empty
        /// string give Unknown.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public RALVIDOR.GameSpecific.S2018.Enums.PlateColorType SwitchLeftNearColor
        {
            get
            {
                // Starts as Unknown so that every input not matched below falls through to it.
                RALVIDOR.GameSpecific.S2018.Enums.PlateColorType theReturnType = RALVIDOR.GameSpecific.S2018.Enums.PlateColorType.Unknown;
                // Only null and empty are guarded. The string is not otherwise checked for length
                // here.
                if (false == string.IsNullOrEmpty(this.AlliancePlateStates))
                {
                    // Substring(0, 1) is safe once the string is non-empty. The scale and
                    // right-switch getters need at least two and three characters, and their
                    // Substring calls throw ArgumentOutOfRangeException on shorter text such as
                    // "L".
                    string leftStateChar = this.AlliancePlateStates.Substring(0, 1);
                    if (leftStateChar == "R")
                    {
                        theReturnType = RALVIDOR.GameSpecific.S2018.Enums.PlateColorType.Blue;
                    }
                    else if (leftStateChar == "L")
                    {
                        theReturnType = RALVIDOR.GameSpecific.S2018.Enums.PlateColorType.Red;
                    }
                }
                return theReturnType;
            }
        }

        /// <summary>
        /// Mirror of SwitchLeftNearColor on the same first letter: for "L" and "R" the far colour
        /// is always the other alliance's colour. For "L", near is Red and far is Blue. For "R",
        /// near is Blue and far is Red.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public RALVIDOR.GameSpecific.S2018.Enums.PlateColorType SwitchLeftFarColor
        {
            get
            {
                RALVIDOR.GameSpecific.S2018.Enums.PlateColorType theReturnType = RALVIDOR.GameSpecific.S2018.Enums.PlateColorType.Unknown;
                if (false == string.IsNullOrEmpty(this.AlliancePlateStates))
                {
                    // Reads the same character as the near getter, so near and far can never
                    // disagree about which letter they decode.
                    string leftStateChar = this.AlliancePlateStates.Substring(0, 1);
                    if (leftStateChar == "R")
                    {
                        theReturnType = RALVIDOR.GameSpecific.S2018.Enums.PlateColorType.Red;
                    }
                    else if (leftStateChar == "L")
                    {
                        theReturnType = RALVIDOR.GameSpecific.S2018.Enums.PlateColorType.Blue;
                    }
                }
                return theReturnType;
            }
        }

        /// <summary>
        /// Reads the middle letter. For "LRL" this gives Blue near and Red far, while both switches
        /// give Red near and Blue far.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]        
        public RALVIDOR.GameSpecific.S2018.Enums.PlateColorType ScaleNearColor
        {
            get
            {
                RALVIDOR.GameSpecific.S2018.Enums.PlateColorType theReturnType = RALVIDOR.GameSpecific.S2018.Enums.PlateColorType.Unknown;
                if (false == string.IsNullOrEmpty(this.AlliancePlateStates))
                {
                    // Substring(1, 1) requires a string of at least two characters. A one-letter
                    // string passes the empty check above and then throws.
                    string leftStateChar = this.AlliancePlateStates.Substring(1, 1);
                    if (leftStateChar == "R")
                    {
                        theReturnType = RALVIDOR.GameSpecific.S2018.Enums.PlateColorType.Blue;
                    }
                    else if (leftStateChar == "L")
                    {
                        theReturnType = RALVIDOR.GameSpecific.S2018.Enums.PlateColorType.Red;
                    }
                }
                return theReturnType;
            }
        }

        /// <summary>
        /// Opposite of ScaleNearColor for the same middle letter; Unknown when that letter is
        /// neither "L" nor "R".
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public RALVIDOR.GameSpecific.S2018.Enums.PlateColorType ScaleFarColor
        {
            get
            {
                RALVIDOR.GameSpecific.S2018.Enums.PlateColorType theReturnType = RALVIDOR.GameSpecific.S2018.Enums.PlateColorType.Unknown;
                if (false == string.IsNullOrEmpty(this.AlliancePlateStates))
                {
                    string leftStateChar = this.AlliancePlateStates.Substring(1, 1);
                    if (leftStateChar == "R")
                    {
                        theReturnType = RALVIDOR.GameSpecific.S2018.Enums.PlateColorType.Red;
                    }
                    else if (leftStateChar == "L")
                    {
                        theReturnType = RALVIDOR.GameSpecific.S2018.Enums.PlateColorType.Blue;
                    }
                }
                return theReturnType;
            }
        }


        /// <summary>
        /// Reads the third letter with the same L→Red, R→Blue near-side mapping as the other
        /// switch.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public RALVIDOR.GameSpecific.S2018.Enums.PlateColorType SwitchRightNearColor
        {
            get
            {
                RALVIDOR.GameSpecific.S2018.Enums.PlateColorType theReturnType = RALVIDOR.GameSpecific.S2018.Enums.PlateColorType.Unknown;
                if (false == string.IsNullOrEmpty(this.AlliancePlateStates))
                {
                    // Substring(2, 1) requires at least three characters. Characters after the
                    // third are never read.
                    string leftStateChar = this.AlliancePlateStates.Substring(2, 1);
                    if (leftStateChar == "R")
                    {
                        theReturnType = RALVIDOR.GameSpecific.S2018.Enums.PlateColorType.Blue;
                    }
                    else if (leftStateChar == "L")
                    {
                        theReturnType = RALVIDOR.GameSpecific.S2018.Enums.PlateColorType.Red;
                    }
                }
                return theReturnType;
            }
        }

        /// <summary>
        /// Far side of the right switch: the colour not given to SwitchRightNearColor for an "L" or
        /// "R" third letter.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public RALVIDOR.GameSpecific.S2018.Enums.PlateColorType SwitchRightFarColor
        {
            get
            {
                RALVIDOR.GameSpecific.S2018.Enums.PlateColorType theReturnType = RALVIDOR.GameSpecific.S2018.Enums.PlateColorType.Unknown;
                if (false == string.IsNullOrEmpty(this.AlliancePlateStates))
                {
                    string leftStateChar = this.AlliancePlateStates.Substring(2, 1);
                    if (leftStateChar == "R")
                    {
                        theReturnType = RALVIDOR.GameSpecific.S2018.Enums.PlateColorType.Red;
                    }
                    else if (leftStateChar == "L")
                    {
                        theReturnType = RALVIDOR.GameSpecific.S2018.Enums.PlateColorType.Blue;
                    }
                }
                return theReturnType;
            }
        }

        /// <summary>
        /// Both scores must be non-null before MatchScoreDifferences is called, because their
        /// members are read without null checks.
        /// </summary>
        public AllianceScore BlueAllianceScore { get; set; }
        public AllianceScore RedAllianceScore { get; set; }


        /// <summary>
        /// Neither argument may be null. The result is empty when nothing differs. Otherwise it is
        /// one line per change, each ending in a newline.
        /// </summary>
        public static string MatchScoreDifferences(MatchScore current, MatchScore previous)
        {
            // The alliance enum passed here only labels the lines. It is the first word of each
            // message and is not used to pick fields.
            string blueAlliance = MatchScore.AllianceScoreDifferences(current.BlueAllianceScore, previous.BlueAllianceScore, AllianceType.Blue);
            string redAlliance = MatchScore.AllianceScoreDifferences(current.RedAllianceScore, previous.RedAllianceScore, AllianceType.Red);
            // Simple concatenation needs no separator, because every block already ends with a
            // newline. Blue changes are always listed first.
            return blueAlliance + redAlliance;
        }

        /// <summary>
        /// Compares each tracked field of two alliance scores and describes every difference as
        /// "&lt;alliance&gt; &lt;field&gt; from &lt;previous&gt; to &lt;current&gt;". In each
        /// Format call, {0} is the current value, {1} is the previous value and {2} is the
        /// alliance.
        /// </summary>
        public static string AllianceScoreDifferences(AllianceScore current, AllianceScore previous, AllianceType allianceParam)
        {
            // Messages are gathered in the fixed order of the checks below, so output order
            // follows field order, not order of change.
            List<string> diffStringsList = new List<string>();
            // A change is skipped when the new value is Unknown. A move from a known value back to
            // Unknown is therefore silent, while Unknown to a known value is reported.
            if ((current.AutoRunRobot1 != previous.AutoRunRobot1) && (RALVIDOR.GameSpecific.S2018.Enums.RobotAutoType.Unknown != current.AutoRunRobot1))
            {
                diffStringsList.Add(string.Format("{2} Robot 1 AutoRun from {1} to {0}", current.AutoRunRobot1, previous.AutoRunRobot1, allianceParam));
            }
            if ((current.AutoRunRobot2 != previous.AutoRunRobot2) && (RALVIDOR.GameSpecific.S2018.Enums.RobotAutoType.Unknown != current.AutoRunRobot2))
            {
                diffStringsList.Add(string.Format("{2} Robot 2 AutoRun from {1} to {0}", current.AutoRunRobot2, previous.AutoRunRobot2, allianceParam));
            }
            if ((current.AutoRunRobot3 != previous.AutoRunRobot3) && (RALVIDOR.GameSpecific.S2018.Enums.RobotAutoType.Unknown != current.AutoRunRobot3))
            {
                diffStringsList.Add(string.Format("{2} Robot 3 AutoRun from {1} to {0}", current.AutoRunRobot3, previous.AutoRunRobot3, allianceParam));
            }
            // Numeric fields are reported on any difference, including a drop, such as "Red Auto
            // Switch Ownership Sec from 5 to 3".
            if (current.AutoSwitchOwnershipSec != previous.AutoSwitchOwnershipSec)
            {
                diffStringsList.Add(string.Format("{2} Auto Switch Ownership Sec from {1} to {0}", current.AutoSwitchOwnershipSec, previous.AutoSwitchOwnershipSec, allianceParam));
            }
            if (current.AutoScaleOwnershipSec != previous.AutoScaleOwnershipSec)
            {
                diffStringsList.Add(string.Format("{2} Auto Scale Ownership Sec from {1} to {0}", current.AutoScaleOwnershipSec, previous.AutoScaleOwnershipSec, allianceParam));
            }
            // Same Unknown filter as the AutoRun checks: only changes to a known value are listed.
            if ((current.AutoSwitchAtZero != previous.AutoSwitchAtZero) && (RALVIDOR.GameSpecific.S2018.Enums.SwitchAutoType.Unknown != current.AutoSwitchAtZero))
            {
                diffStringsList.Add(string.Format("{2} Auto Switch At Zero from {1} to {0}", current.AutoSwitchAtZero, previous.AutoSwitchAtZero, allianceParam));
            }
            if (current.TeleopSwitchOwnershipSec != previous.TeleopSwitchOwnershipSec)
            {
                diffStringsList.Add(string.Format("{2} Teleop Switch Ownership Sec from {1} to {0}", current.TeleopSwitchOwnershipSec, previous.TeleopSwitchOwnershipSec, allianceParam));
            }
            if (current.TeleopScaleOwnershipSec != previous.TeleopScaleOwnershipSec)
            {
                diffStringsList.Add(string.Format("{2} Teleop Scale Ownership Sec from {1} to {0}", current.TeleopScaleOwnershipSec, previous.TeleopScaleOwnershipSec, allianceParam));
            }
            if (current.TeleopSwitchOwnershipBoostSec != previous.TeleopSwitchOwnershipBoostSec)
            {
                diffStringsList.Add(string.Format("{2} Teleop Switch Ownership Boost Sec from {1} to {0}", current.TeleopSwitchOwnershipBoostSec, previous.TeleopSwitchOwnershipBoostSec, allianceParam));
            }
            if (current.TeleopScaleOwnershipBoostSec != previous.TeleopScaleOwnershipBoostSec)
            {
                diffStringsList.Add(string.Format("{2} Teleop Scale Ownership Boost Sec from {1} to {0}", current.TeleopScaleOwnershipBoostSec, previous.TeleopScaleOwnershipBoostSec, allianceParam));
            }
            if (current.TeleopSwitchForceSec != previous.TeleopSwitchForceSec)
            {
                diffStringsList.Add(string.Format("{2} Teleop Switch Force Sec from {1} to {0}", current.TeleopSwitchForceSec, previous.TeleopSwitchForceSec, allianceParam));
            }
            if (current.TeleopScaleForceSec != previous.TeleopScaleForceSec)
            {
                diffStringsList.Add(string.Format("{2} Teleop Scale Force Sec from {1} to {0}", current.TeleopScaleForceSec, previous.TeleopScaleForceSec, allianceParam));
            }

            // Vault totals and played counts are compared separately, so one event can produce two
            // lines.
            if (current.VaultForceTotalCubes != previous.VaultForceTotalCubes)
            {
                diffStringsList.Add(string.Format("{2} Vault Force Total Cubes from {1} to {0}", current.VaultForceTotalCubes, previous.VaultForceTotalCubes, allianceParam));
            }
            if (current.VaultForcePlayedCubes != previous.VaultForcePlayedCubes)
            {
                diffStringsList.Add(string.Format("{2} Vault Force Played Cubes from {1} to {0}", current.VaultForcePlayedCubes, previous.VaultForcePlayedCubes, allianceParam));
            }
            if (current.VaultLevitateTotalCubes != previous.VaultLevitateTotalCubes)
            {
                diffStringsList.Add(string.Format("{2} Vault Levitate Total Cubes from {1} to {0}", current.VaultLevitateTotalCubes, previous.VaultLevitateTotalCubes, allianceParam));
            }
            if (current.VaultLevitatePlayedCubes != previous.VaultLevitatePlayedCubes)
            {
                diffStringsList.Add(string.Format("{2} Vault Levitate Played Cubes from {1} to {0}", current.VaultLevitatePlayedCubes, previous.VaultLevitatePlayedCubes, allianceParam));
            }
            if (current.VaultBoostTotalCubes != previous.VaultBoostTotalCubes)
            {
                diffStringsList.Add(string.Format("{2} Vault Boost Total Cubes from {1} to {0}", current.VaultBoostTotalCubes, previous.VaultBoostTotalCubes, allianceParam));
            }
            if (current.VaultBoostPlayedCubes != previous.VaultBoostPlayedCubes)
            {
                diffStringsList.Add(string.Format("{2} Vault Boost Played Cubes from {1} to {0}", current.VaultBoostPlayedCubes, previous.VaultBoostPlayedCubes, allianceParam));
            }
            
            // Entry values are compared directly, so any change between enum values is reported,
            // unlike the Effective checks below.
            if (current.EndgameRobot1Entry != previous.EndgameRobot1Entry)
            {
                diffStringsList.Add(string.Format("{2} Endgame Robot 1 Entry from {1} to {0}", current.EndgameRobot1Entry, previous.EndgameRobot1Entry, allianceParam));
            }
            if (current.EndgameRobot2Entry != previous.EndgameRobot2Entry)
            {
                diffStringsList.Add(string.Format("{2} Endgame Robot 2 Entry from {1} to {0}", current.EndgameRobot2Entry, previous.EndgameRobot2Entry, allianceParam));
            }
            if (current.EndgameRobot3Entry != previous.EndgameRobot3Entry)
            {
                diffStringsList.Add(string.Format("{2} Endgame Robot 3 Entry from {1} to {0}", current.EndgameRobot3Entry, previous.EndgameRobot3Entry, allianceParam));
            }
            // Reported only when Levitate is gained or lost. A change between two values that are
            // both not Levitate produces no line, but the message still shows the exact old and
            // new values.
            if ((current.EndgameRobot1Effective == RALVIDOR.GameSpecific.S2018.Enums.EndGameType.Levitate && previous.EndgameRobot1Effective != RALVIDOR.GameSpecific.S2018.Enums.EndGameType.Levitate) ||
                (current.EndgameRobot1Effective != RALVIDOR.GameSpecific.S2018.Enums.EndGameType.Levitate && previous.EndgameRobot1Effective == RALVIDOR.GameSpecific.S2018.Enums.EndGameType.Levitate))
            {
                diffStringsList.Add(string.Format("{2} Endgame Robot 1 Effective from {1} to {0}", current.EndgameRobot1Effective, previous.EndgameRobot1Effective, allianceParam));
            }
            if ((current.EndgameRobot2Effective == RALVIDOR.GameSpecific.S2018.Enums.EndGameType.Levitate && previous.EndgameRobot2Effective != RALVIDOR.GameSpecific.S2018.Enums.EndGameType.Levitate) ||
                    (current.EndgameRobot2Effective != RALVIDOR.GameSpecific.S2018.Enums.EndGameType.Levitate && previous.EndgameRobot2Effective == RALVIDOR.GameSpecific.S2018.Enums.EndGameType.Levitate))
            {
                diffStringsList.Add(string.Format("{2} Endgame Robot 2 Effective from {1} to {0}", current.EndgameRobot2Effective, previous.EndgameRobot2Effective, allianceParam));
            }
            if ((current.EndgameRobot3Effective == RALVIDOR.GameSpecific.S2018.Enums.EndGameType.Levitate && previous.EndgameRobot3Effective != RALVIDOR.GameSpecific.S2018.Enums.EndGameType.Levitate) ||
                    (current.EndgameRobot3Effective != RALVIDOR.GameSpecific.S2018.Enums.EndGameType.Levitate && previous.EndgameRobot3Effective == RALVIDOR.GameSpecific.S2018.Enums.EndGameType.Levitate))
            {
                diffStringsList.Add(string.Format("{2} Endgame Robot 3 Effective from {1} to {0}", current.EndgameRobot3Effective, previous.EndgameRobot3Effective, allianceParam));
            }

            // Ranking point and total fields are compared as stored. Their messages carry a "Calc"
            // suffix, while the fouls and adjustment lines do not.
            if (current.AutoQuestRankingPoint != previous.AutoQuestRankingPoint)
            {
                diffStringsList.Add(string.Format("{2} Auto Quest Ranking Point Calc from {1} to {0}", current.AutoQuestRankingPoint, previous.AutoQuestRankingPoint, allianceParam));
            }
            if (current.FaceTheBossRankingPoint != previous.FaceTheBossRankingPoint)
            {
                diffStringsList.Add(string.Format("{2} Face The Boss Ranking Point Calc from {1} to {0}", current.FaceTheBossRankingPoint, previous.FaceTheBossRankingPoint, allianceParam));
            }
            if (current.FoulCount != previous.FoulCount)
            {
                diffStringsList.Add(string.Format("{2} Foul Count from {1} to {0}", current.FoulCount, previous.FoulCount, allianceParam));
            }
            if (current.TechFoulCount != previous.TechFoulCount)
            {
                diffStringsList.Add(string.Format("{2} Tech Foul Count from {1} to {0}", current.TechFoulCount, previous.TechFoulCount, allianceParam));
            }
            if (current.AdjustPoints != previous.AdjustPoints)
            {
                diffStringsList.Add(string.Format("{2} Adjust Points from {1} to {0}", current.AdjustPoints, previous.AdjustPoints, allianceParam));
            }
            // Compares the stored totals only. The total is not recalculated from the parts here.
            if (current.TotalPoints != previous.TotalPoints)
            {
                diffStringsList.Add(string.Format("{2} Total Points Calc from {1} to {0}", current.TotalPoints, previous.TotalPoints, allianceParam));
            }
            // Each message is added with AppendLine, so the returned text ends with a newline
            // whenever at least one difference was found.
            StringBuilder stringBuild = new StringBuilder();
            foreach (var diffString in diffStringsList)
            {
                stringBuild.AppendLine(diffString);
            }

            // Returns an empty string, not null, when no field differs.
            return stringBuild.ToString();
        }
    }
}
