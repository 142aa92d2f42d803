/*
 * Serves the field monitor pages and JSON feeds: match lists by team, by tournament level or for
 * the active event, a per-match graph page, per-station log pages, and the current match and play
 * numbers. Each action gets a data service from an injected factory, passing the field type and
 * primary field URI that the constructor reads once from the settings service. Single-match
 * lookups return disposable wrappers whose Value holds the match, so actions dispose them with
 * using once the needed fields are copied into the view model. MatchGraphJson turns one station's
 * log into graph points whose time counts down through auto and teleop.
 */
using Autofac.Features.OwnedInstances;
using RALVIDOR.Contract.Interfaces;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;

using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels;

namespace RALVIDOR.FieldServer.Web.Controllers
{

  public class FieldMonitorController : Controller
  {
    /// <summary>
    /// Factory keyed by field type and field URI; every action calls it with the two fields set in
    /// the constructor.
    /// </summary>
    private readonly Func<FieldTypes, Uri, IFieldMonitorDataService> service;
    private readonly ISettingsDataService settingsService;
    /// <summary>
    /// Used only by Matches, to find the active event and its tournament level.
    /// </summary>
    private readonly Func<FieldTypes, Uri, ISystemBaseDataService> systemService;
    private readonly ILogger logger;

    private readonly FieldTypes fieldType;
    private readonly Uri primaryFieldUri;

    public FieldMonitorController(
      Func<FieldTypes, Uri, ISystemBaseDataService> systemServiceParam,
      Func<FieldTypes, Uri, IFieldMonitorDataService> serviceParam,
      ISettingsWithNotifyDataService settingsServiceParam,
      ILogger<FieldMonitorController> loggerParam)
    {
      service = serviceParam;
      systemService = systemServiceParam;
      settingsService = settingsServiceParam;
      logger = loggerParam;

      fieldType = settingsService.FieldType;
      primaryFieldUri = new Uri(@"http://" + settingsService.PrimaryFieldConnectionString!);
    }

    [Route("FieldMonitor", Order = 0)]
    [Route("FieldMonitor/Index", Order = 1)]
    public ActionResult Index()
    {
      
      return View();
    }

    [Route("FieldMonitor/FindMatches")]
    public ActionResult FindMatches(int teamNumber)
    {
      // Lists the results the service returns for the team number, rendered with the shared
      // Matches view.
      MatchViewModel viewModel = new MatchViewModel
      {
        Matches = service(fieldType, primaryFieldUri).GetResultsByTeamNumber(teamNumber)
      };

      return View("Matches", viewModel);
    }

    [Route("FieldMonitor/MatchesPartialByLevel")]
    public ActionResult MatchesPartialByLevel(TournamentLevel levelParam)
    {
      // Renders only the MatchesTable partial, so a page can refresh its table in place;
      // MatchesByLevel builds the same model but renders the full Matches view.
      MatchViewModel viewModel = new MatchViewModel
      {
        Level = levelParam,
        Matches = service(fieldType, primaryFieldUri).GetResults(levelParam)
      };

      return PartialView("MatchesTable", viewModel);
    }

    [Route("FieldMonitor/MatchesByLevel")]
    public ActionResult MatchesByLevel(TournamentLevel levelParam)
    {
      MatchViewModel viewModel = new MatchViewModel
      {
        Level = levelParam,
        Matches = service(fieldType, primaryFieldUri).GetResults(levelParam)
      };
      this.TryUpdateModelAsync(viewModel);

      return View("Matches", viewModel);
    }

    [Route("FieldMonitor/Matches")]
    public ActionResult Matches()
    {
      MatchViewModel viewModel = new MatchViewModel();

      Guid ralvidorEventId = this.systemService(fieldType, primaryFieldUri).CurrentlyActiveRALVIDOREventId;

      // An empty event id means no event is active, so the view gets level 0 and an empty match
      // array instead of a results query.
      if (ralvidorEventId != Guid.Empty)
      {
        viewModel.Level = this.systemService(fieldType, primaryFieldUri).CurrentlyActiveTournamentLevel;
        viewModel.Matches = service(fieldType, primaryFieldUri).GetResults(viewModel.Level);
        TryUpdateModelAsync(viewModel);
      }
      else
      {
        viewModel.Level = 0;
        viewModel.Matches = (new List<Owned<Common.Contract.Interfaces.ViewItems.IFieldServerWebMatchViewItem>>()).ToArray();
      }

      return View("Matches", viewModel);
    }

    [Route("FieldMonitor/MatchGraph")]
    public ActionResult MatchGraph(Guid matchId, TournamentLevel levelParam)
    {
      MatchGraph viewModel = new MatchGraph
      {
        Level = levelParam,
        MatchId = matchId
      };

      // A null lookup leaves only the level and match id in the model, so the view still renders
      // for an unknown match.
      using (var value = service(fieldType, primaryFieldUri).GetResultsByRALVIDORMatchId(matchId))
      {
        if (value != null)
        {
          viewModel.MatchNumber = value.Value.MatchNumber;
          viewModel.PlayNumber = value.Value.PlayNumber;
          viewModel.BlueStation1TeamNumber = value.Value.TeamNumberBlue1;
          viewModel.BlueStation2TeamNumber = value.Value.TeamNumberBlue2;
          viewModel.BlueStation3TeamNumber = value.Value.TeamNumberBlue3;
          viewModel.RedStation1TeamNumber = value.Value.TeamNumberRed1;
          viewModel.RedStation2TeamNumber = value.Value.TeamNumberRed2;
          viewModel.RedStation3TeamNumber = value.Value.TeamNumberRed3;
        }
      }

      return View(viewModel);
    }

