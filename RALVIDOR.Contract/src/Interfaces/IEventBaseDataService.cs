/*
 * Service-layer contract that the audience, driver station and event wizard data services extend.
 * It covers event database presence, level status, schedules, teams, WPA keys, rankings,
 * alliances, award eligibility, clearing each kind of data, and backups. Most members have an
 * identically named method on IEventBaseRepository. Request, PurgeEventData, both
 * TeamPlaysToMatchNumbers overloads and GetOrMakeRALVIDORScheduleParameterId have no repository
 * counterpart.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Models;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.ViewsV1;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Security;

namespace RALVIDOR.Contract.Interfaces

{
    public interface IEventBaseDataService
    {
        /// <summary>
        /// Carries a settable ASP.NET Core HttpRequest so the service can be handed the current
        /// request; the repository contract has no such member.
        /// </summary>
        HttpRequest Request { get; set; }

        
        bool CurrentlyActiveEventDbExists { get; }


        LevelStatus GetTournamentLevelStatus(TournamentLevel levelParam);
        LevelStatus GetPlayoffSublevelStatus(PlayoffSublevel levelParam);
        PlayoffSublevel GetPlayoffCurrentSublevel();

        bool TournamentLevelHasPlayableSchedule(TournamentLevel tourneyLevel);

        int CountOfMatchesPlayed(TournamentLevel levelParam);

        int CountOfRankingsRecords(TournamentLevel levelParam);


        /// <summary>
        /// The two ints are unnamed tuple items, so callers depend on their order: Item2 and Item3
        /// follow the match-then-play order in the method name.
        /// </summary>
        Tuple<TournamentLevel, int, int> GetCurrentMatchAndPlayNumber(FieldTypes fieldTypeParam);

        Dictionary<Guid, string> TestMatchDictionary();
        Dictionary<Guid, string> CurrentLevelDictionary(TournamentLevel tourneyLevelParam);
        void ReplaceMatchResults(Guid originRALVIDORMatchId, Guid destinationRALVIDORScheduleDetailId);

        List<ScheduleViewEventWizard> ViewSchedule(TournamentLevel tourneyLevel);


        bool VerifyAllCompetingTeamsHaveWpaKeys();

        List<WPAKeyExport> GetAllWPAKeys();

        List<int> GetAllTeamNumbers();
        List<EventParticipant> GetAllTeamsFromEventAsParticipantType(bool isActiveOnly, bool isOnAllianceOnly);

        Dictionary<int, int> TeamPlaysToMatchNumbers(Guid RALVIDOREventIdParam, TournamentLevel tourneyLevelParam);

        /// <summary>
        /// countsAtPoint is an out parameter, so every implementation must assign it before
        /// returning; throughMatchNumber is nullable and may be passed as null.
        /// </summary>
        Dictionary<int, int> TeamPlaysToMatchNumbers(Guid RALVIDOREventIdParam, TournamentLevel tourneyLevelParam, out Dictionary<int,int> countsAtPoint, int? throughMatchNumber);

        List<AllianceSelectionEventWizard> GetAllAlliances();

        List<RankModel> GetRankings(Guid eventIdParam);
        List<AwardEligibilityAwardAssignmentModel> GetAwardEligibility_HistoricalAssignments();
        List<AwardEligibilityTeamModel> GetAwardEligibility_AllTeams(Guid RALVIDOREventId);


        void ResetEventParticipation();

        void ClearScheduleParameterDaysBreaksCycles(Guid RALVIDORScheduleParameterId);
        void ClearScheduleParameterDaysBreaksCycles(TournamentLevel tourneyLevel);

        void ClearMatchData(TournamentLevel tourneyLevel);

        void ClearMatchData(TournamentLevel tourneyLevel, int matchNumber);

        void ClearScheduleData(TournamentLevel tourneyLevel, bool stationsOnly);

        void ClearAlliances();

        void ClearAwardAssignments();

        void ClearAllRankings();

        void ClearWPAKeys();

        void ClearCards();

        void PurgeEventData();

        /// <summary>
        /// The repository splits this into two calls: GetRALVIDORScheduleParameterId, whose Guid?
        /// result can be null, and MakeRALVIDORScheduleParameterId. Here a single call returns a
        /// non-null Guid.
        /// </summary>
        Guid GetOrMakeRALVIDORScheduleParameterId(TournamentLevel tourneyLevel);

        void IncrementalBackupEvent(string path, int timeout);

        void FullBackupEvent(string path, int timeout);
    }
}
