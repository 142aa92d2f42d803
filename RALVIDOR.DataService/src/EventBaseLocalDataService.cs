/*
 * Serves event data from a local repository, and most of its methods hand their arguments straight
 * to IEventBaseRepository. The rest add logic on top. ViewSchedule converts schedule start times
 * from UTC to local time, and TeamPlaysToMatchNumbers reuses it to count how many times each team
 * has played. GetAllAlliances seeds empty alliance rows on first read, sized from the system
 * repository's active playoff setting. PurgeEventData runs the individual Clear methods in a fixed
 * sequence.
 */
using Autofac;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Models;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.ViewsV1;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using RALVIDOR.Common.Infrastructure;

namespace RALVIDOR.DataService
{
    public class EventBaseLocalDataService : IEventBaseDataService
    {
        public HttpRequest Request { get; set; }

        #region DI Members

        protected ILogger logger;
        protected ILifetimeScope parentScope;
        /// <summary>
        /// Supplies the currently active event's settings: id, event code and alliance count.
        /// </summary>
        protected ISystemBaseRepository systemRepository;
        /// <summary>
        /// Event-scoped reads and writes go through this repository.
        /// </summary>
        private IEventBaseRepository repository;

        #endregion DI Members

        public EventBaseLocalDataService(
            ISystemBaseRepository systemRepositoryParam,
            IEventBaseRepository repositoryParam,
            ILifetimeScope parentScopeParam,
            ILogger<EventBaseLocalDataService> loggerParam)
        {
            logger = loggerParam;
            parentScope = parentScopeParam;
            repository = repositoryParam;
            systemRepository = systemRepositoryParam;
            logger.LogInformation("Created EventBaseLocalDataService");
        }

        public bool CurrentlyActiveEventDbExists => repository.CurrentlyActiveEventDbExists;

        public LevelStatus GetTournamentLevelStatus(TournamentLevel levelParam)
        {
            return repository.GetTournamentLevelStatus(levelParam);
        }

        public LevelStatus GetPlayoffSublevelStatus(PlayoffSublevel levelParam)
        {
            return repository.GetPlayoffSublevelStatus(levelParam);
        }

        public PlayoffSublevel GetPlayoffCurrentSublevel()
        {
            return repository.GetPlayoffCurrentSublevel();
        }

        public bool TournamentLevelHasPlayableSchedule(TournamentLevel tourneyLevel)
        {
            return repository.TournamentLevelHasPlayableSchedule(tourneyLevel);
        }

        public int CountOfMatchesPlayed(TournamentLevel levelParam)
        {
            return repository.CountOfMatchesPlayed(levelParam);
        }


        public int CountOfRankingsRecords(TournamentLevel levelParam)
        {
            return repository.CountOfRankingsRecords(levelParam);
        }

        /// <summary>
        /// MatchNumber + Tournamentlevel -> play
        /// </summary>
        /// <param name="fieldTypeParam"></param>
        public Tuple<TournamentLevel, int, int> GetCurrentMatchAndPlayNumber(FieldTypes fieldTypeParam)
        {
            return repository.GetCurrentMatchAndPlayNumber(fieldTypeParam);
        }

        /// <summary>
        /// List all matches with key for match code
        /// </summary>
        public Dictionary<Guid, string> TestMatchDictionary()
        {
            return repository.TestMatchDictionary();
        }

        /// <summary>
        /// List matches for current Event level
        /// </summary>
        public Dictionary<Guid, string> CurrentLevelDictionary(TournamentLevel tourneyLevelParam)
        {
          return repository.CurrentLevelDictionary(tourneyLevelParam);   
        }

        public void ReplaceMatchResults(Guid originRALVIDORMatchId, Guid destinationRALVIDORScheduleDetailId)
        {
            repository.ReplaceMatchResults(originRALVIDORMatchId, destinationRALVIDORScheduleDetailId);
        }

        public List<ScheduleViewEventWizard> ViewSchedule(TournamentLevel tourneyLevel)
        {
            // Items are changed in place and the same list is returned. ConvertTimeFromUtc treats
            // each stored time as UTC, and it throws if a value's Kind is Local. For example,
            // 18:00 UTC in a UTC-5 zone becomes 13:00. Rows with no start time are left null.
            List<ScheduleViewEventWizard> raw = repository.ViewSchedule(tourneyLevel);
            foreach (ScheduleViewEventWizard item in raw)
            {
                if (item.StartTime != null)
                    item.StartTime = TimeZoneInfo.ConvertTimeFromUtc((DateTime)item.StartTime, TimeZoneInfo.Local);
            }
            return raw;
        }

