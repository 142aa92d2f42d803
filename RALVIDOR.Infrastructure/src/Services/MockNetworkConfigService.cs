using RALVIDOR.Contract;

namespace RALVIDOR.Infrastructure.Services
{
    public class MockNetworkConfigService : INetworkConfigService
    {
        public void Initialize()
        {
        }

        public void SetMatch(int redTeam1Id, string redTeam1WepKey, int redTeam2Id, string redTeam2WepKey, int redTeam3Id, string redTeam3WepKey, int blueTeam1Id, string blueTeam1WepKey, int blueTeam2Id, string blueTeam2WepKey, int blueTeam3Id, string blueTeam3WepKey)
        {
            
        }

        public void SetStation(AllianceType alliance, StationType station, int teamId, string wepKey)
        {
            
        }

        public void SetExternalAccessAsDHCP()
        {
            
        }

        public void SetExternalAccessNoDHCP(string ip, string submask, string firstNameServer, string secondNameServer, string gateway)
        {
            
        }

        /// <summary>
        /// Callers checking for security hardware are always told it is present, so paths that need
        /// the real devices can still run.
        /// </summary>
        public bool TestNetworkSecurity()
        {
            return true;
        }
    }
}
