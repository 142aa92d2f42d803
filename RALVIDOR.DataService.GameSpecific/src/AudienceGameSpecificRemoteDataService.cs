using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;

namespace RALVIDOR.DataService.GameSpecific
{
    /// <summary>
    /// Audience game data from the primary field's web server (gamespecific/api/v1.0/audience_gs);
    /// the audience display uses it with its RestAPIEndpoint.
    /// </summary>
    public class AudienceGameSpecificRemoteDataService : RemoteDataService, IAudienceGameSpecificDataService
    {
        protected override string API_PREFIX => "gamespecific/api/v1.0/audience_gs";

        public AudienceGameSpecificRemoteDataService(Uri proxyUriParam, ILogger<AudienceGameSpecificRemoteDataService> loggerParam) : base(proxyUriParam, loggerParam)
        {
        }

        public List<AudienceGameSpecific> GetGameSpecific(FieldTypes? fieldTypeParam, TournamentLevel tourneyLevelParam, int matchNumberParam)
        {
            return RemoteDataServiceImp<List<AudienceGameSpecific>>.get(this, nameof(GetGameSpecific), Args(fieldTypeParam, tourneyLevelParam, matchNumberParam));
        }

        public List<AudienceTeamAvatars> GetAvatars(FieldTypes? fieldTypeParam, TournamentLevel tourneyLevelParam, int matchNumberParam)
        {
            return RemoteDataServiceImp<List<AudienceTeamAvatars>>.get(this, nameof(GetAvatars), Args(fieldTypeParam, tourneyLevelParam, matchNumberParam));
        }

        /// <summary>
        /// The route's field type segment stands before the others, so a null one is sent as
        /// Primary, which is what the primary field's server takes a missing one for.
        /// </summary>
        private static string Args(FieldTypes? fieldTypeParam, TournamentLevel tourneyLevelParam, int matchNumberParam)
        {
            return $"{fieldTypeParam ?? FieldTypes.Primary}/{tourneyLevelParam}/{matchNumberParam}";
        }
    }
}
