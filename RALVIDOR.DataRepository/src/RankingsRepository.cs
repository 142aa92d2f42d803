/*
 * Reads and writes the per-event team ranking, alliance and district ranking tables through
 * short-lived event database contexts, each created from the injected factory and disposed within
 * a single method call. The read methods mostly return null or an empty list when there is nothing
 * to return, and some log and swallow database errors. The write methods that change several rows
 * open a transaction, mark or edit entities, save, then commit, and on any error roll back and
 * rethrow so callers see the failure. The event id for new rows, the playoff size and the demo
 * team list come from the system repository, so they follow whichever event it reports as
 * currently active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Microsoft.Extensions.Logging;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using RALVIDOR.Common.Contract.Models;
using RALVIDOR.Base;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel;
using RALVIDOR.DataModel.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.ViewsV1;

namespace RALVIDOR.DataRepository
{
    /// <summary>
    /// Every method opens its own context, so no tracked entities or state carry over between
    /// calls; entities passed into the update methods are attached to a fresh context each time.
    /// </summary>
    public class RankingsRepository : EventBaseRepository, IRankingsRepository
    {
        public RankingsRepository(ISystemBaseRepository systemRepositoryParam,
            Func<IFRCDbSystemContext> systemContextFactoryParam,
            Func<IFRCDbEventContext> eventContextFactoryParam,
            ILifetimeScope scopeParam,
            ILogger<RankingsRepository> loggerParam)
            : base(systemRepositoryParam, systemContextFactoryParam, eventContextFactoryParam, scopeParam, loggerParam)
        {
        }

        /// <summary>
        /// Returns the team id of every row in the team rankings table, or null if the query
        /// throws; the error is logged, not rethrown.
        /// </summary>
        public Guid[] GetRALVIDORTeamIdsWithRankingRecord()
        {
            Guid[] returnValue = null;

            try
            {
                using (var context = eventContextFactory.Invoke())
                {
                    returnValue = context.TeamRankings.Select(x => x.RALVIDORTeamId).ToArray();
                }
            }
            catch (Exception exc)
            {
                logger.LogError("Error on GetRankedRALVIDORTeamIds", exc);
            }

            return returnValue;
        }

        /// <summary>
        /// Loads every team ranking row, wraps each in a TeamRankingForSort and orders them for
        /// ranking. A failed read is logged and yields null, while an empty table yields an empty
        /// list, so callers can tell the two apart.
        /// </summary>
        public List<TeamRankingForSort> GetTeamsSortedAndRanked()
        {
            List<TeamRankingForSort> returnValue = null;

            TeamRanking[] teams = null;
            List<TeamRankingForSort> tempList = new List<TeamRankingForSort>();

            try
            {
                using (var context = eventContextFactory.Invoke())
                {
                    teams = context.TeamRankings.ToArray();
                }
            }
            catch (Exception exc)
            {
                logger.LogError("Error on GetTeamsForRanking", exc);
            }

            // teams stays null only when the read above threw, so the sort is skipped and null is
            // returned.
            if (teams != null)
            {
                foreach (TeamRanking teamRow in teams)
                {
                    tempList.Add(new TeamRankingForSort(teamRow));
                }

                // Highest values come first on each of the six sort keys in turn; a later key is
                // consulted only when all earlier keys tie, and RandomSortValue breaks any tie
                // that remains on all six.
                returnValue = tempList.OrderByDescending(x => x.SortOrder1).ThenByDescending(x => x.SortOrder2).ThenByDescending(x => x.SortOrder3)
                                                                            .ThenByDescending(x => x.SortOrder4).ThenByDescending(x => x.SortOrder5).ThenByDescending(x => x.SortOrder6)
                                                                            .ThenByDescending(x => x.RandomSortValue).ToList();
            }

            return returnValue;
        }

        /// <summary>
        /// Finds the ranking row for the team, creating and saving an empty one tied to the active
        /// event if none exists, and pairs it with the team's event participant row. Any exception,
        /// including a missing or duplicated participant, is logged and null is returned.
        /// </summary>
        public Tuple<EventParticipant, TeamRanking> GetEventParticipantAndTeamRanking(Guid teamIdParam)
        {
            Tuple<EventParticipant, TeamRanking> returnTuple = null;

            try
            {
                using (var context = eventContextFactory.Invoke())
                {
                    TeamRanking dbTeamRankingRecord = context.TeamRankings.SingleOrDefault(x => x.RALVIDORTeamId == teamIdParam);

                    // A team with no ranking row yet gets one on first request, so later calls for
                    // the same team find it.
                    if (dbTeamRankingRecord == null)
                    {
                        dbTeamRankingRecord = new TeamRanking()
                        {
                            RALVIDORTeamId = teamIdParam,
                            RALVIDOREventId = systemRepository.CurrentlyActiveRALVIDOREventId,
                            CreatedOn = DateTime.UtcNow,
                            ModifiedOn = DateTime.UtcNow,
                            CreatedBy = "RankingRepo GetEventParticipantAndTeamRanking"
                        };

                        context.TeamRankings.Add(dbTeamRankingRecord);
                        // The new row is saved at once, before the participant lookup below, so it
                        // stays in the table even if that lookup then throws and the method
                        // returns null.
                        context.SaveChanges();
                    }

                    // Single throws unless exactly one participant row matches the team; the catch
                    // below turns that into a null result.
                    returnTuple = new Tuple<EventParticipant, TeamRanking>(context.EventParticipants.Single(x => x.RALVIDORTeamId == teamIdParam), dbTeamRankingRecord);
                }
            }
            catch (Exception exc)
            {
                logger.LogError("Error in GetEventParticipantAndTeamRanking", exc);
            }

            return returnTuple;
        }

        /// <summary>
        /// Writes back every supplied ranking in one transaction: either all rows are saved or none
        /// are. Marking an entity Modified makes EF Core update every mapped column, not just
        /// changed ones, so each object must carry its full current values.
        /// </summary>
        public void UpdateTeamRankings(TeamRankingForSort[] teamRankingsParam)
        {
            using (var context = eventContextFactory.Invoke())
            {
                using (IDbContextTransaction transaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        foreach (var teamRow in teamRankingsParam)
                        {
                            context.Entry(teamRow).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                        }

                        // An empty array saves nothing and the transaction commits with no
                        // changes.
                        context.SaveChanges();

                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        // Rollback undoes any partial save before the exception goes back to the
                        // caller unchanged.
                        transaction.Rollback();

                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Saves the participant and ranking pair as a unit, typically the pair returned by
        /// GetEventParticipantAndTeamRanking after the caller has edited it. Both entities are
        /// written in full, and a failure on either rolls back both.
        /// </summary>
        public void UpdateEventParticipantAndTeamRanking(Tuple<EventParticipant, TeamRanking> tupleParam)
        {
            using (var context = eventContextFactory.Invoke())
            {
                using (IDbContextTransaction transaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        context.Entry(tupleParam.Item1).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                        context.Entry(tupleParam.Item2).State = Microsoft.EntityFrameworkCore.EntityState.Modified;

                        context.SaveChanges();

                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        transaction.Rollback();

                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Writes every supplied alliance row in full inside one transaction; any failure rolls all
        /// of them back and rethrows.
        /// </summary>
        public void UpdateAllianceRankings(Alliance[] allianceRankingsParam)
        {
            using (var context = eventContextFactory.Invoke())
            {
                using (IDbContextTransaction transaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        foreach (var allianceRow in allianceRankingsParam)
                        {
                            context.Entry(allianceRow).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                        }

                        context.SaveChanges();

                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        transaction.Rollback();

                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Returns district ranking rows ordered by event district rank, lowest number first,
        /// optionally limited to one team. With no team id all rows are returned; an unknown id
        /// gives an empty list.
        /// </summary>
        public List<DistrictRankingEvent> GetEventDistrictRankings(Guid? RALVIDORTeamId = null)
        {
            List<DistrictRankingEvent> returnList = new List<DistrictRankingEvent>();

            using (var context = eventContextFactory.Invoke())
            {
                IQueryable<DistrictRankingEvent> query = context.DistrictRankingEvents.OrderBy(x => x.EventDistrictRank);

                if (RALVIDORTeamId.HasValue)
                {
                    // The filter is composed onto the ordered query before it runs, so the
                    // database still applies the ordering.
                    query = query.Where(x => x.RALVIDORTeamId == RALVIDORTeamId.Value);
                }

                returnList = query.ToList();
            }

            return returnList;
        }

        /// <summary>
        /// Projects each award assignment view row for the team into a district ranking award
        /// model; a team with no awards gets an empty list.
        /// </summary>
        public List<DistrictRankingAwardAssignmentModel> GetAwardsAssignmentsForDistrictRanking(Guid RALVIDORTeamId)
        {
            List<DistrictRankingAwardAssignmentModel> returnValues = new List<DistrictRankingAwardAssignmentModel>();

            using (var context = eventContextFactory.Invoke())
            {
                foreach (AwardAssignmentView award in context.AwardAssignmentsView.Where(x => x.RALVIDORTeamId == RALVIDORTeamId))
                {
                    returnValues.Add(new DistrictRankingAwardAssignmentModel()
                    {
                        RALVIDORAwardId = award.RALVIDORAwardId,
                        AwardName = award.Description,
                        AwardType = award.AwardType,
                        CultureType = award.CultureType,
                        IsPublic = award.IsPublic
                    });
                }
            }

            return returnValues;
        }

        /// <summary>
        /// Public entry point for one team's own matches; passing no alliance number makes the
        /// private overload select matches by the team's station.
        /// </summary>
        public List<DistrictRankingMatchModel> GetTeamMatchesScheduledAndPlayed(Guid RALVIDORTeamId, bool includeQual, bool includePlayoff)
        {
            return GetTeamMatchesScheduledAndPlayed(RALVIDORTeamId, null, includeQual, includePlayoff);
        }

        /// <summary>
        /// Returns the playoff matches of the alliance the team belongs to. When the team has no
        /// participant row or no alliance number, an empty list is returned without querying the
        /// schedule.
        /// </summary>
        public List<DistrictRankingMatchModel> GetAllianceMatchesScheduledAndPlayed(Guid RALVIDORTeamId)
        {
            int? allianceNumber = 0;

            using (var context = eventContextFactory.Invoke())
            {
                // SingleOrDefault throws if the team has more than one participant row; the
                // null-conditional yields null when it has none.
                allianceNumber = context.EventParticipants.SingleOrDefault(x => x.RALVIDORTeamId == RALVIDORTeamId)?.AllianceNumber;
            }

            if (allianceNumber.HasValue)
            {
                // Qualification matches are excluded and playoff matches included, since alliances
                // play together only in the playoffs.
                return GetTeamMatchesScheduledAndPlayed(RALVIDORTeamId, allianceNumber.Value, false, true);
            }
            else
            {
                return new List<DistrictRankingMatchModel>();
            }
        }

        /// <summary>
        /// Builds one match model per scheduled match at the requested tournament levels, filling
        /// score, surrogate, disqualification and card data from the latest play when one exists.
        /// If both include flags are false, the level list is empty and no schedule rows match,
        /// giving an empty list.
        /// </summary>
        private List<DistrictRankingMatchModel> GetTeamMatchesScheduledAndPlayed(Guid RALVIDORTeamId, int? allianceNumber, bool includeQual, bool includePlayoff)
        {
            List<DistrictRankingMatchModel> returnValues = new List<DistrictRankingMatchModel>();

            // Read once before the loop; it is needed to work out each playoff match's sublevel
            // from its match number.
            PlayoffSizeTypes playoffSize = systemRepository.CurrentlyActiveNumberOfAlliances;

            using (var context = eventContextFactory.Invoke())
            {
                List<TournamentLevel> targetLevels = new List<TournamentLevel>();

                if (includeQual)
                {
                    targetLevels.Add(TournamentLevel.Qualification);
                }

                if (includePlayoff)
                {
                    targetLevels.Add(TournamentLevel.Playoff);
                }

                // Eager-loads plays with their station statuses, and stations with their
                // participants, because the loop below reads all of them after the query has run.
                IQueryable<ScheduleDetail> scheduleDetailQuery = context.ScheduleDetails.Include(x => x.Matches).ThenInclude(x => x.StationStatuses)
                                                                                        .Include(x => x.Stations).ThenInclude(x => x.EventParticipant)
                                                                                        .Where(x => targetLevels.Contains(x.TournamentLevel))
                                                                                        .Where(x => x.StartTime != null); ;

                if (!allianceNumber.HasValue)
                {
                    // Team mode: a match qualifies only if the team itself holds one of its
                    // stations.
                    scheduleDetailQuery = scheduleDetailQuery.Where(x => x.Stations.Any(y => y.RALVIDORTeamId == RALVIDORTeamId));
                }
                else
                {
                    // Alliance mode: a match qualifies if any station belongs to a participant in
                    // that alliance, so a partner's match the team sat out is included too, and
                    // TeamPlayedInMatch below is false for it.
                    scheduleDetailQuery = scheduleDetailQuery.Where(y => y.Stations.Any(z => z.EventParticipant.AllianceNumber == allianceNumber));
                }

                // AsEnumerable moves the grouping into memory; grouping by schedule detail id
                // keeps a single entry per scheduled match, and the first record of each group is
                // the one used.
                var scheduleDetailQueryGrouped = scheduleDetailQuery.AsEnumerable().GroupBy(x => x.RALVIDORScheduleDetailId);

                foreach (var group in scheduleDetailQueryGrouped)
                {
                    ScheduleDetail firstRecord = group.FirstOrDefault();

                    if (firstRecord != null)
                    {
                        DistrictRankingMatchModel toAdd = new DistrictRankingMatchModel()
                        {
                            TeamPlayedInMatch = firstRecord.Stations.Any(y => y.RALVIDORTeamId == RALVIDORTeamId),
                            Level = firstRecord.TournamentLevel,
                            PlayoffSublevel = (firstRecord.TournamentLevel != TournamentLevel.Playoff ? null : (PlayoffSublevel?)RALVIDORStaticValues.WLTGame_MatchNumberAndPlayoffInfoToCurrentSublevelTiebreaksMaxMatches(playoffSize, firstRecord.MatchNumber).Item1),
                            MatchNumber = firstRecord.MatchNumber,
                            StartTime = firstRecord.StartTime
                        };

                        // Null when the team holds no station in this match, as happens for
                        // partner matches in alliance mode.
                        toAdd.Alliance = firstRecord.Stations.SingleOrDefault(x => x.RALVIDORTeamId == RALVIDORTeamId)?.Alliance;

                        // A match can have several plays; the highest PlayNumber is taken as the
                        // latest, and its results are reported.
                        Match latestPlay = group.FirstOrDefault().Matches.OrderByDescending(x => x.PlayNumber).FirstOrDefault();

                        // Without any play yet, the model keeps only its schedule fields, so
                        // unplayed matches still appear with no match id or scores.
                        if (latestPlay != null)
                        {
                            toAdd.RALVIDORMatchId = latestPlay.RALVIDORMatchId;
                            // Any missing station or status row for the team falls back to false
                            // here and to a null card below, rather than throwing.
                            toAdd.IsSurrogate = (latestPlay.ScheduleDetail.Stations.SingleOrDefault(x => x.RALVIDORTeamId == RALVIDORTeamId)?.IsSurrogate ?? false);
                            toAdd.IsDQ = (latestPlay.StationStatuses.SingleOrDefault(x => x.RALVIDORTeamId == RALVIDORTeamId)?.Disqualified ?? false);
                            toAdd.Card = (latestPlay.StationStatuses.SingleOrDefault(x => x.RALVIDORTeamId == RALVIDORTeamId)?.CardEffective);
                            toAdd.ScoreRed = latestPlay.RedScore;
                            toAdd.ScoreBlue = latestPlay.BlueScore;
                        }

                        returnValues.Add(toAdd);
                    }
                }
            }

            return returnValues;
        }

        /// <summary>
        /// Sets one district point category for each listed team, inside one transaction. Item1 of
        /// each tuple is the team id and Item2 is the points value; for example, QualPoints with
        /// (teamA, 12) sets teamA's EventQualPoints to 12 and leaves its other point fields as they
        /// were.
        /// </summary>
        public void UpdateDistrictRankingEventElement(DistrictRankingElementTypes elementToUpdate, List<Tuple<Guid, int>> toUpdate)
        {
            using (var context = eventContextFactory.Invoke())
            {
                using (IDbContextTransaction transaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        // Demo teams are fetched once per call and skipped in the loop, so they
                        // never get district ranking rows or points.
                        List<Guid> demoTeamIds = systemRepository.GetDemoTeams().Select(x => x.RALVIDORTeamId).ToList();

                        foreach (Tuple<Guid, int> teamQual in toUpdate)
                        {
                            if (!demoTeamIds.Contains(teamQual.Item1))
                            {
                                DistrictRankingEvent targetRecord = context.DistrictRankingEvents.SingleOrDefault(x => x.RALVIDORTeamId == teamQual.Item1);

                                if (targetRecord == null)
                                {
                                    // A team without a row gets a new one with every point, rank
                                    // and high score at zero, so only the category being set
                                    // differs from zero.
                                    targetRecord = GetEmptyDistrictRankingEventRecord(teamQual.Item1);

                                    // There is no default case: an element type not listed leaves
                                    // all points unchanged, though the modified stamp is still
                                    // set.
                                    switch (elementToUpdate)
                                    {
                                        case DistrictRankingElementTypes.QualPoints:
                                            targetRecord.EventQualPoints = teamQual.Item2;
                                            break;

                                        case DistrictRankingElementTypes.AlliancePoints:
                                            targetRecord.EventAlliancePoints = teamQual.Item2;
                                            break;

                                        case DistrictRankingElementTypes.PlayoffPoints:
                                            targetRecord.EventPlayoffPoints = teamQual.Item2;
                                            break;

                                        case DistrictRankingElementTypes.AwardPoints:
                                            targetRecord.EventAwardPoints = teamQual.Item2;
                                            break;
                                    }

                                    targetRecord.ModifiedOn = DateTime.UtcNow;
                                    targetRecord.ModifiedBy = "RankingsRepo UpdateDistrictRankingEventElement";

                                    // Added rows and edits to tracked rows are all saved together
                                    // by the single SaveChanges below.
                                    context.DistrictRankingEvents.Add(targetRecord);
                                }
                                else
                                {
                                    // Editing the tracked entity is enough; SaveChanges detects
                                    // the change without an explicit state change.
                                    switch (elementToUpdate)
                                    {
                                        case DistrictRankingElementTypes.QualPoints:
                                            targetRecord.EventQualPoints = teamQual.Item2;
                                            break;

                                        case DistrictRankingElementTypes.AlliancePoints:
                                            targetRecord.EventAlliancePoints = teamQual.Item2;
                                            break;

                                        case DistrictRankingElementTypes.PlayoffPoints:
                                            targetRecord.EventPlayoffPoints = teamQual.Item2;
                                            break;

                                        case DistrictRankingElementTypes.AwardPoints:
                                            targetRecord.EventAwardPoints = teamQual.Item2;
                                            break;
                                    }

                                    targetRecord.ModifiedOn = DateTime.UtcNow;
                                    targetRecord.ModifiedBy = "RankingsRepo UpdateDistrictRankingEventElement";
                                }
                            }
                        }

                        context.SaveChanges();

                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        transaction.Rollback();

                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Sets district rank (Item2) and total points (Item3) for each team id (Item1) in one
        /// transaction. Unlike the per-element update, teams without an existing row are skipped
        /// rather than created, so that update must run first for a team to be ranked here.
        /// </summary>
        public void UpdateDistrictRankingTotalPointsRank(List<Tuple<Guid, int, int>> toUpdate)
        {
            using (var context = eventContextFactory.Invoke())
            {
                using (IDbContextTransaction transaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        foreach (Tuple<Guid, int, int> teamRankTotal in toUpdate)
                        {
                            DistrictRankingEvent targetRecord = context.DistrictRankingEvents.SingleOrDefault(x => x.RALVIDORTeamId == teamRankTotal.Item1);

                            if (targetRecord != null)
                            {
                                targetRecord.EventDistrictRank = teamRankTotal.Item2;
                                targetRecord.EventTotalPoints = teamRankTotal.Item3;
                                targetRecord.ModifiedOn = DateTime.UtcNow;
                                targetRecord.ModifiedBy = "RankingsRepo UpdateDistrictRankingTotalPointsRank";
                            }
                        }

                        context.SaveChanges();

                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        transaction.Rollback();

                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the team's three top match scores on its district ranking row, without a
        /// transaction since only one row is touched. If the team has no row, nothing is changed
        /// and SaveChanges has nothing to write.
        /// </summary>
        public void UpdateDistrictRankingHighMatchScores(Guid RALVIDORTeamId, int highScoreOne, int highScoreTwo, int highScoreThree)
        {
            using (var context = eventContextFactory.Invoke())
            {
                DistrictRankingEvent targetRecord = context.DistrictRankingEvents.SingleOrDefault(x => x.RALVIDORTeamId == RALVIDORTeamId);

                if (targetRecord != null)
                {
                    targetRecord.TeamMatchHighScore1 = highScoreOne;
                    targetRecord.TeamMatchHighScore2 = highScoreTwo;
                    targetRecord.TeamMatchHighScore3 = highScoreThree;
                    targetRecord.ModifiedOn = DateTime.UtcNow;
                    targetRecord.ModifiedBy = "RankingsRepo UpdateDistrictRankingHighMatchScores";
                }

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Builds an unsaved district ranking row for the team under the active event, with every
        /// numeric field at zero and both timestamps set to the current UTC time; the caller sets
        /// the field it needs and adds the row to its context.
        /// </summary>
        private DistrictRankingEvent GetEmptyDistrictRankingEventRecord(Guid RALVIDORTeamId)
        {
            return new DistrictRankingEvent()
            {
                RALVIDORTeamId = RALVIDORTeamId,
                RALVIDOREventId = systemRepository.CurrentlyActiveRALVIDOREventId,
                EventDistrictRank = 0,
                TeamMatchHighScore1 = 0,
                TeamMatchHighScore2 = 0,
                TeamMatchHighScore3 = 0,
                EventTotalPoints = 0,
                EventQualPoints = 0,
                EventAlliancePoints = 0,
                EventPlayoffPoints = 0,
                EventAwardPoints = 0,
                CreatedOn = DateTime.UtcNow,
                ModifiedOn = DateTime.UtcNow,
                CreatedBy = "RankingsRepo InsertDistrictRankingEventRecord"
            };
        }
    }
}
