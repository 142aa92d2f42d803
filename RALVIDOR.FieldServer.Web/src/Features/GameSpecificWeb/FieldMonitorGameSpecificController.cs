/*
 * Renders the field monitor score detail page for one match and provides a helper, callable
 * outside routing, that renders the S2022.ScoreDetail view component. The routed action looks up
 * the match by id through the field monitor service. It fills a score detail table model with the
 * active event's season, id and code from the system service, plus the match's level, number and
 * six team numbers. It then returns the ScoreDetail view. Each service comes from a factory keyed
 * by the field type and primary field URI read from settings at construction.
 */
using BaseWeb.Common.Utilities;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces.ViewItems;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.FieldServer.Web.Services;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.ApiModels;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Threading.Tasks;

namespace RALVIDOR.FieldServer.Web.Features.GameSpecificWeb
{
    public class FieldMonitorGameSpecificController : Controller
    {
        private Func<FieldTypes, System.Uri, IFieldMonitorDataService> service;
        private Func<FieldTypes, System.Uri, GameSpecific.S2022.Interfaces.IFieldMonitorGameSpecificDataService> gameSpecificService;
        private ISettingsDataService settingsService;
        private Func<FieldTypes, Uri, ISystemBaseDataService> systemService;
        protected readonly IViewComponentHelper viewComponentHelper;
        private ILogger logger;
        private FieldTypes fieldType;
        private System.Uri primaryFieldUri;

        public FieldMonitorGameSpecificController(
            Func<FieldTypes, Uri, ISystemBaseDataService> systemServiceParam,
            Func<FieldTypes, System.Uri, IFieldMonitorDataService> serviceParam,
            Func<FieldTypes, System.Uri, GameSpecific.S2022.Interfaces.IFieldMonitorGameSpecificDataService> gameSpecificServiceParam,
            ISettingsWithNotifyDataService settingsServiceParam,
            IViewComponentHelper viewComponentHelperParam,
            ILogger<FieldMonitorGameSpecificController> loggerParam
            )
        {
            this.service = serviceParam;
            this.gameSpecificService = gameSpecificServiceParam;
            this.systemService = systemServiceParam;
            this.settingsService = settingsServiceParam;
            this.viewComponentHelper = viewComponentHelperParam;
            this.logger = loggerParam;
            this.fieldType = settingsService.FieldType;
            this.primaryFieldUri = new System.Uri("http://" + settingsService.PrimaryFieldConnectionString);

        }


        [Route("FieldMonitor/Matches/Score")]
        public ActionResult ScoreDetail(Guid matchId)
        {
            // The id is bound from the query or form because the route has no parameter, and an
            // absent id binds as Guid.Empty; a null Value would make the property reads below
            // throw.
            IFieldServerWebMatchViewItem match = service(fieldType, primaryFieldUri).GetResultsByRALVIDORMatchId(matchId).Value;
            // Event fields come from the currently active event rather than from the match, and
            // the system service factory is called once for each of them.
            RALVIDOR.Common.Contract.ViewModels.ScoreDetailTableModel webPageInstance = new RALVIDOR.Common.Contract.ViewModels.ScoreDetailTableModel()
            {
                Season = systemService(fieldType, primaryFieldUri).CurrentlyActiveEventYear,
                RALVIDOREventId = systemService(fieldType, primaryFieldUri).CurrentlyActiveRALVIDOREventId,
                TournamentCode = systemService(fieldType, primaryFieldUri).CurrentlyActiveEventCode,
                TourneyLevel = match.TournamentLevel,
                MatchNumber = match.MatchNumber,
                TeamBlue1 = match.TeamNumberBlue1,
                TeamBlue2 = match.TeamNumberBlue2,
                TeamBlue3 = match.TeamNumberBlue3,
                TeamRed1 = match.TeamNumberRed1,
                TeamRed2 = match.TeamNumberRed2,
                TeamRed3 = match.TeamNumberRed3,
            };
            ViewData["Title"] = match.Description;
            return View("~/Features/GameSpecificWeb/ScoreDetail.cshtml", webPageInstance);
        }

        /// <summary>
        /// NonAction keeps this overload out of routing. The helper must be contextualized with the
        /// view context before InvokeAsync, and Contextualize is reached through IViewContextAware
        /// because IViewComponentHelper does not expose it; the cast throws if the injected helper
        /// does not implement it.
        /// </summary>
        [NonAction]
        public Task<IHtmlContent> ScoreDetail(ViewContext viewContextParam, RALVIDOR.FieldServer.Web.Features.GameSpecificWeb.ScoreDetail webpageModelParam)
        {
            Task<IHtmlContent> ret = null;
            ((IViewContextAware)viewComponentHelper).Contextualize(viewContextParam);
            // The name S2022.ScoreDetail selects the view component, and the model is wrapped in
            // webModelInstance before being passed.
            ret = viewComponentHelper.InvokeAsync("S2022.ScoreDetail", new webModelInstance<RALVIDOR.FieldServer.Web.Features.GameSpecificWeb.ScoreDetail>(webpageModelParam));

            return ret;
        }
    }
}
