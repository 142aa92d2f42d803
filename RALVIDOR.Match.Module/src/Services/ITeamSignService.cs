/*
 * Contract for team signs: push a new match, refresh team numbers, and pass a timer in seconds.
 */
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    public interface ITeamSignService
    {
        void SendNewMatch(MatchInfo match);

        void RefreshTeamNumbers();

        void Timer(int seconds);
    }
}
