using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;

namespace RALVIDOR.DataService
{
    /// <summary>
    /// Audience data from the primary field's web server (api/v1.0/audience).
    /// </summary>
    public class AudienceRemoteDataService : EventBaseRemoteDataService, IAudienceDataService
    {
        protected override string API_PREFIX => "api/v1.0/audience";

        public AudienceRemoteDataService(Uri proxyUriParam, ILogger<AudienceRemoteDataService> loggerParam) : base(proxyUriParam, loggerParam)
        {
        }

        public string GetRALVIDORVersion() => RemoteDataServiceImp<string>.get(this, nameof(GetRALVIDORVersion));

        /// <summary>
        /// The installer is a file download (get/GetAudienceDisplayInstaller), not a data call.
        /// </summary>
        public void GetAudienceDisplayInstaller(string downloadLocationParam) => throw new NotSupportedException();

        /// <summary>
        /// A null field type leaves the segment out, so the server uses its own field type.
        /// </summary>
        public MatchStatusInfo GetMatchStatusInfo(FieldTypes? fieldTypeParam) => RemoteDataServiceImp<MatchStatusInfo>.get(this, nameof(GetMatchStatusInfo), $"{fieldTypeParam}");
        public List<AudienceAlliance> GetAlliances() => RemoteDataServiceImp<List<AudienceAlliance>>.get(this, nameof(GetAlliances));
        public AudienceAwardInfo GetAwardInfo(Guid RALVIDORAwardId, int series) => RemoteDataServiceImp<AudienceAwardInfo>.get(this, nameof(GetAwardInfo), $"{RALVIDORAwardId}/{series}");
        public List<AllianceSelectionRankingEventWizard> GetQualRankings() => RemoteDataServiceImp<List<AllianceSelectionRankingEventWizard>>.get(this, nameof(GetQualRankings));
        public List<AllianceRoundRobinRanking> GetPlayoffRoundRobinRankings() => RemoteDataServiceImp<List<AllianceRoundRobinRanking>>.get(this, nameof(GetPlayoffRoundRobinRankings));
        public AudienceBracket GetBracket() => RemoteDataServiceImp<AudienceBracket>.get(this, nameof(GetBracket));
        /// <summary>
        /// The route's field type segment stands before the others, so a null one is sent as
        /// Primary, which is what the primary field's server takes a missing one for.
        /// </summary>
        public AudienceBaseData GetBase(FieldTypes? fieldTypeParam, TournamentLevel tourneyLevelParam, int matchNumberParam) =>
            RemoteDataServiceImp<AudienceBaseData>.get(this, nameof(GetBase), $"{fieldTypeParam ?? FieldTypes.Primary}/{tourneyLevelParam}/{matchNumberParam}");
    }
}
