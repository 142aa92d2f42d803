/*
 * Holds both alliances' scores for one match and builds a readable change log between two
 * snapshots. MatchScoreDifferences compares blue and then red, and concatenates the two results.
 * AllianceScoreDifferences checks a fixed list of input fields plus AdjustPoints and TotalPoints.
 * It writes one line per changed field in the form "<alliance> <field> from <old> to <new>" and
 * returns an empty string when nothing differs. The other calculated point fields are not
 * compared, so a change in those alone produces no line.
 */
using RALVIDOR.Common.Base.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RALVIDOR.GameSpecific.S2017
{
    public class MatchScore
    {
        public AllianceScore BlueAllianceScore { get; set; }
        public AllianceScore RedAllianceScore { get; set; }

        /// <summary>
        /// Both snapshots and all four alliance scores are dereferenced without null checks, so a
        /// missing alliance throws.
        /// </summary>
        public static string MatchScoreDifferences(MatchScore current, MatchScore previous)
        {
            string blueDifferences = AllianceScoreDifferences(current.BlueAllianceScore, previous.BlueAllianceScore, AllianceType.Blue);
            string redDifferences = AllianceScoreDifferences(current.RedAllianceScore, previous.RedAllianceScore, AllianceType.Red);
            // The two results are joined with no separator because each line already ends in a
            // newline. Blue lines always come before red lines.
            return blueDifferences + redDifferences;
        }
        /// <summary>
        /// allianceParam only labels the output lines; it plays no part in the comparison.
        /// </summary>
        public static string AllianceScoreDifferences(AllianceScore current, AllianceScore previous, AllianceType allianceParam)
        {
            List<string> differences = new List<string>();

            // A change to Unknown is suppressed, but a change away from Unknown is reported, so
            // setting a robot back to Unknown leaves no trace in the log.
            if (current.AutoRobot1Auto != previous.AutoRobot1Auto && current.AutoRobot1Auto != Enums.RobotAutoType.Unknown)
            {
                // The argument order places the alliance at {2}, the previous value at {1} and the
                // current value at {0}, so the text reads old then new.
                differences.Add(String.Format("{2} Robot 1 Auto from {1} to {0}", current.AutoRobot1Auto, previous.AutoRobot1Auto, allianceParam));
            }
            if (current.AutoRobot2Auto != previous.AutoRobot2Auto && current.AutoRobot2Auto != Enums.RobotAutoType.Unknown)
            {
                differences.Add(String.Format("{2} Robot 2 Auto from {1} to {0}", current.AutoRobot2Auto, previous.AutoRobot2Auto, allianceParam));
            }
            if (current.AutoRobot3Auto != previous.AutoRobot3Auto && current.AutoRobot3Auto != Enums.RobotAutoType.Unknown)
            {
                differences.Add(String.Format("{2} Robot 3 Auto from {1} to {0}", current.AutoRobot3Auto, previous.AutoRobot3Auto, allianceParam));
            }

            if (current.AutoFuelLow != previous.AutoFuelLow)
            {
                // For example, Blue with a previous value of 3 and a current value of 5 gives
                // "Blue Auto Fuel Low from 3 to 5".
                differences.Add(String.Format("{2} Auto Fuel Low from {1} to {0}", current.AutoFuelLow, previous.AutoFuelLow, allianceParam));
            }
            if (current.AutoFuelHigh != previous.AutoFuelHigh)
            {
                differences.Add(String.Format("{2} Auto Fuel High from {1} to {0}", current.AutoFuelHigh, previous.AutoFuelHigh, allianceParam));
            }
            if (current.Rotor1Auto != previous.Rotor1Auto)
            {
                differences.Add(String.Format("{2} Rotor 1 Auto from {1} to {0}", current.Rotor1Auto, previous.Rotor1Auto, allianceParam));
            }
            if (current.Rotor2Auto != previous.Rotor2Auto)
            {
                differences.Add(String.Format("{2} Rotor 2 Auto from {1} to {0}", current.Rotor2Auto, previous.Rotor2Auto, allianceParam));
            }

            if (current.TeleopFuelLow != previous.TeleopFuelLow)
            {
                // The interpolated form produces the same layout as the String.Format lines, with
                // the previous value written first.
                differences.Add($"{allianceParam} Teleop Fuel Low from {previous.TeleopFuelLow} to {current.TeleopFuelLow}");
            }
            if (current.TeleopFuelHigh != previous.TeleopFuelHigh)
            {
                differences.Add($"{allianceParam} Teleop Fuel High from {previous.TeleopFuelHigh} to {current.TeleopFuelHigh}");
            }

            if (current.Rotor1Engaged != previous.Rotor1Engaged)
            {
                // Booleans print as True or False, for example "Red Rotor 1 Engaged from False to
                // True".
                differences.Add(String.Format("{2} Rotor 1 Engaged from {1} to {0}", current.Rotor1Engaged, previous.Rotor1Engaged, allianceParam));
            }
            if (current.Rotor2Engaged != previous.Rotor2Engaged)
            {
                differences.Add(String.Format("{2} Rotor 2 Engaged from {1} to {0}", current.Rotor2Engaged, previous.Rotor2Engaged, allianceParam));
            }
            if (current.Rotor3Engaged != previous.Rotor3Engaged)
            {
                differences.Add(String.Format("{2} Rotor 3 Engaged from {1} to {0}", current.Rotor3Engaged, previous.Rotor3Engaged, allianceParam));
            }
            if (current.Rotor4Engaged != previous.Rotor4Engaged)
            {
                differences.Add(String.Format("{2} Rotor 4 Engaged from {1} to {0}", current.Rotor4Engaged, previous.Rotor4Engaged, allianceParam));
            }

            // The touchpads are checked Far, Middle, Near, the reverse of their declaration order,
            // and the output lines follow this check order.
            if (current.TouchpadFar != previous.TouchpadFar)
            {
                differences.Add(String.Format("{2} Touchpad Far from {1} to {0}", current.TouchpadFar, previous.TouchpadFar, allianceParam));
            }
            if (current.TouchpadMiddle != previous.TouchpadMiddle)
            {
                differences.Add(String.Format("{2} Touchpad Middle from {1} to {0}", current.TouchpadMiddle, previous.TouchpadMiddle, allianceParam));
            }
            if (current.TouchpadNear != previous.TouchpadNear)
            {
                differences.Add(String.Format("{2} Touchpad Near from {1} to {0}", current.TouchpadNear, previous.TouchpadNear, allianceParam));
            }

            if (current.FoulCount != previous.FoulCount)
            {
                // The counts are compared directly, while the FoulPoints derived from them are not
                // compared.
                differences.Add(String.Format("{2} FoulCount from {1} to {0}", current.FoulCount, previous.FoulCount, allianceParam));
            }
            if (current.TechFoulCount != previous.TechFoulCount)
            {
                differences.Add(String.Format("{2} TechFoulCount from {1} to {0}", current.TechFoulCount, previous.TechFoulCount, allianceParam));
            }
            if (current.AdjustPoints != previous.AdjustPoints)
            {
                differences.Add(String.Format("{2} AdjustPoints from {1} to {0}", current.AdjustPoints, previous.AdjustPoints, allianceParam));
            }


            // "Calc" marks this as the calculated total, as distinct from the input fields above.
            if (current.TotalPoints != previous.TotalPoints)
            {
                differences.Add(String.Format("{2} TotalPoints Calc from {1} to {0}", current.TotalPoints, previous.TotalPoints, allianceParam));
            }

            // AppendLine ends each entry with Environment.NewLine, including the last one.
            StringBuilder ret = new StringBuilder();
            foreach (var s in differences)
            {
                ret.AppendLine(s);
            }

            // An empty list yields an empty string, which also makes the concatenation in
            // MatchScoreDifferences empty.
            return ret.ToString();
        }
    }

}
