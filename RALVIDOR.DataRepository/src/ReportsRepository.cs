using Autofac;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels.Reports;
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
    /// <summary>
    /// Read-only report queries. Each method opens its own short-lived context and materializes its
    /// results before the context is disposed, so the returned entities are detached.
    /// </summary>
    public class ReportsRepository : EventBaseRepository, IReportsRepository
    {
        public ReportsRepository(ISystemBaseRepository systemRepositoryParam, Func<IFRCDbSystemContext> systemContextFactoryParam,
            Func<IFRCDbEventContext> eventContextFactoryParam, ILifetimeScope scopeParam,
            ILogger<ReportsRepository> loggerParam) : base(systemRepositoryParam, systemContextFactoryParam,
                eventContextFactoryParam, scopeParam, loggerParam)
        {

        }

        public List<FIRSTEventViewModel> GetAllSeasonEvents()
        {
            var result = new List<FIRSTEventViewModel>();

            using (var dbSystemContext = systemContextFactory.Invoke())
            {
                Guid? seasonGuid = systemRepository.CurrentlyActiveSeasonGuid;

                // The inner join leaves out events that have no tournament row. seasonGuid.Value
                // throws when no season is active.
                var eventList = (from e in dbSystemContext.FIRSTEvents
                                 join t in dbSystemContext.Tournaments
                                 on e.RALVIDOREventId equals t.RALVIDOREventId
                                 where
                                 t.RALVIDORSeasonId == seasonGuid.Value
                                 orderby e.StartDate
                                 select e).ToList();

                // Tournaments for the season are loaded once, so the per-event lookups below run
                // in memory.
                var tournamentTypeList = dbSystemContext.Tournaments.Where(t => t.RALVIDORSeasonId == seasonGuid).ToList();

                foreach (var e in eventList)
                {
                    result.Add(new FIRSTEventViewModel
                    {
                        RALVIDOREventId = e.RALVIDOREventId,
                        EventName = e.EventName,
                        Venue = e.Venue,
                        City = e.City,
                        State = e.StateProv,
                        Country = e.Country,
                        EventCode = tournamentTypeList.Where(t => t.RALVIDOREventId == e.RALVIDOREventId).Select(t => t.TournamentCode).SingleOrDefault(),
                        StartDate = e.StartDate,
                        EndDate = e.EndDate,
                        RALVIDORDistrictId = e.RALVIDORDistrictId,
                        TournamentType = tournamentTypeList.Where(t => t.RALVIDOREventId == e.RALVIDOREventId).Select(t => t.TournamentType).SingleOrDefault()
                    });
                }
            }

            return result;
        }

        public FIRSTEvent GetSingleEvent(Guid RALVIDOREventId)
        {
            using (var dbSystemContext = systemContextFactory.Invoke())
            {
                // Single throws if the event id is unknown. The entity is returned after its
                // context is disposed.
                return dbSystemContext.FIRSTEvents.Where(e => e.RALVIDOREventId == RALVIDOREventId).Single();
            }

        }

        public TournamentType GetTournamentType(Guid RALVIDOREventId)
        {
            using (var dbSystemContext = systemContextFactory.Invoke())
            {
                // Single throws if the event does not exist. The tournament is read through
                // navigation inside the query.
                return dbSystemContext.FIRSTEvents.Where(e => e.RALVIDOREventId == RALVIDOREventId).Select(e => e.Tournament.TournamentType).Single();
            }
        }

        public List<TeamViewModel> GetAllSeasonTeams(Guid? RALVIDOREventId)
        {
            var teamList = new List<TeamViewModel>();
            List<Team> returnList = new List<Team>();
            List<District> districtList = new List<District>();
            List<TeamDetail> teamDetailList = new List<TeamDetail>();
            List<Guid> eventParticipants = new List<Guid>();

            #region event participants
            //if specific event get only the teams attending that event
            if (RALVIDOREventId.HasValue)
            {
                using (var dbEventParticipants = eventContextFactory.Invoke())
                {
                    eventParticipants = (from ep in dbEventParticipants.EventParticipants
                                         where ep.IsActive == true
                                         where ep.RALVIDOREventId == RALVIDOREventId
                                         select ep.RALVIDORTeamId).ToList();
                }

            }
            #endregion

            #region teams
            using (var dbTeams = systemContextFactory.Invoke())
            {
                if (!RALVIDOREventId.HasValue)
                {
                    //no specific event give us all teams for the current season
                    returnList = (from t in dbTeams.Teams
                                  join s in dbTeams.Seasons
                                  on t.RALVIDORSeasonId equals s.RALVIDORSeasonId
                                  where s.IsActive == true
                                  orderby t.TeamNumber
                                  select t).ToList();
                }
                else
                {
                    // Participant ids are loaded beforehand from the event context, because teams
                    // live in the system context. The in-memory list is applied to the Teams table
                    // as a filter, and an empty list yields no teams.
                    returnList = dbTeams.Teams.Where(x => eventParticipants.Any(y => y == x.RALVIDORTeamId)).OrderBy(x => x.TeamNumber).ToList();
                }

                districtList = (from r in dbTeams.Districts
                                select r).ToList();

                // Only robot-name details are loaded. If a team has several, FirstOrDefault takes
                // whichever comes first, and a team without one gets a null RobotName.
                teamDetailList = dbTeams.TeamDetails.Where(x => x.DetailKey == TeamDetailTypes.RobotName.ToString()).ToList();
            }
            #endregion

            foreach (var t in returnList)
            {
                teamList.Add(new TeamViewModel()
                {
                    RALVIDORTeamId = t.RALVIDORTeamId,
                    RALVIDORDistrictId = t.RALVIDORDistrictId,
                    TeamNumber = t.TeamNumber,
                    DistrictCode = districtList.Where(r => r.RALVIDORDistrictId == t.RALVIDORDistrictId).Select(r => r.DistrictCode).SingleOrDefault(),
                    ShortName = t.TeamNameShort,
                    City = t.City,
                    State = t.StateProv,
                    Country = t.Country,
                    RookieYear = t.RookieYear,
                    RobotName = teamDetailList.Where(x => x.RALVIDORTeamId == t.RALVIDORTeamId).FirstOrDefault()?.DetailValue
                });
            }
            return teamList;
        }

        public List<ScheduleDetail> GetScheduleDetails(Guid RALVIDOREventId, TournamentLevel tourneyLevel, Tuple<int, int> inclusiveMatchNumbers)
        {
            List<ScheduleDetail> returnList = new List<ScheduleDetail>();

            using (var dbEventContext = eventContextFactory.Invoke())
            {
                var query = dbEventContext.ScheduleDetails
                                .Where(sd => sd.RALVIDOREventId == RALVIDOREventId)
                                .Where(sd => sd.TournamentLevel == tourneyLevel)
                                .Where(sd => sd.StartTime != null);

                if (inclusiveMatchNumbers != null)
                {
                    // Both bounds are inclusive. For example, (10, 20) returns matches 10 through
                    // 20, which is 11 entries. A null tuple means no range limit.
                    query = query.Where(x => x.MatchNumber >= inclusiveMatchNumbers.Item1 && x.MatchNumber <= inclusiveMatchNumbers.Item2);
                }

                returnList = query.ToList();
            }

            return returnList;
        }

        public List<ScheduleStation> GetScheduleStations(Guid RALVIDOREventId, TournamentLevel tourneyLevel)
        {
            List<ScheduleStation> returnList = new List<ScheduleStation>();

            using (var dbEventContext = eventContextFactory.Invoke())
            {
                returnList = (from ss in dbEventContext.Stations
                              join sd in dbEventContext.ScheduleDetails
                              on ss.RALVIDORScheduleDetailId equals sd.RALVIDORScheduleDetailId
                              where sd.RALVIDOREventId == RALVIDOREventId
                              where sd.TournamentLevel == tourneyLevel
                              select ss).ToList();
            }

            return returnList;
        }

        public int MatchesPerTeam(Guid RALVIDOREventId, TournamentLevel tourneyLevel)
        {
            // Playoff matches are not assigned per team, so 0 is returned without touching the
            // database.
            if (tourneyLevel == TournamentLevel.Playoff)
            {
                return 0;
            }
            else
            {
                using (var dbEventContext = eventContextFactory.Invoke())
                {
                    // Single throws unless exactly one schedule parameter row exists for this
                    // event and level.
                    return dbEventContext.ScheduleParameters.Where(sp => sp.RALVIDOREventId == RALVIDOREventId).Where(sp => sp.TournamentLevel == tourneyLevel).Select(sp => sp.MatchesPerTeam).Single();
                }
            }
        }

        public int GetQualMatchesPlayedCount(Guid RALVIDOREventId)
        {
            using (var dbEventContext = eventContextFactory.Invoke())
            {
                // This returns the highest qualification match number that has at least one Match
                // row, not a count of Match rows. Replays do not raise it, and it is 0 when no
                // qualification match exists.
                int returnVal = (from m in dbEventContext.Matches
                                 join sd in dbEventContext.ScheduleDetails
                                 on m.RALVIDORScheduleDetailId equals sd.RALVIDORScheduleDetailId
                                 where sd.RALVIDOREventId == RALVIDOREventId && sd.TournamentLevel == TournamentLevel.Qualification
                                 orderby sd.MatchNumber descending
                                 select sd.MatchNumber).FirstOrDefault();

                return returnVal;
            }
        }

        public int BypassCount(Guid RALVIDOREventId, TournamentLevel tourneyLevel)
        {
            // Both lists are fully loaded before the loop. Only the station-status count is
            // queried per schedule entry, once for each entry that has a committed match.
            List<ScheduleDetail> scheduleDetailList = GetScheduleDetails(RALVIDOREventId, tourneyLevel, null);
            List<Match> matches = GetAllMatches(RALVIDOREventId, tourneyLevel);

            int returnVal = 0;
            using (var dbEventContext = eventContextFactory.Invoke())
            {
                foreach (var sd in scheduleDetailList)
                {
                    // A replayed match has several Match rows for one schedule entry. Only the one
                    // with the highest PlayNumber is counted, so bypasses from earlier plays of
                    // the same match are ignored. Entries with no committed match add nothing.
                    var targetMatch = matches.Where(m => m.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId).OrderByDescending(m => m.PlayNumber).FirstOrDefault();

                    if (targetMatch != null)
                    {
                        returnVal += dbEventContext.MatchStationStatuses.Where(msl => msl.RALVIDORMatchId == targetMatch.RALVIDORMatchId).Where(msl => msl.BypassedAtStart == true).Count();
                    }
                }
            }

            return returnVal;
        }

        public List<Match> GetAllMatches(Guid RALVIDOREventId, TournamentLevel tourneyLevel)
        {
            List<Match> returnList = new List<Match>();

            using (var dbEventContext = eventContextFactory.Invoke())
            {
                returnList = (from m in dbEventContext.Matches
                              join sd in dbEventContext.ScheduleDetails
                              on m.RALVIDORScheduleDetailId equals sd.RALVIDORScheduleDetailId
                              where sd.RALVIDOREventId == RALVIDOREventId
                              where sd.TournamentLevel == tourneyLevel
                              where sd.StartTime != null
                              where m.ScoreKeeperCommitTime != null
                              select m).ToList();
            }

            return returnList;
        }

        public bool TournamentLevelHasPlayableSchedule(Guid RALVIDOREventId, TournamentLevel tourneyLevel)
        {
            using (var dbEventContext = eventContextFactory.Invoke())
            {
                // A level counts as playable when Red station 1 of match 1 has a team assigned. A
                // schedule without that match, or with that station empty, gives false.
                // SingleOrDefault throws if the join yields more than one row.
                Guid? RALVIDORTeamId = (from ss in dbEventContext.Stations
                                   join sd in dbEventContext.ScheduleDetails
                                   on ss.RALVIDORScheduleDetailId equals sd.RALVIDORScheduleDetailId
                                   where sd.RALVIDOREventId == RALVIDOREventId
                                   where sd.TournamentLevel == tourneyLevel
                                   where sd.MatchNumber == 1
                                   where ss.Alliance == AllianceType.Red
                                   where (int)ss.Station == 1
                                   select ss.RALVIDORTeamId).SingleOrDefault();

                if (RALVIDORTeamId.HasValue)
                {
                    return true;
                }
                return false;
            }
        }

        public int GetQualMatchesPerTeam(Guid RALVIDOREventId)
        {
            using (var dbEventContext = eventContextFactory.Invoke())
            {
                // Single throws if qualification parameters are missing or duplicated for the
                // event.
                return dbEventContext.ScheduleParameters.Where(sp => sp.TournamentLevel == TournamentLevel.Qualification).Where(sp => sp.RALVIDOREventId == RALVIDOREventId).Select(sp => sp.MatchesPerTeam).Single();
            }
        }

        public List<TeamRankingViewModel> GetEventQualRankings(Guid RALVIDOREventId)
        {
            List<TeamRankingViewModel> returnList = new List<TeamRankingViewModel>();

            using (var dbEventContext = eventContextFactory.Invoke())
            {
                var rankings = dbEventContext.TeamRankings.Where(tr => tr.RALVIDOREventId == RALVIDOREventId).ToList();

                foreach (var r in rankings)
                {
                    returnList.Add(new TeamRankingViewModel()
                    {
                        Rank = r.Ranking,
                        TeamNumber = systemRepository.GetTeamNumber(r.RALVIDORTeamId).Value,
                        IsRookie = systemRepository.GetTeamIsRookie(r.RALVIDOREventId, r.RALVIDORTeamId),
                        MatchesPlayed = r.MatchesPlayed,
                        DQ = r.Disqualified,
                        RankingScore = r.QualifyingScore,
                        Wins = r.Wins,
                        Losses = r.Losses,
                        Ties = r.Ties,
                        QualScoredTotal = r.PointsScoredTotal,
                        QualAverage = r.PointsScoredAverage,
                        Sort1 = r.SortOrder1,
                        Sort2 = r.SortOrder2,
                        Sort3 = r.SortOrder3,
                        Sort4 = r.SortOrder4,
                        Sort5 = r.SortOrder5,
                        Sort6 = r.SortOrder6
                    });
                }
            }

            return returnList;
        }

        public List<DistrictRankingEventViewModel> GetDistrictRankingsForEvent(Guid RALVIDOREventId)
        {
            List<DistrictRankingEventViewModel> returnList = new List<DistrictRankingEventViewModel>();

            using (var dbEventContext = eventContextFactory.Invoke())
            {
                var rankings = dbEventContext.DistrictRankingEvents.Where(dre => dre.RALVIDOREventId == RALVIDOREventId).ToList();

                foreach (var r in rankings)
                {
                    returnList.Add(new DistrictRankingEventViewModel()
                    {
                        Rank = r.EventDistrictRank,
                        TeamNumber = systemRepository.GetTeamNumber(r.RALVIDORTeamId).Value,
                        TotalPoints = r.EventTotalPoints,
                        QualPoints = r.EventQualPoints,
                        PlayoffPoints = r.EventPlayoffPoints,
                        AlliancePoints = r.EventAlliancePoints,
                        AwardPoints = r.EventAwardPoints,
                        HighScore1 = r.TeamMatchHighScore1,
                        HighScore2 = r.TeamMatchHighScore2,
                        HighScore3 = r.TeamMatchHighScore3
                    });
                }
            }

            return returnList;
        }

        public Match GetSingleMatch(Guid RALVIDOREventId, TournamentLevel tourneyLevel, int matchNumber)
        {
            using (var dbEventContext = eventContextFactory.Invoke())
            {
                var match = (from m in dbEventContext.Matches
                             join sd in dbEventContext.ScheduleDetails
                             on m.RALVIDORScheduleDetailId equals sd.RALVIDORScheduleDetailId
                             where sd.RALVIDOREventId == RALVIDOREventId
                             where sd.TournamentLevel == tourneyLevel
                             where sd.MatchNumber == matchNumber
                             orderby m.PlayNumber descending
                             select m).FirstOrDefault();

                return match;
            }
        }

        public List<AwardViewModel> GetAwardAssignments(Guid RALVIDOREventId, AwardDayType? dayNumber = null)
        {
            List<AwardViewModel> returnList = new List<AwardViewModel>();

            using (var dbEventContext = eventContextFactory.Invoke())
            {
                IQueryable<AwardAssignmentView> query = dbEventContext.AwardAssignmentsView.Where(aa => aa.RALVIDOREventId == RALVIDOREventId).OrderBy(aa => aa.DisplayOrderUi);

                if (dayNumber != null)
                {
                    // Only awards given on that day are kept.
                    query = query.Where(x => x.Day == dayNumber.Value);
                }
                var c = 0;

                var random = new Random();
                foreach (var aa in query)
                {
                    // Random.Next(1, 5) excludes the upper bound, so each row gets a value from 1
                    // to 4. A new Random is created on every call.
                    var rnd = random.Next(1, 5);
                    returnList.Add(new AwardViewModel
                    {
                        AwardNumber = ++c,
                        RALVIDORAwardId = aa.RALVIDORAwardId,
                        RALVIDORTeamId = aa.RALVIDORTeamId,
                        Series = aa.Series,
                        CultureType = aa.CultureType,
                        DisplayOrder = aa.DisplayOrderOnline ?? 999,
                        DisplayOrderUi = aa.DisplayOrderUi ?? 999,
                        AwardName = aa.AwardName,
                        Description = aa.Description,
                        Script = aa.Script,
                        TeamNumber = aa.TeamNumber,
                        RookieYear = aa.RookieYear,
                        TeamNameLong = aa.TeamNameLong,
                        TeamNameShort = aa.TeamNameShort,
                        TeamLocation = aa.TeamLocation,
                        FirstName = aa.FirstName,
                        LastName = aa.LastName,
                        Day = dayNumber.GetValueOrDefault(),
                        Random = rnd
                    });
                }
            }

            // If even one award has neither a team nor a person's name, every row in the list is
            // flagged, not just the unassigned ones.
            if (returnList.Any(x => !x.RALVIDORTeamId.HasValue && string.IsNullOrEmpty(x.FirstName) && string.IsNullOrEmpty(x.LastName)))
            {
                foreach (var x in returnList)
                {
                    x.OnePlusUnassigned = true;
                }
            }

            return returnList;
        }

        public List<EventParticipant> GetAllianceParticipants(Guid RALVIDOREventId)
        {
            List<EventParticipant> returnList = new List<EventParticipant>();

            using (var dbEventContext = eventContextFactory.Invoke())
            {
                // Only participants that have been placed on an alliance are returned.
                returnList = dbEventContext.EventParticipants.Where(ep => ep.RALVIDOREventId == RALVIDOREventId).Where(ep => ep.AllianceNumber != null).ToList();
            }

            return returnList;
        }

        public List<AllianceRankingViewModel> GetAllianceRankings(Guid RALVIDOREventId)
        {
            List<AllianceRankingViewModel> returnList = new List<AllianceRankingViewModel>();

            // The playoff size is read once, before the query, and controls which round columns
            // are filled below.
            PlayoffSizeTypes numberOfAlliances = systemRepository.CurrentlyActiveNumberOfAlliances;

            using (var dbEventContext = eventContextFactory.Invoke())
            {
                // Ranking order runs from finals wins, then semifinal wins and the six semifinal
                // tiebreakers, then quarterfinal and octofinal wins, all descending. The alliance
                // number, ascending, breaks any remaining tie.
                var rankings = dbEventContext.Alliances.Where(a => a.RALVIDOREventId == RALVIDOREventId)
                                    .OrderByDescending(a => a.FinalsWins).ThenByDescending(a => a.SFWins).ThenByDescending(a => a.SFSortOrder1).ThenByDescending(a => a.SFSortOrder2)
                                    .ThenByDescending(a => a.SFSortOrder3).ThenByDescending(a => a.SFSortOrder4).ThenByDescending(a => a.SFSortOrder5).ThenByDescending(a => a.SFSortOrder6)
                                    .ThenByDescending(a => a.QFWins).ThenByDescending(a => a.OFWins).ThenBy(a => a.AllianceNumber).ToList();

                foreach (var a in rankings)
                {
                    string teams = "";

                    // This runs one query per alliance. Ordering by participant type keeps the
                    // captain-then-picks order in the joined team string.
                    var allianceParticipants = dbEventContext.EventParticipants.Where(ep => ep.RALVIDOREventId == RALVIDOREventId).Where(ep => ep.AllianceNumber == a.AllianceNumber).OrderBy(ep => ep.AllianceParticipantType).ToList();

                    foreach (var pt in allianceParticipants)
                    {
                        // .Value throws InvalidOperationException if the team number lookup
                        // returns null for a participant.
                        int teamNumber = systemRepository.GetTeamNumber(pt.RALVIDORTeamId).Value;


                        // The separator goes only between entries. For example, teams 254, 1114
                        // and 2056 become "254 / 1114 / 2056", and an alliance with no
                        // participants gets an empty string.
                        if (!string.IsNullOrEmpty(teams))
                        {
                            teams += " / ";
                        }
                        teams += teamNumber.ToString();
                    }

                    returnList.Add(new AllianceRankingViewModel()
                    {
                        Alliance = a.AllianceNumber,
                        AllianceName = a.AllianceName,
                        Teams = teams,
                        AllianceCardCarry = a.CardCarryPlayoff == CardStatusType.Red ? "R" : a.CardCarryPlayoff == CardStatusType.Yellow ? "Y" : "F",
                        OfMatchesPlayed = numberOfAlliances == PlayoffSizeTypes.SixteenAlliance ? a.OFMatchesPlayed : (int?)null,
                        OfWins = numberOfAlliances == PlayoffSizeTypes.SixteenAlliance ? a.OFWins : (int?)null,
                        OfLosses = numberOfAlliances == PlayoffSizeTypes.SixteenAlliance ? a.OFLosses : (int?)null,
                        QfMatchesPlayed = numberOfAlliances == PlayoffSizeTypes.SixteenAlliance || numberOfAlliances == PlayoffSizeTypes.EightAlliance ? a.QFMatchesPlayed : (int?)null,
                        QfWins = numberOfAlliances == PlayoffSizeTypes.SixteenAlliance || numberOfAlliances == PlayoffSizeTypes.EightAlliance ? a.QFWins : (int?)null,
                        QfLosses = numberOfAlliances == PlayoffSizeTypes.SixteenAlliance || numberOfAlliances == PlayoffSizeTypes.EightAlliance ? a.QFLosses : (int?)null,
                        SfMatchesPlayed = numberOfAlliances == PlayoffSizeTypes.TwoAlliance ? (int?)null : a.SFMatchesPlayed,
                        SfWins = numberOfAlliances == PlayoffSizeTypes.TwoAlliance ? (int?)null : a.SFWins,
                        SfLosses = numberOfAlliances == PlayoffSizeTypes.TwoAlliance ? (int?)null : a.SFLosses,
                        FWins = a.FinalsWins,
                        FLosses = a.FinalsLosses,
                        OfRanking = numberOfAlliances == PlayoffSizeTypes.SixteenAlliance ? a.OFRanking : (int?)null,
                        OfPointsScoredAverage = numberOfAlliances == PlayoffSizeTypes.SixteenAlliance ? a.OFPointsScoredAverage : (decimal?)null,
                        OfSortOrder1 = numberOfAlliances == PlayoffSizeTypes.SixteenAlliance ? a.OFSortOrder1 : (decimal?)null,
                        OfSortOrder2 = numberOfAlliances == PlayoffSizeTypes.SixteenAlliance ? a.OFSortOrder2 : (decimal?)null,
                        OfSortOrder3 = numberOfAlliances == PlayoffSizeTypes.SixteenAlliance ? a.OFSortOrder3 : (decimal?)null,
                        OfSortOrder4 = numberOfAlliances == PlayoffSizeTypes.SixteenAlliance ? a.OFSortOrder4 : (decimal?)null,
                        QfRanking = numberOfAlliances == PlayoffSizeTypes.SixteenAlliance || numberOfAlliances == PlayoffSizeTypes.EightAlliance ? a.QFRanking : (int?)null,
                        QfPointsScoredAverage = numberOfAlliances == PlayoffSizeTypes.SixteenAlliance || numberOfAlliances == PlayoffSizeTypes.EightAlliance ? a.QFPointsScoredAverage : (decimal?)null,
                        QfSortOrder1 = numberOfAlliances == PlayoffSizeTypes.SixteenAlliance || numberOfAlliances == PlayoffSizeTypes.EightAlliance ? a.QFSortOrder1 : (decimal?)null,
                        QfSortOrder2 = numberOfAlliances == PlayoffSizeTypes.SixteenAlliance || numberOfAlliances == PlayoffSizeTypes.EightAlliance ? a.QFSortOrder2 : (decimal?)null,
                        QfSortOrder3 = numberOfAlliances == PlayoffSizeTypes.SixteenAlliance || numberOfAlliances == PlayoffSizeTypes.EightAlliance ? a.QFSortOrder3 : (decimal?)null,
                        QfSortOrder4 = numberOfAlliances == PlayoffSizeTypes.SixteenAlliance || numberOfAlliances == PlayoffSizeTypes.EightAlliance ? a.QFSortOrder4 : (decimal?)null,
                        SfRanking = a.SFRanking,
                        SfPointsScoredAverage = a.SFPointsScoredAverage,
                        SfSortOrder1 = a.SFSortOrder1,
                        SfSortOrder2 = a.SFSortOrder2,
                        SfSortOrder3 = a.SFSortOrder3,
                        SfSortOrder4 = a.SFSortOrder4,
                        SfSortOrder5 = a.SFSortOrder5,
                        SfSortOrder6 = a.SFSortOrder6,
                        FSortOrder1 = a.FinalsSortOrder1,
                        FSortOrder2 = a.FinalsSortOrder2,
                        FSortOrder3 = a.FinalsSortOrder3,
                        FSortOrder4 = a.FinalsSortOrder4
                    });
                }
            }

            return returnList;
        }

        public List<Alliance> GetAlliances(Guid RALVIDOREventId)
        {
            List<Alliance> returnList = new List<Alliance>();
            using (var dbEventContext = eventContextFactory.Invoke())
            {
                returnList = dbEventContext.Alliances.Where(a => a.RALVIDOREventId == RALVIDOREventId).ToList();
            }

            return returnList;
        }

        public List<ScheduleParameterDay> GetScheduleParameterDays(Guid RALVIDOREventId, TournamentLevel tourneyLevel)
        {
            using (var dbEventContext = eventContextFactory.Invoke())
            {
                return (from spd in dbEventContext.ScheduleParameterDays
                        join sp in dbEventContext.ScheduleParameters
                        on spd.RALVIDORScheduleParameterId equals sp.RALVIDORScheduleParameterId
                        where sp.RALVIDOREventId == RALVIDOREventId
                        where sp.TournamentLevel == tourneyLevel
                        select spd).ToList();
            }
        }

        public List<ScheduleParameterBreak> GetAllBreaksInTournamentLevel(Guid RALVIDOREventId, TournamentLevel tourneyLevel)
        {
            using (var dbEventContext = eventContextFactory.Invoke())
            {
                return (from spb in dbEventContext.ScheduleParameterBreaks
                        join spd in dbEventContext.ScheduleParameterDays
                        on spb.RALVIDORScheduleParameterDayId equals spd.RALVIDORScheduleParameterDayId
                        join sp in dbEventContext.ScheduleParameters
                        on spd.RALVIDORScheduleParameterId equals sp.RALVIDORScheduleParameterId
                        where sp.RALVIDOREventId == RALVIDOREventId
                        where sp.TournamentLevel == tourneyLevel
                        orderby spb.AfterMatchNumber
                        select spb).ToList();
            }
        }

        /// <summary>
        /// The station statuses of the same matches GetAllMatches returns.
        /// </summary>
        public List<MatchStationStatus> GetAllMatchStationStatuses(Guid RALVIDOREventId, TournamentLevel tourneyLevel)
        {
            using (var dbEventContext = eventContextFactory.Invoke())
            {
                return (from mss in dbEventContext.MatchStationStatuses
                        join m in dbEventContext.Matches
                        on mss.RALVIDORMatchId equals m.RALVIDORMatchId
                        join sd in dbEventContext.ScheduleDetails
                        on m.RALVIDORScheduleDetailId equals sd.RALVIDORScheduleDetailId
                        where sd.RALVIDOREventId == RALVIDOREventId
                        where sd.TournamentLevel == tourneyLevel
                        where sd.StartTime != null
                        where m.ScoreKeeperCommitTime != null
                        select mss).ToList();
            }
        }
    }
}
