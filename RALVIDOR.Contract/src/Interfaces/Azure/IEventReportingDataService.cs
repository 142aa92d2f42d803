/*
 * Declares report queries for an event or a team. Match results and per-station logs come back as
 * Autofac Owned view items. Event, ranking, bypass, card, cycle-time and schedule summaries come
 * back as lists of view models. Each Owned result leaves disposal to the caller, and disposing it
 * releases the instance together with the dependencies Autofac resolved for it.
 */
using System;
using System.Collections.Generic;

using Autofac.Features.OwnedInstances;

using RALVIDOR.Contract.Interfaces.Azure.ViewItems;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels.Reports;

namespace RALVIDOR.Contract.Interfaces.Azure
{
    public interface IEventReportingDataService
    {
        Owned<IWebMatchViewItem> GetResultsByRALVIDORMatchId(int season, Guid matchIdParam);
        /// <summary>
        /// There are two overloads: this one limits team results to one event code, and the next
        /// takes only the season view model and the team number.
        /// </summary>
        Owned<IWebEventViewItem>[] GetResultsByTeamNumber(IWebSeasonViewModel season, string eventCode, int teamNumberParam);
        Owned<IWebEventViewItem>[] GetResultsByTeamNumber(IWebSeasonViewModel season, int teamNumberParam);
        Owned<IWebEventViewItem>[] GetResults(IWebSeasonViewModel season, string eventCode);
        /// <summary>
        /// Log rows are selected by match, alliance and station together.
        /// </summary>
        Owned<IWebMatchShowLogViewItem>[] GetLog(int season, Guid matchIdParam, AllianceType allianceParam, StationType stationParam);
        /// <summary>
        /// The single-event queries all return lists of FIRSTEventViewModel, and the variants below
        /// add qualification progress, a bypass count or schedule info, the last two scoped to a
        /// tournament level.
        /// </summary>
        List<FIRSTEventViewModel> GetSingleEvent(int seasonParam, string eventCodeParam);
        List<FIRSTEventViewModel> GetSingleEventWithQualMatchProgress(int seasonParam, string eventCodeParam);
        List<TeamRankingViewModel> GetEventQualRankings(int seasonParam, string eventCodeParam);
        List<FIRSTEventViewModel> GetSingleEventWithBypassCount(int seasonParam, string eventCodeParam, TournamentLevel tourneyLevelParam);
        List<FIRSTEventViewModel> GetSingleEventWithScheduleInfo(int seasonParam, string eventCodeParam, TournamentLevel tourneyLevelParam);
        List<BypassViewModel> GetBypassSchedule(int seasonParam, string eventCodeParam, TournamentLevel tourneyLevelParam);
        /// <summary>
        /// Returns one integer for qualification matches per team and takes no tournament-level
        /// argument.
        /// </summary>
        int GetQualMatchesPerTeam(int seasonParam, string eventCodeParam);
        List<CardsViewModel> GetCardsSchedule(int seasonParam, string eventCodeParam, TournamentLevel tourneyLevelParam);
        List<CycleTimeViewModel> GetCycleReport(int seasonParam, string eventCodeParam, TournamentLevel tourneyLevelParam);
    }
}