        public bool VerifyAllCompetingTeamsHaveWpaKeys()
        {
            return repository.VerifyAllCompetingTeamsHaveWpaKeys();
        }

        public List<WPAKeyExport> GetAllWPAKeys()
        {
            return repository.GetAllWPAKeys();
        }

        public List<int> GetAllTeamNumbers()
        {
            return repository.GetAllTeamNumbers();
        }

        public List<EventParticipant> GetAllTeamsFromEventAsParticipantType(bool isActiveOnly, bool isOnAllianceOnly)
        {
            return repository.GetAllTeamsFromEventAsParticipantType(isActiveOnly, isOnAllianceOnly);
        }

        public Dictionary<int, int> TeamPlaysToMatchNumbers(Guid RALVIDOREventIdParam, TournamentLevel tourneyLevelParam)
        {
            // The dictionary created here is discarded, because the out parameter is always
            // reassigned by the overload.
            Dictionary<int, int> dummy = new Dictionary<int, int>();
            return TeamPlaysToMatchNumbers(RALVIDOREventIdParam, tourneyLevelParam,out dummy, null);
        }

        // count -> matchNumber
        public Dictionary<int, int> TeamPlaysToMatchNumbers(Guid RALVIDOREventIdParam, TournamentLevel tourneyLevelParam, out Dictionary<int, int> countsAtPoint, int? throughMatchNumber = null)
        {
            // Maps a play count to the match number at which every counted team first reached that
            // count.
            Dictionary<int, int> temp = new Dictionary<int, int>();

            // Drops any row with an empty or non-positive station or match number, so only fully
            // filled matches are counted. Rows are walked in the order ViewSchedule returns them.
            var schedule = ViewSchedule(tourneyLevelParam)
                .Where(x => x.Blue1TeamNumber > 0)
                .Where(x => x.Blue2TeamNumber > 0)
                .Where(x => x.Blue3TeamNumber > 0)
                .Where(x => x.Red1TeamNumber > 0)
                .Where(x => x.Red2TeamNumber > 0)
                .Where(x => x.Red3TeamNumber > 0)
                .Where(x => x.MatchNumber > 0)
                .ToList();

            // A null or non-positive limit means the whole filtered schedule is used.
            if (throughMatchNumber is not null && throughMatchNumber > 0)
                schedule = schedule.Where(x => x.MatchNumber <= throughMatchNumber).ToList();

            // Every participant starts at zero, so a team that never plays keeps the minimum at
            // zero and blocks every threshold. Adding the same team number twice throws.
            var parts = repository.GetEventParticipants(RALVIDOREventIdParam, true);

            // INIT
            Dictionary<int, int> currentCounts = new Dictionary<int, int>();

            // Initializing to 0
            foreach (ParticipantView part in parts)
                currentCounts.Add(part.TeamNumber, 0);

            // PROCESS
            foreach (ScheduleViewEventWizard detail in schedule)
            {
                // Surrogate appearances are not counted as plays. TryGetValue leaves count at 0
                // for a team missing from the participant list, so that team is added and then
                // joins the minimum check.
                if (!detail.Blue1IsSurrogate)
                {
                    currentCounts.TryGetValue((int)detail.Blue1TeamNumber, out var count);
                    currentCounts[(int)detail.Blue1TeamNumber] = ++count;
                }

                if (!detail.Blue2IsSurrogate)
                {
                    currentCounts.TryGetValue((int)detail.Blue2TeamNumber, out var count);
                    currentCounts[(int)detail.Blue2TeamNumber] = ++count;
                }

                if (!detail.Blue3IsSurrogate)
                {
                    currentCounts.TryGetValue((int)detail.Blue3TeamNumber, out var count);
                    currentCounts[(int)detail.Blue3TeamNumber] = ++count;
                }

                if (!detail.Red1IsSurrogate)
                {
                    currentCounts.TryGetValue((int)detail.Red1TeamNumber, out var count);
                    currentCounts[(int)detail.Red1TeamNumber] = ++count;
                }

                if (!detail.Red2IsSurrogate)
                {
                    currentCounts.TryGetValue((int)detail.Red2TeamNumber, out var count);
                    currentCounts[(int)detail.Red2TeamNumber] = ++count;
                }

                if (!detail.Red3IsSurrogate)
                {
                    currentCounts.TryGetValue((int)detail.Red3TeamNumber, out var count);

                    currentCounts[(int)detail.Red3TeamNumber] = ++count;
                }

                // The next threshold is one past the largest recorded, and at most one threshold
                // is recorded per match. With no threshold yet, the check is for 1.
                int nextMinimumPlayCount = temp.Count > 0 ? temp.Keys.Max() + 1 : 1;

                // Example: six participants all play match 1 as non-surrogates. Every count
                // becomes 1, so temp gets {1: 1}. If instead there are no participants and no
                // counted teams, Any is false and threshold 1 is recorded at the first match.
                if (!currentCounts.Values.Any(x => x < nextMinimumPlayCount)) // every count is above our next check.
                {
                    temp.Add(nextMinimumPlayCount, (int)detail.MatchNumber);
                }
            }

            // The counts cover only the matches processed, so they stop at throughMatchNumber when
            // one is given.
            countsAtPoint = currentCounts;

            return temp;
        }


