/*
 * Web API PUT endpoints that trigger ranking recalculation and playoff advancement checks. Each
 * call builds a match data service from the configured field type, the primary field address and
 * the current request message. It then casts that service to the generic match interface and
 * forwards the route values. No result is returned to the caller, and settings are read once, in
 * the constructor.
 */
using Autofac.Extras.NLog;
using RALVIDOR.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2017.Interfaces;
using System;
using System.Net.Http;
using System.Web.Http;

namespace RALVIDOR.FieldServer.Web.GameSpecific.Services
{
    [RoutePrefix("GameSpecific/api/v{version:restApiVersionRange(1.0,1.0)}/match_gs")]
    public class MatchGameSpecificApiController : ApiController
    {
        private ILogger logger;
        private ISettingsDataService settingsDataService;
        protected FieldTypes fieldType;
        protected Uri primaryFieldUri;
        /// <summary>
        /// Unlike the factories in the other controllers, this one also takes the incoming
        /// HttpRequestMessage, which each action supplies from Request.
        /// </summary>
        private Func<FieldTypes, Uri, HttpRequestMessage, IMatchGameSpecificDataService> dataServiceFactory;

        #region Constructor
        /// <summary>
        /// The RALVIDOR data service factory is accepted but not kept.
        /// </summary>
        public MatchGameSpecificApiController(Func<FieldTypes, Uri, HttpRequestMessage, IMatchGameSpecificDataService> dataServiceFactoryParam, Func<IFMSDataService> ralvidorDataServiceFactoryParam, ISettingsDataService settingsDataServiceParam, ILogger loggerParam)
        {
            this.logger = loggerParam;
            this.settingsDataService = settingsDataServiceParam;
            this.dataServiceFactory = dataServiceFactoryParam;

            this.fieldType = this.settingsDataService.FieldType;
            this.primaryFieldUri = new Uri($"http://{this.settingsDataService.PrimaryFieldConnectionString}");
        }
        #endregion Constructor

        #region Methods
        /// <summary>
        /// The cast requires the factory's service to also implement IMatchGameGenericDataService.
        /// Otherwise an InvalidCastException is thrown, here and in every action below.
        /// </summary>
        [HttpPut]
        [Route("put/UpdateQualificationRankings/{scheduleDetailParam}")]
        public void UpdateQualificationRankings(Guid scheduleDetailParam)
        {
            ((IMatchGameGenericDataService)this.dataServiceFactory(fieldType, primaryFieldUri, this.Request)).UpdateQualificationRankings(scheduleDetailParam);
        }

        /// <summary>
        /// The route values are bound to PlayoffSublevel and Guid, then forwarded unchanged.
        /// </summary>
        [HttpPut]
        [Route("put/UpdatePlayoffRankings/{sublevelParam}/{scheduleDetailParam}")]
        public void UpdatePlayoffRankings(PlayoffSublevel sublevelParam, Guid scheduleDetailParam)
        {
            ((IMatchGameGenericDataService)this.dataServiceFactory(fieldType, primaryFieldUri, this.Request)).UpdatePlayoffRankings(sublevelParam, scheduleDetailParam);
        }

        /// <summary>
        /// The alliance number is forwarded as given, with no range check in this controller.
        /// </summary>
        [HttpPut]
        [Route("put/CheckPlayoffAdvancement/{sublevelParam}/{allianceNumberParam}")]
        public void CheckPlayoffAdvancement(PlayoffSublevel sublevelParam, int allianceNumberParam)
        {
            ((IMatchGameGenericDataService)this.dataServiceFactory(fieldType, primaryFieldUri, this.Request)).CheckPlayoffAdvancement(sublevelParam, allianceNumberParam);
        }

        /// <summary>
        /// Has no route parameters, so the whole recalculation is left to the service.
        /// </summary>
        [HttpPut]
        [Route("put/RecalcAllQualificationRankings")]
        public void RecalcAllQualificationRankings()
        {
            ((IMatchGameGenericDataService)this.dataServiceFactory(fieldType, primaryFieldUri, this.Request)).RecalcAllQualificationRankings();
        }

        /// <summary>
        /// Sublevel counterpart of the qualification recalculation, with the sublevel taken from
        /// the URL.
        /// </summary>
        [HttpPut]
        [Route("put/RecalcAllPlayoffRankings/{subLevelParam}")]
        public void RecalcAllPlayoffRankings(PlayoffSublevel subLevelParam)
        {
            ((IMatchGameGenericDataService)this.dataServiceFactory(fieldType, primaryFieldUri, this.Request)).RecalcAllPlayoffRankings(subLevelParam);
        }


        #endregion Methods


    }
}
