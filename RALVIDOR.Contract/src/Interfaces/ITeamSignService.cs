/*
 * WCF service contract for team signs. Callers push driver station configuration and a mode
 * through set-only operations, list signs, write values directly and assign a sign's role.
 * ServiceKnownType registers DriverStationConfig so it can travel where IDriverStationConfig is
 * declared.
 */
using RALVIDOR.Base.Enums;
using System.Collections.Generic;
using System.ServiceModel;

namespace RALVIDOR.Contract.Interfaces
{
    [ServiceContract]
    [ServiceKnownType(typeof(DriverStationConfig))]
    public interface ITeamSignService
    {
        /// <summary>
        /// The [OperationContract] attribute sits on each setter and these properties have no
        /// getters, so clients can send the values but cannot read them back through the contract.
        /// </summary>
        IDriverStationConfig[] DriverStations { [OperationContract] set; }

        IDriverStationConfig DriverStation { [OperationContract] set; }

        TeamSignModeType Mode { [OperationContract] set; }

        [OperationContract]
        List<TeamSignID> GetTeamSignList(bool forceDetect = false);

        /// <summary>
        /// Takes a mode plus a list of (sign id, team number) tuples, so several signs can be
        /// written in one call.
        /// </summary>
        [OperationContract]
        void WriteTeamSignValuesDirect(TeamSignModeType mode_param, List<(TeamSignID id, int teamNumber)> teamSignInfo_param);

        [OperationContract]
        void SetTeamSignID(TeamSignID teamSign, TeamSignType teamSignRole);
    }
}
