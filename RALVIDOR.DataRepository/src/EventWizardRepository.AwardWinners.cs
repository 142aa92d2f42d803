/*
 * Reads finals results, rookie rankings and team award details, and writes automatic award
 * assignments for the currently active event. Each method opens its own context from
 * eventContextFactory or systemContextFactory and disposes it before returning, so returned
 * entities are no longer tracked by any context. Finals outcomes follow one rule throughout: an
 * alliance with at least two finals wins is the winner, and one with fewer than two wins and at
 * least one loss is the finalist. Award writing resolves an award id from a set of flags, replaces
 * that award's rows for the active event, and numbers the new rows by Series from 1. The checks
 * and nominee lookups read team details stored as text and parse them through
 * AwardStringFormatService.
 */
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Infrastructure;
using RALVIDOR.Common.Contract.Models;
using RALVIDOR.Common.Infrastructure.Services;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel;
using RALVIDOR.DataModel.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.ViewsV1;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.DataRepository
{
    public partial class EventWizardRepository : EventBaseRepository, IEventWizardRepository
    {
        /// <summary>
        /// Finds the alliance number of the winning alliance in the active event, then returns that
        /// alliance's participants ordered by AllianceParticipantType. When no alliance has two or
        /// more finals wins, the list created below is returned empty.
        /// </summary>
        public List<EventParticipant> GetWinningTeams()
        {
            List<EventParticipant> winningTeams = new List<EventParticipant>();

            using (IFRCDbEventContext context = eventContextFactory())
            {
                var winningAlliance = context.Alliances
                                        .Where(a => a.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                                        .Where(a => a.FinalsWins >= 2)
                                        .Select(a => a.AllianceNumber)
                                        .FirstOrDefault();

                // A missing match leaves the selected alliance number at its default, which fails
                // this test, so the participant query is skipped.
                if (winningAlliance > 0)
                {
                    winningTeams = context.EventParticipants
                                        .Where(ep => ep.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                                        .Where(ep => ep.AllianceNumber == winningAlliance)
                                        .OrderBy(ep => ep.AllianceParticipantType)
                                        .ToList();
                }
            }

            return winningTeams;
        }

        /// <summary>
        /// Same flow as GetWinningTeams but for the finalist, returning team ids only. For example,
        /// an alliance with 1 win and 2 losses qualifies, one with 2 wins and 1 loss is the winner
        /// instead, and one with 0 wins and 0 losses is neither.
        /// </summary>
        public List<Guid> GetFinalistTeamGuids()
        {
            List<Guid> finalistTeams = new List<Guid>();

            using (IFRCDbEventContext context = eventContextFactory())
            {
                var finalistAlliance = context.Alliances
                    .Where(a => a.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                    .Where(a => a.FinalsWins < 2 && a.FinalsLosses > 0)
                    .Select(a => a.AllianceNumber)
                    .FirstOrDefault();

                if (finalistAlliance > 0)
                {
                    finalistTeams = context.EventParticipants
                                        .Where(ep => ep.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                                        .Where(ep => ep.AllianceNumber == finalistAlliance)
                                        .OrderBy(ep => ep.AllianceParticipantType)
                                        .Select(ep => ep.RALVIDORTeamId)
                                        .ToList();
                }
            }

            return finalistTeams;
        }

        /// <summary>
        /// Include loads the alliance's participants in the same query, so they are present after
        /// the context is disposed at the end of the using block. Returns null when no alliance in
        /// the active event has two or more finals wins.
        /// </summary>
        public Alliance GetWinningAlliance()
        {
            Alliance winningAlliance;

            using (IFRCDbEventContext context = eventContextFactory())
            {
                winningAlliance = context.Alliances
                                        .Include(x => x.EventParticipants)
                                        .Where(a => a.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                                        .Where(a => a.FinalsWins >= 2)
                                        .FirstOrDefault();
            }

            return winningAlliance;
        }

        /// <summary>
        /// Uses the same finalist rule as GetFinalistTeamGuids and also loads participants up
        /// front; returns null when no alliance matches.
        /// </summary>
        public Alliance GetFinalistAlliance()
        {
            Alliance finalistAlliance;

            using (IFRCDbEventContext context = eventContextFactory())
            {
                finalistAlliance = context.Alliances
                                        .Include(x => x.EventParticipants)
                                        .Where(a => a.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                                        .Where(a => a.FinalsWins < 2)
                                        .Where(a => a.FinalsLosses > 0)
                                        .FirstOrDefault();
            }

            return finalistAlliance;
        }

        /// <summary>
        /// Returns null for Zone tournaments without touching the database. Otherwise it joins the
        /// active event's participants to their team rankings by team id, keeps rookies, and takes
        /// the team with the lowest Ranking value, so rank 1 beats rank 3.
        /// </summary>
        public Guid? GetHighRookieSeed()
        {
            Guid? result = null;

            if (systemRepository.CurrentlyActiveTournamentType != TournamentType.Zone)
            {
                Guid? HighRookieRALVIDORTeamId = new Guid();
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    // The rookie test calls systemRepository.GetTeamIsRookie for each joined row,
                    // passing the active event id and that row's team id.
                    HighRookieRALVIDORTeamId = context.ParticipantsView
                            .Join(context.TeamRankings,
                                ep => ep.RALVIDORTeamId,
                                tr => tr.RALVIDORTeamId,
                                (ep, tr) => new { ep, tr })
                            .Where(h => h.ep.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                            .Where(h => systemRepository.GetTeamIsRookie(systemRepository.CurrentlyActiveRALVIDOREventId, h.ep.RALVIDORTeamId))
                            .OrderBy(h => h.tr.Ranking)
                            .Select(h => h.ep.RALVIDORTeamId)
                            .FirstOrDefault();
                }


                Guid? highRookieReturn = HighRookieRALVIDORTeamId;

                // FirstOrDefault over a non-nullable Guid gives default(Guid) when no rookie row
                // matches, so that value is treated as no result and the method returns null.
                if (highRookieReturn != null && highRookieReturn != default(Guid))
                {
                    result = highRookieReturn.Value;
                }
            }

            return result;
        }

        /// <summary>
        /// The four flags are passed to GetRALVIDORAwardIdForSpecialtyAward to choose which award
        /// is written; if it resolves nothing, no rows change. Otherwise every existing assignment
        /// of that award for the active event is replaced by one row per team in list order. For
        /// example, three teams produce Series 1, 2 and 3. An empty script is stored as null, and
        /// wildcard rows are not public.
        /// </summary>
        public void InsertTeamPerformanceBasedAward(List<Tuple<Guid, string>> Teams, bool winners, bool finalists, bool highRookie, bool wildcards)
        {
            using (IFRCDbEventContext context = eventContextFactory())
            {
                Guid? targetAwardGuid = GetRALVIDORAwardIdForSpecialtyAward(winners, finalists, highRookie, wildcards);

                if (targetAwardGuid == null)
                {
                    return;
                }

                var deleteAwards = context.AwardAssignments
                .Where(aa => aa.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                .Where(aa => aa.RALVIDORAwardId == targetAwardGuid)
                .ToList();
                // The removals are committed by their own SaveChanges before any new row is built,
                // so they persist even if the later save of the additions throws.
                context.AwardAssignments.RemoveRange(deleteAwards);

                context.SaveChanges();

                int series = 1;
                List<AwardAssignment> add = new List<AwardAssignment>();

                foreach (Tuple<Guid, string> t in Teams)
                {
                    add.Add(new AwardAssignment()
                    {
                        RALVIDORAwardId = targetAwardGuid.Value,
                        RALVIDOREventId = systemRepository.CurrentlyActiveRALVIDOREventId,
                        Series = series,
                        RALVIDORTeamId = t.Item1,
                        Script = String.IsNullOrEmpty(t.Item2) ? null : t.Item2,
                        IsPublic = !wildcards,
                        ReceivedFromJudges = false,
                        CreatedBy = "RALVIDOR Auto-Award Assignment Bot",
                        CreatedOn = DateTime.UtcNow,
                        ModifiedOn = DateTime.UtcNow,
                    });

                    series++;
                }

                // With wildcards and no teams, the loop never ran, so series is still 1 and one
                // row with no team is written. AllRequiredCmpQualAwardsAssigned accepts team-less
                // Series 1 rows of exactly this wildcard award.
                if (wildcards && !Teams.Any())
                {
                    add.Add(new AwardAssignment
                    {
                        RALVIDORAwardId = targetAwardGuid.Value,
                        RALVIDOREventId = systemRepository.CurrentlyActiveRALVIDOREventId,
                        Series = series,
                        RALVIDORTeamId = null,
                        IsPublic = false,
                        ReceivedFromJudges = false,
                        CreatedBy = "RALVIDOR Auto-Award Assignment Bot",
                        CreatedOn = DateTime.UtcNow,
                        ModifiedOn = DateTime.UtcNow,
                    });
                }


                context.AwardAssignments.AddRange(add);
                context.SaveChanges();
            }

        }

        /// <summary>
        /// Pairs each team id with an empty script, which the tuple overload stores as a null
        /// Script.
        /// </summary>
        public void InsertTeamPerformanceBasedAward(List<Guid> Teams, bool winners, bool finalists, bool highRookie, bool wildcards)
        {
            List<Tuple<Guid, string>> TeamsTupled = new List<Tuple<Guid, string>>();
            foreach (Guid t in Teams)
            {
                TeamsTupled.Add(new Tuple<Guid, string>(t, String.Empty));
            }
            InsertTeamPerformanceBasedAward(TeamsTupled, winners, finalists, highRookie, wildcards);
        }

        /// <summary>
        /// Returns false when neither the active event nor the active division event, if one is
        /// set, has any assignment. Otherwise it returns false at the first Series 1 row of a CMP
        /// qualifying award that has no team, except for rows of the award resolved with only the
        /// wildcards flag. For example, an empty Series 1 slot of any other qualifying award gives
        /// false, while the wildcard placeholder row is ignored.
        /// </summary>
        public bool AllRequiredCmpQualAwardsAssigned()
        {
            bool result = true;
            using (IFRCDbEventContext context = eventContextFactory())
            {
                List<AwardAssignmentView> assignedAwards = new List<AwardAssignmentView>();
                var targetDivisionId = systemRepository.CurrentlyActiveDivisionRALVIDOREventId;
                var cmpMeritRALVIDORAwardId = GetRALVIDORAwardIdForSpecialtyAward(false, false, false, true);

                // When a division event is active, assignments from both the event and its
                // division are checked together.
                if (targetDivisionId != null)
                {
                    assignedAwards = context.AwardAssignmentsView
                                       .Where(aa => aa.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId ||
                                                 aa.RALVIDOREventId == targetDivisionId.Value)
                                       .ToList();
                }
                else
                {
                    assignedAwards = context.AwardAssignmentsView
                        .Where(aa => aa.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                        .ToList();
                }


                if (assignedAwards.Any())
                {
                    foreach (AwardAssignmentView aa in assignedAwards)
                    {
                        if (aa.CMPQualifying == true && aa.Series == 1)
                        {
                            if (!aa.RALVIDORTeamId.HasValue)
                            {
                                // Equivalent to: the wildcard award id is null or differs from
                                // this row's award.
                                if (cmpMeritRALVIDORAwardId == null || (cmpMeritRALVIDORAwardId != null && cmpMeritRALVIDORAwardId.Value != aa.RALVIDORAwardId))
                                {
                                    result = false;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// For each team from GetAllTeams(true), builds a per-team query on TeamDetails and runs it
        /// once for each requested flag. The flags are independent, so a team can appear several
        /// times in the result, once per matching detail row or parsed nominee.
        /// </summary>
        public List<AwardNomineeModel> TeamsPersonsAppliedForAward(bool chairmans = false, bool deanslist = false, bool woodieflowers = false)
        {
            List<AwardNomineeModel> result = new List<AwardNomineeModel>();

            List<TeamDetailEventWizard> teams = GetAllTeams(true);

            using (IFRCDbSystemContext context = systemContextFactory())
            {
                foreach (var team in teams)
                {
                    var tdQ = context.TeamDetails.Where(x => x.RALVIDORTeamId == team.RALVIDORTeamId);
                    if (chairmans)
                    {
                        var tds = tdQ.Where(x => x.DetailKey == TeamDetailTypes.AwardsAppliedForChairmans.ToString());
                        foreach (TeamDetail td in tds)
                        {
                            // bool.Parse accepts only "true" or "false", ignoring case, and throws
                            // for any other text, which ends the whole call.
                            if (bool.Parse(td.DetailValue))
                            {
                                result.Add(new AwardNomineeModel() { RALVIDORTeamId = team.RALVIDORTeamId, TeamNumber = team.TeamNumber });
                            }
                        }
                    }

                    if (deanslist)
                    {
                        var tds = tdQ.Where(x => x.DetailKey == TeamDetailTypes.AwardsNomineesForDeansList.ToString());
                        foreach (TeamDetail td in tds)
                        {
                            // Each Deans List detail value can expand into several nominees, all
                            // tagged with this team's id and number.
                            result.AddRange(AwardStringFormatService.NomineesFromString(td.DetailValue, team.RALVIDORTeamId, team.TeamNumber));
                        }
                    }

                    if (woodieflowers)
                    {
                        var tds = tdQ.Where(x => x.DetailKey == TeamDetailTypes.AwardsNomineesForWoodieFlowers.ToString());
                        foreach (TeamDetail td in tds)
                        {
                            result.AddRange(AwardStringFormatService.NomineesFromString(td.DetailValue, team.RALVIDORTeamId, team.TeamNumber));
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads Woodie Flowers winner details for every team, not just one, and parses each value
        /// into pairs of event id and number. The number is returned only when exactly one pair
        /// matches the given event; none or duplicates give 0. For example, two pairs for the same
        /// event return 0.
        /// </summary>
        public int WoodieFlowersWinningAppId(Guid RALVIDOREventId)
        {
            List<Tuple<Guid, int>> result = new List<Tuple<Guid, int>>();
            using (IFRCDbSystemContext context = systemContextFactory())
            {
                var tds = context.TeamDetails.Where(x => x.DetailKey == TeamDetailTypes.AwardsWoodieFlowersWinner.ToString());
                foreach (TeamDetail td in tds)
                {
                    result.AddRange(AwardStringFormatService.WFAWinnerFromString(td.DetailValue));
                }
            }

            // Counting first keeps Single from throwing when the event appears more than once.
            if (result.Count(x => x.Item1 == RALVIDOREventId) == 1)
            {
                return result.Single(x => x.Item1 == RALVIDOREventId).Item2;
            }

            return 0;
        }

        /// <summary>
        /// Returns every award row from the system context with no filtering.
        /// </summary>
        public List<Award> GetListAwards()
        {
            List<Award> result = new List<Award>();
            using (IFRCDbSystemContext context = systemContextFactory())
            {
                result = context.Awards.ToList();
            }

            return result;
        }

        /// <summary>
        /// Reads the historical assignment view with no event filter, keeping team ids of CMP
        /// qualifying rows that have a team. A team with several such rows appears more than once.
        /// ToList runs the query before the context is disposed on return.
        /// </summary>
        public List<Guid> GetAllCmpMeritQualifiedTeams()
        {
            using (IFRCDbEventContext context = eventContextFactory())
            {
                return context.AwardAssignmentsHistoricalView.Where(ha => ha.CMPQualifying == true)
                                            .Where(ha => ha.RALVIDORTeamId != null)
                                            .Select(ha => ha.RALVIDORTeamId.Value)
                                            .ToList();
            }
        }
    }
}