            /// <summary>
            /// The first read for an event seeds the alliance rows and then reads them again. If
            /// the playoff size maps to 0, nothing is inserted, the result stays empty, and each
            /// later call tries again.
            /// </summary>
            public List<AllianceSelectionEventWizard> GetAllAlliances()
        {
            List<AllianceSelectionEventWizard> data = repository.GetAllAlliances();

            if (data.Count == 0)
            {
                InsertInitialEmptyAlliances();
                data = repository.GetAllAlliances();
            }

            return data;
        }

        private void InsertInitialEmptyAlliances()
        {
            // Playoff sizes that are not listed give zero alliances.
            int newAllianceCount = systemRepository.CurrentlyActiveNumberOfAlliances switch
            {
                PlayoffSizeTypes.EightAlliance => 8,
                PlayoffSizeTypes.FourAlliance => 4,
                PlayoffSizeTypes.SixAlliance => 6,
                PlayoffSizeTypes.SixteenAlliance => 16,
                PlayoffSizeTypes.TwoAlliance => 2,
                _ => 0
            };
            List<Alliance> rows = new List<Alliance>();

            // Alliance numbers run from 1 through the count, inclusive.
            for (int i = 1; i <= newAllianceCount; i++)
            {
                rows.Add(new Alliance
                {
                    RALVIDOREventId = systemRepository.CurrentlyActiveRALVIDOREventId,
                    AllianceNumber = i,
                    AllianceName = AllianceNameFromAllianceNumberEventCode(systemRepository.CurrentlyActiveEventCode, i),
                    CreatedBy = "RALVIDOR EventWizard Alliance Loader",
                    CreatedOn = DateTime.UtcNow,
                    ModifiedOn = DateTime.UtcNow
                });
            }

            repository.InsertAlliances(rows);
        }

        /// <summary>
        /// Returns "Alliance N" unless the event code exactly matches one of four case-sensitive
        /// codes that have fixed names for some numbers. Numbers outside a code's list still fall
        /// back, e.g. alliance 7 under "CMPMI" gives "Alliance 7".
        /// </summary>
        private string AllianceNameFromAllianceNumberEventCode(string eventCode, int alliance)
        {
            string name = "Alliance " + alliance;

            switch (eventCode)
            {
                case "CMPMI":
                    switch (alliance)
                    {
                        case 1: name = "Archimedes";
                            break;
                        case 2: name = "Tesla";
                            break;
                        case 3: name = "Carson";
                            break;
                        case 4: name = "Darwin";
                            break;
                        case 5: name = "Curie";
                            break;
                        case 6: name = "Daly";
                            break;
                    }
                    break;
                case "CMPTX":
                    switch (alliance)
                    {
                        case 1: name = "Carver";
                            break;
                        case 2: name = "Turing";
                            break;
                        case 3: name = "Galileo";
                            break;
                        case 4: name = "Roebling";
                            break;
                        case 5: name = "Hopper";
                            break;
                        case 6: name = "Newton";
                            break;
                    }
                    break;
                case "MICMP":
                    switch (alliance)
                    {
                        case 1: name = "DTE Energy";
                            break;
                        case 2: name = "Consumers";
                            break;
                        case 3: name = "Ford";
                            break;
                        case 4: name = "Dow ";
                            break;
                    }
                    break;
                case "ONCMP":
                    switch (alliance)
                    {
                        case 1: name = "Science";
                            break;
                        case 2: name = "Technology";
                            break;
                    }
                    break;
            }
            return name;
        }

