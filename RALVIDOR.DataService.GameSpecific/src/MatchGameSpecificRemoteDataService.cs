using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using Microsoft.Extensions.Logging;
using System;

namespace RALVIDOR.DataService.GameSpecific
{
    /// <summary>
    /// Ranking recalculation on the primary field's web server (gamespecific/api/v1.0/match_gs).
    /// </summary>
    public class MatchGameSpecificRemoteDataService : RemoteDataService, IMatchGameSpecificDataService
    {
        protected override string API_PREFIX => "gamespecific/api/v1.0/match_gs";

        public MatchGameSpecificRemoteDataService(Uri proxyUriParam, ILogger<MatchGameSpecificRemoteDataService> loggerParam) : base(proxyUriParam, loggerParam)
        {
        }

        public void RecalcAllQualificationRankings() => RemoteDataServiceImp.put(this, nameof(RecalcAllQualificationRankings));
        public void UpdateQualificationRankings(Guid scheduleDetailParam) => RemoteDataServiceImp.put(this, $"{nameof(UpdateQualificationRankings)}/{scheduleDetailParam}");
        public void RecalcAllPlayoffRankings(PlayoffSublevel subLevel) => RemoteDataServiceImp.put(this, $"{nameof(RecalcAllPlayoffRankings)}/{subLevel}");
        public void UpdatePlayoffRankings(PlayoffSublevel sublevelParam, Guid scheduleDetailParam) => RemoteDataServiceImp.put(this, $"{nameof(UpdatePlayoffRankings)}/{sublevelParam}/{scheduleDetailParam}");

        /// <summary>
        /// The server offers the overtime update only behind its advancement check
        /// (put/CheckPlayoffAdvancement), which runs it once the finals are ready.
        /// </summary>
        public void checkUpdateOvertimeMatches(PlayoffSublevel sublevelParam, int allianceNumber) => RemoteDataServiceImp.put(this, $"CheckPlayoffAdvancement/{sublevelParam}/{allianceNumber}");
    }
}
