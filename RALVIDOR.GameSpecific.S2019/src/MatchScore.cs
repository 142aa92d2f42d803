/*
 * Compares two snapshots of a match score and reports, as plain text, every scored field that
 * changed, blue alliance first and then red. MatchScoreDifferences splits the match into its two
 * AllianceScore objects and passes each to AllianceScoreDifferences. That method gathers lines
 * from three private helpers (one for the cargo ship, one for each rocket and one for each of the
 * three robots), then adds its own checks of alliance-wide flags, counts and points. Every method
 * is static and keeps no shared state, so calls need no particular order. Every argument and
 * nested part is read without a null check, so all of them must be set.
 */
using RALVIDOR.Common.Base.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RALVIDOR.GameSpecific.S2019.Enums;

namespace RALVIDOR.GameSpecific.S2019
{
    /// <summary>
    /// Game specific piece of post match data to honor all possible data that's possible to score.
    /// </summary>
    public class MatchScore
    {
        /// <summary>
        /// Blue Alliance Score
        /// </summary>
	    public AllianceScore BlueAllianceScore { get; set; }
        /// <summary>
        /// Red Alliance Score
        /// </summary>
        public AllianceScore RedAllianceScore { get; set; }

        /// <summary>
        /// Used to collect the score differences between two scores
        /// </summary>
        /// <param name="current">Latest score</param>
        /// <param name="previous">The previous score</param>
        /// <returns>List of what score elements changed between two scores</returns>
        public static string MatchScoreDifferences(MatchScore current, MatchScore previous)
        {
            // Both alliances are compared the same way. The alliance value is passed in only to
            // label each output line, because AllianceScore does not say which alliance it belongs
            // to.
            var blueAllianceChange = AllianceScoreDifferences(current.BlueAllianceScore, previous.BlueAllianceScore, AllianceType.Blue);
            var redAllianceChange = AllianceScoreDifferences(current.RedAllianceScore, previous.RedAllianceScore, AllianceType.Red);

            // Each alliance string already ends in a line break, so joining them gives one change
            // per line. For example, if only blue's FoulCount went from 0 to 1, the result is
            // "Blue Foul Count from 0 to 1" plus a newline. If nothing changed on either side, the
            // result is an empty string.
            return blueAllianceChange + redAllianceChange;
        }
        /// <summary>
        /// Used to collect the score differences between two scores for a particular alliance
        /// </summary>
        /// <param name="current">Latest score</param>
        /// <param name="previous">The previous score</param>
        /// <param name="allianceParam">The alliance to evaluate</param>
        /// <returns>List of what score elements changed between two scores for a particular alliance</returns>
        public static string AllianceScoreDifferences(AllianceScore current, AllianceScore previous, AllianceType allianceParam)
        {
            // The order of the AddRange and Add calls below sets the order of the report: cargo
            // ship, scoring-side rocket, far-side rocket, robots 1 to 3, then the alliance-wide
            // fields, ending with total points.
            List<string> differences = new List<string>();
            differences.AddRange(CargoShipScoreDifferences(allianceParam, previous.CargoShip, current.CargoShip));
            // One helper handles both rockets. The first argument is the text that tells them
            // apart in the messages, so each rocket's changes are named by the property they came
            // from.
            differences.AddRange(RocketScoreDifferences("RocketScoringSide", allianceParam, previous.RocketScoringSide, current.RocketScoringSide));
            differences.AddRange(RocketScoreDifferences("RocketFarSide", allianceParam, previous.RocketFarSide, current.RocketFarSide));
            // The robot number is used only in the message text. The matching RobotN property
            // supplies the data, so the number and the property must agree.
            differences.AddRange(RobotScoreDifferences(1, allianceParam, previous.Robot1, current.Robot1));
            differences.AddRange(RobotScoreDifferences(2, allianceParam, previous.Robot2, current.Robot2));
            differences.AddRange(RobotScoreDifferences(3, allianceParam, previous.Robot3, current.Robot3));
            // The ranking-point flags and the two violation flags are bools. A change in either
            // direction is reported, and the message shows the old and new values, such as "from
            // False to True".
            if (current.CompletedRocketRankingPointAchieved != previous.CompletedRocketRankingPointAchieved)
            {
                differences.Add(string.Format("{0} Completed Rocket Ranking Point Calc from {1} to {2}", allianceParam, previous.CompletedRocketRankingPointAchieved, current.CompletedRocketRankingPointAchieved));
            }
            if (current.RocketTouchRpViaViolation != previous.RocketTouchRpViaViolation)
            {
                differences.Add(string.Format("{0} Completed Rocket Touch RP Via Violation Entry from {1} to {2}", allianceParam, previous.RocketTouchRpViaViolation, current.RocketTouchRpViaViolation));
            }
            if (current.RemovePiecesRpViaViolation != previous.RemovePiecesRpViaViolation)
            {
                differences.Add(string.Format("{0} Completed Piece Removed RP Via Violation Entry from {1} to {2}", allianceParam, previous.RemovePiecesRpViaViolation, current.RemovePiecesRpViaViolation));
            }
            if (current.HABDockingRankingPointAchieved != previous.HABDockingRankingPointAchieved)
            {
                differences.Add(string.Format("{0} HABDocking Ranking Point Calc from {1} to {2}", allianceParam, previous.HABDockingRankingPointAchieved, current.HABDockingRankingPointAchieved));
            }
            // Foul, tech foul and adjust values are compared the same way. Only a change is
            // reported, so a count that rises and falls back between two snapshots leaves no line.
            if (current.FoulCount != previous.FoulCount)
            {
                differences.Add(string.Format("{0} Foul Count from {1} to {2}", allianceParam, previous.FoulCount, current.FoulCount));
            }
            if (current.TechFoulCount != previous.TechFoulCount)
            {
                differences.Add(string.Format("{0} Tech Foul Count from {1} to {2}", allianceParam, previous.TechFoulCount, current.TechFoulCount));
            }
            if (current.AdjustPoints != previous.AdjustPoints)
            {
                differences.Add(string.Format("{0} Adjust Points from {1} to {2}", allianceParam, previous.AdjustPoints, current.AdjustPoints));
            }
            // The interpolated string is built before string.Format sees it, so the values are
            // already in the text. The total is reported on its own, even when the parts that
            // changed are also listed above.
            if (current.TotalPoints != previous.TotalPoints)
            {
                differences.Add(string.Format($"{allianceParam} Total Points Calc from {previous.TotalPoints} to {current.TotalPoints}"));
            }

            // AppendLine gives every entry, the last one too, a trailing newline. An empty list
            // leaves the builder empty, so the method returns an empty string.
            string results = string.Empty;
            StringBuilder sb = new StringBuilder();
            foreach (string difference in differences)
            {
                sb.AppendLine(difference);
            }
            results = sb.ToString();
            return results;
        }
        /// <summary>
        /// Compare CargoShips scores
        /// </summary>
        /// <param name="allianceParam">The alliance who is represented</param>
        /// <param name="previous">The old cargo ship data</param>
        /// <param name="current">The new cargo ship data</param>
        /// <returns>What has changed</returns>
        private static List<string> CargoShipScoreDifferences(AllianceType allianceParam, AllianceScore.CargoShipType previous, AllianceScore.CargoShipType current)
        {
            // Pre-match entries are compared only for bays 1, 2, 3, 6, 7 and 8, then the in-match
            // entries for all eight bays. The list comes back in that order, with one string per
            // changed field.
            List<string> result = new List<string>();

            // Each check uses != on the field value and writes the alliance, the field label and
            // the old and new values. For example, if Bay3 went from None to Cargo for Red, the
            // line reads "Red Bay3 Cargo Ship Entry from None to Cargo" (the names here are only
            // illustrative).
            if (current.Bay1PreMatch != previous.Bay1PreMatch)
            {
                result.Add(string.Format($"{allianceParam} Bay1Prematch Cargo Ship Entry from {previous.Bay1PreMatch} to {current.Bay1PreMatch}"));
            }
            if (current.Bay2PreMatch != previous.Bay2PreMatch)
            {
                result.Add(string.Format($"{allianceParam} Bay2Prematch Cargo Ship Entry from {previous.Bay2PreMatch} to {current.Bay2PreMatch}"));
            }
            if (current.Bay3PreMatch != previous.Bay3PreMatch)
            {
                result.Add(string.Format($"{allianceParam} Bay3Prematch Cargo Ship Entry from {previous.Bay3PreMatch} to {current.Bay3PreMatch}"));
            }
            if (current.Bay6PreMatch != previous.Bay6PreMatch)
            {
                result.Add(string.Format($"{allianceParam} Bay6Prematch Cargo Ship Entry from {previous.Bay6PreMatch} to {current.Bay6PreMatch}"));
            }
            if (current.Bay7PreMatch != previous.Bay7PreMatch)
            {
                result.Add(string.Format($"{allianceParam} Bay7Prematch Cargo Ship Entry from {previous.Bay7PreMatch} to {current.Bay7PreMatch}"));
            }
            if (current.Bay8PreMatch != previous.Bay8PreMatch)
            {
                result.Add(string.Format($"{allianceParam} Bay8Prematch Cargo Ship Entry from {previous.Bay8PreMatch} to {current.Bay8PreMatch}"));
            }
            if (current.Bay1 != previous.Bay1)
            {
                result.Add(string.Format($"{allianceParam} Bay1 Cargo Ship Entry from {previous.Bay1} to {current.Bay1}"));
            }
            if (current.Bay2 != previous.Bay2)
            {
                result.Add(string.Format($"{allianceParam} Bay2 Cargo Ship Entry from {previous.Bay2} to {current.Bay2}"));
            }
            if (current.Bay3 != previous.Bay3)
            {
                result.Add(string.Format($"{allianceParam} Bay3 Cargo Ship Entry from {previous.Bay3} to {current.Bay3}"));
            }
            if (current.Bay4 != previous.Bay4)
            {
                result.Add(string.Format($"{allianceParam} Bay4 Cargo Ship Entry from {previous.Bay4} to {current.Bay4}"));
            }
            if (current.Bay5 != previous.Bay5)
            {
                result.Add(string.Format($"{allianceParam} Bay5 Cargo Ship Entry from {previous.Bay5} to {current.Bay5}"));
            }
            if (current.Bay6 != previous.Bay6)
            {
                result.Add(string.Format($"{allianceParam} Bay6 Cargo Ship Entry from {previous.Bay6} to {current.Bay6}"));
            }
            if (current.Bay7 != previous.Bay7)
            {
                result.Add(string.Format($"{allianceParam} Bay7 Cargo Ship Entry from {previous.Bay7} to {current.Bay7}"));
            }
            if (current.Bay8 != previous.Bay8)
            {
                result.Add(string.Format($"{allianceParam} Bay8 Cargo Ship Entry from {previous.Bay8} to {current.Bay8}"));
            }
            return result;
        }
        /// <summary>
        /// Compare a particular Rocket scores
        /// </summary>
        /// <param name="rocketParam">The rocket who is represented to check</param>
        /// <param name="allianceParam">The alliance who is represented</param>
        /// <param name="previous">The old rocket data</param>
        /// <param name="current">The new rocket data</param>
        /// <returns>What has changed</returns>
        private static List<string> RocketScoreDifferences(string rocketParam, AllianceType allianceParam, AllianceScore.RocketType previous, AllianceScore.RocketType current)
        {
            // There are seven checks in all: six positions, top to low with left before right,
            // then the rocket's Completed value. The label in rocketParam comes after the position
            // name, as in "Blue TopLeft RocketFarSide Entry from ...".
            List<string> result = new List<string>();

            if (current.TopLeft != previous.TopLeft)
            {
                result.Add(string.Format($"{allianceParam} TopLeft {rocketParam} Entry from {previous.TopLeft} to {current.TopLeft}"));
            }
            if (current.TopRight != previous.TopRight)
            {
                result.Add(string.Format($"{allianceParam} TopRight {rocketParam} Entry from {previous.TopRight} to {current.TopRight}"));
            }
            if (current.MidLeft != previous.MidLeft)
            {
                result.Add(string.Format($"{allianceParam} MidLeft {rocketParam} Entry from {previous.MidLeft} to {current.MidLeft}"));
            }
            if (current.MidRight != previous.MidRight)
            {
                result.Add(string.Format($"{allianceParam} MidRight {rocketParam} Entry from {previous.MidRight} to {current.MidRight}"));
            }
            if (current.LowLeft != previous.LowLeft)
            {
                result.Add(string.Format($"{allianceParam} LowLeft {rocketParam} Entry from {previous.LowLeft} to {current.LowLeft}"));
            }
            if (current.LowRight != previous.LowRight)
            {
                result.Add(string.Format($"{allianceParam} LowRight {rocketParam} Entry from {previous.LowRight} to {current.LowRight}"));
            }
            // Completed is compared like the positions. A change in Completed is reported even
            // when no position on that rocket changed in the same pair of snapshots.
            if (current.Completed != previous.Completed)
            {
                result.Add(string.Format($"{allianceParam} Completed {rocketParam} Entry from {previous.Completed} to {current.Completed}"));
            }

            // The list is empty when the two rocket snapshots agree on all seven fields, and the
            // caller's AddRange then adds nothing.
            return result;
        }

