/*
 * Serves the score detail page by merging a match's game-specific score breakdown with its generic
 * result (team numbers, description, tournament level) into one view model. The field type and
 * primary field address are read from settings once, in the constructor. They are then passed to
 * the service factories on each call, so every lookup is resolved against the configured field.
 */
using System;
using RALVIDOR.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.FieldServer.Web.GameSpecific.Models;
using RALVIDOR.GameSpecific.S2017;
using RALVIDOR.GameSpecific.S2017.Interfaces;
using System.Web.Mvc;
using Autofac.Extras.NLog;

namespace RALVIDOR.FieldServer.Web.Controllers
{
    [RouteArea("GameSpecific")]
    public class FieldMonitorGameSpecificController : Controller
    {
        /// <summary>
        /// Each factory takes a field type and a field address and returns the data service for
        /// that field, so services are built per call rather than held.
        /// </summary>
        private readonly Func<FieldTypes, Uri, IFieldMonitorDataService> service;
        private readonly Func<FieldTypes, Uri, IFieldMonitorGameSpecificDataService> gameSpecificService;
        private readonly ISettingsDataService settingsService;
        private readonly Func<FieldTypes, Uri, ISystemBaseDataService> systemService;
        private ILogger logger;
        private FieldTypes fieldType;
        private Uri primaryFieldUri;

        #region Constructor(s)
        public FieldMonitorGameSpecificController(Func<FieldTypes, Uri, ISystemBaseDataService> systemServiceParam,
                                 Func<FieldTypes, Uri, IFieldMonitorDataService> serviceParam, 
                                 Func<FieldTypes, Uri, IFieldMonitorGameSpecificDataService> gameSpecificServiceParam, 
                                 ISettingsDataService settingsServiceParam,
                                 ILogger loggerParam)
        {
            this.service = serviceParam;
            this.gameSpecificService = gameSpecificServiceParam;
            this.systemService = systemServiceParam;
            this.settingsService = settingsServiceParam;
            this.logger = loggerParam;

            // Read once per controller instance, and the configuration module creates controllers
            // per request.
            fieldType = settingsService.FieldType;

            primaryFieldUri = new Uri($"http://{this.settingsService.PrimaryFieldConnectionString}");
        }
        #endregion Constructor(s)

        #region Action Methods

        #region ScoreDetail
        [RouteAttribute("ScoreDetail")]
        public ActionResult ScoreDetail(Guid matchId)
        {
            // Score details and the match result are fetched separately by the same RALVIDOR match id,
            // so both must exist for the page to render.
            ScoreDetail model = new ScoreDetail
            {
                Match = this.gameSpecificService(fieldType, primaryFieldUri).GetScoreDetails(matchId)
            };

            var match = this.service(fieldType, primaryFieldUri).GetResultsByRALVIDORMatchId(matchId).Value;
            // Copied one by one so that blue 1-3 and red 1-3 keep the station order of the match
            // result.
            model.TeamBlue1 = match.TeamNumberBlue1;
            model.TeamBlue2 = match.TeamNumberBlue2;
            model.TeamBlue3 = match.TeamNumberBlue3;
            model.TeamRed1 = match.TeamNumberRed1;
            model.TeamRed2 = match.TeamNumberRed2;
            model.TeamRed3 = match.TeamNumberRed3;
            model.MatchDescription = match.Description;
            model.TourneyLevel = match.TournamentLevel;

            return View(model);
        }
        #endregion ScoreDetail
        #endregion Action Methods
    }
}
