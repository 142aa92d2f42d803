/*
 * Forwards driver station writes (match station logs and WPA key status) to the repository. The
 * same repository is also passed to the event base class, together with the system repository,
 * lifetime scope and logger.
 */
using System;

using Microsoft.Extensions.Logging;

using Autofac;

using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;

using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.DataService
{
  public class DriverStationServiceLocalDataService : EventBaseLocalDataService, IDriverStationServiceDataService
  {
    /// <summary>
    /// A typed reference to the repository that is also given to the base class, kept so the
    /// station-specific update calls can reach it directly.
    /// </summary>
    private IDriverStationServiceRepository repository;

    public DriverStationServiceLocalDataService(ISystemBaseRepository systemRepositoryParam, IDriverStationServiceRepository repositoryParam, ILifetimeScope parentScopeParam, ILogger<DriverStationServiceLocalDataService> loggerParam) :
                                                base(systemRepositoryParam, repositoryParam, parentScopeParam, loggerParam)
    {
      repository = repositoryParam;
    }

    public void UpdateMatchStationLogs(Guid matchIdParam, IMatchStationLogData[] logParams)
    {
      repository.UpdateMatchStationLogs(matchIdParam, logParams);
    }

    public void UpdateWPAKeyStatus(int teamNumberParam, WPAKeyStatusType statusParam)
    {
      repository.UpdateWPAKeyStatus(teamNumberParam, statusParam);
    }
  }
}
