/*
 * Service-layer contract for audience data. It extends the shared event data service with match
 * status, alliances, qualification and round-robin rankings, bracket, base data and award lookups,
 * and most of these have the same signatures on IAudienceRepository.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.DataModel.TablesV1;
using System;
using System.Collections.Generic;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IAudienceDataService : IEventBaseDataService
    {
        /// <summary>
        /// The version text and the installer download exist here but not on IAudienceRepository.
        /// </summary>
        String GetRALVIDORVersion();
        void GetAudienceDisplayInstaller(string downloadLocationParam);

        MatchStatusInfo GetMatchStatusInfo(FieldTypes? fieldTypeParam);
        List<AudienceAlliance> GetAlliances();

        AudienceAwardInfo GetAwardInfo(Guid RALVIDORAwardId, int series);

        List<AllianceSelectionRankingEventWizard> GetQualRankings();

        List<AllianceRoundRobinRanking> GetPlayoffRoundRobinRankings();

        AudienceBracket GetBracket();

        AudienceBaseData GetBase(FieldTypes? fieldTypeParam, TournamentLevel tourneyLevelParam, int matchNumberParam);


    }
}
