/*
 * Serves audience game data over HTTP GET: game-specific match values and team avatars, selected
 * by field type, tournament level and match number. Each action gets a data service from the
 * injected factory, always keyed by the field type and primary field URI read from settings when
 * the controller is built. It returns that service's lists as they are. The route accepts only
 * versions that its version constraint allows.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;

namespace RALVIDOR.FieldServer.Web.Features.GameSpecificApi
{
    [Route("gamespecific/api/v{version:restApiVersionRange(1.0,1.0)}/audience_gs")]
    public class AudienceGameSpecificApiController : Controller
    {
        private ILogger logger;
        private ISettingsDataService settingsDataService;
        protected FieldTypes fieldType;
        protected Uri primaryFieldUri;
        private Func<FieldTypes, Uri, IAudienceGameSpecificDataService> dataServiceFactory;
        public AudienceGameSpecificApiController(
            Func<FieldTypes, Uri, IAudienceGameSpecificDataService> dataServiceFactoryParam,
            ISettingsWithNotifyDataService settingsDataServiceParam,
            ILogger<AudienceGameSpecificApiController> loggerParam)
        {
            this.logger = loggerParam;
            this.settingsDataService = settingsDataServiceParam;
            this.dataServiceFactory = dataServiceFactoryParam;
            this.fieldType = settingsDataService.FieldType;
            this.primaryFieldUri = new System.Uri("http://" + settingsDataService.PrimaryFieldConnectionString);
        }

        #region methods

        [HttpGet]
        [Route("get/GetGameSpecific/{fieldTypeParam?}/{tourneyLevelParam}/{matchNumberParam}")]
        public List<AudienceGameSpecific> GetGameSpecific(FieldTypes? fieldTypeParam,
                                                          TournamentLevel tourneyLevelParam,
                                                          int matchNumberParam)
        {
            // Without a field type in the request, the configured one is queried. The factory is
            // always keyed by the configured field type, so only the argument to the data call
            // changes. Example: no field type, level Qualification, match 12 calls
            // GetGameSpecific(fieldType, Qualification, 12).
            if (!fieldTypeParam.HasValue)
            {
                return dataServiceFactory(fieldType, primaryFieldUri).GetGameSpecific(fieldType, tourneyLevelParam, matchNumberParam);
            }
            else
            {
                return dataServiceFactory(fieldType, primaryFieldUri).GetGameSpecific(fieldTypeParam, tourneyLevelParam, matchNumberParam);
            }
        }

        [HttpGet]
        [Route("get/GetAvatars/{fieldTypeParam?}/{tourneyLevelParam}/{matchNumberParam}")]
        public List<AudienceTeamAvatars> GetAvatars(FieldTypes? fieldTypeParam,
                                                    TournamentLevel tourneyLevelParam,
                                                    int matchNumberParam)
        {
            // Uses the same field type fallback as GetGameSpecific.
            if (!fieldTypeParam.HasValue)
            {
                return dataServiceFactory(fieldType, primaryFieldUri).GetAvatars(fieldType, tourneyLevelParam, matchNumberParam);
            }
            else
            {
                return dataServiceFactory(fieldType, primaryFieldUri).GetAvatars(fieldTypeParam, tourneyLevelParam, matchNumberParam);
            }
        }
        #endregion

    }
}
