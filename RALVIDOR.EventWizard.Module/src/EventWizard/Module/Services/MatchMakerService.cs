using System;
using System.Collections.Generic;
using System.Linq;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base;
using RALVIDOR.Contract;
using RALVIDOR.DataModel.TablesV1;

namespace RALVIDOR.EventWizard.Module.Services
{
    /// <summary>
    /// Builds qualification (or practice) line-ups: ceil(teams x matchesPerTeam / 6) matches of six
    /// different teams, where every team plays matchesPerTeam times. The slots left over in the
    /// last match go to teams chosen at random, who play once more as surrogates (their third
    /// match, or their last when they play fewer). Teams are picked match by match: a team that
    /// must play in every remaining match is always taken, the others by how many matches they
    /// still have, how recently they played, and how often they already met the teams chosen; the
    /// alliances and stations are then split to spread partners, colours and stations. The better
    /// the quality, the more random runs the best one is taken from.
    /// </summary>
    public class MatchMakerService : IMatchMakerService
    {
        public const int TeamsPerMatch = 6;

        private readonly Random random = new Random();

        public List<MatchMakerResult> RunMatchMaker(MatchMakerTypes matchMakerType, List<Team> allEventTeams, int matchesPerTeam, List<int> breakBeforeMatchNumbers, bool undersizedTournament, MatchMakerQuality quality = MatchMakerQuality.Best)
        {
            if (allEventTeams.Count < TeamsPerMatch)
            {
                throw new RALVIDORException("MatchMaker needs at least " + TeamsPerMatch + " teams.");
            }
            if (matchesPerTeam <= 0)
            {
                throw new RALVIDORException("MatchMaker needs at least one match per team.");
            }

            var breaks = new HashSet<int>(breakBeforeMatchNumbers ?? new List<int>());
            Run best = null;
            for (int i = 0; i < Attempts(quality); i++)
            {
                Run run = new Run(allEventTeams.Count, matchesPerTeam, breaks, undersizedTournament, random);
                if (best == null || run.Penalty < best.Penalty)
                {
                    best = run;
                }
            }

            return best.Matches.Select((m, i) => new MatchMakerResult
            {
                MatchNumber = i + 1,
                Red1RALVIDORTeamId = allEventTeams[m[0]].RALVIDORTeamId, Red1IsSurrogate = best.Surrogate[i, 0],
                Red2RALVIDORTeamId = allEventTeams[m[1]].RALVIDORTeamId, Red2IsSurrogate = best.Surrogate[i, 1],
                Red3RALVIDORTeamId = allEventTeams[m[2]].RALVIDORTeamId, Red3IsSurrogate = best.Surrogate[i, 2],
                Blue1RALVIDORTeamId = allEventTeams[m[3]].RALVIDORTeamId, Blue1IsSurrogate = best.Surrogate[i, 3],
                Blue2RALVIDORTeamId = allEventTeams[m[4]].RALVIDORTeamId, Blue2IsSurrogate = best.Surrogate[i, 4],
                Blue3RALVIDORTeamId = allEventTeams[m[5]].RALVIDORTeamId, Blue3IsSurrogate = best.Surrogate[i, 5]
            }).ToList();
        }

        /// <summary>
        /// Seconds the run is expected to take, from the number of runs and the size of each.
        /// </summary>
        public int RunMatchMakerTimeEstimate(MatchMakerTypes matchMakerType, List<Team> allEventTeams, int matchesPerTeam, bool undersizedTournament, MatchMakerQuality quality = MatchMakerQuality.Best)
        {
            long work = (long)Attempts(quality) * allEventTeams.Count * allEventTeams.Count * Math.Max(matchesPerTeam, 1);
            return (int)Math.Max(1, work / 2000000);
        }

        private static int Attempts(MatchMakerQuality quality)
        {
            switch (quality)
            {
                case MatchMakerQuality.Fair: return 5;
                case MatchMakerQuality.Good: return 25;
                default: return 100;
            }
        }

        /// <summary>
        /// One randomised schedule with its penalty (repeated partners and opponents, short
        /// turnarounds, uneven colours and stations).
        /// </summary>
        private class Run
        {
            public readonly List<int[]> Matches = new List<int[]>();
            public readonly bool[,] Surrogate;
            public int Penalty;

            private readonly int[,] partners;
            private readonly int[,] opponents;

