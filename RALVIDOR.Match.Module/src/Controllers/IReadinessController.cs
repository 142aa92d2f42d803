/*
 * Controller contract for readiness checks: a read-only IReadinessView and one parameterless void
 * method per test, covering lights, signs, controllers, connectivity, network security and PLC
 * scoring.
 */
using RALVIDOR.Match.Module.Views;

namespace RALVIDOR.Match.Module.Controllers
{
    public interface IReadinessController : IController
    {
        IReadinessView View
        {
            get;
        }

        void TestTeamLights();

        void TestTeamSigns();

        void ControllersTest();

        void AudienceConnectivityTest();

        void PitConnectivityTest();

        void FTPConnectivityTest();

        void InternetConnectivityTest();

        void NetworkSecurityTest();

        void EngServierConnectivityTest();

        void PLCScoringTest();
    }
}
