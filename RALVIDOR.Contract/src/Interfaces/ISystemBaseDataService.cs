/*
 * Defines the data-service view of the currently active event: its identity, dates, time zone,
 * size and format. It also converts between team numbers and team ids, and returns registrations,
 * award eligibility and robot software versions. It mirrors much of ISystemBaseRepository but has
 * no PIN, no whole Team records and no district or season id lookups. It adds a settable HTTP
 * request. Only the active event id, the tournament level and the request have setters.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Models;
using RALVIDOR.DataModel.TablesV1;
using System;
using System.Collections.Generic;

namespace RALVIDOR.Contract.Interfaces
{
    public interface ISystemBaseDataService
    {
        void ResetCurrentlyActiveEvent(Guid ralvidorEventIdParam);

        bool CurrentlyActiveEvent { get; }

        bool CurrentlyActiveIsSingleDayChildEvent { get; }

        bool CurrentlyActiveIsDistrictEvent { get; }

        Guid CurrentlyActiveRALVIDOREventId { get; set; }

        string CurrentlyActiveEventCode { get; }

        int CurrentlyActiveEventYear { get; }

        string CurrentlyActiveEventName { get; }

        Guid? CurrentlyActiveSeasonGuid { get; }

        PlayoffSizeTypes CurrentlyActiveNumberOfAlliances { get; }

        int CurrentlyActiveNumberOfFields { get; }

        AllianceSelectionType CurrentlyActiveAllianceSelectionType { get; }
        TournamentType CurrentlyActiveTournamentType { get; }

        DateTime CurrentlyActiveEventStartDate { get; }

        DateTime CurrentlyActiveEventEndDate { get; }

        string CurrentlyActiveEventTimeZone { get; }

        TournamentLevel CurrentlyActiveTournamentLevel { get; set; }

        Guid? CurrentlyActiveDivisionRALVIDOREventId { get; }

        int GetStartingRookieNumber(Guid RALVIDOREventId);

        /// <summary>
        /// Returns int?, so a team id with no number can yield null. The reverse lookup below
        /// returns a non-nullable Guid.
        /// </summary>
        int? GetTeamNumber(Guid ralvidorTeamIdParam);

        Guid GetRALVIDORTeamId(int teamNumberParam);

        List<EventRegistration> GetRegRecordsForEvent(Guid RALVIDOREventId);

        List<AwardEligibilityEventModel> GetAwardEligibility_AllEvents();

        List<AwardEligibilityAwardModel> GetAwardEligibility_AllAwards();

        RobotSoftwareVersions GetRobotSoftwareVersions();

        /// <summary>
        /// Uses the ASP.NET Core HttpRequest type, so the interface carries request state alongside
        /// event state.
        /// </summary>
        Microsoft.AspNetCore.Http.HttpRequest Request { get; set; }
    }
}
