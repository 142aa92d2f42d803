using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2022.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RALVIDOR.GameSpecific.S2022
{
    /// <summary>
    /// One scored match: the cargo thresholds in force plus a full score for each alliance.
    /// </summary>
    public class MatchScore
    {
        public int CargoBonusLongThreshold { get; set; }
        public int CargoAutoThreshold { get; set; }
        public int CargoBonusShortThreshold { get; set; }
        public AllianceScore BlueAllianceScore { get; set; }
        public AllianceScore RedAllianceScore { get; set; }

        /// <summary>
        /// Returns readable change lines, Blue first and Red second; both arguments and their
        /// alliance scores must be non-null.
        /// </summary>
        public static string MatchScoreDifferences(MatchScore current, MatchScore previous)
        {
            var blueDiff = AllianceScoreDifferences(current.BlueAllianceScore, previous.BlueAllianceScore, AllianceType.Blue);
            var redDiff = AllianceScoreDifferences(current.RedAllianceScore, previous.RedAllianceScore, AllianceType.Red);
            return (blueDiff + redDiff);
        }

        /// <summary>
        /// Lists every entry that differs between two snapshots of one alliance, one line per
        /// change; identical snapshots give an empty string.
        /// </summary>
        public static string AllianceScoreDifferences(AllianceScore current, AllianceScore previous, AllianceType allianceParam)
        {
            var scoreDiffs = new List<string>();
            // Robot taxi entries first, then cargo, hangar, ranking points, fouls and totals; the
            // output follows this order.
            scoreDiffs.Add(Difference(allianceParam, "Auto Robot 1 Entry", previous.Robot1.AutoLine, current.Robot1.AutoLine));
            scoreDiffs.Add(Difference(allianceParam, "Auto Robot 2 Entry", previous.Robot2.AutoLine, current.Robot2.AutoLine));
            scoreDiffs.Add(Difference(allianceParam, "Auto Robot 3 Entry", previous.Robot3.AutoLine, current.Robot3.AutoLine));

            scoreDiffs.Add(Difference(allianceParam, "Auto Cargo Lower", previous.Auto_Cargo_Lower_Total, current.Auto_Cargo_Lower_Total));
            scoreDiffs.Add(Difference(allianceParam, "Auto Cargo Upper", previous.Auto_Cargo_Upper_Total, current.Auto_Cargo_Upper_Total));
            scoreDiffs.Add(Difference(allianceParam, "Teleop Cargo Lower", previous.Teleop_Cargo_Lower_Total, current.Teleop_Cargo_Lower_Total));
            scoreDiffs.Add(Difference(allianceParam, "Teleop Cargo Upper", previous.Teleop_Cargo_Upper_Total, current.Teleop_Cargo_Upper_Total));

            // Per exit counts; each call can add up to eight lines (two levels, four exits).
            scoreDiffs.AddRange(HubCargoCountsDifferences("Auto", allianceParam, previous.AutoCargo, current.AutoCargo));
            scoreDiffs.AddRange(HubCargoCountsDifferences("Teleop", allianceParam, previous.TeleopCargo, current.TeleopCargo));

            scoreDiffs.Add(Difference(allianceParam, "Endgame Robot 1 Entry", previous.Robot1.EndgameEntry, current.Robot1.EndgameEntry));
            scoreDiffs.Add(Difference(allianceParam, "Endgame Robot 2 Entry", previous.Robot2.EndgameEntry, current.Robot2.EndgameEntry));
            scoreDiffs.Add(Difference(allianceParam, "Endgame Robot 3 Entry", previous.Robot3.EndgameEntry, current.Robot3.EndgameEntry));

            scoreDiffs.Add(Difference(allianceParam, "Auto Cargo Achieved Calc", previous.AutoCargoAchieved, current.AutoCargoAchieved));
            scoreDiffs.Add(Difference(allianceParam, "Cargo Bonus Ranking Point Calc", previous.CargoBonusRankingPointAchieved, current.CargoBonusRankingPointAchieved));
            scoreDiffs.Add(Difference(allianceParam, "Hangar Bonus Ranking Point Calc", previous.HangarBonusRankingPointAchieved, current.HangarBonusRankingPointAchieved));

            scoreDiffs.Add(Difference(allianceParam, "Foul Count", previous.FoulCount, current.FoulCount));
            scoreDiffs.Add(Difference(allianceParam, "Tech Foul Count", previous.TechFoulCount, current.TechFoulCount));
            scoreDiffs.Add(Difference(allianceParam, "Adjust Points", previous.AdjustPoints, current.AdjustPoints));
            scoreDiffs.Add(Difference(allianceParam, "Total Points Calc", previous.TotalPoints, current.TotalPoints));

            var diffSB = new StringBuilder();
            // Unchanged entries come back as empty strings and are dropped here, so no blank lines
            // appear.
            foreach (var diff in scoreDiffs.Where(str => !string.IsNullOrEmpty(str)))
            {
                diffSB.AppendLine(diff);
            }
            return diffSB.ToString();
        }

        /// <summary>
        /// Compares the four exits of the lower and of the upper hub.
        /// </summary>
        private static List<string> HubCargoCountsDifferences(string periodParam, AllianceType allianceParam, HubCargoCounts previous, HubCargoCounts current)
        {
            var scoreDiff = new List<string>();
            foreach (var level in new[] { new { Name = "Lower", Previous = previous.Lower, Current = current.Lower }, new { Name = "Upper", Previous = previous.Upper, Current = current.Upper } })
            {
                scoreDiff.Add(Difference(allianceParam, $"{periodParam} Cargo {level.Name} Near", level.Previous.Near, level.Current.Near));
                scoreDiff.Add(Difference(allianceParam, $"{periodParam} Cargo {level.Name} Far", level.Previous.Far, level.Current.Far));
                scoreDiff.Add(Difference(allianceParam, $"{periodParam} Cargo {level.Name} Blue", level.Previous.Blue, level.Current.Blue));
                scoreDiff.Add(Difference(allianceParam, $"{periodParam} Cargo {level.Name} Red", level.Previous.Red, level.Current.Red));
            }
            return scoreDiff;
        }

        /// <summary>
        /// Returns an empty string when nothing changed; the caller filters these out.
        /// </summary>
        private static string Difference<T>(AllianceType allianceParam, string nameParam, T previous, T current)
        {
            if (!EqualityComparer<T>.Default.Equals(current, previous))
            {
                return string.Format("{0} {1} from {2} to {3}", allianceParam, nameParam, previous, current);
            }

            return string.Empty;
        }
    }
}
