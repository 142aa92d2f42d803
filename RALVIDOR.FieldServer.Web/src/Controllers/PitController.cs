/*
 * Serves the pit display pages and the JSON data behind them, both drawn from the primary field
 * server chosen in settings. The constructor reads the field type and server URI once, and every
 * later lookup passes them to the two injected factory delegates. Index, PitQual and PitPlayoff
 * ask for the active tournament level and redirect until the page matches it. GetData builds a
 * PitModel only for requests whose Referer points at a pit page, filling ranks for qualification
 * or matchups for the current playoff round.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.FieldServer.Web.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;

namespace RALVIDOR.FieldServer.Web.Controllers
{
    public class PitController : Controller
    {
        private ILogger logger;
        private Func<FieldTypes, Uri, ISystemBaseDataService> systemService;
        private Func<FieldTypes, Uri, IFieldMonitorDataService> dataService;
        private ISettingsDataService settingsService;

        /// <summary>
        /// Captured once per controller instance, so a settings change after construction is not
        /// seen by this instance.
        /// </summary>
        private FieldTypes fieldType;
        private Uri primaryFieldUri;


        public PitController(
            Func<FieldTypes, Uri, ISystemBaseDataService> systemServiceParam,
            Func<FieldTypes, Uri, IFieldMonitorDataService> dataServiceParam,
            ISettingsWithNotifyDataService settingsServiceParam,
            ILogger<PitController> loggerParam)
        {
            logger = loggerParam;
            systemService = systemServiceParam;
            dataService = dataServiceParam;
            settingsService = settingsServiceParam;

            fieldType = settingsService.FieldType;
            primaryFieldUri = new Uri($"http://{ settingsService.PrimaryFieldConnectionString }");
        }

        [Route("Pit",
            Order = 0)]
        [Route("Pit/Index",
            Order = 1)]
        public ActionResult Index()
        {
            TournamentLevel currentLevel = GetCurrentLevel();

            if (currentLevel == TournamentLevel.Playoff)
            {
                return RedirectToAction(nameof(PitPlayoff), new { });
            }
            else
            {
                return RedirectToAction(nameof(PitQual), new { });
            }
        }

        /// <summary>
        /// Each call invokes the system factory again, so the level is read fresh on every request.
        /// </summary>
        [Route("Pit/GetCurrentLevel")]
        public TournamentLevel GetCurrentLevel()
        {
            TournamentLevel toReturn = systemService(fieldType, primaryFieldUri).CurrentlyActiveTournamentLevel;


            return toReturn;
        }

        [Route("Pit/Qual")]
        public ActionResult PitQual()
        {
            // PitQual and PitPlayoff use the same test in opposite directions, so one redirect at
            // most lands on the page that renders.
            TournamentLevel currentLevel = GetCurrentLevel();

            if (currentLevel == TournamentLevel.Playoff)
            {
                return RedirectToAction(nameof(PitPlayoff), new { });
            }

            return View();
        }

        [Route("Pit/Playoff")]
        public ActionResult PitPlayoff()
        {
            TournamentLevel currentLevel = GetCurrentLevel();

            if (currentLevel != TournamentLevel.Playoff)
            {
                return RedirectToAction(nameof(PitQual), new { });
            }

            return View();
        }

        [Route("Pit/GetData")]
        public ActionResult GetData()
        {
            // Fail gracefully if the URL is wrong
            try
            {
                // A missing Referer header yields an empty string, which fails the check below and
                // returns an empty JSON object.
                string strReferral = HttpContext.Request.Headers["Referer"].ToString();

                // ToUpper makes the match case-insensitive, so "/pit/qual" and "/Pit/Playoff" both
                // pass.
                if (strReferral.ToUpper().Contains("/PIT"))
                {
                    PitModel pitModel = GetPitModel();

                    return Json(pitModel);
                }
            }
            catch (Exception)
            {
                // This likely means that the referral was wrong
            }

            // Reached for any other referrer and for any exception thrown while building the
            // model.
            return Json(new object());
        }

        private PitModel GetPitModel()
        {
            PitModel pitModel = new PitModel();

            // An empty GUID is treated as a test event; only EventName is set then, and the other
            // model fields keep their defaults.
            Guid currentEventId = systemService(fieldType, primaryFieldUri).CurrentlyActiveRALVIDOREventId;

            if (currentEventId != Guid.Empty)
            {
                pitModel.EventName = systemService(fieldType, primaryFieldUri).CurrentlyActiveEventName;
                // Read separately from GetCurrentLevel, so this value decides which branch below
                // fills the model.
                pitModel.TournamentLevel = systemService(fieldType, primaryFieldUri).CurrentlyActiveTournamentLevel;

                if (pitModel.TournamentLevel != TournamentLevel.Playoff)
                {
                    pitModel.QualRanks = dataService(fieldType, primaryFieldUri).GetRankings(currentEventId);
                }
                else
                {
                    // Playoff Specific
                    PlayoffSizeTypes size = systemService(fieldType, primaryFieldUri).CurrentlyActiveNumberOfAlliances;

                    // Worked example: with eight alliances, quarterfinals Completed and semifinals
                    // not yet Completed, GetCurrentSublevel returns SemiFinal, and matchups are
                    // fetched for that round.
                    PlayoffSublevel sublevel = GetCurrentSublevel(size);

                    pitModel.PlayoffSublevel = sublevel;
                    pitModel.PlayoffMatchups = dataService(fieldType, primaryFieldUri).GetPlayoffMatchups(size, sublevel);
                }
            }
            else
            {
                // This is a test event that we'll just be hiding most of the leaderboard.
                pitModel.EventName = "Test Event";
            }
            return pitModel;
        }

        private PlayoffSublevel GetCurrentSublevel(PlayoffSizeTypes sizeParam)
        {
            // Both statuses are fetched before the switch, even for sizes that use one or neither
            // of them.
            LevelStatus semifinalsStatus = dataService(fieldType, primaryFieldUri).GetPlayoffSublevelStatus(PlayoffSublevel.SemiFinal);
            LevelStatus quarterfinalsStatus = dataService(fieldType, primaryFieldUri).GetPlayoffSublevelStatus(PlayoffSublevel.QuarterFinal);

            switch (sizeParam)
            {
                case PlayoffSizeTypes.FourAlliance:
                    // Four-alliance playoffs have no quarterfinal round, so only the semifinal
                    // status decides between SemiFinal and Final.
                    if (semifinalsStatus == LevelStatus.Completed)
                    {
                        return PlayoffSublevel.Final;
                    }
                    else
                    {
                        return PlayoffSublevel.SemiFinal;
                    }
                case PlayoffSizeTypes.TwoAlliance:
                    return PlayoffSublevel.Final;
                // Any size other than four or two alliances follows the eight-alliance path:
                // QuarterFinal until it completes, then SemiFinal, then Final.
                default:
                    // This is the default setting, assume the eight alliances.
                    if (quarterfinalsStatus == LevelStatus.Completed)
                    {
                        if (semifinalsStatus == LevelStatus.Completed)
                        {
                            return PlayoffSublevel.Final;
                        }
                        else
                        {
                            return PlayoffSublevel.SemiFinal;
                        }
                    }
                    else
                    {
                        return PlayoffSublevel.QuarterFinal;
                    }
            }
        }
    }
}
