/*
 * Data-access contract that the audience, driver station and event wizard repositories extend.
 * Because it is IDisposable, whoever creates an implementation must dispose it. It carries the
 * same event queries, clears and backups as IEventBaseDataService, plus lower-level pieces:
 * participant views, teams as Team rows, station team ids per schedule detail, alliance insertion,
 * and separate get and make calls for schedule parameter ids.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Models;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.ViewsV1;
using System;
using System.Collections.Generic;
using System.Security;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IEventBaseRepository : IDisposable
    {

        
        bool CurrentlyActiveEventDbExists { get; }

        List<ParticipantView> GetEventParticipants(Guid RALVIDOREventId, bool isActiveOnly);
        bool VerifyAllCompetingTeamsHaveWpaKeys();

        List<WPAKeyExport> GetAllWPAKeys();

        List<int> GetAllTeamNumbers();
        List<EventParticipant> GetAllTeamsFromEventAsParticipantType(bool isActiveOnly, bool isOnAllianceOnly);

        List<Team> GetAllTeamsFromEventAsTeamType(bool isActiveOnly);

        bool TournamentLevelHasPlayableSchedule(TournamentLevel tourneyLevel);

        int CountOfMatchesPlayed(TournamentLevel levelParam);
        Tuple<TournamentLevel, int, int> GetCurrentMatchAndPlayNumber(FieldTypes fieldTypeParam);
        List<ScheduleViewEventWizard> ViewSchedule(TournamentLevel tourneyLevel);
        /// <summary>
        /// The result is an array of nullable Guids, so any element may be null and callers must
        /// check each one.
        /// </summary>
        Guid?[] GetScheduleStationRALVIDORTeamIds(Guid scheduleDetailParam);

        LevelStatus GetTournamentLevelStatus(TournamentLevel levelParam);
        LevelStatus GetPlayoffSublevelStatus(PlayoffSublevel levelParam);

        PlayoffSublevel GetPlayoffCurrentSublevel();

        List<RankModel> GetRankings(Guid eventIdParam);

        int CountOfRankingsRecords(TournamentLevel levelParam);


        List<AllianceSelectionEventWizard> GetAllAlliances();

        void InsertAlliances(List<Alliance> alliancesToInsert);

        List<AwardEligibilityAwardAssignmentModel> GetAwardEligibility_HistoricalAssignments();

        List<AwardEligibilityTeamModel> GetAwardEligibility_AllTeams(Guid RALVIDOREventId);

        void ResetEventParticipation();


        void ClearScheduleData(TournamentLevel tourneyLevel, bool stationsOnly);


        void ClearScheduleParameterDaysBreaksCycles(Guid RALVIDORScheduleParameterId);
        void ClearScheduleParameterDaysBreaksCycles(TournamentLevel tourneyLevel);

        /// <summary>
        /// There are two overloads: one takes only a tournament level, and the other also takes a
        /// match number.
        /// </summary>
        void ClearMatchData(TournamentLevel tourneyLevel);

        void ClearMatchData(TournamentLevel tourneyLevel, int matchNumber);

        void ClearAlliances();

        void ClearAwardAssignments();

        void ClearAllRankings();

        void ClearWPAKeys();

        void ClearCards();

        Dictionary<Guid, string> TestMatchDictionary();

        Dictionary<Guid, string> CurrentLevelDictionary(TournamentLevel tourneyLevelParam);

        void ReplaceMatchResults(Guid originRALVIDORMatchId, Guid destinationRALVIDORScheduleDetailId);

        Guid MakeRALVIDORScheduleParameterId(TournamentLevel tourneyLevel);

        /// <summary>
        /// Guid? lets an implementation report that no schedule parameter exists for the level;
        /// callers pair a null result with MakeRALVIDORScheduleParameterId.
        /// </summary>
        Guid? GetRALVIDORScheduleParameterId(TournamentLevel tourneyLevel);

        /// <summary>
        /// Both backup calls take a target path and an int timeout, and the contract does not fix
        /// the timeout's unit.
        /// </summary>
        void IncrementalBackupEvent(string path, int timeout);

        void FullBackupEvent(string path, int timeout);
    }
}