        /// <summary>
        /// Compare a particular Robot scores
        /// </summary>
        /// <param name="robotParam">The robot who is represented to check</param>
        /// <param name="allianceParam">The alliance who is represented</param>
        /// <param name="previous">The old robot data</param>
        /// <param name="current">The new robot data</param>
        /// <returns>What has changed</returns>
        private static List<string> RobotScoreDifferences(int robotParam, AllianceType allianceParam, AllianceScore.RobotType previous, AllianceScore.RobotType current)
        {
            // Compares four fields per robot in a fixed order: pre-match level, HAB line, end-game
            // entry, then end-game effective value. Composite format strings are used, with the
            // alliance in {0} and the robot number in {1}.
            List<string> result = new List<string>();
            if (current.PreMatchLevel != previous.PreMatchLevel)
            {
                result.Add(string.Format("{0} PreMatch Level Robot {1} Entry from {2} to {3}", allianceParam, robotParam, previous.PreMatchLevel, current.PreMatchLevel));
            }
            if (current.HabLine != previous.HabLine)
            {
                result.Add(string.Format("{0} HABLine Robot {1} Entry from {2} to {3}", allianceParam, robotParam, previous.HabLine, current.HabLine));
            }
            if (current.EndGameEntry != previous.EndGameEntry)
            {
                result.Add(string.Format("{0} Endgame Robot {1} Entry from {2} to {3}", allianceParam, robotParam, previous.EndGameEntry, current.EndGameEntry));
            }
            // This message says "Effective Calc {2} to {3}" with no "from". Anything that parses
            // these lines has to allow for that wording.
            if (current.EndGameEffective != previous.EndGameEffective)
            {
                result.Add(string.Format("{0} Endgame Robot {1} Effective Calc {2} to {3}", allianceParam, robotParam, previous.EndGameEffective, current.EndGameEffective));
            }
            // Robots that did not change add nothing, so a report may list changes for robot 2
            // while leaving out robots 1 and 3.
            return result;
        }
    }
}
