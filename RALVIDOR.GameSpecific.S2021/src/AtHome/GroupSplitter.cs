/*
 * Splits submitted at-home teams into groups of roughly thirty, keyed by team id. A team counts as
 * a rookie when its rookie year is 2020 or 2021. Each public entry point filters on one
 * challenge's submission state, decides how many groups to use and takes that many leading
 * GroupTypes values in enum order, then calls SortIntoGroups. SortIntoGroups places rookies first
 * and the other teams second, both through AssignGroups. AssignGroups tracks per-group counts and
 * fills the emptier groups at random. Groups below 25 teams are then dissolved into the rest.
 */
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.GameSpecific.S2021.AtHome.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.GameSpecific.S2021.AtHome
{
    public static class GroupSplitter
    {
        /// <summary>
        /// Each value holds (entered skills, is rookie, group), keyed by RALVIDORTeamId.
        /// </summary>
        public static Dictionary<Guid, Tuple<bool, bool, GroupTypes?>> PlaceTeamsIntoGroups_IRH(List<Tuple<TeamAzure, Models.v1.TeamCompetitionData_v1>> atHomeTeams)
        {
            var submittedTeams = atHomeTeams.Where(x => x.Item2.IRH_Judging != null && x.Item2.IRH_Judging.EntryStatus == Enums.RALVIDOREntryState.Submitted).ToList();
            // A team with no skills entry at all falls into the without-skills list, so every
            // submitted team ends up in exactly one of the two lists.
            var TeamsWithSkills = submittedTeams.Where(x => x.Item2.IRH_Skills != null && x.Item2.IRH_Skills.ParticipationOptIn)
                .Select(x => Tuple.Create(x.Item1.RookieYear.HasValue && (x.Item1.RookieYear == 2020 || x.Item1.RookieYear == 2021), x.Item1.RALVIDORTeamId)).ToList();
            var teamsWithoutSkills = submittedTeams.Where(x => x.Item2.IRH_Skills == null || (x.Item2.IRH_Skills != null && !x.Item2.IRH_Skills.ParticipationOptIn))
                .Select(x => Tuple.Create(x.Item1.RookieYear.HasValue && (x.Item1.RookieYear == 2020 || x.Item1.RookieYear == 2021), x.Item1.RALVIDORTeamId)).ToList();

            // Ceiling division by 30: for example, 61 teams need 3 groups, while 0 teams need 0
            // groups and leave that side with an empty group list.
            var teamsWithSkillsGroupCount = GetGroupCount(TeamsWithSkills.Count);
            var teamsWithoutSkillsGroupCount = GetGroupCount(teamsWithoutSkills.Count);

            var teamsWithSkillsGroups = new List<GroupTypes?>();
            var teamsWithoutSkillsGroups = new List<GroupTypes?>();
            var allGroups = ((GroupTypes[])Enum.GetValues(typeof(GroupTypes))).OrderBy(x => (int)x).ToList();
            // Skills groups take the first enum values and non-skills groups take the ones after
            // them, so the two populations never share a group.
            for (int i = 0; i < (teamsWithSkillsGroupCount + teamsWithoutSkillsGroupCount); i++)
            {
                if (i < teamsWithSkillsGroupCount)
                    teamsWithSkillsGroups.Add(allGroups[i]);
                else
                    teamsWithoutSkillsGroups.Add(allGroups[i]);
            }

            var result_withSkills = SortIntoGroups(TeamsWithSkills, teamsWithSkillsGroups).ToDictionary(x => x.Key, x => Tuple.Create(true, x.Value.Item1, x.Value.Item2));
            var result_withoutSkills = SortIntoGroups(teamsWithoutSkills, teamsWithoutSkillsGroups).ToDictionary(x => x.Key, x => Tuple.Create(false, x.Value.Item1, x.Value.Item2));

            // The key sets cannot overlap because the two lists were split from the same submitted
            // teams by a condition and its opposite.
            return result_withSkills.Union(result_withoutSkills).ToDictionary(x => x.Key, x => x.Value);
        }

        public static Dictionary<Guid, Tuple<bool, GroupTypes?>> PlaceTeamsIntoGroups_GDC(List<Tuple<TeamAzure, Models.v1.TeamCompetitionData_v1>> atHomeTeams)
        {
            var submittedTeams = atHomeTeams.Where(x => x.Item2.GameDesign?.EntryStatus == Enums.RALVIDOREntryState.Submitted)
                .Select(x => Tuple.Create(x.Item1.RookieYear.HasValue && (x.Item1.RookieYear == 2020 || x.Item1.RookieYear == 2021), x.Item1.RALVIDORTeamId)).ToList();
            return PlaceTeamsIntoGroups_Generic(submittedTeams);
        }

        public static Dictionary<Guid, Tuple<bool, GroupTypes?>> PlaceTeamsIntoGroups_Inno(List<Tuple<TeamAzure, Models.v1.TeamCompetitionData_v1>> atHomeTeams)
        {
            var submittedTeams = atHomeTeams.Where(x => x.Item2.Innovation?.EntryStatus == Enums.RALVIDOREntryState.Submitted)
               .Select(x => Tuple.Create(x.Item1.RookieYear.HasValue && (x.Item1.RookieYear == 2020 || x.Item1.RookieYear == 2021), x.Item1.RALVIDORTeamId)).ToList();
            return PlaceTeamsIntoGroups_Generic(submittedTeams);
        }

        #region private methods

        public static Dictionary<Guid, Tuple<bool, GroupTypes?>> PlaceTeamsIntoGroups_Generic(List<Tuple<bool, Guid>> teams)
        {
            // Floor division with a minimum of one, unlike GetGroupCount: 59 teams get 1 group, 60
            // teams get 2, and an empty list still gets 1.
            var groupCount = Math.Max(1, teams.Count / 30);
            var groupNames = new List<GroupTypes?>();
            var allGroups = ((GroupTypes[])Enum.GetValues(typeof(GroupTypes))).OrderBy(x => (int)x).ToList();
            for (int i = 0; i < groupCount; i++)
            {
                groupNames.Add(allGroups[i]);
            }

            return SortIntoGroups(teams, groupNames);
        }

        private static Dictionary<Guid, Tuple<bool, GroupTypes?>> SortIntoGroups(List<Tuple<bool, Guid>> teamsForGroups, List<GroupTypes?> groups)
        {
            // Rookies are placed first, so they are spread evenly across the groups before any
            // other team is counted.
            var groupAssignments = teamsForGroups.Where(x => x.Item1).ToDictionary(x => x.Item2, x => Tuple.Create(x.Item1, (GroupTypes?)null));
            var result = groupAssignments.Any() ? AssignGroups(groupAssignments, groups) : new Dictionary<Guid, Tuple<bool, GroupTypes?>>();
            var remainingTeams = teamsForGroups.Where(x => !x.Item1).ToDictionary(x => x.Item2, x => Tuple.Create(x.Item1, (GroupTypes?)null));
            foreach (var item in remainingTeams)
            {
                result.Add(item.Key, item.Value);
            }
            // The rookies already placed seed AssignGroups' per-group counts, so the non-rookies
            // top up the groups toward equal totals.
            result = AssignGroups(result, groups);

            result = CheckForSmallGroupsAndDistribute(result);
            return result;
        }

        /// <summary>
        /// Returns a random group among those below the current highest count, or any group when
        /// all counts are equal, so the counts never drift more than one apart.
        /// </summary>
        private static GroupTypes FindGroupToPlaceEvenly(Dictionary<GroupTypes, int> groupTeamCounts)
        {
            int highestCount = groupTeamCounts.Values.Max();
            int lowestCount = groupTeamCounts.Values.Min();

            Random rand = new Random();
            if ((highestCount - lowestCount) >= 1)
            {
                var possibleGroups = groupTeamCounts.Where(x => x.Value != highestCount).ToList();
                return possibleGroups[rand.Next(0, possibleGroups.Count)].Key;
            }
            else
            {
                var i = rand.Next(0, groupTeamCounts.Count);
                return groupTeamCounts.ToList()[i].Key;
            }
        }

        private static int GetGroupCount(int numberOfTeams)
        {
            var max = 30;
            return (numberOfTeams + max - 1) / max;
        }

        private static bool CheckEvenCounts(List<int> counts)
        {
            bool valid = true;
            foreach (var count in counts)
            {
                var result = counts.All(x => Math.Abs(count - x) <= 1);
                if (!result)
                    valid = false;
            }
            return valid;
        }

        /// <summary>
        /// Teams that already have a group are copied unchanged. Each team without a group goes to
        /// the group picked by FindGroupToPlaceEvenly, whose count is then raised.
        /// </summary>
        private static Dictionary<Guid, Tuple<bool, GroupTypes?>> AssignGroups(Dictionary<Guid, Tuple<bool, GroupTypes?>> teams, List<GroupTypes?> groups)
        {
            // Counts only the teams in the dictionary passed in, so for a set of all-unassigned
            // teams every group starts at zero.
            var groupTeamCounts = groups.Where(x => x.HasValue).ToDictionary(x => x.Value, x => teams.Count(y => y.Value.Item2 == x));
            var newAssignments = new Dictionary<Guid, Tuple<bool, GroupTypes?>>();

            foreach (var team in teams)
            {
                if (team.Value.Item2 == null)
                {
                    var group = FindGroupToPlaceEvenly(groupTeamCounts);
                    newAssignments.Add(team.Key, Tuple.Create(team.Value.Item1, (GroupTypes?)group));
                    groupTeamCounts[group]++;
                }
                else
                {
                    newAssignments.Add(team.Key, team.Value);
                }
            }
            return newAssignments;
        }

        /// <summary>
        /// Runs only once every team has a group. While more than one group exists and any group
        /// has fewer than 25 teams, the first such group is dissolved and the call repeats. For
        /// example, 70 teams split 24/23/23 dissolve a group of 24, which leaves 35/35.
        /// </summary>
        private static Dictionary<Guid, Tuple<bool, GroupTypes?>> CheckForSmallGroupsAndDistribute(Dictionary<Guid, Tuple<bool, GroupTypes?>> groupAssignments)
        {
            if (groupAssignments.All(x => x.Value.Item2.HasValue))
            {
                var groups = groupAssignments.Values.Select(x => x.Item2).Distinct().ToList();
                var groupCounts = groups.ToDictionary(x => x.Value, x => groupAssignments.Count(y => y.Value.Item2 == x));

                if (groups.Count > 1 && !groupCounts.All(x => x.Value >= 25))
                {
                    var groupWithLessThan25Teams = groupCounts.First(x => x.Value < 25).Key;
                    groups.Remove(groupWithLessThan25Teams);

                    // The moved teams are split evenly among themselves, with counts starting from
                    // zero, regardless of how large the remaining groups already are.
                    var results = AssignGroups(groupAssignments.Where(x => x.Value.Item2 == groupWithLessThan25Teams).ToDictionary(x => x.Key, x => Tuple.Create(x.Value.Item1, (GroupTypes?)null)), groups);
                    foreach (var result in results)
                    {
                        groupAssignments[result.Key] = result.Value;
                    }
                    // Each pass removes one group, so the recursion ends when a single group
                    // remains or every group has at least 25 teams.
                    return CheckForSmallGroupsAndDistribute(groupAssignments);
                }
            }
            return groupAssignments;
        }

        #endregion private methods
    }
}
