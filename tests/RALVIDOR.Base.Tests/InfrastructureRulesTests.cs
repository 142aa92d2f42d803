using System;
using System.Collections.Generic;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Models;
using RALVIDOR.Common.Infrastructure.Services;
using Xunit;
using Calc = RALVIDOR.Common.Infrastructure.Services.DistrictRankingsPointsCalculator;

namespace RALVIDOR.Base.Tests
{
    public class InfrastructureRulesTests
    {
        [Fact]
        public void DistrictPointsFollowTheRules()
        {
            Assert.Equal(22, Calc.QualPerformancePoints(TournamentType.DistrictEvent, 1, 40));
            Assert.Equal(66, Calc.QualPerformancePoints(TournamentType.DistrictChampionship, 1, 40));
            Assert.Throws<Exception>(() => Calc.QualPerformancePoints(TournamentType.DistrictEvent, 41, 40));
            // Eight alliances: captain 1 and its first pick score 16, the alliance 1 second pick scores 1.
            Assert.Equal(16, Calc.AllianceSelectionPoints(TournamentType.DistrictEvent, PlayoffSizeTypes.EightAlliance, 1, AllianceParticipantType.Round1));
            Assert.Equal(1, Calc.AllianceSelectionPoints(TournamentType.DistrictEvent, PlayoffSizeTypes.EightAlliance, 1, AllianceParticipantType.Round2));
            Assert.Equal(8, Calc.AllianceSelectionPoints(TournamentType.DistrictEvent, PlayoffSizeTypes.FourAlliance, 4, AllianceParticipantType.Round2));
            Assert.Equal(10, Calc.TeamAgePoints(2023, 2023));
            Assert.Equal(5, Calc.TeamAgePoints(2022, 2020));
            Assert.Equal(0, Calc.TeamAgePoints(2023, 2010));
            Assert.Equal(2, Calc.AutomaticAdjustmentPoints(2022, new List<DateTime> { new DateTime(2022, 3, 6, 18, 0, 0), new DateTime(2022, 3, 5) }));
            Assert.Equal(0, Calc.AutomaticAdjustmentPoints(2023, new List<DateTime> { new DateTime(2023, 3, 5), new DateTime(2023, 3, 6) }));
            var awards = new List<DistrictRankingAwardAssignmentModel>
            {
                new DistrictRankingAwardAssignmentModel { IsPublic = true, CultureType = AwardCultureType.Chairmans },
                new DistrictRankingAwardAssignmentModel { IsPublic = true, CultureType = AwardCultureType.RookieAllStar },
                new DistrictRankingAwardAssignmentModel { IsPublic = false, CultureType = AwardCultureType.Chairmans },
            };
            Assert.Equal(18, Calc.AwardsPoints(TournamentType.DistrictEvent, awards));
        }

        [Fact]
        public void PlayoffAdvancementCountsWinsOfRoundsPlayed()
        {
            var start = DateTime.Now;
            DistrictRankingMatchModel M(PlayoffSublevel level, int red, int blue) => new DistrictRankingMatchModel
            { TeamPlayedInMatch = true, Level = TournamentLevel.Playoff, PlayoffSublevel = level, StartTime = start, Alliance = AllianceType.Red, ScoreRed = red, ScoreBlue = blue };
            var matches = new List<DistrictRankingMatchModel>
            {
                M(PlayoffSublevel.QuarterFinal, 50, 10), M(PlayoffSublevel.QuarterFinal, 50, 10),
                M(PlayoffSublevel.SemiFinal, 50, 10), M(PlayoffSublevel.SemiFinal, 10, 50), M(PlayoffSublevel.SemiFinal, 50, 10),
                M(PlayoffSublevel.Final, 10, 50), M(PlayoffSublevel.Final, 10, 50),
            };
            Assert.Equal(20, Calc.PlayoffAdvancementPoints(TournamentType.DistrictEvent, matches));
            Calc.MatchHighScores(out int h1, out int h2, out int h3, matches);
            Assert.Equal(new[] { 50, 50, 50 }, new[] { h1, h2, h3 });
        }

        [Fact]
        public void AwardStringsRoundTrip()
        {
            var team = Guid.NewGuid();
            var nominees = new List<AwardNomineeModel>
            {
                new AwardNomineeModel { ItAwardId = 7, FirstName = " Ada|", LastName = "Lovelace", Winner = true },
                new AwardNomineeModel { ItAwardId = 3, FirstName = "", LastName = "Hopper", Winner = false },
            };
            var packed = AwardStringFormatService.NomineesToString(nominees);
            Assert.Equal("3;Hopper;(NoFirstName);False|7;Lovelace;Ada ;True", packed);
            var back = AwardStringFormatService.NomineesFromString(packed, team, 254);
            Assert.Equal(new uint[] { 3, 7 }, back.ConvertAll(n => n.ItAwardId));
            Assert.True(back[1].Winner && back[1].TeamNumber == 254 && back[1].RALVIDORTeamId == team);

            var winners = new List<Tuple<Guid, int>> { Tuple.Create(team, 254) };
            Assert.Equal(winners, AwardStringFormatService.WFAWinnerFromString(AwardStringFormatService.WFAWinnerToString(winners)));
            var judge = AwardStringFormatService.JudgeTokenAndRotatingFromString(AwardStringFormatService.JudgeTokenAndRotatingToString("tok", true, null, "s1"));
            Assert.Equal(Tuple.Create("tok", true, (Guid?)null, "s1"), judge);
            Assert.Matches("^J[0-9A-F]{4}[H-Z][0-9A-F]{3}[H-Z]$", AwardStringFormatService.MakeJudgeAdvisorToken());
        }

        [Fact]
        public void RookieAwardEligibility()
        {
            var service = new AwardEligibilityService();
            Assert.True(service.RookieAwardEligibilityCheck(out _, AwardType.ForTeam_Judged_RookieOnly, 9000, 2025, 2026, 9100));
            Assert.False(service.RookieAwardEligibilityCheck(out var notRookie, AwardType.ForTeam_Judged_RookieOnly, 9000, 2019, 2026, 254));
            Assert.Equal("Rule 5: Team is not a rookie", notRookie);
            Assert.False(service.RookieAwardEligibilityCheck(out var veteran, AwardType.ForTeam_Judged_RookieOnly, 9000, 2019, 2026, 9100));
            Assert.Equal("Rule 5: Team is a rookie, but with veteran classification", veteran);
            Assert.True(service.RookieAwardEligibilityCheck(out _, AwardType.ForTeam_Judged_AllTeams, 9000, 2019, 2026, 254));
        }

        [Fact]
        public void RookieYearTeamWithVeteranNumberIsNotRookieEligible()
        {
            var service = new AwardEligibilityService();
            Assert.False(service.RookieAwardEligibilityCheck(out var message, AwardType.ForTeam_Judged_RookieOnly, 9000, 2026, 2026, 254));
            Assert.Equal("Rule 5: Team is a rookie, but with veteran classification", message);
        }

        [Fact]
        public void EmptyAwardListsRoundTrip()
        {
            Assert.Empty(AwardStringFormatService.WFAWinnerFromString(AwardStringFormatService.WFAWinnerToString(new List<Tuple<Guid, int>>())));
            Assert.Empty(AwardStringFormatService.NomineesFromString(AwardStringFormatService.NomineesToString(new List<AwardNomineeModel>()), Guid.NewGuid(), 254));
        }
    }
}
