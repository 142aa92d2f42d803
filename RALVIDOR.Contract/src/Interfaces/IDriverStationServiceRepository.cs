/*
 * Repository counterpart of IDriverStationServiceDataService with the same two signatures, and
 * disposable through IEventBaseRepository.
 */
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IDriverStationServiceRepository : IEventBaseRepository
    {
        void UpdateMatchStationLogs(Guid matchIdParam, IMatchStationLogData[] logParams);
        void UpdateWPAKeyStatus(int teamNumberParam, WPAKeyStatusType statusParam);
    }
}
