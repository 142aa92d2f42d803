using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataService.GameSpecific;
using RALVIDOR.EventWizard.Module.Interfaces;
using System;
using System.ComponentModel;
using System.Linq;
using Xunit;
using Calc = RALVIDOR.Common.Infrastructure.Services.DistrictRankingsPointsCalculator;

namespace RALVIDOR.Services.Tests
{
    /// <summary>
    /// Rankings as the match screens and the web join them: each committed match's 2022 ranking
    /// data through RALVIDOR.DataService.GameSpecific's MatchGameSpecificLocalDataService, the ranks,
    /// playoff advancement and district points through RALVIDOR.DataService's
    /// RankingsLocalDataService, on PostgreSQL.
    /// </summary>
    public class RankingsTests
    {
        /// <summary>
        /// Two qualification matches of six teams: 1 won by red with the cargo bonus, 2 a tie in
        /// which red has more hangar points and team 6 is disqualified.
        /// </summary>
        private static Env Qualifications(string code, TournamentType type, int first)
        {
            int[] t = Enumerable.Range(first, 6).ToArray();
            var env = new Env(code).Event(PlayoffSizeTypes.FourAlliance, type, t);
            Guid[] sd = env.Schedule(TournamentLevel.Qualification, new[] { t[0], t[1], t[2], t[3], t[4], t[5] }, new[] { t[0], t[3], t[4], t[1], t[2], t[5] });
            var data = env.Get<MatchGameSpecificLocalDataService>();
            env.Play(sd[0], 60, 40, (red, blue) => red.CargoBonusRankingPointAchieved = true);
            data.UpdateQualificationRankings(sd[0]);
            env.Play(sd[1], 30, 30, (red, blue) => red.EndgamePoints = 10, t[5]);
            data.UpdateQualificationRankings(sd[1]);
            return env;
        }

        [Fact]
        public void QualificationRanksFollowRankingPointsThenTiebreakers()
        {
            using (var env = Qualifications("RQ1", TournamentType.Regional, 1101))
            {
                var rankings = env.Primary<IRankingsDataService>();
                rankings.UpdateQualificationRanks();
                var ranks = rankings.GetTeamRankings().OrderBy(r => r.Ranking).ToList();
                int Number(TeamRanking r) => env.Teams.Single(x => x.Value == r.RALVIDORTeamId).Key;

                Assert.Equal(Enumerable.Range(1, 6), ranks.Select(r => r.Ranking));
                Assert.Equal(1101, Number(ranks[0]));
                Assert.Equal(new[] { 1102, 1103 }, ranks.Skip(1).Take(2).Select(Number).OrderBy(n => n));
                Assert.Equal(new[] { 1104, 1105 }, ranks.Skip(3).Take(2).Select(Number).OrderBy(n => n));
                Assert.Equal(1106, Number(ranks[5]));
                // 1101: win + cargo bonus (3) and a tie (1) over two matches; 1106 is disqualified in the tie.
                Assert.Equal(new[] { 2.00m, 2.00m, 2.00m, 0.50m, 0.50m, 0m }, ranks.Select(r => r.SortOrder1));
                Assert.Equal(10, ranks[0].SortOrder2);
                Assert.Equal(45m, ranks[0].PointsScoredAverage);
                Assert.Equal(new[] { 1, 1, 0 }, new[] { ranks[0].Wins, ranks[0].Ties, ranks[0].Losses });
                Assert.Equal(new[] { 2, 1 }, new[] { ranks[5].MatchesPlayed, ranks[5].Disqualified });
            }
        }

