/*
 * Stands in for the scoring controller interface. The six team port properties return the fixed
 * numbers 901 to 906 and ignore assignments. Inititalize and SendNewMatch do nothing.
 */
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    public class MockScoringControllerService : IScoringControllerInterface
    {
        #region IScoringControllerInterface Members
        public int RedTeam1Port
        {
            get { return 901; }
            set { }
        }

        public int RedTeam2Port
        {
            get { return 902; }
            set { }
        }

        public int RedTeam3Port
        {
            get { return 903; }
            set { }
        }

        public int BlueTeam1Port
        {
            get { return 904; }
            set { }
        }

        public int BlueTeam2Port
        {
            get { return 905; }
            set { }
        }

        public int BlueTeam3Port
        {
            get { return 906; }
            set { }
        }

        public void Inititalize()
        {
            
        }

        public void SendNewMatch(MatchInfo match)
        {
            
        }

        /// <summary>
        /// Always returns true whatever the alliance, station or team number, so every team id
        /// looks accepted.
        /// </summary>
        public bool SendTeamId(AllianceType alliance, StationType station, int teamId)
        {
            return true;
        }

        #endregion

    }
}
