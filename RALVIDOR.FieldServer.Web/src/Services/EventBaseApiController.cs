/*
 * Provides the shared read-only HTTP endpoints that derived field-server controllers inherit:
 * event status, schedules, match counts, rankings, teams and alliances. The constructor captures
 * the field type and builds the primary field URI from settings. Every action then passes those
 * two values plus the current request to the injected factory and returns whatever the resulting
 * data service reports. The class has no route of its own, so its relative action routes sit under
 * each derived controller's prefix, and no action catches exceptions, so failures propagate to the
 * ASP.NET Core pipeline.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.FieldServer.Web.Configuration;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;

namespace RALVIDOR.FieldServer.Web.Services
{
    public abstract class EventBaseApiController : Controller
    {
        protected ILogger logger;
        protected IOptions<AppSettings> appSettings;
        protected ISettingsDataService settingsService;

        /// <summary>
        /// Typed to the base interface so derived controllers can pass factories for richer service
        /// interfaces through delegate covariance.
        /// </summary>
        Func<FieldTypes, Uri, HttpRequest, IEventBaseDataService> eventBaseDataServiceFactory;

        /// <summary>
        /// Read from settings once per controller instance and reused by every factory call that
        /// instance makes.
        /// </summary>
        protected FieldTypes fieldType;
        protected Uri primaryFieldUri;

        public EventBaseApiController(Func<FieldTypes, Uri, HttpRequest, IEventBaseDataService> eventBaseDataServiceFactoryParam, ISettingsWithNotifyDataService settingsServiceParam, IOptions<AppSettings> appSettingsParam, ILogger<EventBaseApiController> loggerParam)
        {
            logger = loggerParam;
            appSettings = appSettingsParam;
            settingsService = settingsServiceParam;
            eventBaseDataServiceFactory = eventBaseDataServiceFactoryParam;

            fieldType = settingsService.FieldType;
            primaryFieldUri = new Uri("http://" + settingsService.PrimaryFieldConnectionString);
        }

        #region Get

        [HttpGet]
        [Route("get/GetTournamentLevelStatus/{levelParam}")]
        public LevelStatus GetTournamentLevelStatus(TournamentLevel levelParam)
        {
            // Each action asks the factory for a service anew; nothing it returns is cached in
            // this controller.
            return eventBaseDataServiceFactory(fieldType, primaryFieldUri, Request).GetTournamentLevelStatus(levelParam);
        }

        [HttpGet]
        [Route("get/GetPlayoffSublevelStatus/{levelParam}")]
        public LevelStatus GetPlayoffSublevelStatus(PlayoffSublevel levelParam)
        {
            return eventBaseDataServiceFactory(fieldType, primaryFieldUri, Request).GetPlayoffSublevelStatus(levelParam);
        }

        [HttpGet]
        [Route("get/get_CurrentlyActiveEventDbExists")]
        public bool get_CurrentlyActiveEventDbExists()
        {
            // Exposes a property of the data service as a GET endpoint; the get_ prefix on the
            // action name appears as-is in the route.
            return eventBaseDataServiceFactory(fieldType, primaryFieldUri, Request).CurrentlyActiveEventDbExists;
        }

        [HttpGet]
        [Route("get/GetPlayoffCurrentSublevel")]
        public PlayoffSublevel GetPlayoffCurrentSublevel()
        {
            return eventBaseDataServiceFactory(fieldType, primaryFieldUri, Request).GetPlayoffCurrentSublevel();
        }

        [HttpGet]
        [Route("get/TournamentLevelHasPlayableSchedule/{tourneyLevel}")]
        public bool TournamentLevelHasPlayableSchedule(TournamentLevel tourneyLevel)
        {
            return eventBaseDataServiceFactory(fieldType, primaryFieldUri, Request).TournamentLevelHasPlayableSchedule(tourneyLevel);
        }

        [HttpGet]
        [Route("get/CountOfMatchesPlayed/{levelParam}")]
        public int CountOfMatchesPlayed(TournamentLevel levelParam)
        {
            return eventBaseDataServiceFactory(fieldType, primaryFieldUri, Request).CountOfMatchesPlayed(levelParam);
        }

        [HttpGet]
        [Route("get/CountOfRankingsRecords/{levelParam}")]
        public int CountOfRankingsRecords(TournamentLevel levelParam)
        {
            return eventBaseDataServiceFactory(fieldType, primaryFieldUri, Request).CountOfRankingsRecords(levelParam);
        }

        [HttpGet]
        [Route("get/GetCurrentMatchAndPlayNumber/{fieldTypeParam}")]
        public Tuple<TournamentLevel, int, int> GetCurrentMatchAndPlayNumber(FieldTypes fieldTypeParam)
        {
            // Two field types are in play here. The controller's own fieldType selects the data
            // service, while fieldTypeParam from the URL is only forwarded to the service as the
            // query argument. The tuple holds the level followed by two integers filled in by the
            // service.
            return eventBaseDataServiceFactory(fieldType, primaryFieldUri, Request).GetCurrentMatchAndPlayNumber(fieldTypeParam);
        }

        [HttpGet]
        [Route("get/GetOrMakeRALVIDORScheduleParameterId/{tourneyLevel}")]
        public Guid GetOrMakeRALVIDORScheduleParameterId(TournamentLevel tourneyLevel)
        {
            return eventBaseDataServiceFactory(fieldType, primaryFieldUri, Request).GetOrMakeRALVIDORScheduleParameterId(tourneyLevel);
        }

        [HttpGet]
        [Route("get/GetRankings/{eventIdParam}")]
        public List<RankModel> GetRankings(Guid eventIdParam)
        {
            // The event identifier comes straight from the URL; the service decides what an
            // unknown identifier yields.
            return eventBaseDataServiceFactory(fieldType, primaryFieldUri, Request).GetRankings(eventIdParam);
        }

        [HttpGet]
        [Route("get/GetAllTeamNumbers")]
        public List<int> GetAllTeamNumbers()
        {
            return eventBaseDataServiceFactory(fieldType, primaryFieldUri, Request).GetAllTeamNumbers();
        }

        [HttpGet]
        [Route("get/GetAllAlliances")]
        public List<AllianceSelectionEventWizard> GetAllAlliances()
        {
            return eventBaseDataServiceFactory(fieldType, primaryFieldUri, Request).GetAllAlliances();
        }


        #endregion

        #region Post



        #endregion

        #region Put



        #endregion

        #region Delete



        #endregion
    }
}
