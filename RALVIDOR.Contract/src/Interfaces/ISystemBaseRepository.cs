/*
 * Declares the repository for the currently active event and for team, event, award, district and
 * season lookups. It extends IDisposable, so callers should dispose instances when they are done
 * with them. Compared with ISystemBaseDataService, it additionally exposes the event PIN, whole
 * Team and TeamDetail records, demo teams, a single award's details, and id lookups by event code,
 * district code and season year. Only the active event id and tournament level are settable.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Models;
using RALVIDOR.DataModel.TablesV1;
using System;
using System.Collections.Generic;

namespace RALVIDOR.Contract.Interfaces
{
    public interface ISystemBaseRepository : IDisposable
    {
        void ResetCurrentlyActiveEvent(Guid ralvidorEventIdParam);

        bool CurrentlyActiveEvent { get; }

        int CurrentlyActiveEventYear { get; }

        int CurrentlyActiveNumberOfFields { get; }

        bool CurrentlyActiveIsSingleDayChildEvent { get; }

        bool CurrentlyActiveIsDistrictEvent { get; }

        Guid CurrentlyActiveRALVIDOREventId { get; set; }

        string CurrentlyActiveEventCode { get; }

        /// <summary>
        /// The event PIN is exposed here but not on ISystemBaseDataService.
        /// </summary>
        string CurrentlyActiveEventPIN { get; }

        string CurrentlyActiveEventName { get; }

        AllianceSelectionType CurrentlyActiveAllianceSelectionType { get; }

        PlayoffSizeTypes CurrentlyActiveNumberOfAlliances { get; }

        TournamentType CurrentlyActiveTournamentType { get; }

        TournamentLevel CurrentlyActiveTournamentLevel { get; set; }

        DateTime CurrentlyActiveEventStartDate { get; }

        DateTime CurrentlyActiveEventEndDate { get; }

        string CurrentlyActiveEventTimeZone { get; }

        Guid? CurrentlyActiveDivisionRALVIDOREventId { get; }

        Team GetTeamFromNumber(int teamNumber);

        Team GetTeamFromId(Guid ralvidorTeamId);
        
        /// <summary>
        /// Nullable return, so a team id with no matching number can yield null.
        /// </summary>
        int? GetTeamNumber(Guid ralvidorTeamIdParam);

        Guid GetRALVIDORTeamId(int teamNumberParam);

        /// <summary>
        /// This overload adds a season argument; the overload above resolves the team number
        /// without one.
        /// </summary>
        Guid GetRALVIDORTeamId(int teamNumberParam, int seasonParam);

        TeamDetail GetTeamDetail(Guid ralvidorTeamId, TeamDetailTypes detailType);

        /// <summary>
        /// Resolves an event id from its code within a given season. restrictDivisions is an extra
        /// flag passed with them, and the return is a non-nullable Guid.
        /// </summary>
        Guid GetRALVIDOREventId(string eventCode, int seasonParam, bool restrictDivisions);

        int GetStartingRookieNumber(Guid RALVIDOREventId);

        bool GetTeamIsRookie(Guid RALVIDOREventId, Guid RALVIDORTeamId);

        List<Team> GetDemoTeams();

        List<EventRegistration> GetRegRecordsForEvent(Guid RALVIDOREventId);

        List<AwardEligibilityEventModel> GetAwardEligibility_AllEvents();

        List<AwardEligibilityAwardModel> GetAwardEligibility_AllAwards();
        Award GetSingleAwardInfo(Guid RALVIDORAwardId);

        Guid? CurrentlyActiveSeasonGuid { get; }

        Guid GetRALVIDORDistrictId(string districtCode);

        Guid GetRALVIDORSeasonId(int year);

        RobotSoftwareVersions GetRobotSoftwareVersions();
    }
}
