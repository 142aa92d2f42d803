/*
 * Web API endpoint that returns audience game-specific data for a match, identified by tournament
 * level and match number. The service always comes from the factory for the configured field type
 * and primary field address. The optional field type in the route only changes which field type is
 * passed to that service. When it is omitted, the configured field type is passed instead.
 */
using Autofac.Extras.NLog;
using RALVIDOR.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.GameSpecific.S2017;
using RALVIDOR.GameSpecific.S2017.Interfaces;
using System;
using System.Collections.Generic;
using System.Web.Http;

namespace RALVIDOR.FieldServer.Web.GameSpecific.Services
{
    [RoutePrefix("GameSpecific/api/v{version:restApiVersionRange(1.0,1.0)}/audience_gs")]
    public class AudienceGameSpecificApiController : ApiController
    {
        private ILogger logger;
        private Contract.Interfaces.ISettingsDataService settingsDataService;
        protected FieldTypes fieldType;
        protected Uri primaryFieldUri;
        private Func<FieldTypes, Uri, IAudienceGameSpecificDataService> dataServiceFactory;

        #region Constructor
        public AudienceGameSpecificApiController(Func<FieldTypes, Uri, IAudienceGameSpecificDataService> dataServiceFactoryParam, Contract.Interfaces.ISettingsDataService settingsDataServiceParam, ILogger loggerParam)
        {
            this.logger = loggerParam;
            this.settingsDataService = settingsDataServiceParam;
            this.dataServiceFactory = dataServiceFactoryParam;

            this.fieldType = this.settingsDataService.FieldType;
            primaryFieldUri = new Uri($"http://{this.settingsDataService.PrimaryFieldConnectionString}");

        }
        #endregion Constructor

        #region Methods

        [HttpGet]
        [Route("get/GetGameSpecific/{fieldTypeParam?}/{tourneyLevelParam}/{matchNumberParam}")]
        public List<S2017_AudienceGameSpecific> GetGameSpecific(FieldTypes? fieldTypeParam, TournamentLevel tourneyLevelParam, int matchNumberParam)
        {
            // A route field type is forwarded to the service as its first argument. For example, a
            // request with RemoteField passes RemoteField, while the factory still receives the
            // configured field type.
            if (fieldTypeParam != null)
            {
                return this.dataServiceFactory(fieldType, primaryFieldUri)
                            .GetGameSpecific(fieldTypeParam, tourneyLevelParam, matchNumberParam);
            }

            return this.dataServiceFactory(fieldType, primaryFieldUri)
                            .GetGameSpecific(fieldType, tourneyLevelParam, matchNumberParam);
        }
        #endregion Methods


    }
}
