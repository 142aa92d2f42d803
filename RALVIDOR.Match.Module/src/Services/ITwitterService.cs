/*
 * Contract with an initialize call and a call that sends a MatchInfo.
 */
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    public interface ITwitterService
    {
        void Inititalize();

        void SendMatch(MatchInfo match);
    }
}
