/*
 * Contract for network setup: initialization, per-match team assignment, external access by DHCP
 * or by static addressing, and a security test that returns a bool.
 */
namespace RALVIDOR.Infrastructure.Services
{
    public interface INetworkConfigService
    {
        void Initialize();

        /// <summary>
        /// Teams come in red 1 to 3, then blue 1 to 3, and each team id is followed by its own WEP
        /// key.
        /// </summary>
        void SetMatch(int redTeam1Id, string redTeam1WepKey,
                        int redTeam2Id, string redTeam2WepKey,
                        int redTeam3Id, string redTeam3WepKey,
                        int blueTeam1Id, string blueTeam1WepKey,
                        int blueTeam2Id, string blueTeam2WepKey,
                        int blueTeam3Id, string blueTeam3WepKey);

        void SetExternalAccessAsDHCP();

        void SetExternalAccessNoDHCP(string ip, string submask,
                                     string firstNameServer,
                                     string secondNameServer,
                                     string gateway);

        bool TestNetworkSecurity();
    }
}
