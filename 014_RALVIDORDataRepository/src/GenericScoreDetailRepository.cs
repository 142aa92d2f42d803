using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Common.Contract.Models;
using RALVIDOR.DataContext.Interfaces;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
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
            // A fresh context per call, disposed before returning.
            using (var context = eventContextFactory())
            {
                // SingleOrDefault throws if more than one schedule row matches event, match number
                // and level, so that triple must identify at most one schedule entry; none yields
                // null.
                var schedule = context.ScheduleDetails.Include(m => m.Matches).SingleOrDefault(x => x.RALVIDOREventId == RALVIDOREventId && x.MatchNumber == matchNumber && x.TournamentLevel == tourneyLevel);
                // Matches holds every play of this schedule slot; the highest PlayNumber is the
                // latest replay, so earlier plays are never reported.
                var match = schedule?.Matches.OrderByDescending(m => m.PlayNumber).FirstOrDefault();

                if (match?.ScoreDetails != null)
                {
                    // Only a score-keeper-committed play is returned; an uncommitted latest play
                    // yields null even when an older play was committed.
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
    }
}
