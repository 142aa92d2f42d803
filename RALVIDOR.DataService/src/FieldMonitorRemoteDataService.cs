/*
 * Answers field monitor queries over HTTP instead of from a local repository, under the API_PREFIX
 * path. Each method formats its arguments into a slash-separated string and calls the base get
 * with its own method name. That name is read at run time, so renaming a method changes what is
 * requested. Results are deserialized into concrete view items, then copied into fresh Owned
 * instances resolved from the injected scope, so callers get the same Owned shape as the local
 * service and dispose each one.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

using Microsoft.Extensions.Logging;

using Autofac;
using Autofac.Features.OwnedInstances;

using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;

using RALVIDOR.Common.Base.Enums;
using RALVIDOR.DataRepository.ViewItems;
using RALVIDOR.Common.Contract.Interfaces.ViewItems;

namespace RALVIDOR.DataService
{
  public class FieldMonitorRemoteDataService : EventBaseRemoteDataService, IFieldMonitorDataService
  {
    /// <summary>
    /// Scope used to resolve every Owned view item returned. Its registrations must produce the
    /// concrete FieldServerWebMatchViewItem and FieldServerWebMatchShowLogViewItem types, because
    /// the resolved values are cast to them before Copy.
    /// </summary>
    private ILifetimeScope scope;

    protected override string API_PREFIX => "api/v1.0/fieldmonitor";

    public FieldMonitorRemoteDataService(Uri proxyUriParam, ILifetimeScope scopeParam, ILogger<FieldMonitorRemoteDataService> loggerParam) : base(proxyUriParam, loggerParam)
    {
      scope = scopeParam;
    }

    public Owned<IFieldServerWebMatchViewItem> GetResultsByRALVIDORMatchId(Guid matchIdParam)
    {
      string param = $"{matchIdParam}";

      var valueFromAPI =
        get<FieldServerWebMatchViewItem>(MethodInfo.GetCurrentMethod().Name, param);

      var returnValue = scope.Resolve<Owned<IFieldServerWebMatchViewItem>>();

      // When get returns null, the resolved item is still returned, holding whatever state
      // resolution gave it, so callers receive an Owned wrapper rather than null.
      if (valueFromAPI != null)
      {
        ((FieldServerWebMatchViewItem)returnValue.Value).Copy(valueFromAPI);
      }

      return returnValue;
    }

    public Owned<IFieldServerWebMatchViewItem>[] GetResultsByTeamNumber(int teamNumberParam)
    {
      string param = $"{teamNumberParam}";

      var valueFromAPI =
        get<FieldServerWebMatchViewItem[]>(MethodInfo.GetCurrentMethod().Name, param);

      var returnValue = new List<Owned<IFieldServerWebMatchViewItem>>();

      foreach (var item in valueFromAPI)
      {
        var resolvedItem = scope.Resolve<Owned<IFieldServerWebMatchViewItem>>();

        ((FieldServerWebMatchViewItem)resolvedItem.Value).Copy(item);

        returnValue.Add(resolvedItem);
      }

      return returnValue.ToArray();
    }

    public Owned<IFieldServerWebMatchViewItem>[] GetResults(TournamentLevel levelParam)
    {
      string param = $"{levelParam}";

      var valueFromAPI =
        get<FieldServerWebMatchViewItem[]>(MethodInfo.GetCurrentMethod().Name, param);

      var returnValue = new List<Owned<IFieldServerWebMatchViewItem>>();

      foreach (var item in valueFromAPI)
      {
        var resolvedItem = scope.Resolve<Owned<IFieldServerWebMatchViewItem>>();

        ((FieldServerWebMatchViewItem)resolvedItem.Value).Copy(item);

        returnValue.Add(resolvedItem);
      }

      return returnValue.ToArray();
    }

    public Owned<IFieldServerWebMatchShowLogViewItem>[] GetLog(Guid matchIdParam, AllianceType allianceParam, StationType stationParam)
    {
      // Enums interpolate as their member names and the Guid in its default hyphenated form,
      // giving a path such as guid/alliance/station.
      string param = $"{matchIdParam}/{allianceParam}/{stationParam}";

      var valueFromAPI =
        get<FieldServerWebMatchShowLogViewItem[]>(MethodInfo.GetCurrentMethod().Name, param);

      var returnValue = new List<Owned<IFieldServerWebMatchShowLogViewItem>>();

      foreach (var item in valueFromAPI)
      {
        var resolvedItem = scope.Resolve<Owned<IFieldServerWebMatchShowLogViewItem>>();

        ((FieldServerWebMatchShowLogViewItem)resolvedItem.Value).Copy(item);

        returnValue.Add(resolvedItem);
      }

      return returnValue.ToArray();
    }

    public List<PitPlayoffMatchup> GetPlayoffMatchups(PlayoffSizeTypes playoffSizeParam, PlayoffSublevel sublevelParam)
    {
      string param = $"{playoffSizeParam}/{sublevelParam}";

      // The deserialized list is returned as it is, with no scope resolution and no Owned wrapper.
      return
        get<List<PitPlayoffMatchup>>(MethodInfo.GetCurrentMethod().Name, param);
    }
  }
}
