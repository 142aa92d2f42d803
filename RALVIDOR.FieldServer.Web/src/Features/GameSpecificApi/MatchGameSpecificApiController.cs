/*
 * Exposes PUT endpoints that trigger ranking work for the configured field. They update
 * qualification or playoff rankings for a given schedule detail id, recalculate all of them, or
 * check playoff advancement. Each action builds a service from a factory, using the field type and
 * primary field URI read at construction plus the current request, and returns no body.
 * Advancement is checked by the rankings service first, and only when it reports success does the
 * match service update overtime matches for the same sublevel and alliance.
 */
using RALVIDOR.GameSpecific.S2022.Interfaces;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;

using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.FieldServer.Web.Features.GameSpecificApi
{
  /// <summary>
  /// region GameGeneric
  ///     We do not draw from any View because this will only support API action methods
  /// </summary>
  [Route("gamespecific/api/v{version:restApiVersionRange(1.0,1.0)}/match_gs")]
  public class MatchGameSpecificApiController : Controller
  {
    #region Protected members
    /// <summary>
    /// The ILogger for this Controller
    /// <para>Of Type <see cref="ILogger"/></para>
    /// </summary>
    private readonly ILogger logger;

    private readonly ISettingsDataService settingsDataService;

    protected readonly Common.Base.Enums.FieldTypes fieldType;

    protected readonly Uri primaryFieldUri;

    /// <summary>
    /// Builds the game-specific match service that runs every ranking update, the recalculations
    /// and the overtime check.
    /// </summary>
    private readonly Func<Common.Base.Enums.FieldTypes, Uri, HttpRequest, IMatchGameSpecificDataService> dataServiceFactory;

    /// <summary>
    /// Builds the rankings service, used only for the advancement check.
    /// </summary>
    private readonly Func<Common.Base.Enums.FieldTypes, Uri, HttpRequest, IRankingsDataService> dataServiceRankingsFactory;

    #endregion

    #region Public Constructor

    /// <summary>
    /// Default Constructor
    /// </summary>
    /// <param name="dataServiceFactoryParam"> See DataService Services <see cref="IMatchGameSpecificDataService"/></param>
    /// <param name="loggerParam">Of Type <see cref="ILogger"/> See Logging<see href="https://docs.microsoft.com/en-us/aspnet/core/fundamentals/logging/?view=aspnetcore-3.1">Logging to .NET Core and ASP.NET Core</see> </param>
    public MatchGameSpecificApiController(
      Func<Common.Base.Enums.FieldTypes, Uri, HttpRequest, IMatchGameSpecificDataService> dataServiceFactoryParam,
      Func<Common.Base.Enums.FieldTypes, Uri, HttpRequest, IRankingsDataService> dataServiceRankingsFactoryParam,
      Func<IFMSDataService> ralvidorDataServiceFactoryParam,
      ISettingsWithNotifyDataService settingsDataServiceParam,
      ILogger<MatchGameSpecificApiController> loggerParam
      )
    {
      // Set Logger 
      logger = loggerParam;
      settingsDataService = settingsDataServiceParam;

      // Set Data Services
      dataServiceFactory = dataServiceFactoryParam;
      dataServiceRankingsFactory = dataServiceRankingsFactoryParam;

      fieldType = settingsDataService.FieldType;
      // An unparsable connection string makes this throw UriFormatException, so the controller
      // cannot be created.
      primaryFieldUri = new Uri(@"http://" + settingsDataService.PrimaryFieldConnectionString);
    }

    #endregion






    /// <summary>
    /// A route segment that is not a Guid binds as Guid.Empty, and with no model-state check here
    /// it is still passed to the service.
    /// </summary>
    [HttpPut]
    [Route("put/UpdateQualificationRankings/{scheduleDetailParam}")]
    public void UpdateQualificationRankings(Guid scheduleDetailParam)
    {
      this.dataServiceFactory(this.fieldType, this.primaryFieldUri, this.Request).UpdateQualificationRankings(scheduleDetailParam);
    }

    [HttpPut]
    [Route("put/UpdatePlayoffRankings/{sublevelParam}/{scheduleDetailParam}")]
    public void UpdatePlayoffRankings(PlayoffSublevel sublevelParam, Guid scheduleDetailParam)
    {
      this.dataServiceFactory(this.fieldType, this.primaryFieldUri, this.Request).UpdatePlayoffRankings(sublevelParam, scheduleDetailParam);
    }

    /// <summary>
    /// The sublevel and alliance number come from the route and go unchanged to both services.
    /// </summary>
    [HttpPut]
    [Route("put/CheckPlayoffAdvancement/{sublevelParam}/{allianceNumberParam}")]
    public void CheckPlayoffAdvancement(PlayoffSublevel sublevelParam, int allianceNumberParam)
    {
      bool success = this.dataServiceRankingsFactory(this.fieldType, this.primaryFieldUri, this.Request).CheckPlayoffAdvancement(sublevelParam, allianceNumberParam);
      // A failed advancement check skips the overtime update; either way the caller gets no result
      // back.
      if (success)
      {
        dataServiceFactory(fieldType, primaryFieldUri, Request).checkUpdateOvertimeMatches(sublevelParam, allianceNumberParam);
      }
    }

    /// <summary>
    /// Recalculates every qualification ranking in one call and takes no parameters.
    /// </summary>
    [HttpPut]
    [Route("put/RecalcAllQualificationRankings")]
    public void RecalcAllQualificationRankings()
    {
      this.dataServiceFactory(this.fieldType, this.primaryFieldUri, this.Request).RecalcAllQualificationRankings();
    }

    [HttpPut]
    [Route("put/RecalcAllPlayoffRankings/{subLevelParam}")]
    public void RecalcAllPlayoffRankings(PlayoffSublevel subLevelParam)
    {
      this.dataServiceFactory(this.fieldType, this.primaryFieldUri, this.Request).RecalcAllPlayoffRankings(subLevelParam);
    }

  }
}
