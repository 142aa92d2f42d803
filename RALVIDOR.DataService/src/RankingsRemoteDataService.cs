using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;

namespace RALVIDOR.DataService
{
    /// <summary>
    /// Rankings from the primary field's web server (api/v1.0/rankings); the ranks are worked out
    /// there.
    /// </summary>
    public class RankingsRemoteDataService : EventBaseRemoteDataService, IRankingsDataService
    {
        protected override string API_PREFIX => "api/v1.0/rankings";

        public RankingsRemoteDataService(Uri proxyUriParam, ILogger<RankingsRemoteDataService> loggerParam) : base(proxyUriParam, loggerParam)
        {
        }

        public void UpdateQualificationRanks() => RemoteDataServiceImp.put(this, nameof(UpdateQualificationRanks));
        public void UpdatePlayoffRanks(PlayoffSublevel sublevelParam) => RemoteDataServiceImp.put(this, $"{nameof(UpdatePlayoffRanks)}/{sublevelParam}");
        public bool CheckPlayoffAdvancement(PlayoffSublevel sublevelParam, int allianceNumber) => RemoteDataServiceImp<bool>.get(this, nameof(CheckPlayoffAdvancement), $"{sublevelParam}/{allianceNumber}");
        public Guid[] GetRALVIDORTeamIdsWithRankingRecord() => RemoteDataServiceImp<Guid[]>.get(this, nameof(GetRALVIDORTeamIdsWithRankingRecord));
        public List<TeamRanking> GetTeamRankings() => RemoteDataServiceImp<List<TeamRanking>>.get(this, nameof(GetTeamRankings));
        public Tuple<EventParticipant, TeamRanking> GetEventParticipantAndTeamRanking(Guid teamIdParam) => RemoteDataServiceImp<Tuple<EventParticipant, TeamRanking>>.get(this, nameof(GetEventParticipantAndTeamRanking), $"{teamIdParam}");
        public void UpdateEventParticipantAndTeamRanking(Tuple<EventParticipant, TeamRanking> tupleParam) => RemoteDataServiceImp<Tuple<EventParticipant, TeamRanking>>.put(this, nameof(UpdateEventParticipantAndTeamRanking), tupleParam);
        public void UpdateAllianceRankings(Alliance[] allianceRankingsParam) => RemoteDataServiceImp<Alliance[]>.put(this, nameof(UpdateAllianceRankings), allianceRankingsParam);
        public void UpdateMatchPlayDistrictRankings(TournamentLevel tournamentLevel, int matchNumber, Guid scheduleDetailParam) => RemoteDataServiceImp.put(this, $"{nameof(UpdateMatchPlayDistrictRankings)}/{tournamentLevel}/{matchNumber}/{scheduleDetailParam}");
        public void UpdateAllianceSelectionDistrictRankings() => RemoteDataServiceImp.put(this, nameof(UpdateAllianceSelectionDistrictRankings));
        public void UpdateAwardAssignmentDistrictRankings(Guid RALVIDORTeamId) => RemoteDataServiceImp.put(this, $"{nameof(UpdateAwardAssignmentDistrictRankings)}/{RALVIDORTeamId}");
        public void RecalculateAllDistrictRankingsAndData() => RemoteDataServiceImp.put(this, nameof(RecalculateAllDistrictRankingsAndData));
    }
}