        [Fact]
        public void DistrictPointsFollowTheQualificationRanksAtDistrictEventsOnly()
        {
            using (var env = Qualifications("RD1", TournamentType.DistrictEvent, 1111))
            {
                env.Primary<IRankingsDataService>().RecalculateAllDistrictRankingsAndData();
                var ranks = env.Primary<IRankingsDataService>().GetTeamRankings();
                var district = env.Get<IReportsDataService>().GetDistrictRankingsForEvent(env.EventId);

                Assert.Equal(6, district.Count);
                Assert.All(district, d => Assert.Equal(Calc.QualPerformancePoints(TournamentType.DistrictEvent, ranks.Single(r => r.RALVIDORTeamId == env.Teams[d.TeamNumber]).Ranking, 6), d.QualPoints));
                Assert.All(district, d => Assert.Equal(d.QualPoints, d.TotalPoints));
                Assert.Equal(district.OrderByDescending(d => d.TotalPoints).Select(d => d.TotalPoints), district.OrderBy(d => d.Rank).Select(d => d.TotalPoints));
                Assert.Equal(new[] { 60, 30, 0 }, new[] { district.Single(d => d.TeamNumber == 1111).HighScore1, district.Single(d => d.TeamNumber == 1111).HighScore2, district.Single(d => d.TeamNumber == 1111).HighScore3 });
            }
            using (var env = Qualifications("RD2", TournamentType.Regional, 1121))
            {
                env.Primary<IRankingsDataService>().RecalculateAllDistrictRankingsAndData();
                Assert.Empty(env.Get<IReportsDataService>().GetDistrictRankingsForEvent(env.EventId));
            }
        }

        [Fact]
        public void PlayoffWinnersAdvanceAndFinalsTieNeedsOvertime()
        {
            int[] t = Enumerable.Range(1201, 12).ToArray();
            using (var env = new Env("RP1").Event(PlayoffSizeTypes.FourAlliance, TournamentType.Regional, t))
            {
                Guid[] sd = env.Playoffs(t);
                Assert.Equal(4, env.Get<IEventWizardDataService>().GetAllAlliances().Count);
                var data = env.Get<MatchGameSpecificLocalDataService>();
                var rankings = env.Primary<IRankingsDataService>();
                var match = env.Primary<IMatchDataService>();
                void Play(int number, int red, int blue, PlayoffSublevel level)
                {
                    env.Play(sd[number - 1], red, blue);
                    data.UpdatePlayoffRankings(level, sd[number - 1]);
                }
                Guid?[] FinalTeams(AllianceType color) => match.GetScheduleStations(new[] { 7, 8, 9 }).Where(s => s.Alliance == color).OrderBy(s => s.ScheduleDetail?.MatchNumber).ThenBy(s => s.Station).Select(s => s.RALVIDORTeamId).ToArray();

                Play(1, 60, 40, PlayoffSublevel.SemiFinal);
                Assert.False(rankings.CheckPlayoffAdvancement(PlayoffSublevel.SemiFinal, 1));
                Assert.All(FinalTeams(AllianceType.Red), Assert.Null);

                Play(3, 70, 30, PlayoffSublevel.SemiFinal);
                Play(2, 10, 20, PlayoffSublevel.SemiFinal);
                Play(4, 10, 20, PlayoffSublevel.SemiFinal);
                Assert.False(rankings.CheckPlayoffAdvancement(PlayoffSublevel.SemiFinal, 1));
                Assert.False(rankings.CheckPlayoffAdvancement(PlayoffSublevel.SemiFinal, 3));
                Assert.Equal(2, match.GetAlliance(1).SFWins);
                Assert.Equal(2, match.GetAlliance(3).SFWins);
                Assert.Equal(Enumerable.Repeat(env.Alliance(1).Select(n => (Guid?)env.Teams[n]), 3).SelectMany(x => x), FinalTeams(AllianceType.Red));
                Assert.Equal(Enumerable.Repeat(env.Alliance(3).Select(n => (Guid?)env.Teams[n]), 3).SelectMany(x => x), FinalTeams(AllianceType.Blue));
                Assert.Null(match.GetPlayoffScheduleDetail(5).StartTime);

                BracketViewModel bracket = env.Get<IReportsDataService>().GetPlayoffBracket(env.EventId).Single();
                Assert.Equal(new[] { "Alliance 1", "Alliance 4", "Alliance 2", "Alliance 3", "Alliance 1", "Alliance 3" },
                    new[] { bracket.SF1_Red_Alliance, bracket.SF1_Blue_Alliance, bracket.SF2_Red_Alliance, bracket.SF2_Blue_Alliance, bracket.F1_Red_Alliance, bracket.F1_Blue_Alliance });
                Assert.Equal("1201, 1202, 1203", bracket.F1_Red_TeamList);

                // Finals: a win each and a tie; only once all three are committed is overtime due.
                Play(7, 50, 40, PlayoffSublevel.Final);
                Play(8, 40, 50, PlayoffSublevel.Final);
                Assert.False(rankings.CheckPlayoffAdvancement(PlayoffSublevel.Final, 1));
                Play(9, 45, 45, PlayoffSublevel.Final);
                Assert.Equal(new[] { 1, 1 }, new[] { match.GetAlliance(1).FinalsWins, match.GetAlliance(3).FinalsWins });
                Assert.True(rankings.CheckPlayoffAdvancement(PlayoffSublevel.Final, 1));
            }
        }

