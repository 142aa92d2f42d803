/*
 * Two layered rankings contracts. IRankingsDataService extends the event data service with
 * recalculation triggers and lookups. IRankingsRepository is a disposable data-access contract
 * with the sorted-ranking query and bulk updates. Several calls, such as the
 * participant-and-ranking tuple read and write, appear in both with the same signature.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Models;
using RALVIDOR.DataModel.TablesV1;
using System;
using System.Collections.Generic;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IRankingsDataService : IEventBaseDataService
    {
        void UpdateQualificationRanks();

        /// <summary>
        /// Used to verify the number of advanced alliances can come
        /// to pass (This is used to prevent generator from running)
        /// </summary>
        /// <param name="sublevelParam">Which sublevel to check</param>
        /// <param name="allianceNumber">Which alliance is being eliminated</param>
        /// <returns></returns>
        bool CheckPlayoffAdvancement(PlayoffSublevel sublevelParam, int allianceNumber);

        void UpdatePlayoffRanks(PlayoffSublevel sublevelParam);

        Guid[] GetRALVIDORTeamIdsWithRankingRecord();

        List<TeamRanking> GetTeamRankings();

        /// <summary>
        /// UpdateEventParticipantAndTeamRanking takes the same tuple shape, so a pair read here can
        /// be changed and passed back in one call.
        /// </summary>
        Tuple<EventParticipant, TeamRanking> GetEventParticipantAndTeamRanking(Guid teamIdParam);

        void UpdateEventParticipantAndTeamRanking(Tuple<EventParticipant, TeamRanking> tupleParam);

        void UpdateAllianceRankings(Alliance[] allianceRankingsParam);

        /// <summary>
        /// District ranking updates are split by trigger: a played match (level, match number and
        /// schedule detail id), alliance selection, an award for one team, or a full recalculation.
        /// </summary>
        void UpdateMatchPlayDistrictRankings(TournamentLevel tournamentLevel, int matchNumber, Guid scheduleDetailParam);

        void UpdateAllianceSelectionDistrictRankings();

        void UpdateAwardAssignmentDistrictRankings(Guid RALVIDORTeamId);

        void RecalculateAllDistrictRankingsAndData();


    }

    public interface IRankingsRepository : IEventBaseRepository, IDisposable
    {
        Guid[] GetRALVIDORTeamIdsWithRankingRecord();

        /// <summary>
        /// GetTeamsSortedAndRanked and UpdateTeamRankings share the TeamRankingForSort type, so
        /// sorted results can be written back as an array.
        /// </summary>
        List<TeamRankingForSort> GetTeamsSortedAndRanked();

        Tuple<EventParticipant, TeamRanking> GetEventParticipantAndTeamRanking(Guid teamIdParam);

        void UpdateTeamRankings(TeamRankingForSort[] rankingsParam);

        void UpdateEventParticipantAndTeamRanking(Tuple<EventParticipant, TeamRanking> tupleParam);

        void UpdateAllianceRankings(Alliance[] allianceRankingsParam);

        /// <summary>
        /// When RALVIDORTeamId is null, the query is not limited to one team.
        /// </summary>
        List<DistrictRankingEvent> GetEventDistrictRankings(Guid? RALVIDORTeamId = null);

        /// <summary>
        /// Writes the one district ranking element chosen by the enum, once for each Guid and int
        /// pair in the list.
        /// </summary>
        void UpdateDistrictRankingEventElement(DistrictRankingElementTypes elementToUpdate, List<Tuple<Guid, int>> toUpdate);

        void UpdateDistrictRankingTotalPointsRank(List<Tuple<Guid, int, int>> toUpdate);

        void UpdateDistrictRankingHighMatchScores(Guid RALVIDORTeamId, int highScoreOne, int highScoreTwo, int highScoreThree);

        List<DistrictRankingAwardAssignmentModel> GetAwardsAssignmentsForDistrictRanking(Guid RALVIDORTeamId);

        List<DistrictRankingMatchModel> GetTeamMatchesScheduledAndPlayed(Guid RALVIDORTeamId, bool includeQual, bool includePlayoff);

        List<DistrictRankingMatchModel> GetAllianceMatchesScheduledAndPlayed(Guid RALVIDORTeamId);
    }
}
