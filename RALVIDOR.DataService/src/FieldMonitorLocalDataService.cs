/*
 * Serves field monitor reads from the local repository. Each method passes its arguments straight
 * through and returns the repository's result unchanged, including the Owned wrappers, which
 * callers dispose to release what was resolved for them. The same repository instance is also
 * passed to the event base class.
 */
using System;
using System.Collections.Generic;

using Microsoft.Extensions.Logging;

using Autofac;
using Autofac.Features.OwnedInstances;

using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;

using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces.ViewItems;

namespace RALVIDOR.DataService
{
  public class FieldMonitorLocalDataService : EventBaseLocalDataService, IFieldMonitorDataService
  {
    /// <summary>
    /// Kept with its field monitor type so the query methods can call it; it is set once in the
    /// constructor.
    /// </summary>
    private IFieldMonitorRepository repository;

    public FieldMonitorLocalDataService(ISystemBaseRepository systemRepositoryParam, IFieldMonitorRepository repositoryParam, ILifetimeScope parentScopeParam, ILogger<FieldMonitorLocalDataService> loggerParam) :
                                                base(systemRepositoryParam, repositoryParam, parentScopeParam, loggerParam)
    {
      repository = repositoryParam;
    }

    public Owned<IFieldServerWebMatchViewItem> GetResultsByRALVIDORMatchId(Guid matchIdParam)
    {
      return repository.GetResultsByRALVIDORMatchId(matchIdParam);
    }

    public Owned<IFieldServerWebMatchViewItem>[] GetResultsByTeamNumber(int teamNumber)
    {
      return repository.GetResultsByTeamNumber(teamNumber);
    }

    public Owned<IFieldServerWebMatchViewItem>[] GetResults(TournamentLevel levelParam)
    {
      return repository.GetResults(levelParam);
    }

    public Owned<IFieldServerWebMatchShowLogViewItem>[] GetLog(Guid matchIdParam, AllianceType allianceParam, StationType stationParam)
    {
      return repository.GetLog(matchIdParam, allianceParam, stationParam);
    }

    /// <summary>
    /// Unlike the other queries, this returns plain matchup objects rather than Owned wrappers, so
    /// the caller has nothing to dispose.
    /// </summary>
    public List<PitPlayoffMatchup> GetPlayoffMatchups(PlayoffSizeTypes playoffSizeParam, PlayoffSublevel sublevelParam)
    {
      return repository.GetPlayoffMatchups(playoffSizeParam, sublevelParam);
    }
  }
}
