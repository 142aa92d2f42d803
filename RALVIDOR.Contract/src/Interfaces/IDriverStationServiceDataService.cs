/*
 * Service-layer contract for driver station persistence: storing a match's station logs and
 * recording a team's WPA key status.
 */
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IDriverStationServiceDataService : IEventBaseDataService
    {
        void UpdateMatchStationLogs(Guid matchIdParam, IMatchStationLogData[] logParams);

        void UpdateWPAKeyStatus(int teamNumberParam, WPAKeyStatusType statusParam);
    }
}