    [Route("FieldMonitor/MatchNumberAndPlay")]
    public ActionResult MatchNumberAndPlay()
    {
      var numberAndPlay = new List<int>();
      // This local shadows the fieldType field, so the value is read from settings on each call,
      // not the one captured at construction.
      Common.Base.Enums.FieldTypes fieldType = settingsService.FieldType;
      // The cast throws InvalidCastException if the resolved service does not implement
      // IEventBaseDataService.
      var v = ((IEventBaseDataService)service(fieldType, primaryFieldUri)).GetCurrentMatchAndPlayNumber(fieldType);
      // The JSON is always two numbers: the result's second and third items, or 0 and 0 when there
      // is no result.
      if (v == null)
      {
        numberAndPlay.Add(0);
        numberAndPlay.Add(0);
      }
      else
      {
        numberAndPlay.Add(v.Item2);
        numberAndPlay.Add(v.Item3);
      }
      return Json(numberAndPlay);
    }

    [Route("FieldMonitor/MatchGraphJson")]
    public ActionResult MatchGraphJson(Guid matchId, AllianceType alliance, StationType station)
    {
      logger.LogDebug("MatchGraphJson {0}:{1}:{2}", matchId, alliance, station);
      List<MatchGraphDetailViewModel> matchGraphDetVMList = new List<MatchGraphDetailViewModel>();
      try
      {
        var allViewItems = service(fieldType, primaryFieldUri).GetLog(matchId, alliance, station);

        // the base number is so that the auto value down at 0 and the teleop value is just above it
        DateTime start = System.DateTime.Now;
        double xPeriodTime = 15.0;
        // This is 2*2*30 + 2*15 = 150, so baseTime below is 15 for auto entries and 165 for teleop
        // entries.
        double xTotalPeriodTime = 2 * 2 * 30 + 2 * xPeriodTime;
        bool started = false;
        foreach (var viewItem in allViewItems)
        {
          double baseTime = viewItem.Value.Auto ? xPeriodTime : xTotalPeriodTime + xPeriodTime;
          // Entries before the first enabled one are skipped; after that, disabled entries are
          // kept too, and the DateTime.Now above is replaced before any point uses it.
          if (!started)
          {
            // the graph begins at the first enabled log entry
            if (!viewItem.Value.Enabled)
            {
              continue;
            }
            start = viewItem.Value.TimeStamp;
            started = true;
          }

          // MatchTime counts down from baseTime by seconds since start: an auto entry 5 s in gives
          // 15 - 5 = 10, a teleop entry 20 s in gives 165 - 20 = 145.
          var matchGraphViewItem =
            new MatchGraphDetailViewModel
            {
              Auto = viewItem.Value.Auto,
              AverageRoundTrip = (decimal)viewItem.Value.AverageTripTime,
              Battery = viewItem.Value.Battery,
              DataRateTotal = viewItem.Value.DataRateTotal,
              MatchTime = baseTime - (viewItem.Value.TimeStamp - start).TotalSeconds,
              Signal = viewItem.Value.Signal,
              Noise = viewItem.Value.Noise
            };
          matchGraphDetVMList.Add(matchGraphViewItem);
        }
      }
      catch (Exception thr)
      {
        // After an exception the points built so far are still returned, so the client gets a
        // partial or empty list rather than an error status.
        logger.LogError("MatchGraphJSON", new[] { thr });
      }
      return Json(matchGraphDetVMList);
    }

    [Route("FieldMonitor/Station")]
    public ActionResult Station(Guid matchId, AllianceType alliance, StationType station, TournamentLevel levelParam)
    {
      var viewModel = new MatchShowLogViewModel();
      using (var matchView = service(fieldType, primaryFieldUri).GetResultsByRALVIDORMatchId(matchId))
      {
        viewModel.Level = levelParam;
        viewModel.MatchNumber = matchView.Value.MatchNumber;
        viewModel.PlayNumber = matchView.Value.PlayNumber;
        viewModel.Alliance = alliance;
        viewModel.Station = station;
        // Alliance and station pick the team number; any other combination leaves TeamNumber at
        // its default.
        switch (alliance)
        {
          case AllianceType.Red:
            switch (station)
            {
              case StationType.Station1:
                viewModel.TeamNumber = matchView.Value.TeamNumberRed1;
                break;
              case StationType.Station2:
                viewModel.TeamNumber = matchView.Value.TeamNumberRed2;
                break;
              case StationType.Station3:
                viewModel.TeamNumber = matchView.Value.TeamNumberRed3;
                break;
            }
            break;
          case AllianceType.Blue:
            switch (station)
            {
              case StationType.Station1:
                viewModel.TeamNumber = matchView.Value.TeamNumberBlue1;
                break;
              case StationType.Station2:
                viewModel.TeamNumber = matchView.Value.TeamNumberBlue2;
                break;
              case StationType.Station3:
                viewModel.TeamNumber = matchView.Value.TeamNumberBlue3;
                break;
            }
            break;
        }
      }

      viewModel.RALVIDORMatchId = matchId;
      // The log is fetched after the match wrapper is disposed, through a new call to the factory.
      viewModel.LogDetails = service(fieldType, primaryFieldUri).GetLog(matchId, alliance, station);

      return View(viewModel);
    }
  }
}
