/*
 * Lets an operator record cargo scores by hand during a match. Both actions look up the current
 * tournament level, match and play number and load that match. They treat it as in progress when
 * its auto start time has passed and its post-match time is unset or still ahead. Index shows that
 * state. AddCargo forwards a cargo exit and colour to the game-specific hub client only while the
 * match is in progress and manual scoring is switched on in settings, and it always replies with a
 * success flag and an in-progress flag.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;

using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.ViewModels;
using RALVIDOR.FieldServer.Web.Configuration;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Enums;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using System.Transactions;

namespace RALVIDOR.FieldServer.Web.Controllers
{
  public class ManualScoringController : Controller
  {
    private readonly ILogger logger;
    protected readonly IOptions<AppSettings> appSettings;
    protected readonly ISettingsDataService settingsService;
    private readonly Func<FieldTypes, Uri, HttpRequest, IEventBaseDataService> eventBaseDataServiceFactory;
    private readonly Func<FieldTypes, IMatchDataService> matchDataService;
    private readonly IGameSpecificHubClient gameSpecificHubClient;

    protected readonly FieldTypes fieldType;
    protected readonly Uri primaryFieldUri;

    public ManualScoringController(
      Func<FieldTypes, Uri, HttpRequest, IEventBaseDataService> eventBaseDataServiceFactoryParam,
      ISettingsWithNotifyDataService settingsServiceParam,
      IOptions<AppSettings> appSettingsParam,
      Func<FieldTypes, IMatchDataService> matchDataServiceParam,
      IGameSpecificHubClient gameSpecificHubClientParam,
      ILogger<HomeController> loggerParam)
    {
      logger = loggerParam;
      appSettings = appSettingsParam;
      settingsService = settingsServiceParam;
      eventBaseDataServiceFactory = eventBaseDataServiceFactoryParam;
      matchDataService = matchDataServiceParam;
      gameSpecificHubClient = gameSpecificHubClientParam;

      fieldType = settingsService.FieldType;
      primaryFieldUri = new Uri(@"http://" + settingsService.PrimaryFieldConnectionString!);

    }

    [Route("/ManualScoring")]
    public IActionResult Index()
    {
      (var tournamentLevel, var matchNumber, var playNumber) = matchDataService(fieldType).GetCurrentMatchAndPlayNumber(fieldType);
      var match = matchDataService(fieldType).GetMatchByMatchNumber(matchNumber, tournamentLevel);
      var matchStatusInfo = new MatchStatusInfo(match, tournamentLevel, matchNumber);

      // Times are compared with UtcNow, so they must be stored in UTC; for example, auto started
      // 30 s ago with no post-match time counts as in progress, while a post-match time already
      // past does not.
      var isInProgress = match.AutoStartTime < System.DateTime.UtcNow 
        && match.AutoStartTime.HasValue
        && (match.PostMatchTime > System.DateTime.UtcNow || !match.PostMatchTime.HasValue);

      var viewModel = new ManualScoringViewModel()
      {
        matchState = matchStatusInfo.MatchState,
        tournamentLevel = tournamentLevel,
        matchNumber = matchNumber,
        isMatchInProgress = isInProgress
      };

      return View(viewModel);
    }

    [HttpPost]
    [Route("/AddCargo")]
    public IActionResult AddCargo(HubExitType exit, ColorSensorColorType color)
    {
      (var tournamentLevel, var matchNumber, var playNumber) = matchDataService(fieldType).GetCurrentMatchAndPlayNumber(fieldType);
      var match = matchDataService(fieldType).GetMatchByMatchNumber(matchNumber, tournamentLevel);
      var matchStatusInfo = new MatchStatusInfo(match, tournamentLevel, matchNumber);

      var isInProgress = match.AutoStartTime < System.DateTime.UtcNow
        && match.AutoStartTime.HasValue
        && (match.PostMatchTime > System.DateTime.UtcNow || !match.PostMatchTime.HasValue);

      ManualScoringPostResult result = new ManualScoringPostResult();

      if(isInProgress)
      {
        result.InProgress = true;
        try
        {
          ManualScoreChanged manualScoreChanged = new ManualScoreChanged()
          {
            ExitType = exit,
            ColorType = color
          };

          // The override wins whenever it has a value: override null with default true sends the
          // score, and override false suppresses it even when the default is true.
          var useManScore = settingsService.OverrideUsingManualScoring ?? settingsService.DefaultUsingManualScoring;

          if(useManScore)
          {
            gameSpecificHubClient.ManualScoreChanged(manualScoreChanged);
          }
          
          // Success is reported even when the score was not forwarded because manual scoring is
          // off.
          result.IsSuccess = true;
        } 
        catch(Exception)
        {
          // An exception from the hub client is reported only through IsSuccess false; InProgress
          // stays true.
          result.IsSuccess=false;
        }
      }
      else
      {
        // Outside a match the cargo is dropped but the call still reports success, with InProgress
        // false so the client can tell the two cases apart.
        result.IsSuccess = true;
        result.InProgress = false;
      }

      return Ok(result);
    }
    /// <summary>
    /// Serialized by Ok into the JSON body returned by AddCargo.
    /// </summary>
    private class ManualScoringPostResult
    {
      public bool IsSuccess { get; set; }
      public bool InProgress { get; set; }
    }
  }


}
