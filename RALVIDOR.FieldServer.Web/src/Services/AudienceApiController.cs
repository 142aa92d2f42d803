/*
 * Serves audience display data on GET routes under the audience API path. Each data action asks
 * the injected factory for an IAudienceDataService built from the base controller's fieldType and
 * primaryFieldUri plus the current Request, and returns the service's result as it comes.
 * GetMatchStatusInfo and GetBase take an optional field type and fall back to fieldType when it is
 * absent. The installer action hands off to RALVIDORInstallersController.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.FieldServer.Web.Configuration;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;

namespace RALVIDOR.FieldServer.Web.Services;

[Route("api/v{version:restApiVersionRange(1.0,1.0)}/audience")]
public class AudienceApiController : EventBaseApiController
{
    /// <summary>
    /// Builds an audience data service from a field type, the primary field URI and the request;
    /// the same delegate is also passed to the base constructor.
    /// </summary>
    private Func<FieldTypes, Uri, HttpRequest, IAudienceDataService> dataServiceFactory;

    /// <summary>
    /// Used only by GetAudienceDisplayInstaller to return the audience display installer.
    /// </summary>
    private RALVIDORInstallersController ralvidorInstallers;

    public AudienceApiController(RALVIDORInstallersController ralvidorInstallersParam, Func<FieldTypes, Uri, HttpRequest, IAudienceDataService> dataServiceFactoryParam, ISettingsWithNotifyDataService settingsDataServiceParam, IOptions<AppSettings> appSettingsParam, ILogger<AudienceApiController> loggerParam) : base(dataServiceFactoryParam, settingsDataServiceParam, appSettingsParam, loggerParam)
    {
        ralvidorInstallers = ralvidorInstallersParam;
        dataServiceFactory = dataServiceFactoryParam;
    }

    // * GET
    // GetRALVIDORVersion
    // GetMatchStatusInfo / fieldTypeParam
    // GetAlliances
    // GetAwardInfo
    // GetQualRankings
    // GetPlayoffRoundRobinRankings
    // GetBracket
    // GetBase / fieldTypeParam / tourneyLevelParam / matchNumberParam

    // * GET - FSMSVersion
    [HttpGet]
    [Route("get/GetRALVIDORVersion")]
    public string GetRALVIDORVersion()
    {
        // Calls the factory again for this request and returns the service result as the response
        // body.
        return dataServiceFactory(fieldType, primaryFieldUri, Request).GetRALVIDORVersion();
    }

    // * GET - MatchStatusInfo
    [HttpGet]
    [Route("get/GetMatchStatusInfo/{fieldTypeParam?}")]
    public MatchStatusInfo GetMatchStatusInfo(FieldTypes? fieldTypeParam = null)
    {

        // Null means the optional route segment was absent. So get/GetMatchStatusInfo reports on
        // the controller's fieldType, while get/GetMatchStatusInfo/X reports on field type X.
        // Either way the service is built for fieldType.
        if (fieldTypeParam != null)
        {
            return dataServiceFactory(fieldType, primaryFieldUri, Request).GetMatchStatusInfo(fieldTypeParam);
        }
        else
        {
            return dataServiceFactory(fieldType, primaryFieldUri, Request).GetMatchStatusInfo(fieldType);
        }
    }

    // * GET - Alliances
    [HttpGet]
    [Route("get/GetAlliances")]
    public List<AudienceAlliance> GetAlliances()
    {
        return dataServiceFactory(fieldType, primaryFieldUri, Request).GetAlliances();
    }

    // * GET - RALVIDORAwardId, Series
    [HttpGet]
    [Route("get/GetAwardInfo/{ralvidorAwardId:guid}/{series:int}")]
    public AudienceAwardInfo GetAwardInfo(Guid ralvidorAwardId, int series)
    {
        // The guid and int route constraints mean a malformed award id or series value never
        // reaches this action, because the route does not match.
        return dataServiceFactory(fieldType, primaryFieldUri, Request).GetAwardInfo(ralvidorAwardId, series);
    }

    // * GET - QualRankings
    [HttpGet]
    [Route("get/GetQualRankings")]
    public List<AllianceSelectionRankingEventWizard> GetQualRankings()
    {
        return dataServiceFactory(fieldType, primaryFieldUri, Request).GetQualRankings();
    }

    // * GET - PlayoffRoundRobinRankings
    [HttpGet]
    [Route("get/GetPlayoffRoundRobinRankings")]
    public List<AllianceRoundRobinRanking> GetPlayoffRoundRobinRankings()
    {
        return dataServiceFactory(fieldType, primaryFieldUri, Request).GetPlayoffRoundRobinRankings();
    }

    // * GET - GetBracket
    [HttpGet]
    [Route("get/GetBracket")]
    public AudienceBracket GetBracket()
    {
        return dataServiceFactory(fieldType, primaryFieldUri, Request).GetBracket();
    }

    // * GET - GetBase optional fieldTypeParam tourneyLevelParam matchNumberParam
    [HttpGet]
    [Route("get/GetBase/{fieldTypeParam?}/{tourneyLevelParam}/{matchNumberParam}")]
    public AudienceBaseData GetBase(FieldTypes? fieldTypeParam, TournamentLevel tourneyLevelParam, int matchNumberParam)
    {

        // Same fallback as GetMatchStatusInfo: an absent field type segment means the controller's
        // fieldType, and the tournament level and match number pass through unchanged.
        if (fieldTypeParam != null)
        {
            return dataServiceFactory(fieldType, primaryFieldUri, Request).GetBase(fieldTypeParam, tourneyLevelParam, matchNumberParam);
        }
        else
        {
            return dataServiceFactory(fieldType, primaryFieldUri, Request).GetBase(fieldType, tourneyLevelParam, matchNumberParam);
        }

    }

    /// <summary>
    /// Serves the audience display installer through the shared installers controller instead of
    /// the audience data service.
    /// </summary>
    [HttpGet]
    [Route("get/GetAudienceDisplayInstaller")]
    public IActionResult GetAudienceDisplayInstaller()
    {
        try
        {
            return ralvidorInstallers.RALVIDORInstallersSelect(RALVIDORInstallersType.AudienceInstaller);
        }
        catch (Exception ex)
        {
            // Any failure while selecting the installer becomes a 500 response whose body is the
            // exception message, instead of propagating to the framework.
            return StatusCode(500, ex.Message);
        }
    }
}
