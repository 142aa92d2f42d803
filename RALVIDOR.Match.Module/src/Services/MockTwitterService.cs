using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    /// <summary>
    /// ITwitterService implementation whose initialization and match posting do nothing.
    /// </summary>
    public class MockTwitterService : ITwitterService
    {
        /// <summary>
        /// Inititalizes the Twitter Service
        /// </summary>
        public void Inititalize()
        {
        }

        /// <summary>
        /// Sends a message to indicate a match was just posted
        /// </summary>
        /// <param name="match">The match.</param>
        public void SendMatch(MatchInfo match)
        {
        }
    }
}
