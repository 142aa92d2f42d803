/*
 * Declares the raw queries behind event reports. It returns the same Owned result and log view
 * items as IEventReportingDataService, plus rows for a single event, matches, station statuses,
 * schedule details and stations, breaks and teams, most filtered by season, event code and
 * tournament level. Counts such as matches per team, bypasses and qualification matches played
 * come back as plain integers.
 */
using System;
using System.Collections.Generic;

using Autofac.Features.OwnedInstances;

using RALVIDOR.Contract.Interfaces.Azure.ViewItems;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.DataModel.TablesV1;


namespace RALVIDOR.Contract.Interfaces.Azure
{
    public interface IEventReportingRepository
    {
        Owned<IWebMatchViewItem> GetResultsByRALVIDORMatchId(int season, Guid matchIdParam);
        Owned<IWebEventViewItem>[] GetResultsByTeamNumber(IWebSeasonViewModel season, string eventCode, int teamNumberParam);
        Owned<IWebEventViewItem>[] GetResultsByTeamNumber(IWebSeasonViewModel season, int teamNumberParam);
        Owned<IWebEventViewItem>[] GetResults(IWebSeasonViewModel season, string eventCode);
        Owned<IWebMatchShowLogViewItem>[] GetLog(int season, Guid matchIdParam, AllianceType allianceParam, StationType stationParam);
        /// <summary>
        /// Returns one FIRSTEventAzure row, where the data-service variants return lists of view
        /// models.
        /// </summary>
        FIRSTEventAzure GetSingleEvent(int seasonParam, string eventCodeParam);
        List<MatchAzure> GetAllMatches(int seasonParam, string eventCodeParam, TournamentLevel tourneyLevelParam);
        List<MatchStationStatusAzure> GetAllMatchStationStatuses(int seasonParam, string eventCodeParam, TournamentLevel tourneyLevelParam);
        List<ScheduleDetailAzure> GetScheduleDetails(int seasonParam, string eventCodeParam, TournamentLevel tourneyLevelParam);
        List<ScheduleStationAzure> GetScheduleStations(int seasonParam, string eventCodeParam, TournamentLevel tourneyLevelParam);
        List<TeamRankingViewModel> GetEventQualRankings(int seasonParam, string eventCodeParam);
        /// <summary>
        /// Takes a tournament level, whereas GetQualMatchesPerTeam takes only season and event
        /// code.
        /// </summary>
        int MatchesPerTeam(int seasonParam, string eventCodeParam, TournamentLevel tourneyLevelParam);
        int GetQualMatchesPerTeam(int seasonParam, string eventCodeParam);
        List<ScheduleParameterBreakAzure> GetAllBreaksInTournamentLevel(int seasonParam, string eventCodeParam, TournamentLevel tourneyLevelParam);
        List<TeamAzure> GetEventParticipants(int seasonParam, string eventCodeParam, bool isActiveOnlyParam);
        int BypassCount(int seasonParam, string eventCodeParam, TournamentLevel tourneyLevelParam);
        /// <summary>
        /// Returns a count of qualification matches played, separate from the per-team figure that
        /// GetQualMatchesPerTeam returns.
        /// </summary>
        int GetQualMatchesPlayedCount(int seasonParam, string eventCodeParam);
    }
}
