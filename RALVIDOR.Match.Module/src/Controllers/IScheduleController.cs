/*
 * Controller contract for the schedule: load it, with a force flag, update it, and compute ranks
 * per match or per event id, plus eliminations.
 */
using RALVIDOR.Contract;
using RALVIDOR.Match.Module.Views;

namespace RALVIDOR.Match.Module.Controllers
{
    public interface IScheduleController : IController
    {
        IScheduleView View
        {
            get;
            set;
        }

        void LoadCurrentSchedule(bool force);

        void UpdateSchedule();

        void CalculateRank(MatchInfo match);

        void CalculateAllRanks(int eventId);

        void CalculateElimination(MatchInfo match);
    }
}
