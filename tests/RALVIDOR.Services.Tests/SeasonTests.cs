using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Enums;
using System;
using Xunit;

namespace RALVIDOR.Services.Tests
{
    /// <summary>The 2022 season library (RALVIDOR.GameSpecific.S2022): score change lines and the playoff tiebreakers.</summary>
    public class SeasonTests
    {
        private static AllianceScore Score(int total, int fouls = 0, int hangar = 0, int taxi = 0, int cargo = 0)
            => new AllianceScore { TotalPoints = total, FoulPoints = fouls, EndgamePoints = hangar, AutoTaxiPoints = taxi, AutoCargoPoints = cargo };

        private static void Winner(AllianceType? winner, string reason, PlayoffTiebreakType? level, AllianceScore red, AllianceScore blue, bool nonOvertimeFinal = false)
        {
            string why = "unset";
            var type = (PlayoffTiebreakType)99;
            Assert.Equal(winner, DeterminePlayoffWinner.DeterminePlayoffMatchWinnerIncludingTiebreakers(ref why, ref type, nonOvertimeFinal, red, blue));
            Assert.Equal(reason, why);
            Assert.Equal(level ?? (PlayoffTiebreakType)99, type);
            Assert.Equal(winner, DeterminePlayoffWinner.DeterminePlayoffMatchWinnerIncludingTiebreakers(nonOvertimeFinal, red, blue));
        }

        [Fact]
        public void PlayoffWinnerFollowsTheTiebreakLevels()
        {
            Winner(AllianceType.Red, "", null, Score(50, hangar: 0), Score(40, fouls: 30, hangar: 30));
            Winner(AllianceType.Blue, "", null, Score(40), Score(50));
            // A tied final without overtime stays a tie, whatever the tiebreak levels hold.
            Winner(null, "", null, Score(50, fouls: 8), Score(50), nonOvertimeFinal: true);
            Winner(AllianceType.Red, "Red Alliance, Cleaner Match (Level 1)", PlayoffTiebreakType.FoulPoints, Score(50, fouls: 8), Score(50, hangar: 30));
            Winner(AllianceType.Blue, "Blue Alliance Higher Hangar Score (Level 2)", PlayoffTiebreakType.HangarPoints, Score(50, 4, 10, 6, 20), Score(50, 4, 15));
            Winner(AllianceType.Red, "Red Alliance Higher Auto Taxi + Cargo Score (Level 3)", PlayoffTiebreakType.AutoTaxiAndCargoPoints, Score(50, 4, 10, 2, 8), Score(50, 4, 10, 6, 2));
            Winner(null, "True Tie!", PlayoffTiebreakType.AllIdenticalInAllCategories, Score(50, 4, 10, 4, 6), Score(50, 4, 10, 6, 4));
        }

        [Fact]
        public void ScoreDifferencesListOnlyChangedEntriesBlueFirst()
        {
            var before = new MatchScore { RedAllianceScore = new AllianceScore(), BlueAllianceScore = new AllianceScore() };
            var after = new MatchScore { RedAllianceScore = new AllianceScore(), BlueAllianceScore = new AllianceScore() };
            Assert.Equal(string.Empty, MatchScore.MatchScoreDifferences(after, before));

            after.RedAllianceScore.Robot2.EndgameEntry = RobotEndGameType.HighRung;
            after.RedAllianceScore.TotalPoints = 10;
            after.BlueAllianceScore.TeleopCargo.Upper.Far = 3;
            after.BlueAllianceScore.FoulCount = 1;

            string[] lines = MatchScore.MatchScoreDifferences(after, before).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[]
            {
                "Blue Teleop Cargo Upper Far from 0 to 3",
                "Blue Foul Count from 0 to 1",
                "Red Endgame Robot 2 Entry from Null to HighRung",
                "Red Total Points Calc from 0 to 10",
            }, lines);
        }
    }
}
