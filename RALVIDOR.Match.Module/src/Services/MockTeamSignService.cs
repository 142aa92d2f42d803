/*
 * Stands in for the team sign service; sending a match, refreshing team numbers and setting the
 * timer all do nothing.
 */
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    public class MockTeamSignService : ITeamSignService
    {
        #region ITeamSignService Members

        public void SendNewMatch(MatchInfo match)
        {
            
        }

        public void RefreshTeamNumbers()
        {
            
        }

        public void Timer(int seconds)
        {
            
        }

        #endregion
    }
}
