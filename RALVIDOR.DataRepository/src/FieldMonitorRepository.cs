/*
 * Builds the read-only views a field monitor shows from the event database: played results for one
 * tournament level, a single match by id, every started match of one team, the decoded station log
 * of one match position, a raw match row, and playoff matchups. Each public method opens its own
 * event context from the factory and disposes it before returning. The current event id and team
 * number/id conversions come from the system repository. View items are resolved from the lifetime
 * scope as Owned wrappers, so the caller owns each returned item and should dispose it; station
 * entries are spread into six team-number slots by a nested alliance and station switch.
 */
using Autofac;
using Autofac.Features.OwnedInstances;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Base.Helpers;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Interfaces.ViewItems;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.ViewsV1;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.DataRepository
{
    public class FieldMonitorRepository : EventBaseRepository, IFieldMonitorRepository
    {
        /// <summary>
        /// All dependencies go to the base class and this class adds no state of its own, so every
        /// method works only through the inherited context factory, scope and system repository.
        /// </summary>
        public FieldMonitorRepository(ISystemBaseRepository systemRepositoryParam, Func<IFRCDbSystemContext> systemContextFactoryParam, Func<IFRCDbEventContext> eventContextFactoryParam, ILifetimeScope scopeParam, ILogger<FieldMonitorRepository> loggerParam)
            : base(systemRepositoryParam, systemContextFactoryParam, eventContextFactoryParam, scopeParam, loggerParam)
        {
        }

        #region Public Methods

        /// <summary>
        /// Lists the played matches of the given level in the currently active event; the array
        /// returned is empty, not null, when nothing qualifies.
        /// </summary>
        public Owned<IFieldServerWebMatchViewItem>[] GetResults(TournamentLevel levelParam)
        {
            Owned<IFieldServerWebMatchViewItem>[] result = null;

            using (var eventContext = eventContextFactory())
            {
                var ralvidorEventId = systemRepository.CurrentlyActiveRALVIDOREventId;
                // The open context is passed down so that every query of the private overload runs
                // on this one context before the using block disposes it.
                result = GetResults(eventContext, ralvidorEventId, levelParam);
            }

            return result;
        }

        /// <summary>
        /// Walks schedule entries in match-number order and, within each, its played matches in
        /// play-number order, so a replay follows the play before it; each played match yields one
        /// view item filled from its schedule entry, the match itself and its station logs.
        /// </summary>
        private Owned<IFieldServerWebMatchViewItem>[] GetResults(IFRCDbEventContext contextParam, Guid ralvidorEventIdParam, TournamentLevel levelParam)
        {
            var result = new List<Owned<IFieldServerWebMatchViewItem>>();

            // Include loads every match of each schedule entry in this same query; the played
            // filter below then runs in memory on the loaded collection.
            var scheduleDetails = contextParam.ScheduleDetails.Include(m => m.Matches)
                .Where(s => s.RALVIDOREventId == ralvidorEventIdParam && s.TournamentLevel == levelParam)
                .OrderBy(s => s.MatchNumber).ToList();

            foreach (var scheduleDetail in scheduleDetails)
            {
                //Only matches that have been played are generated, because the field monitor does not support
                //having matches that are visible that have not been played
                var matches = scheduleDetail.Matches.Where(x => x.TeleopEndTime != null)
                    .OrderBy(m => m.PlayNumber);

                foreach (var match in matches)
                {
                    // Each match gets its own owned item, and ownership passes to the caller once
                    // it is added to the result list.
                    var results = scope.Resolve<Owned<IFieldServerWebMatchViewItem>>();
                    var resultsValue = results.Value;
                    resultsValue.RALVIDORMatchId = match.RALVIDORMatchId;
                    resultsValue.Description = scheduleDetail.Description;
                    resultsValue.RALVIDOREventId = scheduleDetail.RALVIDOREventId;
                    resultsValue.MatchNumber = scheduleDetail.MatchNumber;
                    resultsValue.PlayNumber = match.PlayNumber;
                    // Stored times are UTC and converted to local time here, as the single-match and
                    // per-team lookups also do. Both .Value reads throw if the schedule has no start
                    // time or the match has no auto start time.
                    resultsValue.StartTime = TimeZoneInfo.ConvertTimeFromUtc(scheduleDetail.StartTime.Value, TimeZoneInfo.Local);
                    resultsValue.ActualStartTime = TimeZoneInfo.ConvertTimeFromUtc(match.AutoStartTime.Value, TimeZoneInfo.Local);
                    resultsValue.TournamentLevel = scheduleDetail.TournamentLevel;


                    // One further query per match reads only the alliance, station and team id of
                    // its station logs; no order is applied, so rows come back in whatever order
                    // the database returns.
                    var matchStationLogs = contextParam.MatchStationLogs.Where(ms => ms.RALVIDORMatchId == match.RALVIDORMatchId)
                    .Select(p => new
                    {
                        Alliance = p.Alliance,
                        Station = p.Station,
                        RALVIDORTeamId = p.RALVIDORTeamId
                    }).ToArray();

                    int playerNumber = 0;

                    foreach (var logParam in matchStationLogs)
                    {
                        {

                            // The number is reset for each log, so a log without a team, or whose
                            // team id has no team number, writes 0 into its slot instead of the
                            // previous log's number.
                            playerNumber = 0;

                            if (logParam.RALVIDORTeamId != null)
                            {
                                // Example: a team id that maps to 1234 puts 1234 in the slot; a
                                // lookup returning null leaves playerNumber at 0.
                                var teamNumber = systemRepository.GetTeamNumber(logParam.RALVIDORTeamId.Value);

                                if (teamNumber != null)
                                    playerNumber = teamNumber.Value;


                            }
                            // Logs whose alliance or station falls outside Red/Blue 1–3 are
                            // ignored. A slot with no log keeps the item's default value, and if
                            // two logs name the same position the one read last wins.
                            switch (logParam.Alliance)
                            {
                                case AllianceType.Red:
                                    switch (logParam.Station)
                                    {
                                        case StationType.Station1:
                                            resultsValue.TeamNumberRed1 = playerNumber;
                                            break;
                                        case StationType.Station2:
                                            resultsValue.TeamNumberRed2 = playerNumber;
                                            break;
                                        case StationType.Station3:
                                            resultsValue.TeamNumberRed3 = playerNumber;
                                            break;
                                        default:
                                            break;
                                    }
                                    break;
                                case AllianceType.Blue:
                                    switch (logParam.Station)
                                    {
                                        case StationType.Station1:
                                            resultsValue.TeamNumberBlue1 = playerNumber;
                                            break;
                                        case StationType.Station2:
                                            resultsValue.TeamNumberBlue2 = playerNumber;
                                            break;
                                        case StationType.Station3:
                                            resultsValue.TeamNumberBlue3 = playerNumber;
                                            break;
                                        default:
                                            break;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    result.Add(results);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Loads one match with its schedule entry and station logs in a single query; the result
        /// is null when the id is unknown, and SingleOrDefault throws if more than one match has
        /// the id. Unlike GetResults, the match need not have ended, but the StartTime and
        /// AutoStartTime .Value reads throw if either is unset.
        /// </summary>
        public Owned<IFieldServerWebMatchViewItem> GetResultsByRALVIDORMatchId(Guid matchIdParam)
        {
            Owned<IFieldServerWebMatchViewItem> result = null;
            using (var eventContext = eventContextFactory())
            {
                var match = eventContext.Matches.Include(m => m.ScheduleDetail).Include(m => m.StationLogs)
                                .SingleOrDefault(m => m.RALVIDORMatchId == matchIdParam);

                if (match != null)
                {
                    result = scope.Resolve<Owned<IFieldServerWebMatchViewItem>>();
                    var resultValue = result.Value;
                    resultValue.RALVIDORMatchId = match.RALVIDORMatchId;
                    resultValue.Description = match.ScheduleDetail.Description;
                    resultValue.RALVIDOREventId = match.ScheduleDetail.RALVIDOREventId;
                    resultValue.MatchNumber = match.ScheduleDetail.MatchNumber;
                    resultValue.PlayNumber = match.PlayNumber;
                    // Converted from UTC to local time, as GetResults does.
                    resultValue.StartTime = TimeZoneInfo.ConvertTimeFromUtc(match.ScheduleDetail.StartTime.Value, TimeZoneInfo.Local);
                    resultValue.ActualStartTime = TimeZoneInfo.ConvertTimeFromUtc(match.AutoStartTime.Value, TimeZoneInfo.Local);
                    resultValue.TournamentLevel = match.ScheduleDetail.TournamentLevel;
                    // Only logs with a team id fill a slot; the others leave it at its default
                    // rather than writing 0 as GetResults does. The looked-up team number is
                    // stored as returned, with no mapping of a missing number to 0.
                    foreach (var log in match.StationLogs)
                    {
                        if (log.RALVIDORTeamId.HasValue)
                        {
                            var logValue = log;
                            // The continue in each default case has the same effect as break,
                            // since nothing follows the switch inside the loop body.
                            switch (logValue.Alliance)
                            {
                                case AllianceType.Red:
                                    switch (logValue.Station)
                                    {
                                        case StationType.Station1:
                                            resultValue.TeamNumberRed1 = systemRepository.GetTeamNumber(logValue.RALVIDORTeamId.Value);
                                            break;
                                        case StationType.Station2:
                                            resultValue.TeamNumberRed2 = systemRepository.GetTeamNumber(logValue.RALVIDORTeamId.Value);
                                            break;
                                        case StationType.Station3:
                                            resultValue.TeamNumberRed3 = systemRepository.GetTeamNumber(logValue.RALVIDORTeamId.Value);
                                            break;
                                        default:
                                            continue;
                                    }
                                    break;
                                case AllianceType.Blue:
                                    switch (logValue.Station)
                                    {
                                        case StationType.Station1:
                                            resultValue.TeamNumberBlue1 = systemRepository.GetTeamNumber(logValue.RALVIDORTeamId.Value);
                                            break;
                                        case StationType.Station2:
                                            resultValue.TeamNumberBlue2 = systemRepository.GetTeamNumber(logValue.RALVIDORTeamId.Value);
                                            break;
                                        case StationType.Station3:
                                            resultValue.TeamNumberBlue3 = systemRepository.GetTeamNumber(logValue.RALVIDORTeamId.Value);
                                            break;
                                        default:
                                            continue;
                                    }
                                    break;
                                default:
                                    continue;
                            }
                        }
                    }
                }
            }

            // Null when no match with the id exists.
            return result;
        }

        /// <summary>
        /// Lists every started match of the active event in which the team holds a station. The
        /// event id and team id are fetched before the context opens, and the team is matched
        /// through the station statuses' event participants rather than through station logs as the
        /// other lookups do.
        /// </summary>
        public Owned<IFieldServerWebMatchViewItem>[] GetResultsByTeamNumber(int teamNumberParam)
        {
            Owned<IFieldServerWebMatchViewItem>[] result = null;

            var eventId = systemRepository.CurrentlyActiveRALVIDOREventId;
            var teamIdParam = systemRepository.GetRALVIDORTeamId(teamNumberParam);

            using (var eventContext = eventContextFactory())
            {
                // Matches are ordered by level, then match number, then play number, so replays
                // follow their original. Matches not yet started (no auto start time) are left out;
                // unlike GetResults, started matches that have not ended are listed.
                var matches = eventContext.Matches.Include(m => m.ScheduleDetail).Include(m => m.StationStatuses).ThenInclude(ss => ss.EventParticipant)
                                .Where(m => m.ScheduleDetail.RALVIDOREventId == eventId && m.AutoStartTime != null && m.StationStatuses.Any(sl => sl.EventParticipant.RALVIDORTeamId == teamIdParam))
                                .OrderBy(m => m.ScheduleDetail.TournamentLevel)
                                .ThenBy(m => m.ScheduleDetail.MatchNumber)
                                .ThenBy(m => m.PlayNumber);

                var results = new List<Owned<IFieldServerWebMatchViewItem>>();

                // The query is enumerated here, inside the using block, and copied to an array
                // before the context is disposed.
                foreach (var match in matches)
                {
                    if (match != null)
                    {
                        var resultsP = scope.Resolve<Owned<IFieldServerWebMatchViewItem>>();
                        var resultsPValue = resultsP.Value;
                        resultsPValue.RALVIDORMatchId = match.RALVIDORMatchId;
                        resultsPValue.Description = match.ScheduleDetail.Description;
                        resultsPValue.RALVIDOREventId = match.ScheduleDetail.RALVIDOREventId;
                        resultsPValue.MatchNumber = match.ScheduleDetail.MatchNumber;
                        resultsPValue.PlayNumber = match.PlayNumber;
                        resultsPValue.StartTime = TimeZoneInfo.ConvertTimeFromUtc(match.ScheduleDetail.StartTime.Value, TimeZoneInfo.Local);
                        resultsPValue.ActualStartTime = TimeZoneInfo.ConvertTimeFromUtc(match.AutoStartTime.Value, TimeZoneInfo.Local);
                        resultsPValue.TournamentLevel = match.ScheduleDetail.TournamentLevel;
                        // Every station status of the match is mapped, not just the requested
                        // team's, so the item shows all occupied positions; statuses without a
                        // participant leave their slot at its default.
                        foreach (var log in match.StationStatuses)
                        {
                            if (log.EventParticipant != null)
                            {
                                var logValue = log;
                                switch (logValue.Alliance)
                                {
                                    case AllianceType.Red:
                                        switch (logValue.Station)
                                        {
                                            case StationType.Station1:
                                                resultsPValue.TeamNumberRed1 = systemRepository.GetTeamNumber(logValue.EventParticipant.RALVIDORTeamId);
                                                break;
                                            case StationType.Station2:
                                                resultsPValue.TeamNumberRed2 = systemRepository.GetTeamNumber(logValue.EventParticipant.RALVIDORTeamId);
                                                break;
                                            case StationType.Station3:
                                                resultsPValue.TeamNumberRed3 = systemRepository.GetTeamNumber(logValue.EventParticipant.RALVIDORTeamId);
                                                break;
                                            default:
                                                continue;
                                        }
                                        break;
                                    case AllianceType.Blue:
                                        switch (logValue.Station)
                                        {
                                            case StationType.Station1:
                                                resultsPValue.TeamNumberBlue1 = systemRepository.GetTeamNumber(logValue.EventParticipant.RALVIDORTeamId);
                                                break;
                                            case StationType.Station2:
                                                resultsPValue.TeamNumberBlue2 = systemRepository.GetTeamNumber(logValue.EventParticipant.RALVIDORTeamId);
                                                break;
                                            case StationType.Station3:
                                                resultsPValue.TeamNumberBlue3 = systemRepository.GetTeamNumber(logValue.EventParticipant.RALVIDORTeamId);
                                                break;
                                            default:
                                                continue;
                                        }
                                        break;
                                    default:
                                        continue;
                                }
                            }
                        }
                        results.Add(resultsP);
                    }
                }

                result = results.ToArray();
            }

            return result;
        }

        /// <summary>
        /// Returns one view item per entry of the stored log for the given match, alliance and
        /// station; the array is empty, not null, when there is no matching row or the row holds no
        /// data.
        /// </summary>
        public Owned<IFieldServerWebMatchShowLogViewItem>[] GetLog(Guid matchIdParam, AllianceType allianceParam, StationType stationParam)
        {
            Owned<IFieldServerWebMatchShowLogViewItem>[] result = null;

            using (var eventContext = eventContextFactory())
            {
                var results = new List<Owned<IFieldServerWebMatchShowLogViewItem>>();

                // FirstOrDefault reads a single row; if several rows exist for the same position,
                // which one is used is not fixed because no order is applied.
                var ralvidorLogData = eventContext.MatchStationLogs.Where(x => x.RALVIDORMatchId == matchIdParam && x.Alliance == allianceParam && x.Station == stationParam)
                        .Select(x => x.RALVIDORLogData).FirstOrDefault();

                if (ralvidorLogData != null)
                {
                    // The stored bytes must deserialize to an RALVIDORLog array. The helper's behavior
                    // on malformed data decides whether this throws.
                    var ralvidorLogs = SerializationHelper.FromByteArray<RALVIDORLog[]>(ralvidorLogData);
                    foreach (var ralvidorLog in ralvidorLogs)
                    {
                        var view = scope.Resolve<Owned<IFieldServerWebMatchShowLogViewItem>>();
                        var viewValue = view.Value;
                        // The stamp is shifted to local time for display, matching the local times
                        // of the match views.
                        viewValue.TimeStamp = ralvidorLog.TimeStamp.ToLocalTime();
                        viewValue.MatchTime = ralvidorLog.MatchTime;
                        viewValue.Auto = ralvidorLog.IsAuto;
                        viewValue.DSLinkActive = ralvidorLog.Connection;
                        viewValue.Enabled = ralvidorLog.IsEnabled;
                        viewValue.EStopPressed = ralvidorLog.IsEstopped;
                        viewValue.LinkActive = ralvidorLog.LinkActive;
                        viewValue.RadioLink = ralvidorLog.RadioLink;
                        viewValue.RIOLink = ralvidorLog.RIOLink;
                        // The explicit cast narrows the trip time to the int the view holds,
                        // dropping any fractional part.
                        viewValue.AverageTripTime = (int)ralvidorLog.AverageTripTime;
                        viewValue.LostPackets = ralvidorLog.LostPackets;
                        viewValue.Battery = ralvidorLog.Battery;
                        viewValue.Brownout = ralvidorLog.Brownout;
                        viewValue.Signal = ralvidorLog.Signal;
                        viewValue.Noise = ralvidorLog.Noise;
                        viewValue.SNR = ralvidorLog.SNR;
                        viewValue.TxRate = ralvidorLog.TxRate;
                        viewValue.TxMCS = ralvidorLog.TxMCS;
                        viewValue.RxRate = ralvidorLog.RxRate;
                        viewValue.RxMCS = ralvidorLog.RxMCS;
                        viewValue.DataRateTotal = ralvidorLog.DataRateTotal;

                        results.Add(view);
                    }

                    // At most 320 items are kept, the last ones in stored order. Example: a log of
                    // 500 entries gives remove = 180, so entries 0–179 are dropped and entries
                    // 180–499 remain.
                    if (results.Count > 320)
                    {
                        var remove = results.Count - 320;
                        // The dropped items are disposed while they are still in the list, ending
                        // their owned lifetime; removing them without this step would leave them
                        // undisposed.
                        foreach (var removedView in results.Take(remove))
                            removedView.Dispose();
                        results.RemoveRange(0, remove);
                    }
                }

                result = results.ToArray();
            }

            return result;
        }

        /// <summary>
        /// Returns the whole match row; Single throws if the id is unknown or appears more than
        /// once. No Include is applied, so related rows are not loaded by this query, and the
        /// entity is handed back after its context has been disposed.
        /// </summary>
        public Match GetScoreDetails(Guid RALVIDORMatchId)
        {
            Match result;

            using (var eventContext = eventContextFactory())
            {
                result = eventContext.Matches.Single(x => x.RALVIDORMatchId == RALVIDORMatchId);
            }

            return result;
        }

        /// <summary>
        /// One matchup per series of the sublevel, with each alliance's teams and its wins there. An
        /// alliance plays in the sublevel where the bracket starts, or after 2 wins in the one before.
        /// </summary>
        public List<PitPlayoffMatchup> GetPlayoffMatchups(PlayoffSizeTypes playoffSizeParam, PlayoffSublevel sublevelParam)
        {
            // Keyed by series number, so the returned list is in ascending series order whatever
            // order alliances are read in.
            var matchups = new SortedDictionary<int, PitPlayoffMatchup>();
            Guid eventId = systemRepository.CurrentlyActiveRALVIDOREventId;
            // The first sublevel always starts the bracket. For a later one, a previous sublevel
            // whose match range begins at 0 is taken as unused at this playoff size, so alliances
            // enter here. The || short-circuit keeps OctoFinal from asking about the sublevel
            // before it.
            bool startsHere = sublevelParam == PlayoffSublevel.OctoFinal
                || RALVIDORStaticValues.WLTGame_GetInclusiveMatchRangeForSublevel(playoffSizeParam, sublevelParam - 1).Item1 == 0;

            using (var eventContext = eventContextFactory())
            {
                // Participants that have an alliance number are loaded once and then grouped per
                // alliance in memory below.
                var members = eventContext.ParticipantsView.Where(p => p.RALVIDOREventId == eventId && p.AllianceNumber != null).ToList();
                foreach (Alliance alliance in eventContext.Alliances.Where(a => a.RALVIDOREventId == eventId).ToList())
                {
                    // Indexing this array by the sublevel requires PlayoffSublevel's int values to
                    // start at OctoFinal = 0 and follow the order of the array. Example: for the
                    // sublevel at index 2 when it is not the entry level, QFWins at index 1 must
                    // be at least 2, and the matchup shows SFWins from index 2.
                    int[] wins = { alliance.OFWins, alliance.QFWins, alliance.SFWins, alliance.FinalsWins };
                    // When startsHere is true the index sublevel - 1 is never read, which matters
                    // for OctoFinal at index 0.
                    if (!startsHere && wins[(int)sublevelParam - 1] < 2)
                    {
                        continue;
                    }

                    // Item1 gives the alliance's color and Item2 its series in this sublevel. The
                    // first alliance found for a series creates the matchup and the second fills
                    // the other side; a later alliance with the same series and color overwrites
                    // the earlier one, and a series with only one qualifying alliance is returned
                    // with the other side unset.
                    var colorSeries = RALVIDORStaticValues.WLTGame_GetColorSeriesForAllianceInSublevel(sublevelParam, alliance.AllianceNumber);
                    if (!matchups.TryGetValue(colorSeries.Item2, out PitPlayoffMatchup matchup))
                    {
                        matchups[colorSeries.Item2] = matchup = new PitPlayoffMatchup();
                    }

                    // Team numbers in participant-type order, joined with ", ", e.g. "101, 202,
                    // 303"; the string is empty when no participant of the alliance is listed.
                    string teams = string.Join(", ", members.Where(p => p.AllianceNumber == alliance.AllianceNumber).OrderBy(p => p.AllianceParticipantType).Select(p => p.TeamNumber));
                    if (colorSeries.Item1 == AllianceType.Red)
                    {
                        matchup.RedAllianceNumber = alliance.AllianceNumber;
                        matchup.RedAllianceTeams = teams;
                        matchup.RedAllianceWins = wins[(int)sublevelParam];
                    }
                    else
                    {
                        matchup.BlueAllianceNumber = alliance.AllianceNumber;
                        matchup.BlueAllianceTeams = teams;
                        matchup.BlueAllianceWins = wins[(int)sublevelParam];
                    }
                }
            }

            return matchups.Values.ToList();
        }

        #endregion
    }
}
