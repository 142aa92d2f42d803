/*
 * Holds one match's S2021 scoring state and produces readable text listing what changed between
 * two snapshots of it. MatchScoreDifferences runs AllianceScoreDifferences for blue then red and
 * joins the two texts. Each alliance comparison goes through the fields group by group, handing
 * ball counts and per-robot entries to the private helpers, and keeps one line per changed value.
 * Unchanged values produce nothing, so two identical snapshots give an empty string.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2021.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RALVIDOR.GameSpecific.S2021
{
    public class MatchScore
    {
        public int Stage1Threshold { get; set; }
        public int Stage2Threshold { get; set; }
        public int Stage3Threshold { get; set; }
        /// <summary>
        /// Both alliance scores are read without null checks by the comparison methods here and by
        /// the API mapping in GameSpecificScoreDetails.
        /// </summary>
        public AllianceScore BlueAllianceScore { get; set; }
        public AllianceScore RedAllianceScore { get; set; }

        /// <summary>
        /// Both snapshots and their alliance scores must be non-null, since their members are read
        /// directly. Each alliance's text ends in a newline when not empty, so plain concatenation
        /// keeps red lines apart from blue ones.
        /// </summary>
        public static string MatchScoreDifferences(MatchScore current, MatchScore previous)
        {
            var blueDiff = AllianceScoreDifferences(current.BlueAllianceScore, previous.BlueAllianceScore, AllianceType.Blue);
            var redDiff = AllianceScoreDifferences(current.RedAllianceScore, previous.RedAllianceScore, AllianceType.Red);
            return (blueDiff + redDiff);
        }

        /// <summary>
        /// Lines come in a fixed order: auto line entries for robots 1 to 3, ball counts for Auto,
        /// Teleop and Level1 to Level3, control panel stages and target color, endgame entries,
        /// shield bar level, override and effective value, ranking points and touch entry, fouls,
        /// adjust and total. Example: a red foul count going from 0 to 2 yields the line "Red Foul
        /// Count from 0 to 2".
        /// </summary>
        public static string AllianceScoreDifferences(AllianceScore current, AllianceScore previous, AllianceType allianceParam)
        {
            var scoreDiffs = new List<string>();
            // The robot helpers return an empty string when nothing changed; those blanks are
            // filtered out before the text is built.
            scoreDiffs.Add(RobotAutoDifferences(1, allianceParam, previous.Robot1.AutoLine, current.Robot1.AutoLine));
            scoreDiffs.Add(RobotAutoDifferences(2, allianceParam, previous.Robot2.AutoLine, current.Robot2.AutoLine));
            scoreDiffs.Add(RobotAutoDifferences(3, allianceParam, previous.Robot3.AutoLine, current.Robot3.AutoLine));

            // The ball helper returns only the counts that changed, so each group adds between
            // zero and three lines.
            scoreDiffs.AddRange(BallLevelScoreDifferences("Auto", allianceParam, previous.AutoBalls, current.AutoBalls));
            scoreDiffs.AddRange(BallLevelScoreDifferences("Teleop", allianceParam, previous.TeleopBalls, current.TeleopBalls));
            scoreDiffs.AddRange(BallLevelScoreDifferences("Level1", allianceParam, previous.BallsLevel1, current.BallsLevel1));
            scoreDiffs.AddRange(BallLevelScoreDifferences("Level2", allianceParam, previous.BallsLevel2, current.BallsLevel2));
            scoreDiffs.AddRange(BallLevelScoreDifferences("Level3", allianceParam, previous.BallsLevel3, current.BallsLevel3));

            if (current.ControlPanelStage1_Unlocked != previous.ControlPanelStage1_Unlocked)
            {
                scoreDiffs.Add(string.Format("{0} Control Panel Level1 Unlocked from {1} to {2}", allianceParam, previous.ControlPanelStage1_Unlocked, current.ControlPanelStage1_Unlocked));
            }
            if (current.ControlPanelStage2_Unlocked_Rotation != previous.ControlPanelStage2_Unlocked_Rotation)
            {
                scoreDiffs.Add(string.Format("{0} Control Panel Level2 (Rotation) Unlocked from {1} to {2}", allianceParam, previous.ControlPanelStage2_Unlocked_Rotation, current.ControlPanelStage2_Unlocked_Rotation));
            }
            if (current.ControlPanelStage3_Unlocked_Color != previous.ControlPanelStage3_Unlocked_Color)
            {
                scoreDiffs.Add(string.Format("{0} Control Panel Level3 (Color) Unlocked from {1} to {2}", allianceParam, previous.ControlPanelStage3_Unlocked_Color, current.ControlPanelStage3_Unlocked_Color));
            }
            if (current.ControlPanelStage3_TargetColor != previous.ControlPanelStage3_TargetColor)
            {
                scoreDiffs.Add(string.Format("{0} Control Panel Level3 (Color) TARGET from {1} to {2}", allianceParam, previous.ControlPanelStage3_TargetColor, current.ControlPanelStage3_TargetColor));
            }

            scoreDiffs.Add(RobotEndgameDifferences(1, allianceParam, previous.Robot1.EndgameEntry, current.Robot1.EndgameEntry));
            scoreDiffs.Add(RobotEndgameDifferences(2, allianceParam, previous.Robot2.EndgameEntry, current.Robot2.EndgameEntry));
            scoreDiffs.Add(RobotEndgameDifferences(3, allianceParam, previous.Robot3.EndgameEntry, current.Robot3.EndgameEntry));

            // Raw level, HR override and effective level are each compared on their own and
            // reported under their own label.
            if (current.EndgameShieldBarLevel != previous.EndgameShieldBarLevel)
            {
                scoreDiffs.Add(string.Format("{0} Endgame Shield Hanging Bar Level from {1} to {2}", allianceParam, previous.EndgameShieldBarLevel, current.EndgameShieldBarLevel));
            }
            if (current.EndgameShieldBarLevelHrOverride != previous.EndgameShieldBarLevelHrOverride)
            {
                scoreDiffs.Add(string.Format("{0} Endgame Shield Hanging Bar Level HR Override from {1} to {2}", allianceParam, previous.EndgameShieldBarLevelHrOverride, current.EndgameShieldBarLevelHrOverride));
            }
            if (current.EndgameShieldBarLevelEffective != previous.EndgameShieldBarLevelEffective)
            {
                scoreDiffs.Add(string.Format("{0} Endgame Shield Hanging Bar Calc from {1} to {2}", allianceParam, previous.EndgameShieldBarLevelEffective, current.EndgameShieldBarLevelEffective));
            }

            if (current.ShieldOperationalRankingPointAchieved != previous.ShieldOperationalRankingPointAchieved)
            {
                scoreDiffs.Add(string.Format("{0} Shield Operational Ranking Point Calc from {1} to {2}", allianceParam, previous.ShieldOperationalRankingPointAchieved, current.ShieldOperationalRankingPointAchieved));
            }
            if (current.ShieldEnergizedRankingPointAchieved != previous.ShieldEnergizedRankingPointAchieved)
            {
                scoreDiffs.Add(string.Format("{0} Shield Energized Ranking Point Calc from {1} to {2}", allianceParam, previous.ShieldEnergizedRankingPointAchieved, current.ShieldEnergizedRankingPointAchieved));
            }
            if (current.ControlPanelTouchRpViaViolation != previous.ControlPanelTouchRpViaViolation)
            {
                scoreDiffs.Add(string.Format("{0} Control Panel Touch RP Via Violation Entry from {1} to {2}", allianceParam, previous.ControlPanelTouchRpViaViolation, current.ControlPanelTouchRpViaViolation));
            }

            if (current.FoulCount != previous.FoulCount)
            {
                scoreDiffs.Add(string.Format("{0} Foul Count from {1} to {2}", allianceParam, previous.FoulCount, current.FoulCount));
            }
            if (current.TechFoulCount != previous.TechFoulCount)
            {
                scoreDiffs.Add(string.Format("{0} Tech Foul Count from {1} to {2}", allianceParam, previous.TechFoulCount, current.TechFoulCount));
            }

            if (current.AdjustPoints != previous.AdjustPoints)
            {
                scoreDiffs.Add(string.Format("{0} Adjust Points from {1} to {2}", allianceParam, previous.AdjustPoints, current.AdjustPoints));
            }
            if (current.TotalPoints != previous.TotalPoints)
            {
                scoreDiffs.Add(string.Format("{0} Total Points Calc from {1} to {2}", allianceParam, previous.TotalPoints, current.TotalPoints));
            }

            // Each kept line is written with AppendLine, so the result ends in a newline whenever
            // any change was found and is empty otherwise.
            var diffSB = new StringBuilder();
            foreach (var diff in scoreDiffs.Where(str => !string.IsNullOrEmpty(str)))
            {
                diffSB.AppendLine(diff);
            }
            return diffSB.ToString();
        }

        /// <summary>
        /// Compares the three counts of one ball group and returns a line per changed count, in
        /// Low, Outer_Mid, Inner_High order. The line text names only the alliance and the group: a
        /// blue Auto Low count going from 2 to 3 reads "Blue Auto from 2 to 3".
        /// </summary>
        private static List<string> BallLevelScoreDifferences(string ballLevelNameParam, AllianceType allianceParam, AllianceScore.BallLevelType previous, AllianceScore.BallLevelType current)
        {
            var scoreDiff = new List<string>();
            if (current.Low != previous.Low)
            {
                scoreDiff.Add(string.Format("{0} {1} from {2} to {3}", allianceParam, ballLevelNameParam, previous.Low, current.Low));
            }
            if (current.Outer_Mid != previous.Outer_Mid)
            {
                scoreDiff.Add(string.Format("{0} {1} from {2} to {3}", allianceParam, ballLevelNameParam, previous.Outer_Mid, current.Outer_Mid));
            }
            if (current.Inner_High != previous.Inner_High)
            {
                scoreDiff.Add(string.Format("{0} {1} from {2} to {3}", allianceParam, ballLevelNameParam, previous.Inner_High, current.Inner_High));
            }
            return scoreDiff;
        }

        /// <summary>
        /// Returns one formatted line for a changed auto line entry and string.Empty otherwise; the
        /// caller drops the empty strings.
        /// </summary>
        private static string RobotAutoDifferences(int robotParam, AllianceType allianceParam, RobotAutoLineType previous, RobotAutoLineType current)
        {
            if (current != previous)
            {
                return string.Format("{0} Auto Robot {1} Entry from {2} to {3}", allianceParam, robotParam, previous, current);
            }

            return string.Empty;
        }

        /// <summary>
        /// Same contract as RobotAutoDifferences, for the robot's endgame entry; a change on red
        /// robot 3 reads "Red Endgame Robot 3 Entry from" followed by the enum names of the old and
        /// new values.
        /// </summary>
        private static string RobotEndgameDifferences(int robotParam, AllianceType allianceParam, RobotEndGameType previous, RobotEndGameType current)
        {
            if (current != previous)
            {
                return string.Format("{0} Endgame Robot {1} Entry from {2} to {3}", allianceParam, robotParam, previous, current);
            }

            return string.Empty;
        }
    }
}
