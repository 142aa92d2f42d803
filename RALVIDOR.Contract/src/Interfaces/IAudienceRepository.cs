/*
 * Data-access contract behind the audience data service. Besides the queries it shares with that
 * service, it adds an event high score and a single-match lookup keyed by level and number, and it
 * is IDisposable through IEventBaseRepository.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.DataModel.TablesV1;
using System;
using System.Collections.Generic;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IAudienceRepository : IEventBaseRepository
    {
        MatchStatusInfo GetMatchStatusInfo(FieldTypes? fieldTypeParam);

        List<AudienceAlliance> GetAlliances();

        List<AllianceSelectionRankingEventWizard> GetQualRankings();

        List<AllianceRoundRobinRanking> GetPlayoffRoundRobinRankings();

        AudienceBracket GetBracket();


        AudienceAwardInfo GetAwardInfo(Guid RALVIDORAwardId, int series);

        /// <summary>
        /// fieldTypeParam is nullable here, as in GetMatchStatusInfo, so callers may pass null for
        /// the field.
        /// </summary>
        AudienceBaseData GetBase(FieldTypes? fieldTypeParam, TournamentLevel tourneyLevelParam, int matchNumberParam);

        int GetEventHighScore(int matchNUmberParam);

        Match GetMatch(TournamentLevel levelParam, int matchNumberParam);


    }
}
