// Stand-in for the team number signs' WCF service (ITeamSignService): nothing in this code hosts it and the signs
// can't be had here. No sign is detected (an empty list); settings and writes are accepted and logged at Debug
// level, and nothing is sent anywhere.
using System.Collections.Generic;
using System.ServiceModel;
using Microsoft.Extensions.Logging;
using RALVIDOR.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.FieldDevices
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class TeamSignServiceStandIn : ITeamSignService
    {
        private readonly ILogger logger;

        public TeamSignServiceStandIn(ILogger<TeamSignServiceStandIn> loggerParam)
        {
            logger = loggerParam;
        }

        private void Accepted(string step, object value) => logger.LogDebug($"Team sign {step} {value} accepted; the team signs can't be had here");

        public IDriverStationConfig[] DriverStations { set => Accepted(nameof(DriverStations), value?.Length); }
        public IDriverStationConfig DriverStation { set => Accepted(nameof(DriverStation), value?.TeamNumber); }
        public TeamSignModeType Mode { set => Accepted(nameof(Mode), value); }

        public List<TeamSignID> GetTeamSignList(bool forceDetect = false) => new List<TeamSignID>();

        public void WriteTeamSignValuesDirect(TeamSignModeType mode_param, List<(TeamSignID id, int teamNumber)> teamSignInfo_param) => Accepted(nameof(WriteTeamSignValuesDirect), $"{mode_param} ({teamSignInfo_param?.Count} signs)");
        public void SetTeamSignID(TeamSignID teamSign, TeamSignType teamSignRole) => Accepted(nameof(SetTeamSignID), teamSignRole);
    }
}