            public Run(int teams, int matchesPerTeam, HashSet<int> breaks, bool undersized, Random random)
            {
                int matchCount = (teams * matchesPerTeam + TeamsPerMatch - 1) / TeamsPerMatch;
                int extra = matchCount * TeamsPerMatch - teams * matchesPerTeam;

                var remaining = Enumerable.Repeat(matchesPerTeam, teams).ToArray();
                var surrogateAppearance = new int[teams];
                foreach (int t in Enumerable.Range(0, teams).OrderBy(x => random.Next()).Take(extra))
                {
                    remaining[t]++;
                    surrogateAppearance[t] = Math.Min(3, remaining[t]);
                }

                var appearances = new int[teams];
                var lastPlayed = Enumerable.Repeat(-100, teams).ToArray();
                var red = new int[teams];
                var stations = new int[teams, 3];
                partners = new int[teams, teams];
                opponents = new int[teams, teams];
                Surrogate = new bool[matchCount, TeamsPerMatch];
                var tieBreak = new double[teams];

                for (int match = 0; match < matchCount; match++)
                {
                    int matchesLeft = matchCount - match;
                    bool afterBreak = breaks.Contains(match + 1);
                    for (int t = 0; t < teams; t++) tieBreak[t] = random.NextDouble();

                    // Teams that must play in every remaining match are taken first.
                    var chosen = Enumerable.Range(0, teams).Where(t => remaining[t] == matchesLeft).ToList();
                    while (chosen.Count < TeamsPerMatch)
                    {
                        int best = -1;
                        double bestScore = double.MaxValue;
                        for (int t = 0; t < teams; t++)
                        {
                            if (remaining[t] == 0 || chosen.Contains(t)) continue;
                            int gap = match - lastPlayed[t];
                            double score = -10.0 * remaining[t] + tieBreak[t];
                            if (gap == 1 && !(undersized && afterBreak)) score += 50;
                            else if (gap == 2) score += 5;
                            foreach (int c in chosen) score += 3 * (partners[t, c] + opponents[t, c]);
                            if (score < bestScore) { bestScore = score; best = t; }
                        }
                        chosen.Add(best);
                    }

                    int[] lineup = Split(chosen, red, stations);
                    for (int i = 0; i < TeamsPerMatch; i++)
                    {
                        int t = lineup[i];
                        remaining[t]--;
                        appearances[t]++;
                        Surrogate[match, i] = appearances[t] == surrogateAppearance[t];
                        if (match - lastPlayed[t] == 1) Penalty += 20;
                        lastPlayed[t] = match;
                        if (i < 3) red[t]++;
                        stations[t, i % 3]++;
                        for (int j = 0; j < TeamsPerMatch; j++)
                        {
                            if (i == j) continue;
                            if ((i < 3) == (j < 3)) partners[t, lineup[j]]++;
                            else opponents[t, lineup[j]]++;
                        }
                    }
                    Matches.Add(lineup);
                }

                for (int a = 0; a < teams; a++)
                {
                    for (int b = a + 1; b < teams; b++)
                    {
                        Penalty += Math.Max(0, partners[a, b] - 1) * 4 + Math.Max(0, opponents[a, b] - 1) * 2;
                    }
                    Penalty += Math.Abs(2 * red[a] - appearances[a]);
                }
            }

            /// <summary>
            /// Red1..3 then Blue1..3: the split with the fewest repeated partners and the most even
            /// colours, each alliance ordered to spread the stations.
            /// </summary>
            private int[] Split(List<int> six, int[] red, int[,] stations)
            {
                int[] best = null;
                int bestScore = int.MaxValue;
                for (int mask = 0; mask < 64; mask++)
                {
                    if (CountBits(mask) != 3) continue;
                    var r = six.Where((t, i) => (mask & (1 << i)) != 0).ToList();
                    var b = six.Where((t, i) => (mask & (1 << i)) == 0).ToList();
                    int score = PairScore(r) + PairScore(b) + r.Sum(t => red[t]) - b.Sum(t => red[t]);
                    if (score < bestScore)
                    {
                        bestScore = score;
                        best = Order(r, stations).Concat(Order(b, stations)).ToArray();
                    }
                }
                return best;
            }

            private int PairScore(List<int> three)
            {
                return 10 * (partners[three[0], three[1]] + partners[three[0], three[2]] + partners[three[1], three[2]]);
            }

            private static IEnumerable<int> Order(List<int> three, int[,] stations)
            {
                var orders = new[] { new[] { 0, 1, 2 }, new[] { 0, 2, 1 }, new[] { 1, 0, 2 }, new[] { 1, 2, 0 }, new[] { 2, 0, 1 }, new[] { 2, 1, 0 } };
                return orders.OrderBy(o => stations[three[o[0]], 0] + stations[three[o[1]], 1] + stations[three[o[2]], 2]).First().Select(i => three[i]);
            }

            private static int CountBits(int value)
            {
                int count = 0;
                for (; value != 0; value >>= 1) count += value & 1;
                return count;
            }
        }
    }
}
