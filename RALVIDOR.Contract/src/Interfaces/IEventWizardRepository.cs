/*
 * Data-access contract for the event wizard, extending IEventBaseRepository, and so IDisposable.
 * It covers event and team records, participant flags, schedule parameters, days, breaks and cycle
 * changes, schedule rows and visibility, alliances and substitutions, award assignments, and the
 * team lookups used for performance-based awards and wildcards. Members found only here include
 * GetEventNameFromRALVIDOREventId, EventPlayoffTournamentComplete, the winner and finalist
 * lookups, GetHighRookieSeed, the performance award inserts, the Cmp team lists and
 * GetAllTeamRankings.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Models;
using RALVIDOR.DataModel.TablesV1;
using System;
using System.Collections.Generic;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IEventWizardRepository : IEventBaseRepository
    {

        void CurrentlyActiveEventDbCreate();


        void CurrentlyActiveEventDbUpdateParticipants();

        List<EventDetailEventWizard> GetActiveSeasonEvents();

        Boolean IsUniqueEventCode(string eventCode);

        void AddNewEvent(EventDetailEventWizard eventToAdd);

        void EditExistingEvent(EventDetailEventWizard originalEvent, EventDetailEventWizard editedEvent);

        void AddNewTeam(TeamDetailEventWizard teamToAdd);

        void EditExistingTeam(TeamDetailEventWizard originalTeam, TeamDetailEventWizard editedTeam);

        String GetEventNameFromRALVIDOREventId(Guid RALVIDOREventId);


        List<TeamDetailEventWizard> GetAllTeams(Boolean competingOnlyParam);

        int GetEventTeamsCount();


        void UpdateEventParticipant(Guid RALVIDORTeamId, bool isCompeting);

        void ClearEventParticipants();

        void GenerateMissingWPAKeys();


        void UpdateScheduleParameters(Guid RALVIDORScheduleParameterId, int cycleTime, int matchesPerTeam);

        int GetScheduleParameterCycleTime(Guid RALVIDORScheduleParameterId);

        int GetScheduleParameterMatchesPerTeam(Guid RALVIDORScheduleParameterId);

        void AddScheduleDay(Guid RALVIDORScheduleParameterId);

        void UpdateScheduleDay(Guid RALVIDORScheduleParameterDayId, int howManyMatches, DateTime startTime);

        void DeleteScheduleDay(Guid RALVIDORScheduleParameterDayId);


        void AddScheduleDayBreak(Guid RALVIDORScheduleParameterDayId);

        void DeleteScheduleDayBreak(Guid RALVIDORScheduleParameterDayId, int afterMatchNumber);

        /// <summary>
        /// isLunch defaults to false here but has no default on
        /// IEventWizardDataService.UpdateBreakDetails; the default applies only when a call is made
        /// through this interface type.
        /// </summary>
        void UpdateBreakDetails(Guid RALVIDORScheduleParameterDayId, int afterMatchNumber, String description, int afterMatchNumberNew, int length, Boolean isLunch = false);


        void AddScheduleDayCycleChange(Guid RALVIDORScheduleParameterDayId);

        void DeleteScheduleDayCycleChange(Guid RALVIDORScheduleParameterDayId, int afterMatchNumber);

        void UpdateCycleChangeDetails(Guid RALVIDORScheduleParameterDayId, int afterMatchNumber, int afterMatchNumberNew, int timeAdjustmentSeconds);

        List<ScheduleParameterDaysEventWizard> GetScheduleParameterDays(Guid RALVIDORScheduleParameterId);

        void InsertNewSchedule(List<ScheduleDetail> scheduleDetails, List<ScheduleStation> scheduleStations);

        /// <summary>
        /// This overload takes station rows alone, while the two-list form takes details and
        /// stations together.
        /// </summary>
        void InsertNewSchedule(List<ScheduleStation> scheduleStations);

        List<ScheduleDetail> ScheduleDetail(TournamentLevel tourneyLevel);

        List<ScheduleStation> ScheduleStation(TournamentLevel tourneyLevel);

        void PlayoffsRemovePlaceholderInsertNewScheduleStation(List<ScheduleStation> newStations);

        Boolean OneOrMoreMatchesPlayed(TournamentLevel tourneyLevelParam);

        /// <summary>
        /// Both bounds are inclusive: a lower bound of 3 and an upper bound of 5 cover match
        /// numbers 3, 4 and 5.
        /// </summary>
        Boolean OneOrMoreMatchesPlayedInRange(TournamentLevel tourneyLevelParam, int inclusiveLower, int inclusiveUpper);

        Boolean EventPlayoffTournamentComplete();


        String GetCurrentlyPubliclyVisibleSchedulesAsString();

        void ChangeSchedulePublicVis(TournamentLevel levelParam, Boolean isPublic);


        void InsertFieldTimeoutsPlayoffs(PlayoffSublevel sublevelParam);

        Boolean IsAllianceSelectionComplete();

        void UpdateAllianceAssignment(Guid RALVIDORTeamId, int alliance, AllianceParticipantType participantType);

        void DoNewAlternateSubstitution(int allianceNumber, AllianceParticipantType participantTypeOut, int newTeamNumber);

        void UndoAlternateSubstitution(int allianceNumber);


        void InsertDefaultAwardAssignments(TournamentType tourneyType);

        /// <summary>
        /// The four flags match those of InsertTeamPerformanceBasedAward, and the Guid? result
        /// allows for no matching award.
        /// </summary>
        Guid? GetRALVIDORAwardIdForSpecialtyAward(Boolean winner, Boolean finalist, Boolean highRookie, Boolean wildcard);

        List<AwardAssignmentsEventWizard> ViewAwardAssignments();

        List<AwardAssignmentsEventWizard> ViewJudgeAwardAssignments();

        void UpdateAwardExportStatus(Guid RALVIDOREventId, Guid RALVIDORAwardId, int series, bool doExport);

        void UpdateInsertAwardAssignment(Guid RALVIDOREventId, Guid RALVIDORAwardId, int series, Guid? RALVIDORTeamId, String personNameFirst, String personNameLast, String script, bool fromJudges);

        void DuplicateAward(Guid RALVIDORAwardId);

        /// <summary>
        /// Winning and finalist teams come back as Guid lists, winners also as EventParticipant
        /// rows, while GetWinningAlliance and GetFinalistAlliance return the whole Alliance.
        /// </summary>
        List<Guid> GetWinningTeamGuids();

        List<EventParticipant> GetWinningTeams();

        List<Guid> GetFinalistTeamGuids();

        Alliance GetWinningAlliance();

        Alliance GetFinalistAlliance();

        /// <summary>
        /// The result is nullable, so callers must handle a null seed.
        /// </summary>
        Guid? GetHighRookieSeed();

        /// <summary>
        /// The Tuple overload pairs each team id with a string, while the List&lt;Guid&gt; overload
        /// passes ids alone. In both, the four flags pick the award kind as in
        /// GetRALVIDORAwardIdForSpecialtyAward.
        /// </summary>
        void InsertTeamPerformanceBasedAward(List<Tuple<Guid, String>> Teams, Boolean winners, Boolean finalists, Boolean highRookie, Boolean wildcards);

        void InsertTeamPerformanceBasedAward(List<Guid> Teams, Boolean winners, Boolean finalists, Boolean highRookie, Boolean wildcards);
        Boolean AllRequiredCmpQualAwardsAssigned();

        List<AwardNomineeModel> TeamsPersonsAppliedForAward(Boolean chairmans = false, Boolean deanslist = false, Boolean woodieflowers = false);

        int WoodieFlowersWinningAppId(Guid RALVIDOREventId);

        List<Award> GetListAwards();

        /// <summary>
        /// Returns team id lists for Cmp merit qualification and Cmp prequalification.
        /// GetPreviousMeritCmpQualForTeam looks up one team's earlier merit result as a
        /// WildcardAvailablePositionEventWizard.
        /// </summary>
        List<Guid> GetAllCmpMeritQualifiedTeams();

        List<Guid> GetAllCmpPrequalifiedTeams();


        WildcardAvailablePositionEventWizard GetPreviousMeritCmpQualForTeam(Guid RALVIDORTeamId);

        Boolean WildcardsCalculatedIfRequired();

        List<TeamRanking> GetAllTeamRankings();

        /// <summary>
        /// Same signature as the data service's InsertMatchMakerNote; Boolean and bool are the same
        /// type.
        /// </summary>
        void InsertMatchMakerNote(RALVIDOR.Common.Base.Enums.TournamentLevel tournamentLevel, Boolean rerun);
    }
}