        public List<RankModel> GetRankings(Guid eventIdParam)
        {
            return repository.GetRankings(eventIdParam);
        }

        public List<AwardEligibilityAwardAssignmentModel> GetAwardEligibility_HistoricalAssignments()
        {
            return repository.GetAwardEligibility_HistoricalAssignments();
        }

        public List<AwardEligibilityTeamModel> GetAwardEligibility_AllTeams(Guid RALVIDOREventId)
        {
            return repository.GetAwardEligibility_AllTeams(RALVIDOREventId);
        }

        public void ResetEventParticipation()
        {
            repository.ResetEventParticipation();
        }

        public void ClearScheduleParameterDaysBreaksCycles(Guid scheduleParameterId)
        {
            repository.ClearScheduleParameterDaysBreaksCycles(scheduleParameterId);
        }
        public void ClearScheduleParameterDaysBreaksCycles(TournamentLevel tourneyLevel)
        {
            repository.ClearScheduleParameterDaysBreaksCycles(tourneyLevel);
        }

        public void ClearMatchData(TournamentLevel tourneyLevel)
        {
            repository.ClearMatchData(tourneyLevel);
        }

        public void ClearMatchData(TournamentLevel tourneyLevel, int matchNumber)
        {
            repository.ClearMatchData(tourneyLevel, matchNumber);
        }

        public void ClearScheduleData(TournamentLevel tourneyLevel, bool stationsOnly)
        {
            repository.ClearScheduleData(tourneyLevel, stationsOnly);
        }

        public void ClearAlliances()
        {
            repository.ClearAlliances();
        }

        public void ClearAwardAssignments()
        {
            repository.ClearAwardAssignments();
        }

        public void ClearAllRankings()
        {
            repository.ClearAllRankings();
        }
        public void ClearWPAKeys()
        {
            repository.ClearWPAKeys();
        }
        public void ClearCards()
        {
            repository.ClearCards();
        }

        /// <summary>
        /// For when we want to return the process to before you've created a schedule or even loaded teams
        /// <para>Does not call Backup</para>
        /// </summary>
        public void PurgeEventData()
        {
            // Clears each tournament level's match and schedule data before the other tables are
            // cleared.
            ClearMatchAndScheduleData(TournamentLevel.Qualification);
            ClearMatchAndScheduleData(TournamentLevel.Playoff);
            ClearMatchAndScheduleData(TournamentLevel.None);
            ClearMatchAndScheduleData(TournamentLevel.None); 
            // GetOrMakeRALVIDORScheduleParameterId creates a schedule parameter record when none
            // exists, so a purge can insert those records before clearing their days, breaks and
            // cycles.
            ClearScheduleParameterDaysBreaksCycles(GetOrMakeRALVIDORScheduleParameterId(TournamentLevel.Qualification));
            ClearScheduleParameterDaysBreaksCycles(GetOrMakeRALVIDORScheduleParameterId(TournamentLevel.Playoff));
            ClearScheduleParameterDaysBreaksCycles(GetOrMakeRALVIDORScheduleParameterId(TournamentLevel.None));
            ClearAlliances();
            ClearAwardAssignments();
            ClearAllRankings();
            ClearWPAKeys();
            ClearCards();
            // Participation is reset last, after alliances, awards, rankings, WPA keys and cards
            // are cleared.
            ResetEventParticipation();
        }

        /// <summary>
        /// May be the current one or recently inserted.
        /// </summary>
        /// <param name="tourneyLevel"></param>
        public Guid GetOrMakeRALVIDORScheduleParameterId(TournamentLevel tourneyLevel)
        {
            // A null result means the level has no schedule parameter record yet. A new one is
            // made, and its id is returned.
            Guid? id = repository.GetRALVIDORScheduleParameterId(tourneyLevel);

            if (id == null)
            {
                return repository.MakeRALVIDORScheduleParameterId(tourneyLevel);
            }
            else
            {
                return id.Value;
            }
        }

        private void ClearMatchAndScheduleData(TournamentLevel tourneyLevel)
        {
            // Match data is cleared before schedule data. Passing false for stationsOnly clears
            // the full schedule, not just station assignments.
            ClearMatchData(tourneyLevel);
            ClearScheduleData(tourneyLevel, false);
        }

        public void IncrementalBackupEvent(string path, int timeout)
        {
            repository.IncrementalBackupEvent(path, timeout);
        }

        public void FullBackupEvent(string path, int timeout)
        {
            repository.FullBackupEvent(path, timeout);
        }
    }
}
