using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.EventWizard.Module.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace RALVIDOR.Services.Tests
{
    /// <summary>The event wizard (007): its match maker, and its steps on PostgreSQL.</summary>
    public class WizardTests
    {
        [Theory]
        [InlineData(10, 5, MatchMakerQuality.Best)]   // 50 slots: 9 matches, 4 surrogate appearances
        [InlineData(12, 2, MatchMakerQuality.Fair)]   // 24 slots: 4 matches, none
        public void MatchMakerGivesEveryTeamItsMatchesOncePerMatch(int teamCount, int matchesPerTeam, MatchMakerQuality quality)
        {
            var teams = Enumerable.Range(1, teamCount).Select(n => new Team { RALVIDORTeamId = Guid.NewGuid(), TeamNumber = n }).ToList();

            List<MatchMakerResult> schedule = new MatchMakerService().RunMatchMaker(MatchMakerTypes.MatchMaker_14, teams, matchesPerTeam, new List<int> { 4 }, false, quality);

            Assert.Equal(Enumerable.Range(1, (teamCount * matchesPerTeam + 5) / 6), schedule.Select(m => m.MatchNumber));
            var slots = schedule.SelectMany(m => new[]
            {
                Tuple.Create(m.Red1RALVIDORTeamId, m.Red1IsSurrogate), Tuple.Create(m.Red2RALVIDORTeamId, m.Red2IsSurrogate), Tuple.Create(m.Red3RALVIDORTeamId, m.Red3IsSurrogate),
                Tuple.Create(m.Blue1RALVIDORTeamId, m.Blue1IsSurrogate), Tuple.Create(m.Blue2RALVIDORTeamId, m.Blue2IsSurrogate), Tuple.Create(m.Blue3RALVIDORTeamId, m.Blue3IsSurrogate)
            }).ToList();
            Assert.All(schedule.Select((m, i) => slots.Skip(6 * i).Take(6).Select(s => s.Item1)), six => Assert.Equal(6, six.Distinct().Count()));
            Assert.All(teams, t => Assert.Equal(matchesPerTeam, slots.Count(s => s.Item1 == t.RALVIDORTeamId && !s.Item2)));
            Assert.Equal(schedule.Count * 6 - teamCount * matchesPerTeam, slots.Count(s => s.Item2));
            Assert.All(teams, t => Assert.True(slots.Count(s => s.Item1 == t.RALVIDORTeamId && s.Item2) <= 1));
        }

        [Fact]
        public void MatchMakerRefusesTooFewTeamsOrMatches()
        {
            var teams = Enumerable.Range(1, 6).Select(n => new Team { RALVIDORTeamId = Guid.NewGuid(), TeamNumber = n }).ToList();
            var maker = new MatchMakerService();
            Assert.Throws<RALVIDORException>(() => maker.RunMatchMaker(MatchMakerTypes.MatchMaker_14, teams.Take(5).ToList(), 3, null, false));
            Assert.Throws<RALVIDORException>(() => maker.RunMatchMaker(MatchMakerTypes.MatchMaker_14, teams, 0, null, false));
        }
    }
}
