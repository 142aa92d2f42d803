/*
 * Service-layer contract for the event wizard, extending IEventBaseDataService with event setup,
 * team and participant management, schedule day, break and cycle-change editing, schedule
 * insertion and visibility, alliance selection and substitutions, award assignment, and wildcards.
 * Nearly every member has a same-named method on IEventWizardRepository, though GetScheduleDays
 * appears there as GetScheduleParameterDays. Members found only here include
 * CurrentlyActiveTournamentType, GetEventCreatePin, GetTeamFromNumber, RestoreDefaultAwards, the
 * wildcard assignment calls and the match-maker statistics and station replacement calls.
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
    public interface IEventWizardDataService : IEventBaseDataService
    {
        void CurrentlyActiveEventDbCreate();


        void CurrentlyActiveEventDbUpdateParticipants();


        TournamentType CurrentlyActiveTournamentType();

        List<EventDetailEventWizard> GetActiveSeasonEvents();

        void AddNewEvent(EventDetailEventWizard eventToAdd);

        void EditExistingEvent(EventDetailEventWizard originalEvent, EventDetailEventWizard editedEvent);

        void AddNewTeam(TeamDetailEventWizard teamToAdd);

        void EditExistingTeam(TeamDetailEventWizard originalTeam, TeamDetailEventWizard editedTeam);


        /// <summary>
        /// SecureString is IDisposable, so the caller should dispose the returned value once it has
        /// been read.
        /// </summary>
        SecureString GetEventCreatePin(Guid RALVIDOREventId);


        List<TeamDetailEventWizard> GetAllTeams(Boolean competingOnlyParam);

        List<Team> GetAllTeamsFromEventAsTeamType(bool isActiveOnly);

        int GetEventTeamsCount();

        void ClearEventParticipants();

        void UpdateEventParticipant(Guid RALVIDORTeamId, bool isCompeting);

        Team GetTeamFromNumber(int teamNumber);

        void GenerateMissingWPAKeys();

        int GetScheduleParameterCycleTime(Guid RALVIDORScheduleParameterId);

        int GetScheduleParameterMatchesPerTeam(Guid RALVIDORScheduleParameterId);

        void UpdateScheduleParameters(Guid RALVIDORScheduleParameterId, int cycleTime, int matchesPerTeam);


        void AddScheduleDay(Guid RALVIDORScheduleParameterId);

        void UpdateScheduleDay(Guid RALVIDORScheduleParameterDayId, int howManyMatches, DateTime startTime);

        void DeleteScheduleDay(Guid RALVIDORScheduleParameterDayId);


        void AddScheduleDayBreak(Guid RALVIDORScheduleParameterDayId);

        /// <summary>
        /// Breaks and cycle changes are addressed by day id plus afterMatchNumber; the update calls
        /// take afterMatchNumberNew separately so that this key can change.
        /// </summary>
        void DeleteScheduleDayBreak(Guid RALVIDORScheduleParameterDayId, int afterMatchNumber);

        /// <summary>
        /// Unlike IEventWizardRepository.UpdateBreakDetails, isLunch has no default here, so
        /// callers going through this interface must always pass it.
        /// </summary>
        void UpdateBreakDetails(Guid RALVIDORScheduleParameterDayId, int afterMatchNumber, String description, int afterMatchNumberNew, int length, Boolean isLunch);

        void AddScheduleDayCycleChange(Guid RALVIDORScheduleParameterDayId);

        void DeleteScheduleDayCycleChange(Guid RALVIDORScheduleParameterDayId, int afterMatchNumber);

        void UpdateCycleChangeDetails(Guid RALVIDORScheduleParameterDayId, int afterMatchNumber, int afterMatchNumberNew, int timeAdjustmentSeconds);

        List<ScheduleParameterDaysEventWizard> GetScheduleDays(Guid RALVIDORScheduleParameterId);
        /// <summary>
        /// Takes detail and station lists together; the repository also has a stations-only
        /// overload that this interface does not expose.
        /// </summary>
        void InsertNewSchedule(List<ScheduleDetail> scheduleDetails, List<ScheduleStation> scheduleStations);

        List<ScheduleDetail> ScheduleDetail(TournamentLevel tourneyLevel);

        List<ScheduleStation> ScheduleStation(TournamentLevel tourneyLevel);


        void PlayoffsRemovePlaceholderInsertNewScheduleStation(List<ScheduleStation> newStations);
        /// <summary>
        /// This checks a whole level; the repository adds OneOrMoreMatchesPlayedInRange for a
        /// bounded span of match numbers.
        /// </summary>
        Boolean OneOrMoreMatchesPlayed(TournamentLevel tourneyLevelParam);


        String GetCurrentlyPubliclyVisibleSchedulesAsString();
        void ChangeSchedulePublicVis(TournamentLevel levelParam, Boolean isPublic);

        void InsertFieldTimeoutsPlayoffs(PlayoffSublevel sublevelParam);

        void RemoveStationsInsertMatchMakerAssignments(TournamentLevel tourneyLevel, List<ScheduleStation> newStations);

        List<MatchMakerStatisticsEventWizard> GetMatchMakerScheduleStatistics(TournamentLevel tourneyLevel);

        void ClearMatchAndScheduleData(TournamentLevel tourneyLevel);


        Boolean IsAllianceSelectionComplete();

        void UpdateAllianceAssignment(Guid RALVIDORTeamId, int alliance, AllianceParticipantType participantType);


        List<AllianceSelectionRankingEventWizard> ViewAllianceSelectionTypeRankings();


        void DoNewAlternateSubstitution(int allianceNumber, AllianceParticipantType participantTypeOut, int newTeamNumber);

        void UndoAlternateSubstitution(int allianceNumber);


        void RestoreDefaultAwards(TournamentType tourneyType);


        List<AwardAssignmentsEventWizard> ViewAwardAssignments();

        List<AwardAssignmentsEventWizard> ViewJudgeAwardAssignments();

        void UpdateAwardExportStatus(Guid RALVIDOREventId, Guid RALVIDORAwardId, int series, bool doExport);
        /// <summary>
        /// RALVIDORTeamId is nullable and person first and last names sit beside it, so an
        /// assignment can name a person with no team. The event, award and series arguments
        /// together address the assignment that is updated or inserted.
        /// </summary>
        void UpdateInsertAwardAssignment(Guid RALVIDOREventId, Guid RALVIDORAwardId, int series, Guid? RALVIDORTeamId,
            String personNameFirst, String personNameLast, string script, bool fromJudges);

        void DuplicateAward(Guid RALVIDORAwardId);

        void AttemptFillInEventCompleteResults();

        Boolean AllAssignedAwardsExportChecked();
        Boolean AllRequiredCmpQualAwardsAssigned();

        /// <summary>
        /// The optional flags default to false. C# takes default values from the static type at the
        /// call site, so a call through this interface uses these defaults whatever the
        /// implementation declares.
        /// </summary>
        List<AwardNomineeModel> TeamsPersonsAppliedForAward(Boolean chairmans = false, Boolean deanslist = false, Boolean woodieflowers = false);

        int WoodieFlowersWinningAppId(Guid RALVIDOREventId);


        List<Award> GetListAwards();
        void AttemptAssignWildcards();

        List<WildcardAssignmentEventWizard> ViewWildcardAssignments();

        Boolean WildcardsCalculatedIfRequired();

        Boolean IsUniqueEventCode(string eventCode);

        void InsertMatchMakerNote(RALVIDOR.Common.Base.Enums.TournamentLevel tournamentLevel, bool rerun);


    }
}
