/*
 * Reads scored matches of an event from a database context and turns them into score detail
 * models. Each method opens its own context from the factory and disposes it before returning, so
 * no context is shared between calls. Both methods load schedule rows with their matches, take the
 * play with the highest play number as the match's result, and report it only once the scorekeeper
 * commit time is set. One method returns a single match; the other returns a filtered, paged list
 * together with a last-modified time.
 */
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Common.Contract.Models;
using RALVIDOR.DataContext.Interfaces;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.DataRepository
{
    public class GenericScoreDetailRepository : IGenericScoreDetailsRepository
    {
        protected ILogger logger;
        protected Func<IFRCDbEventContext> eventContextFactory;

        public GenericScoreDetailRepository(Func<IFRCDbEventContext> contextFactoryParam, ILogger<GenericScoreDetailRepository> loggerParam)
        {
            logger = loggerParam;
            eventContextFactory = contextFactoryParam;
        }

        public GenericScoreDetailModel GetScoreDetailWeb(int season, Guid RALVIDOREventId, Common.Base.Enums.TournamentLevel tourneyLevel, int matchNumber)
        {
            GenericScoreDetailModel dto = null;
            using (var context = eventContextFactory())
            {
                // SingleOrDefault gives null when nothing matches and throws when more than one
                // schedule row has this event, match number and level.
                var schedule = context.ScheduleDetails.Include(m => m.Matches).SingleOrDefault(x => x.RALVIDOREventId == RALVIDOREventId && x.MatchNumber == matchNumber && x.TournamentLevel == tourneyLevel);
                // The highest play number wins, so a match played as plays 1 and 2 reports play 2;
                // a null schedule yields a null match.
                var match = schedule?.Matches.OrderByDescending(m => m.PlayNumber).FirstOrDefault();

                // Both the score-details check and the commit-time check must pass; otherwise dto
                // stays null.
                if (match?.ScoreDetails != null)
                {
                    if (match.ScoreKeeperCommitTime.HasValue)
                    {
                        dto = new GenericScoreDetailModel()
                        {
                            matchNumber = schedule.MatchNumber,
                            matchLevel = schedule.TournamentLevel,
                            redScore = match.RedScore,
                            blueScore = match.BlueScore,
                            redPenalty = match.RedPenalty,
                            bluePenalty = match.BluePenalty,
                            redAutoScore = match.RedAutoScore,
                            blueAutoScore = match.BlueAutoScore,
                            scoreDetails = match.ScoreDetails
                        };
                    }
                }
            }

            return dto;
        }

        /// <summary>
        /// The latest committed play of each scheduled match of the level, by match number.
        /// lastModified is the newest change among them; nothing newer than ifModifiedSince gives
        /// an empty list, and onlyModifiedSince keeps only the matches changed after it.
        /// </summary>
        public List<GenericScoreDetailModel> GetScoreDetailsApi(out DateTime? lastModified, DateTime? ifModifiedSince, DateTime? onlyModifiedSince, int season, Guid RALVIDOREventId, Common.Base.Enums.TournamentLevel tourneyLevel, Guid? RALVIDORTeamId, int? matchNumber, int? start, int? end)
        {
            using (var context = eventContextFactory())
            {
                // The team filter is a Stations subquery that keeps only schedules where that team
                // has a station; the rows are loaded ordered by match number before the in-memory
                // steps below.
                var schedules = context.ScheduleDetails.Include(m => m.Matches)
                    .Where(x => x.RALVIDOREventId == RALVIDOREventId && x.TournamentLevel == tourneyLevel && (matchNumber == null || x.MatchNumber == matchNumber)
                        && (RALVIDORTeamId == null || context.Stations.Any(st => st.RALVIDORScheduleDetailId == x.RALVIDORScheduleDetailId && st.RALVIDORTeamId == RALVIDORTeamId)))
                    .OrderBy(x => x.MatchNumber).ToList();
                // Only the latest play is checked, so a match whose latest play is uncommitted is
                // dropped even if an earlier play was committed.
                var plays = schedules.Select(x => new { schedule = x, match = x.Matches.OrderByDescending(m => m.PlayNumber).FirstOrDefault() })
                    .Where(x => x.match != null && x.match.ScoreKeeperCommitTime.HasValue).ToList();

                // lastModified is assigned before the early return, so the out value is set on
                // every path.
                lastModified = plays.Any() ? plays.Max(x => x.match.ModifiedOn) : (DateTime?)null;
                // For example, with a newest change at 10:00, an ifModifiedSince of 10:00 or later
                // gives an empty list, as does having no committed plays.
                if (ifModifiedSince != null && (lastModified == null || lastModified <= ifModifiedSince))
                {
                    return new List<GenericScoreDetailModel>();
                }

                // The onlyModifiedSince filter runs before Skip and Take, so start counts only the
                // rows that remain; start 2 and end 5 skip two rows and keep at most five.
                return plays.Where(x => onlyModifiedSince == null || x.match.ModifiedOn > onlyModifiedSince)
                    .Skip(start ?? 0).Take(end ?? int.MaxValue)
                    .Select(x => new GenericScoreDetailModel()
                    {
                        matchNumber = x.schedule.MatchNumber,
                        matchLevel = x.schedule.TournamentLevel,
                        redScore = x.match.RedScore,
                        blueScore = x.match.BlueScore,
                        redPenalty = x.match.RedPenalty,
                        bluePenalty = x.match.BluePenalty,
                        redAutoScore = x.match.RedAutoScore,
                        blueAutoScore = x.match.BlueAutoScore,
                        scoreDetails = x.match.ScoreDetails
                    }).ToList();
            }
        }
    }
}
