/*
 * Builds read-only data for the event's audience views from the active event: the current match,
 * alliances, rankings, the playoff bracket, award results, one match's teams, the high score and a
 * single match. Each public method reads the active event id from systemRepository first; most
 * return an empty result when that id is the all-zero Guid. Each method then opens its own
 * short-lived event context from eventContextFactory and disposes it before returning. GetBracket
 * calls GetAlliances, which opens a second context, so the bracket's alliance list comes from a
 * separate read.
 */
using Autofac;
using RALVIDOR.Contract;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Base.Helpers;
using RALVIDOR.Common.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.ViewsV1;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.DataRepository
{
    /// <summary>
    /// Read-only queries for audience displays; the class adds no fields and relies on the base
    /// class's systemRepository, eventContextFactory and logger.
    /// </summary>
    public class AudienceRepository : EventBaseRepository, IAudienceRepository
    {
        public AudienceRepository(ISystemBaseRepository systemRepositoryParam,
                            Func<IFRCDbSystemContext> systemContextFactoryParam,
                            Func<IFRCDbEventContext> eventContextFactoryParam,
                            ILifetimeScope scopeParam,
                            ILogger<AudienceRepository> loggerParam) : base(systemRepositoryParam, systemContextFactoryParam, eventContextFactoryParam, scopeParam, loggerParam)
        {
        }

        /// <summary>
        /// A missing field type is treated as Primary. The state is always reported as Running,
        /// whatever the stored match state is.
        /// </summary>
        public MatchStatusInfo GetMatchStatusInfo(FieldTypes? fieldTypeParam)
        {
            if (fieldTypeParam == null)
            {
                fieldTypeParam = FieldTypes.Primary;
            }

            Tuple<TournamentLevel, int, int> stateInfo = GetCurrentMatchAndPlayNumber(fieldTypeParam.Value);

            // When the base lookup finds no current match, a test match is reported instead: level
            // None, the field's test match number, play number 1.
            if (stateInfo == null)
            {
                return new MatchStatusInfo(MatchStateType.Running, TournamentLevel.None, RALVIDORStaticValues.GetTestMatchNumber(fieldTypeParam.Value), 1);
            }

            // The tuple supplies tournament level, match number and play number, in that order.
            return new MatchStatusInfo(MatchStateType.Running, stateInfo.Item1, stateInfo.Item2, stateInfo.Item3);
        }

        public List<AudienceAlliance> GetAlliances()
        {
            List<AudienceAlliance> returnList = new List<AudienceAlliance>();
            Guid RALVIDOREventId = systemRepository.CurrentlyActiveRALVIDOREventId;

            // An all-zero Guid means no event is active, so the result is an empty list and no
            // context is opened.
            if (RALVIDOREventId == new Guid())
            {
                return returnList;
            }

            using (IFRCDbEventContext ctx = eventContextFactory.Invoke())
            {
                // This is still a deferred query; the next line adds the alliance filter and loads
                // only the members of alliances into memory, so the per-alliance lookups below run
                // in memory.
                IQueryable<ParticipantView> participantViews = ctx.ParticipantsView.Where(ep => ep.RALVIDOREventId == RALVIDOREventId);
                List<ParticipantView> allianceMemberViews = participantViews.Where(ep => ep.AllianceNumber != null).ToList();

                // Each alliance row yields one AudienceAlliance. Each role (Captain, Round1,
                // Round2, Round3) is matched by SingleOrDefault, so a role with no member gives a
                // default value, and two members in one role of the same alliance throw.
                foreach (Alliance ea in ctx.Alliances.Where(a => a.RALVIDOREventId == RALVIDOREventId).ToList())
                {
                    AudienceAlliance ala = new AudienceAlliance
                    {
                        AllianceName = ea.AllianceName,
                        AllianceNumber = ea.AllianceNumber,
                        CaptainTeamNumber = allianceMemberViews.Where(p => p.AllianceNumber == ea.AllianceNumber && p.AllianceParticipantType == AllianceParticipantType.Captain).Select(p => p.TeamNumber).SingleOrDefault(),
                        CaptainTeamNameShort = allianceMemberViews.Where(p => p.AllianceNumber == ea.AllianceNumber && p.AllianceParticipantType == AllianceParticipantType.Captain).Select(p => p.TeamNameShort).SingleOrDefault(),
                        FirstRoundTeamNumber = allianceMemberViews.Where(p => p.AllianceNumber == ea.AllianceNumber && p.AllianceParticipantType == AllianceParticipantType.Round1).Select(p => p.TeamNumber).SingleOrDefault(),
                        FirstRoundTeamNameShort = allianceMemberViews.Where(p => p.AllianceNumber == ea.AllianceNumber && p.AllianceParticipantType == AllianceParticipantType.Round1).Select(p => p.TeamNameShort).SingleOrDefault(),
                        SecondRoundTeamNumber = allianceMemberViews.Where(p => p.AllianceNumber == ea.AllianceNumber && p.AllianceParticipantType == AllianceParticipantType.Round2).Select(p => p.TeamNumber).SingleOrDefault(),
                        SecondRoundTeamNameShort = allianceMemberViews.Where(p => p.AllianceNumber == ea.AllianceNumber && p.AllianceParticipantType == AllianceParticipantType.Round2).Select(p => p.TeamNameShort).SingleOrDefault(),
                        AlternateTeamNumber = allianceMemberViews.Where(p => p.AllianceNumber == ea.AllianceNumber && p.AllianceParticipantType == AllianceParticipantType.Round3).Select(p => p.TeamNumber).SingleOrDefault(),
                        AlternateTeamNameShort = allianceMemberViews.Where(p => p.AllianceNumber == ea.AllianceNumber && p.AllianceParticipantType == AllianceParticipantType.Round3).Select(p => p.TeamNameShort).SingleOrDefault()
                    };

                    // The alternate slot is filled from the Round3 member. When that gives no team
                    // or team 0, the Backup member is used instead. For example, with no Round3
                    // row and a Backup team 254, the alternate becomes 254.
                    if (ala.AlternateTeamNumber == null || ala.AlternateTeamNumber == 0)
                    {
                        ala.AlternateTeamNumber = allianceMemberViews.Where(p => p.AllianceNumber == ea.AllianceNumber && p.AllianceParticipantType == AllianceParticipantType.Backup).Select(p => p.TeamNumber).SingleOrDefault();
                        ala.AlternateTeamNameShort = allianceMemberViews.Where(p => p.AllianceNumber == ea.AllianceNumber && p.AllianceParticipantType == AllianceParticipantType.Backup).Select(p => p.TeamNameShort).SingleOrDefault();
                    }

                    returnList.Add(ala);
                }
            }

            return returnList;
        }

        /// <summary>
        /// Active participants of the active event are joined with team rankings on team id and
        /// ordered by rank, giving one entry per joined pair.
        /// </summary>
        public List<AllianceSelectionRankingEventWizard> GetQualRankings()
        {
            List<AllianceSelectionRankingEventWizard> returnList = new List<AllianceSelectionRankingEventWizard>();

            if (systemRepository.CurrentlyActiveRALVIDOREventId == new Guid())
            {
                return returnList;
            }

            using (IFRCDbEventContext ctx = eventContextFactory.Invoke())
            {
                try
                {
                    // The active event id is read inside the lambda, so it is read when the query
                    // is translated, not captured beforehand as in the other methods.
                    returnList = ctx.ParticipantsView.Join(ctx.TeamRankings, 
                                                           ep => ep.RALVIDORTeamId, 
                                                           tr => tr.RALVIDORTeamId, 
                                                           (ep, tr) => new { ep, tr })
                                            .Where(h => h.ep.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId &&
                                                        h.ep.IsActive == true)
                                            .OrderBy(h => h.tr.Ranking)
                                            .Select(h => new AllianceSelectionRankingEventWizard { Rank = h.tr.Ranking, TeamNumber = h.ep.TeamNumber }).ToList();
                }
                catch
                {
                    // Any failure during the query or materialisation is swallowed, and the caller
                    // gets an empty list rather than an exception.
                    returnList = new List<AllianceSelectionRankingEventWizard>();
                }
            }

            return returnList;
        }

        /// <summary>
        /// Copies each alliance's stored round-robin and finals standing fields one for one; no
        /// ranking is computed here.
        /// </summary>
        public List<AllianceRoundRobinRanking> GetPlayoffRoundRobinRankings()
        {
            List<AllianceRoundRobinRanking> returnList = new List<AllianceRoundRobinRanking>();
            Guid RALVIDOREventId = systemRepository.CurrentlyActiveRALVIDOREventId;

            if (RALVIDOREventId == new Guid())
            {
                return returnList;
            }

            using (IFRCDbEventContext ctx = eventContextFactory.Invoke())
            {
                // Rows come back in the order the store returns them; no sort is applied, so
                // callers must order by SFRank or the sort fields themselves.
                foreach (Alliance item in ctx.Alliances.Where(a => a.RALVIDOREventId == RALVIDOREventId).ToList())
                {
                    returnList.Add(new AllianceRoundRobinRanking
                    {
                        AllianceNumber = item.AllianceNumber,
                        AllianceName = item.AllianceName,
                        SFRank = item.SFRanking,
                        SFRankChange = item.SFRankChange,
                        SFPlayed = item.SFMatchesPlayed,
                        SFSort1 = item.SFSortOrder1,
                        SFSort2 = item.SFSortOrder2,
                        SFSort3 = item.SFSortOrder3,
                        SFSort4 = item.SFSortOrder4,
                        SFSort5 = item.SFSortOrder5,
                        SFSort6 = item.SFSortOrder6,
                        SFWins = item.SFWins,
                        SFLosses = item.SFLosses,
                        FinalsWins = item.FinalsWins,
                        FinalsLosses = item.FinalsLosses
                    });
                }
            }

            return returnList;
        }

        /// <summary>
        /// Lists which alliances appear in each playoff round and which sublevel is current.
        /// Without an active event, an AudienceBracket with default members is returned.
        /// </summary>
        public AudienceBracket GetBracket()
        {
            AudienceBracket returnValue = new AudienceBracket();
            Guid RALVIDOREventId = systemRepository.CurrentlyActiveRALVIDOREventId;

            if (RALVIDOREventId == new Guid())
            {
                return returnValue;
            }

            using (IFRCDbEventContext ctx = eventContextFactory.Invoke())
            {
                // GetAlliances opens its own context, so this list is not read in the same context
                // as the rows below.
                returnValue.Alliances = GetAlliances();
                // Final is only a placeholder; it is overwritten from the last completed playoff
                // match further down.
                returnValue.CurrentSublevel = PlayoffSublevel.Final;

                List<Alliance> activeAlliances = ctx.Alliances.Where(a => a.RALVIDOREventId == RALVIDOREventId).ToList(); 
                PlayoffSizeTypes numberOfAlliances = systemRepository.CurrentlyActiveNumberOfAlliances;

                returnValue.AlliancesInOF = new List<int>();
                // An alliance reaches the next round once it has at least 2 wins in the previous
                // one. For example, an alliance with QFWins = 2 is listed in AlliancesInSF.
                returnValue.AlliancesInQF = activeAlliances.Where(ea => ea.OFWins >= 2).Select(ea => ea.AllianceNumber).ToList();
                returnValue.AlliancesInSF = activeAlliances.Where(ea => ea.QFWins >= 2).Select(ea => ea.AllianceNumber).ToList();
                returnValue.AlliancesInF = activeAlliances.Where(ea => ea.SFWins >= 2).Select(ea => ea.AllianceNumber).ToList();

                // The round the bracket starts at holds every alliance, so its list is replaced by
                // all alliances for the configured size. Eight alliances start in QF, sixteen in
                // OF and four in SF. Any other size keeps the win-based lists.
                if (numberOfAlliances == PlayoffSizeTypes.EightAlliance)
                {
                    returnValue.AlliancesInQF = activeAlliances.Select(ea => ea.AllianceNumber).ToList();
                }
                else if (numberOfAlliances == PlayoffSizeTypes.SixteenAlliance)
                {
                    returnValue.AlliancesInOF = activeAlliances.Select(ea => ea.AllianceNumber).ToList();
                }
                else if (numberOfAlliances == PlayoffSizeTypes.FourAlliance)
                {
                    returnValue.AlliancesInSF = activeAlliances.Select(ea => ea.AllianceNumber).ToList();
                }

                // Finds the highest playoff match number that has a post-match time, taken as the
                // last completed playoff match. FirstOrDefault gives 0 when no playoff match has
                // finished yet.
                var match = ctx.Matches.Join(ctx.ScheduleDetails, m => m.RALVIDORScheduleDetailId, sd => sd.RALVIDORScheduleDetailId, (m, sd) => new { m, sd })
                                       .Where(h => h.m.RALVIDOREventId == RALVIDOREventId && 
                                                   h.sd.TournamentLevel == TournamentLevel.Playoff &&
                                                   h.m.PostMatchTime != null)
                                       .OrderByDescending(h => h.sd.MatchNumber)
                                       .Select(h => h.sd.MatchNumber).FirstOrDefault();

                // Set the currentSublevel - based on what the last match is that has a post match time set.
                var currentState = RALVIDORStaticValues.WLTGame_MatchNumberAndPlayoffInfoToCurrentSublevelTiebreaksMaxMatches(numberOfAlliances, match);

                // Only the sublevel from the helper's tuple is used here; the other items are
                // ignored.
                returnValue.CurrentSublevel = currentState.Item1;
            }

            return returnValue;
        }

        /// <summary>
        /// Assembles an award's name, type, sponsor, person name and the winning team(s) for one
        /// series of the award.
        /// </summary>
        public AudienceAwardInfo GetAwardInfo(Guid RALVIDORAwardId, int series)
        {
            AudienceAwardInfo returnValue = new AudienceAwardInfo();
            Award singleAward = systemRepository.GetSingleAwardInfo(RALVIDORAwardId);
            AwardDetailInfo awardDetail = null;

            if (singleAward.SponsorDetails != null)
            {
                // Sponsor details are stored as a serialized byte array and are only decoded when
                // present, so awardDetail stays null otherwise.
                awardDetail = SerializationHelper.FromByteArray<AwardDetailInfo>(singleAward.SponsorDetails);
            }

            Team team = null;
            AwardAssignment winner = null;

            using (IFRCDbEventContext ctx = eventContextFactory.Invoke())
            {
                // At most one assignment is expected per award and series; SingleOrDefault throws
                // if two rows share both. An assignment may name a person without a team, in which
                // case team stays null.
                winner = ctx.AwardAssignments.Where(aa => aa.RALVIDORAwardId == RALVIDORAwardId && aa.Series == series).OrderBy(aa => aa.Series).SingleOrDefault();

                if (winner != null)
                {
                    if (winner.RALVIDORTeamId != null)
                    {
                        team = systemRepository.GetTeamFromId(winner.RALVIDORTeamId.Value);
                    }
                }
            }

            returnValue.AwardName = singleAward.AwardName;
            returnValue.AwardType = singleAward.AwardType;
            // The name is joined with a space and then trimmed. A missing part therefore leaves no
            // stray space: first name "" and last name "Lee" give " Lee", which becomes "Lee".
            // With no winner the name is empty.
            returnValue.PersonName = winner != null ? winner.FirstName + " " + winner.LastName : string.Empty;

            returnValue.PersonName = returnValue.PersonName.Trim();

            if (awardDetail != null)
            {
                returnValue.Sponsor = new AwardSponsor
                {
                    SponsorName = awardDetail?.SponsorName,
                    Image = awardDetail?.Image,
                    Image_Height = awardDetail?.Image_Height,
                    Image_Width = awardDetail?.Image_Width
                };
            }

            if (winner != null)
            {
                // AwardTeams is created only when the requested series has a winner, and the block
                // below depends on that same condition to add to it. When a winner has no team,
                // the entry carries number 0 and null text fields.
                returnValue.AwardTeams = new List<AwardTeam>();
                returnValue.AwardTeams.Add(new AwardTeam
                {
                    Number = team == null ? 0 : team.TeamNumber,
                    Name = team?.TeamNameShort,
                    City = team?.City,
                    State = team?.StateProv,
                    Country = team?.Country,
                    Sponsors = team?.TeamNameLong
                });
            }

            // For non-judged team awards, except those whose name contains "WILDCARD" in any
            // letter case, winners of every other series of the same award are appended after the
            // requested series' team.
            if (singleAward.AwardType == AwardType.ForTeam_NotJudged && !singleAward.AwardName.ToUpper().Contains("WILDCARD") && winner != null)
            {
                // This tournament has multiple series of awards.
                using (IFRCDbEventContext ctx = eventContextFactory.Invoke())
                {
                    foreach (AwardAssignment wa in ctx.AwardAssignments.Where(aa => aa.RALVIDORAwardId == RALVIDORAwardId && aa.Series != series).ToList())
                    {
                        Team tempTeam = null;

                        // Assignments without a team id are skipped, so person-only assignments in
                        // other series add nothing.
                        if (wa.RALVIDORTeamId != null)
                        {
                            tempTeam = systemRepository.GetTeamFromId(wa.RALVIDORTeamId.Value);

                            returnValue.AwardTeams.Add(new AwardTeam
                            {
                                Number = tempTeam.TeamNumber,
                                Name = tempTeam.TeamNameShort,
                                City = tempTeam.City,
                                State = tempTeam.StateProv,
                                Country = tempTeam.Country,
                                Sponsors = tempTeam.TeamNameLong
                            });
                        }
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// The teams of one scheduled match with their standing: qualification rank and card for
        /// regular matches; alliance, wins in the sublevel and alliance card for playoff matches.
        /// </summary>
        public AudienceBaseData GetBase(FieldTypes? fieldTypeParam, TournamentLevel tourneyLevelParam, int matchNumberParam)
        {
            // Without an active event, an empty AudienceBaseData is returned, with both team lists
            // left at their defaults.
            AudienceBaseData returnValue = new AudienceBaseData();
            Guid RALVIDOREventId = systemRepository.CurrentlyActiveRALVIDOREventId;

            if (RALVIDOREventId == new Guid())
            {
                return returnValue;
            }

            using (IFRCDbEventContext ctx = eventContextFactory.Invoke())
            {
                // Only stations that have a team assigned are kept, matched on the schedule
                // detail's level and match number. An empty station list yields empty team lists
                // rather than an error.
                List<ScheduleStation> stations = ctx.Stations.Where(s => s.RALVIDOREventId == RALVIDOREventId && s.RALVIDORTeamId != null &&
                                                                         s.ScheduleDetail.TournamentLevel == tourneyLevelParam &&
                                                                         s.ScheduleDetail.MatchNumber == matchNumberParam).ToList();
                List<ParticipantView> participants = ctx.ParticipantsView.Where(p => p.RALVIDOREventId == RALVIDOREventId).ToList();

                if (tourneyLevelParam == TournamentLevel.Playoff)
                {
                    // The helper maps the alliance count and match number to a tuple. Item1 is the
                    // sublevel, Item2 the maximum matches, Item3 whether tiebreakers are in play,
                    // and Item6 whether wins and losses matter.
                    var sublevelInfo = RALVIDORStaticValues.WLTGame_MatchNumberAndPlayoffInfoToCurrentSublevelTiebreaksMaxMatches(systemRepository.CurrentlyActiveNumberOfAlliances, matchNumberParam);
                    List<Alliance> alliances = ctx.Alliances.Where(a => a.RALVIDOREventId == RALVIDOREventId).ToList();

                    returnValue.Sublevel = sublevelInfo.Item1;
                    returnValue.MaxMatches = sublevelInfo.Item2;
                    returnValue.InTiebreakers = sublevelInfo.Item3;
                    returnValue.WinsLossesAreRelevant = sublevelInfo.Item6;
                    returnValue.PlayoffTeams = stations.Select(s =>
                    {
                        // Every station team must appear exactly once among the event's
                        // participants; Single throws otherwise.
                        ParticipantView participant = participants.Single(p => p.RALVIDORTeamId == s.RALVIDORTeamId);
                        Alliance alliance = alliances.SingleOrDefault(a => a.AllianceNumber == participant.AllianceNumber);
                        return new AudiencePlayoffTeam
                        {
                            Station = s.Station,
                            Alliance = s.Alliance,
                            TeamNumber = participant.TeamNumber,
                            TeamNameShort = participant.TeamNameShort,
                            AllianceNumber = participant.AllianceNumber ?? 0,
                            WinsCurrentSublevel = alliance == null ? 0 : new[] { alliance.OFWins, alliance.QFWins, alliance.SFWins, alliance.FinalsWins }[(int)sublevelInfo.Item1],
                            AllianceCardCarryStatus = alliance?.CardCarryPlayoff ?? CardStatusType.None,
                            ParticipantType = participant.AllianceParticipantType ?? AllianceParticipantType.None
                        };
                    }).ToList();
                }
                else
                {
                    // All rankings for the event are loaded once and searched in memory for each
                    // station.
                    List<TeamRanking> rankings = ctx.TeamRankings.Where(r => r.RALVIDOREventId == RALVIDOREventId).ToList();

                    // Wins and losses are shown only for qualification matches; every other
                    // non-playoff level reports false.
                    returnValue.WinsLossesAreRelevant = tourneyLevelParam == TournamentLevel.Qualification;
                    returnValue.RegularTeams = stations.Select(s =>
                    {
                        ParticipantView participant = participants.Single(p => p.RALVIDORTeamId == s.RALVIDORTeamId);
                        TeamRanking ranking = rankings.SingleOrDefault(r => r.RALVIDORTeamId == s.RALVIDORTeamId);
                        return new AudienceRegularTeam
                        {
                            Station = s.Station,
                            Alliance = s.Alliance,
                            TeamNumber = participant.TeamNumber,
                            TeamNameShort = participant.TeamNameShort,
                            IsSurrogate = s.IsSurrogate,
                            TeamQualRank = ranking?.Ranking ?? 0,
                            QualRankChanged = ranking == null ? (bool?)null : ranking.RankChange != RankingChangeType.NoChange,
                            QualCardCarryStatus = participant.CardCarryQualification ?? CardStatusType.None
                        };
                    }).ToList();
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns the highest single-alliance score of the event's qualification and playoff
        /// matches, excluding any match whose number equals matchNumberParam at either level.
        /// </summary>
        public int GetEventHighScore(int matchNumberParam)
        {
            int returnValue = 0;

            try
            {
                using (IFRCDbEventContext ctx = eventContextFactory.Invoke())
                {
                    // The filtering runs in the database, while grouping and Max run in memory
                    // after AsEnumerable. Each schedule detail keeps only its latest play, and the
                    // higher of its two scores counts. For example, a match replayed with play 1
                    // at Red 40 / Blue 30 and play 2 at Red 20 / Blue 50 contributes 50.
                    returnValue = ctx.Matches.Include(x => x.ScheduleDetail)
                        .Where(x => (x.ScheduleDetail.TournamentLevel == TournamentLevel.Qualification || 
                                     x.ScheduleDetail.TournamentLevel == TournamentLevel.Playoff) &&
                                    x.ScheduleDetail.MatchNumber != matchNumberParam &&
                                    x.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId).AsEnumerable()
                        .GroupBy(x => x.RALVIDORScheduleDetailId)
                        .Select(y => y.OrderByDescending(x => x.PlayNumber).FirstOrDefault())
                        .Max(x => x.RedScore > x.BlueScore ? x.RedScore : x.BlueScore);
                }
            }
            catch (Exception ex)
            {
                // A failure, including Max on an empty set when no match qualifies, leaves the
                // result at 0.
                logger.LogError("Error on GetEventHighScore", ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Returns the latest play of one match in the active event, with its schedule detail and
        /// station statuses loaded.
        /// </summary>
        public Match GetMatch(TournamentLevel levelParam, int matchNumberParam)
        {
            Match returnValue = null;

            try
            {
                using (IFRCDbEventContext ctx = eventContextFactory.Invoke())
                {
                    // Ordering by descending play number makes First pick the most recent replay.
                    // When no match exists, First throws, and the catch below turns that into a
                    // null return.
                    returnValue = ctx.Matches.Include(x => x.ScheduleDetail).Include(x => x.StationStatuses).Where(x => x.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId && x.ScheduleDetail.TournamentLevel == levelParam && x.ScheduleDetail.MatchNumber == matchNumberParam).OrderByDescending(x => x.PlayNumber).First();
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetMatch", ex);
            }

            return returnValue;
        }
    }
}