        /// <summary>
        /// The alliance rankings report of an eight-alliance playoff (its schedule generated by the
        /// wizard), after the first quarterfinal: the quarterfinal's rank, average and sort orders
        /// are shown as stored.
        /// </summary>
        [Fact]
        public void EightAllianceRankingsShowTheQuarterfinals()
        {
            int[] t = Enumerable.Range(1541, 24).ToArray();
            using (var env = new Env("RP8").Event(PlayoffSizeTypes.EightAlliance, TournamentType.Regional, t))
            {
                var wizard = env.Get<IEventWizardDataService>();
                wizard.GetAllAlliances();
                for (int i = 0; i < 24; i++)
                {
                    wizard.UpdateAllianceAssignment(env.Teams[t[i]], i / 3 + 1, (AllianceParticipantType)(i % 3 + 1));
                }
                Guid parameters = wizard.GetOrMakeRALVIDORScheduleParameterId(TournamentLevel.Playoff);
                wizard.AddScheduleDay(parameters);
                wizard.UpdateScheduleDay(wizard.GetScheduleDays(parameters).Single().RALVIDORScheduleParameterDayId, 21, new DateTime(2022, 3, 6, 13, 0, 0));
                env.Get<IEventWizardGameGenericController>().generateMatchScheduleWorker_DoWork(null, new DoWorkEventArgs(Tuple.Create(parameters, TournamentLevel.Playoff)));
                Guid first = wizard.ScheduleDetail(TournamentLevel.Playoff).Single(d => d.MatchNumber == 1).RALVIDORScheduleDetailId;
                env.Play(first, 60, 40);
                env.Get<MatchGameSpecificLocalDataService>().UpdatePlayoffRankings(PlayoffSublevel.QuarterFinal, first);

                AllianceRankingViewModel winner = env.Get<IReportsDataService>().GetAllianceRankings(env.EventId).Single(a => a.QfWins == 1);
                Alliance stored = env.Primary<IMatchDataService>().GetAlliance(winner.Alliance);
                Assert.Equal(60m, winner.QfPointsScoredAverage);
                Assert.Equal(new decimal?[] { stored.QFSortOrder1, stored.QFSortOrder2, stored.QFSortOrder3 }, new[] { winner.QfSortOrder1, winner.QfSortOrder2, winner.QfSortOrder3 });
                Assert.Equal(stored.QFRanking, winner.QfRanking);
            }
        }

        [Fact]
        public void FinalsAdvancementIsCheckedWhileOnlyOneFinalistIsKnown()
        {
            int[] t = Enumerable.Range(1231, 12).ToArray();
            using (var env = new Env("RP2").Event(PlayoffSizeTypes.FourAlliance, TournamentType.Regional, t))
            {
                Guid[] sd = env.Playoffs(t);
                var data = env.Get<MatchGameSpecificLocalDataService>();
                env.Play(sd[0], 60, 40);
                data.UpdatePlayoffRankings(PlayoffSublevel.SemiFinal, sd[0]);
                env.Play(sd[2], 70, 30);
                data.UpdatePlayoffRankings(PlayoffSublevel.SemiFinal, sd[2]);

                // Alliance 1 is in the finals; the other semifinal is undecided.
                Assert.False(env.Primary<IRankingsDataService>().CheckPlayoffAdvancement(PlayoffSublevel.Final, 1));
            }
        }
    }
}
