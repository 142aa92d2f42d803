/*
 * Reads and resets per-event data for the event setup tools: schedules, match results, playoff
 * progress, alliances, rankings, award eligibility, wireless keys and database backups. Database
 * work is done through short-lived contexts created from the injected factories inside using
 * blocks, so no context or tracked entity outlives a call. Most queries are scoped by the active
 * event id, which is read from the system repository at the moment each query runs. Status methods
 * build on each other: level and playoff sublevel statuses come from counts of schedule details
 * and of details with matches, and the current sublevel walks those statuses in playoff order.
 * Team numbers are not held in the event tables, so they are fetched from the system repository or
 * the system context. Disposing the repository releases only the injected lifetime scope.
 */
namespace RALVIDOR.DataRepository
{
    using Autofac;
    using RALVIDOR.Base.Enums;
    using RALVIDOR.Common;
    using RALVIDOR.Common.Base;
    using RALVIDOR.Common.Base.Enums;
    using RALVIDOR.Common.Contract.Models;
    using RALVIDOR.Contract;
    using RALVIDOR.Contract.Interfaces;
    using RALVIDOR.DataContext.Interfaces;
    using RALVIDOR.DataModel.TablesV1;
    using RALVIDOR.DataModel.ViewsV1;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.Extensions.Logging;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;

    /// <summary>
    /// Used for event wizard ONLY data actions.
    /// </summary>
    public class EventBaseRepository : IEventBaseRepository, IDisposable
    {
        #region <<-Construction->>
        /// <summary>
        /// Supplies the active event id, tournament type, alliance count, alliance selection type
        /// and team number lookups. Nearly every query reads these values when it runs, so results
        /// follow whichever event is active at that moment.
        /// </summary>
        protected ISystemBaseRepository systemRepository;
        /// <summary>
        /// Invoked once per operation to create a new event database context. Each caller disposes
        /// the context it receives, so change tracking never carries over from one call to the
        /// next.
        /// </summary>
        protected Func<IFRCDbEventContext> eventContextFactory;
        /// <summary>
        /// Creates system database contexts. Here it is used only to load Team rows whose ids come
        /// from the event database.
        /// </summary>
        protected Func<IFRCDbSystemContext> systemContextFactory;
        protected ILogger logger;
        /// <summary>
        /// The only field that Dispose releases. It is set to null afterwards, so the repository
        /// ends this scope exactly once.
        /// </summary>
        protected ILifetimeScope scope;

        /// <summary>
        /// Stores the injected collaborators without checking them. A null argument only surfaces
        /// when a method first uses that collaborator.
        /// </summary>
        public EventBaseRepository(ISystemBaseRepository systemRepositoryParam, Func<IFRCDbSystemContext> systemContextFactoryParam, Func<IFRCDbEventContext> eventContextFactoryParam, ILifetimeScope scopeParam, ILogger<EventBaseRepository> loggerParam)
        {
            this.systemRepository = systemRepositoryParam;
            this.systemContextFactory = systemContextFactoryParam;
            this.eventContextFactory = eventContextFactoryParam;
            this.logger = loggerParam;
            this.scope = scopeParam;
        }
        #endregion

        #region <<-Settings Event Db Status->>
        /// <summary>
        /// Get bool that indicates the existence of the db so we don't have to endlessly catch the new event check
        /// db connection error.
        /// </summary>
        public bool CurrentlyActiveEventDbExists
        {
            /* With CurrentlyActiveEvent true, go through regular Database.Exists logic and returning its result.
             * Otherwise, only return false. */
            get
            {
                bool exists = false;
                if (this.systemRepository.CurrentlyActiveEvent)
                {
                    using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
                    {
                        // Exists asks the relational provider whether the database itself is
                        // present. A missing database therefore gives false rather than the error
                        // a table query would raise. The context is disposed as soon as the check
                        // returns.
                        exists = eventContext.Database.GetService<IRelationalDatabaseCreator>().Exists();
                    }
                }
                return exists;
            }
        }

        /// <summary>
        /// Gets the tournament level and match number of the game that is currently active.
        /// i.e.: Qual 5 would return 2 and 5.
        /// </summary>
        /// <returns></returns>
        public Tuple<TournamentLevel, int, int> GetCurrentMatchAndPlayNumber(FieldTypes fieldTypeParam)
        {
            // Stays null unless a match is found. Callers get null both when no match on this
            // field has been pre-started and when any step below fails.
            Tuple<TournamentLevel, int, int> tuple = null;

            try
            {
                // The outer catch covers failures while creating the context, and the inner one
                // covers the query itself. Both only log at debug level and fall through to return
                // null.
                using (var dbContext = this.eventContextFactory.Invoke())
                {
                    try
                    {
                        // The most recent pre-start on the given field decides which match is
                        // current. Matches that were never pre-started are skipped, and the latest
                        // FinalPreStartTime wins. Include loads ScheduleDetail so its level and
                        // number can be read after the query returns.
                        var match =
                            dbContext
                            .Matches.Include(s => s.ScheduleDetail)
                            .Where(m => m.FieldType == fieldTypeParam && m.FinalPreStartTime != null)
                            .OrderByDescending(m => m.FinalPreStartTime)
                            .FirstOrDefault();

                        if (match != null)
                        {
                            // tuple.Item1 is TournamentLevel.
                            tuple = new Tuple<TournamentLevel, int, int>(match.ScheduleDetail.TournamentLevel, match.ScheduleDetail.MatchNumber, match.PlayNumber);
                        }
                    }
                    catch (Exception ex)
                    {
                        //Event does not exist. Not an error. Just return null.
                        this.logger.LogDebug(ex, "Error GetCurrentMatchAndPlayNumber");
                    }
                }
            }
            catch (Exception ex)
            {
                this.logger.LogDebug(ex, "Error no active event");
            }

            return tuple;
        }
        #endregion

        #region <<-Teams/Participants->>
        /// <summary>
        /// Get teams that attend an event by either all teams or active teams only.
        /// </summary>
        /// <param name="isActiveOnly"></param>
        /// <returns></returns>
        public List<ParticipantView> GetEventParticipants(Guid RALVIDOREventId, bool isActiveOnly)
        {
            List<ParticipantView> participants = new List<ParticipantView>();
            //The op against ParticipantsView will also call the same func
            //However, detecting the underlaying exception of certain kind will not be possible
            //Hence cannot retry against new event anymore

            using (var dbContext = this.eventContextFactory.Invoke())
            {
                // Filters on the event id argument, not on the active event. With isActiveOnly,
                // participants whose IsActive is false or unset are left out; otherwise every
                // participant of that event is returned. An event with no participants gives an
                // empty list.
                participants = isActiveOnly == true ? dbContext.ParticipantsView.Where(ep => ep.RALVIDOREventId == RALVIDOREventId && ep.IsActive == true).ToList() : dbContext.ParticipantsView.Where(ep => ep.RALVIDOREventId == RALVIDOREventId).ToList();
            }

            return participants;
        }
        public bool VerifyAllCompetingTeamsHaveWpaKeys()
        {
            // Counts the active participants of the active event that have no key. The method
            // returns true only when that count is zero, which includes an event with no active
            // participants at all.
            int activeTeamsWithoutKeys = 0;
            using (var dbContext = this.eventContextFactory.Invoke())
            {
                activeTeamsWithoutKeys =
                    dbContext
                    .EventParticipants
                    .Where(ep => ep.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId && ep.IsActive == true)
                    .Where(ep => ep.WPAKey == null)
                    .Count();
            }
            return activeTeamsWithoutKeys > 0 ? false : true;
        }
        /// <summary>
        /// Used only for CSV Export.
        /// </summary>
        /// <returns></returns>
        public List<WPAKeyExport> GetAllWPAKeys()
        {
            // Produces one export row per participant of the active event, whether active or not.
            // Each row costs a separate team number lookup through the system repository. Value
            // requires that lookup to return a number, and a null would throw
            // InvalidOperationException.
            List<WPAKeyExport> wpaKeyExports = new List<WPAKeyExport>();
            using (IFRCDbEventContext eventDbContext = this.eventContextFactory.Invoke())
            {
                //Don't need to filter WPA keys as the event participants will be filtered.
                foreach (EventParticipant participant in
                    eventDbContext.EventParticipants.Where(x => x.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId))
                {
                    wpaKeyExports.Add(
                        new WPAKeyExport
                        {
                            TeamNumber = this.systemRepository.GetTeamNumber(participant.RALVIDORTeamId).Value,
                            WPAKey = participant.WPAKey
                        }
                    );
                }
            }
            return wpaKeyExports;
        }
        /// <summary>
        /// ONLY used for WLT. Layout does not keep TeamNumbers in ParticipantView. There is NO search on this func.
        /// </summary>
        /// <returns></returns>
        public List<int> GetAllTeamNumbers()
        {
            // Returns the team numbers of all participants of the active event, active or not, in
            // ascending order. They are read from ParticipantsView because that view carries the
            // number. The list is empty, not null, when the event has no participants.
            List<int> returnList = null;

            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                returnList = eventContext.ParticipantsView.Where(x => x.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId).OrderBy(x => x.TeamNumber).Select(x => x.TeamNumber).ToList();
            }

            return returnList;
        }
        /// <summary>
        /// Checks for the existence of any playable schedule. Returns true if one exists. False otherwise.
        /// There has to be at least one team in the upper left spot (Red 1).
        /// </summary>
        /// <param name="tourneyLevel"></param>
        /// <returns></returns>
        public bool TournamentLevelHasPlayableSchedule(TournamentLevel tourneyLevel)
        {
            bool hasSchedule = false;

            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                // Looks for the team in the red station 1 slot of match 1 of this level in the
                // active event. SingleOrDefault gives null when no such station row exists or its
                // team id is unset, and it throws if more than one row matches.
                var scheduleTeam =
                    eventContext
                        .Stations.Join(eventContext.ScheduleDetails, ss => ss.RALVIDORScheduleDetailId, sd => sd.RALVIDORScheduleDetailId, (ss, sd) => new { ss, sd })
                        .Where(h => h.sd.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId)
                        .Where(h => h.sd.TournamentLevel == tourneyLevel)
                        .Where(h => h.sd.MatchNumber == 1)
                        .Where(h => h.ss.Alliance == AllianceType.Red)
                        .Where(h => h.ss.Station == StationType.Station1)
                        .Select(h => h.ss.RALVIDORTeamId)
                        .SingleOrDefault();

                if (scheduleTeam is null == false)
                {
                    hasSchedule = true;
                }
                else
                {
                    // Without a team in that slot, the level still counts as having a schedule if
                    // any of its details already has a match recorded. CountOfMatchesPlayed opens
                    // its own context while this one is still open.
                    hasSchedule = this.CountOfMatchesPlayed(tourneyLevel) > 0 ? true : false;
                }
            }

            return hasSchedule;
        }
        #endregion

        #region <<-Schedule Parameters->>
        /// <summary>
        /// Inserts a schedule parameter row for the level in the active event, using defaults
        /// chosen by level and tournament type, and returns the new row's id. Each call inserts a
        /// fresh row.
        /// </summary>
        public Guid MakeRALVIDORScheduleParameterId(TournamentLevel tourneyLevel)
        {
            TournamentType tType = this.systemRepository.CurrentlyActiveTournamentType;

            // These defaults apply to every level not handled below, such as Playoff: zero matches
            // per team and a cycle time of 7.
            var matchesPerTeam = 0;
            var cycleTime = 7;
            if (tourneyLevel == TournamentLevel.Qualification)
            {
                // Qualification gets 12 matches per team for the four listed tournament types and
                // 10 for any other. Its cycle time stays at the default of 7.
                if (tType == TournamentType.FTCInDistrictNonchampionship2Team || tType == TournamentType.FTCInDistrictChampionship2Team || tType == TournamentType.FTCInSeriesFinals2FieldAlliance || tType == TournamentType.FTCInSeriesFinals3FieldAlliance)
                {
                    matchesPerTeam = 12;
                }
                else
                {
                    matchesPerTeam = 10;
                }
            }
            else if ((int)tourneyLevel == (int)TournamentLevel.Practice)
            {
                // Practice uses a cycle time of 10 and 3 matches per team. The int casts compare
                // the underlying enum values.
                cycleTime = 10;
                matchesPerTeam = 3;
            }

            // The id is generated here rather than by the database. That way it is known before
            // saving and can be returned once SaveChanges succeeds.
            Guid GUID = Guid.NewGuid();

            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                DbSet<ScheduleParameter> scheduleParameters = eventContext.ScheduleParameters;

                scheduleParameters.Add(new ScheduleParameter
                {
                    RALVIDORScheduleParameterId = GUID,
                    RALVIDOREventId = this.systemRepository.CurrentlyActiveRALVIDOREventId,
                    TournamentLevel = tourneyLevel,
                    CycleTime = cycleTime,
                    MatchesPerTeam = matchesPerTeam
                });
                // If saving fails, the exception propagates to the caller and the generated id is
                // never returned.
                eventContext.SaveChanges();
            }

            return GUID;
        }
        public Guid? GetRALVIDORScheduleParameterId(TournamentLevel tourneyLevel)
        {
            Guid? guid;

            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                // Takes the first parameter row for the active event and level. FirstOrDefault
                // over a non-nullable Guid yields Guid.Empty when there is no row, and the return
                // statement maps that to null.
                guid =
                    eventContext
                        .ScheduleParameters
                        .Where(sp => sp.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId)
                        .Where(sp => sp.TournamentLevel == tourneyLevel)
                        .Select(sp => sp.RALVIDORScheduleParameterId)
                        .FirstOrDefault()
                        ;
            }

            return default(Guid) == guid ?
                (Guid?)null :
                guid;
        }
        #endregion

        #region <<-Score Keeper/Schedule Maker/Event Wizard Check Interface Implementations->>
        /// <summary>
        /// Counts the schedule details of the level that have at least one match row, so a replayed
        /// match still counts once. Example: three details, where one has plays 1 and 2 and another
        /// has play 1, give 2.
        /// </summary>
        public int CountOfMatchesPlayed(TournamentLevel levelParam)
        {
            return this.MatchRecordsCount(this.systemRepository.CurrentlyActiveRALVIDOREventId, levelParam);
        }
        public LevelStatus GetTournamentLevelStatus(TournamentLevel levelParam)
        {
            LevelStatus status = LevelStatus.NoCurrentlySelectedEvent;

            //Not being on the current event is covered by initialization in Event Wizard.
            //Event Wizard should never have an issue running on a different event than the active.
            status = LevelStatus.NotScheduled;

            // Status steps up in order: NotScheduled, then NotStarted once any detail
            // exists, then InProgress once any detail has a match, then Completed. Example:
            // 60 details with 60 played gives Completed for a non-playoff level, while 60 with
            // 59 played stays InProgress.
            var scheduleCount = this.ScheduleRecordsCount(this.systemRepository.CurrentlyActiveRALVIDOREventId, levelParam);
            if (scheduleCount > 0)
            {
                status = LevelStatus.NotStarted;
                var matchesCount = this.MatchRecordsCount(this.systemRepository.CurrentlyActiveRALVIDOREventId, levelParam);
                if (matchesCount > 0)
                {
                    status = LevelStatus.InProgress;
                    if (levelParam == TournamentLevel.Playoff)
                    {
                        // For playoffs, completion depends on sublevel statuses and the alliance
                        // count, not on the detail and match totals. Each condition is bypassed
                        // when the playoff size makes it not apply. With eight alliances the
                        // octofinal check is skipped, quarterfinals must be complete, and then
                        // semifinals and finals must both be complete. With four alliances only
                        // semifinals and finals are checked.
                        var playoffSize = this.systemRepository.CurrentlyActiveNumberOfAlliances;

                        if (this.GetPlayoffSublevelStatus(PlayoffSublevel.OctoFinal) == LevelStatus.Completed || playoffSize != PlayoffSizeTypes.SixteenAlliance)
                        {
                            if (this.GetPlayoffSublevelStatus(PlayoffSublevel.QuarterFinal) == LevelStatus.Completed || playoffSize != PlayoffSizeTypes.EightAlliance)
                            {
                                if (this.GetPlayoffSublevelStatus(PlayoffSublevel.SemiFinal) == LevelStatus.Completed && this.GetPlayoffSublevelStatus(PlayoffSublevel.Final) == LevelStatus.Completed)
                                {
                                    status = LevelStatus.Completed;
                                }
                            }
                        }
                    }
                    else if (scheduleCount == matchesCount)
                    {
                        status = LevelStatus.Completed;
                    }
                }
            }

            return status;
        }
        /// <summary>
        /// For use in the Time Clock build up process, this just gives the current playoff sublevel for the current size.
        /// </summary>
        /// <returns></returns>
        public PlayoffSublevel GetPlayoffCurrentSublevel()
        {
            //Use the playoff size to jump to the sublevel location based on the current details.
            //Based on whether or not the status of the current is complete, pass to the next.
            PlayoffSublevel currentSublevel = PlayoffSublevel.OctoFinal;

            // Each sublevel status costs a separate set of database queries through
            // GetPlayoffSublevelStatus. Only the sublevels that this playoff size uses are
            // queried.
            PlayoffSizeTypes playoffSize = this.systemRepository.CurrentlyActiveNumberOfAlliances;
            LevelStatus s1 = LevelStatus.NotScheduled, s2 = LevelStatus.NotScheduled, s3 = LevelStatus.NotScheduled, s4 = LevelStatus.NotScheduled;
            // A sublevel only becomes current when the one before it is complete and its own
            // status is not NotStarted, so NotScheduled still lets the pointer move on.
            // Example with eight alliances: quarterfinals complete and semifinals in progress gives
            // SemiFinal.
            switch (playoffSize)
            {
                // Sixteen alliances start at octofinals and can advance through every sublevel.
                // Example: octofinals complete with quarterfinals NotStarted keeps OctoFinal,
                // because the next sublevel must not be NotStarted to become current.
                case PlayoffSizeTypes.SixteenAlliance:
                    {
                        s1 = this.GetPlayoffSublevelStatus(PlayoffSublevel.OctoFinal);
                        s2 = this.GetPlayoffSublevelStatus(PlayoffSublevel.QuarterFinal);
                        if (s1 == LevelStatus.Completed && s2 != LevelStatus.NotStarted)
                        {
                            currentSublevel = PlayoffSublevel.QuarterFinal;
                            s3 = this.GetPlayoffSublevelStatus(PlayoffSublevel.SemiFinal);
                            if (s2 == LevelStatus.Completed && s3 != LevelStatus.NotStarted)
                            {
                                currentSublevel = PlayoffSublevel.SemiFinal;
                                s4 = this.GetPlayoffSublevelStatus(PlayoffSublevel.Final);
                                if (s3 == LevelStatus.Completed && s4 != LevelStatus.NotStarted)
                                {
                                    currentSublevel = PlayoffSublevel.Final;
                                }
                            }
                        }
                        break;
                    }
                // Eight alliances skip octofinals and start at quarterfinals. The quarterfinal and
                // semifinal statuses are always read; the final is read only if the pointer
                // reaches semifinals.
                case PlayoffSizeTypes.EightAlliance:
                    {
                        currentSublevel = PlayoffSublevel.QuarterFinal;
                        s2 = this.GetPlayoffSublevelStatus(PlayoffSublevel.QuarterFinal);
                        s3 = this.GetPlayoffSublevelStatus(PlayoffSublevel.SemiFinal);
                        if (s2 == LevelStatus.Completed && s3 != LevelStatus.NotStarted)
                        {
                            currentSublevel = PlayoffSublevel.SemiFinal;
                            s4 = this.GetPlayoffSublevelStatus(PlayoffSublevel.Final);
                            if (s3 == LevelStatus.Completed && s4 != LevelStatus.NotStarted)
                            {
                                currentSublevel = PlayoffSublevel.Final;
                            }
                        }
                        break;
                    }
                // Four and six alliances start at semifinals, and only the final can follow.
                case PlayoffSizeTypes.FourAlliance:
                case PlayoffSizeTypes.SixAlliance:
                    {
                        currentSublevel = PlayoffSublevel.SemiFinal;
                        s3 = this.GetPlayoffSublevelStatus(PlayoffSublevel.SemiFinal);
                        s4 = this.GetPlayoffSublevelStatus(PlayoffSublevel.Final);

                        if (s3 == LevelStatus.Completed && s4 != LevelStatus.NotStarted)
                        {
                            currentSublevel = PlayoffSublevel.Final;
                        }
                        break;
                    }
                // Two alliances play only the final, so no status is queried.
                case PlayoffSizeTypes.TwoAlliance:
                    {
                        currentSublevel = PlayoffSublevel.Final;
                        break;
                    }
                // Any other size keeps the starting value OctoFinal.
                default:
                    {
                        break;
                    }
            }

            return currentSublevel;
        }
        #endregion

        #region <<-Schedule Maker->>
        /// <summary>
        /// ONLY Used by LevelStatus (Exposed on ScheduleMaker and other apps)
        /// Any wrongly spelled Enums WILL be handled, starting from right to left, doing its best
        /// to know where things stand and return an appropriately approximate response.
        /// In other words, fixing them gets rid of this random behavior.
        /// </summary>
        /// <param name="levelParam"></param>
        /// <returns></returns>
        private int ScheduleRecordsCount(Guid eventIdParam, TournamentLevel levelParam)
        {
            // Counts every schedule detail of the level for the given event, whether or not it has
            // teams or matches.
            int count = 0;

            using (IFRCDbEventContext eventDbContext = this.eventContextFactory.Invoke())
            {
                //Playoff specified range was causing an issue. Use the older method.
                count =
                    eventDbContext
                        .ScheduleDetails.Where(sd => sd.RALVIDOREventId == eventIdParam && sd.TournamentLevel == levelParam)
                        .Count();
            }

            return count;
        }
        /// <summary>
        /// ONLY Used by LevelStatus (Exposed on ScheduleMaker and other apps)
        /// Any wrongly spelled Enums WILL be handled, starting from right to left, doing its best
        /// to know where things stand and return an appropriately approximate response.
        /// In other words, fixing them gets rid of this random behavior.
        /// </summary>
        /// <param name="levelParam"></param>
        /// <returns></returns>
        private int MatchRecordsCount(Guid eventIdParam, TournamentLevel levelParam)
        {
            // Counts the details of the level that have at least one match row. How many plays a
            // detail has does not change its weight.
            int count = 0;

            using (IFRCDbEventContext eventDbContext = this.eventContextFactory.Invoke())
            {
                //Playoff specified range was causing an issue. Use the older method.
                count =
                    eventDbContext
                        .ScheduleDetails.Include(sd => sd.Matches)
                        .Where(sd => sd.RALVIDOREventId == eventIdParam && sd.TournamentLevel == levelParam && sd.Matches.Count > 0)
                        .Count();
            }

            return count;
        }
        public LevelStatus GetPlayoffSublevelStatus(PlayoffSublevel levelParam)
        {
            LevelStatus status = LevelStatus.NotScheduled;

            Guid eventId = this.systemRepository.CurrentlyActiveRALVIDOREventId;
            // With no active event (empty id), or a sublevel that the current alliance count does
            // not play, the result is NotScheduled and nothing is queried.
            if (eventId == default(Guid) || (this.systemRepository.CurrentlyActiveNumberOfAlliances == PlayoffSizeTypes.EightAlliance && levelParam == PlayoffSublevel.OctoFinal)
                || (this.systemRepository.CurrentlyActiveNumberOfAlliances == PlayoffSizeTypes.FourAlliance && (levelParam == PlayoffSublevel.OctoFinal  || levelParam == PlayoffSublevel.QuarterFinal)))
            {
                return status;
            }

            // Both counts use the match number range for this sublevel and the current alliance
            // count. Example: four fully populated details, three of them counted by the match
            // count, give InProgress, and four of four give Completed. The schedule count only
            // includes details with six assigned teams, so a sublevel whose details are still
            // waiting for alliances stays NotScheduled.
            var scheduleCount = this.PlayoffScheduleRecordsCount(this.systemRepository.CurrentlyActiveRALVIDOREventId, levelParam);
            if (scheduleCount > 0)
            {
                status = LevelStatus.NotStarted;
                var matchesCount = this.PlayoffMatchRecordsCount(this.systemRepository.CurrentlyActiveRALVIDOREventId, levelParam);
                if (matchesCount > 0)
                {
                    status = LevelStatus.InProgress;
                    if (scheduleCount == matchesCount)
                    {
                        status = LevelStatus.Completed;
                    }
                }
            }
            return status;
        }
        private int PlayoffScheduleRecordsCount(Guid eventIdParam, PlayoffSublevel levelParam)
        {
            int count = 0;

            // The inclusive first and last playoff match numbers for the sublevel come from the
            // shared static helper, based on the current alliance count.
            var inclusiveMatchRange = RALVIDORStaticValues.WLTGame_GetInclusiveMatchRangeForSublevel(this.systemRepository.CurrentlyActiveNumberOfAlliances, levelParam);
            ScheduleDetail[] scheduleDetails = null;
            using (IFRCDbEventContext eventDbContext = this.eventContextFactory.Invoke())
            {
                // Stations are included and the details are loaded into memory, so the team count
                // per detail can still be checked after the context is disposed.
                scheduleDetails =
                    eventDbContext
                        .ScheduleDetails.Include(sd => sd.Stations)
                        .Where(sd => sd.RALVIDOREventId == eventIdParam && sd.TournamentLevel == TournamentLevel.Playoff && sd.MatchNumber >= inclusiveMatchRange.Item1 && sd.MatchNumber <= inclusiveMatchRange.Item2)
                        .ToArray();
            }

            foreach (var detail in scheduleDetails)
            {
                // Only details with exactly six stations holding a team count as scheduled. A
                // detail with five assigned teams, or with none, is ignored.
                if (detail.Stations.Count(st => st.RALVIDORTeamId.HasValue) == 6)
                {
                    count++;
                }
            }

            return count;
        }
        private int PlayoffMatchRecordsCount(Guid eventIdParam, PlayoffSublevel levelParam)
        {
            int count = 0;

            var inclusiveMatchRange = RALVIDORStaticValues.WLTGame_GetInclusiveMatchRangeForSublevel(this.systemRepository.CurrentlyActiveNumberOfAlliances, levelParam);
            using (IFRCDbEventContext eventDbContext = this.eventContextFactory.Invoke())
            {
                foreach (var detail in
                    eventDbContext
                        .ScheduleDetails.Include(sd => sd.Matches)
                        .Where(sd => sd.RALVIDOREventId == eventIdParam && sd.TournamentLevel == TournamentLevel.Playoff && sd.MatchNumber >= inclusiveMatchRange.Item1 && sd.MatchNumber <= inclusiveMatchRange.Item2))
                {
                    // A detail without a start time is counted here whether or not it has any
                    // matches.
                    if (!detail.StartTime.HasValue)
                    {
                        //Definitely no schedule.
                        count++;
                    }
                    else if (detail.Matches.Count > 0 && detail.Matches.OrderByDescending(x => x.PlayNumber).First().ScoreKeeperCommitTime.HasValue)
                    {
                        // Reached when the detail has a start time and its highest-numbered play
                        // carries a score keeper commit time. The latest play alone decides: if
                        // play 1 is committed but replay 2 is not, the detail is not counted.
                        count++;
                    }
                }
            }

            return count;
        }
        #endregion

        #region <<-Misc->>
        public List<ScheduleViewEventWizard> ViewSchedule(TournamentLevel tourneyLevel)
        {
            // Loads four sets in one context and then builds rows in memory. There is one row per
            // schedule detail of the level in match number order, then one row per break, and the
            // whole list is finally sorted by start time.
            List<ScheduleViewEventWizard> returnView = new List<ScheduleViewEventWizard>();

            // Intialize so the compiler is fine with this. Schedule Breaks are optional.
            List<ScheduleParameterBreak> scheduleBreaks = new List<ScheduleParameterBreak>();
            List<ScheduleStation> scheduleStations = new List<ScheduleStation>();
            List<ScheduleDetail> scheduleDetails = new List<ScheduleDetail>();
            List<ParticipantView> teams = new List<ParticipantView>();
            int matchNumber = 0;

            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                // Breaks belong to the level's schedule parameter row. The id is nullable and its
                // Value is read inside the query, so the level needs a parameter row before this
                // method is called.
                var cycleStationId = this.GetRALVIDORScheduleParameterId(tourneyLevel);

                // Breaks are reached through their parameter day and ordered by the match number
                // they follow.
                scheduleBreaks =
                    eventContext
                    .ScheduleParameterBreaks.Join(eventContext.ScheduleParameterDays, spb => spb.RALVIDORScheduleParameterDayId, spd => spd.RALVIDORScheduleParameterDayId, (spb, spd) => new { spb, spd })
                    .Where(h => h.spd.RALVIDORScheduleParameterId == cycleStationId.Value)
                    .OrderBy(h => h.spb.AfterMatchNumber)
                    .Select(h => h.spb)
                    .ToList();

                scheduleStations =
                    eventContext
                        .Stations.Join(eventContext.ScheduleDetails, ss => ss.RALVIDORScheduleDetailId, sd => sd.RALVIDORScheduleDetailId, (ss, sd) => new { ss, sd })
                        .Where(h => h.sd.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId)
                        .Where(h => h.sd.TournamentLevel == tourneyLevel)
                        .Select(h => h.ss)
                        .ToList();

                scheduleDetails =
                    eventContext
                        .ScheduleDetails.Where(sd => sd.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId)
                        .Where(sd => sd.TournamentLevel == tourneyLevel)
                        .OrderBy(sd => sd.MatchNumber)
                        .ToList();

                // Teams are filtered only on IsActive. Each row then picks its teams by matching
                // their ids against the station team ids of that detail.
                teams =
                    eventContext
                        .ParticipantsView.Where(x => x.IsActive.HasValue && x.IsActive == true)
                        .ToList();
            }

            foreach (ScheduleDetail scheduleDetail in scheduleDetails)
            {
                // Stations for one detail are taken from the list loaded earlier, so no query runs
                // inside the loop.
                var stationList =
                    scheduleStations.Where(ss => ss.RALVIDORScheduleDetailId == scheduleDetail.RALVIDORScheduleDetailId).ToList();

                // A slot with no station row, or one with no team, gives a null id here. The team
                // number lookup below then finds no team and yields the default number 0.
                var red1guid = stationList.Where(ss => ss.Alliance == AllianceType.Red).Where(ss => ss.Station == StationType.Station1).Select(ss => ss.RALVIDORTeamId).FirstOrDefault();
                var red2guid = stationList.Where(ss => ss.Alliance == AllianceType.Red).Where(ss => ss.Station == StationType.Station2).Select(ss => ss.RALVIDORTeamId).FirstOrDefault();
                var red3guid = stationList.Where(ss => ss.Alliance == AllianceType.Red).Where(ss => ss.Station == StationType.Station3).Select(ss => ss.RALVIDORTeamId).FirstOrDefault();
                var blue1guid = stationList.Where(ss => ss.Alliance == AllianceType.Blue).Where(ss => ss.Station == StationType.Station1).Select(ss => ss.RALVIDORTeamId).FirstOrDefault();
                var blue2guid = stationList.Where(ss => ss.Alliance == AllianceType.Blue).Where(ss => ss.Station == StationType.Station2).Select(ss => ss.RALVIDORTeamId).FirstOrDefault();
                var blue3guid = stationList.Where(ss => ss.Alliance == AllianceType.Blue).Where(ss => ss.Station == StationType.Station3).Select(ss => ss.RALVIDORTeamId).FirstOrDefault();

                // matchNumber is shared with the break loop below. After this loop it holds the
                // number of the last detail.
                matchNumber = scheduleDetail.MatchNumber;
                returnView.Add(
                    new ScheduleViewEventWizard
                    {
                        // From ScheduleDetail
                        Description = scheduleDetail.Description,
                        IsBreak = false,
                        StartTime = scheduleDetail.StartTime,
                        MatchNumber = matchNumber,

                        // From ScheduleStations
                        Red1IsSurrogate = stationList.Where(ss => ss.Alliance == AllianceType.Red).Where(ss => ss.Station == StationType.Station1).Select(ss => ss.IsSurrogate).FirstOrDefault(),
                        Red2IsSurrogate = stationList.Where(ss => ss.Alliance == AllianceType.Red).Where(ss => ss.Station == StationType.Station2).Select(ss => ss.IsSurrogate).FirstOrDefault(),
                        Red3IsSurrogate = stationList.Where(ss => ss.Alliance == AllianceType.Red).Where(ss => ss.Station == StationType.Station3).Select(ss => ss.IsSurrogate).FirstOrDefault(),
                        Blue1IsSurrogate = stationList.Where(ss => ss.Alliance == AllianceType.Blue).Where(ss => ss.Station == StationType.Station1).Select(ss => ss.IsSurrogate).FirstOrDefault(),
                        Blue2IsSurrogate = stationList.Where(ss => ss.Alliance == AllianceType.Blue).Where(ss => ss.Station == StationType.Station2).Select(ss => ss.IsSurrogate).FirstOrDefault(),
                        Blue3IsSurrogate = stationList.Where(ss => ss.Alliance == AllianceType.Blue).Where(ss => ss.Station == StationType.Station3).Select(ss => ss.IsSurrogate).FirstOrDefault(),

                        // From Team (Globals stored with EventParticipant).
                        Red1TeamNumber = teams.Where(t => t.RALVIDORTeamId == red1guid).Select(t => t.TeamNumber).FirstOrDefault(),
                        Red2TeamNumber = teams.Where(t => t.RALVIDORTeamId == red2guid).Select(t => t.TeamNumber).FirstOrDefault(),
                        Red3TeamNumber = teams.Where(t => t.RALVIDORTeamId == red3guid).Select(t => t.TeamNumber).FirstOrDefault(),
                        Blue1TeamNumber = teams.Where(t => t.RALVIDORTeamId == blue1guid).Select(t => t.TeamNumber).FirstOrDefault(),
                        Blue2TeamNumber = teams.Where(t => t.RALVIDORTeamId == blue2guid).Select(t => t.TeamNumber).FirstOrDefault(),
                        Blue3TeamNumber = teams.Where(t => t.RALVIDORTeamId == blue3guid).Select(t => t.TeamNumber).FirstOrDefault()
                    });
            }

            //Merge the ScheduleBreak into its ScheduleDetail. Mark with IsBreak = true.
            foreach (ScheduleParameterBreak scheduledBreak in scheduleBreaks)
            {
                var startTime = DateTime.Now;
                // Single throws when no detail, or more than one, has the break's match number,
                // and Value throws when that detail has no start time. The empty catch then leaves
                // the current time as the start, and matchNumber keeps the value from the previous
                // row.
                try
                {
                    var matchDetail = scheduleDetails.Where(sd => sd.MatchNumber == scheduledBreak.AfterMatchNumber).Single();
                    startTime = matchDetail.StartTime.Value;
                    matchNumber = matchDetail.MatchNumber;
                }
                catch
                {
                }

                // Each break is placed one minute after the start of the match it follows. Sorting
                // by start time then puts it directly after that match, as long as the next match
                // starts more than a minute later. Example: a break after match 12, which starts
                // at 10:00, gets 10:01 and LastMatchNumber 12.
                var afterMatchStart = startTime.AddMinutes(1);
                returnView.Add(new ScheduleViewEventWizard
                {
                    Description = scheduledBreak.Description,
                    LastMatchNumber = matchNumber,
                    IsBreak = true,
                    StartTime = afterMatchStart
                });
            }
            // Null start times sort before any real time, so detail rows without a start time come
            // first.
            returnView = returnView.OrderBy(x => x.StartTime).ToList();

            //Nullify the time on schedule breaks for sorting purposes at the top.
            foreach (ScheduleViewEventWizard scheduleViewEvent in returnView)
            {
                if (scheduleViewEvent.IsBreak == true)
                {
                    scheduleViewEvent.StartTime = null;
                }
            }

            return returnView;
        }
        public Guid?[] GetScheduleStationRALVIDORTeamIds(Guid scheduleDetailParam)
        {
            Guid?[] teams = null;
            // Returns the team ids of all station rows of the detail, with null entries for
            // stations that have no team. No ordering is applied, so the entries come back in
            // database order. The result is null if the query failed and an empty array if the
            // detail has no stations.
            try
            {
                using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
                {
                    teams =
                        eventContext
                        .Stations.Where(s => s.RALVIDORScheduleDetailId == scheduleDetailParam)
                        .Select(c => c.RALVIDORTeamId)
                        .ToArray();
                }
            }
            catch (Exception x)
            {
                this.logger.LogError("Error on GetScheduleStationRALVIDORTeamIds", x);
            }
            return teams;
        }
        #endregion

        #region <<-Alliance Selection Wizard->>
        public void InsertAlliances(List<Alliance> alliancesToInsert)
        {
            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                // All given alliance rows are added and saved in one SaveChanges. The returned
                // count of written rows is discarded.
                eventContext.Alliances.AddRange(alliancesToInsert);
                _ = eventContext.SaveChanges();
            }
        }
        public List<AllianceSelectionEventWizard> GetAllAlliances()
        {
            // Read once. It decides which participant role fills the fourth slot of each alliance.
            AllianceSelectionType allianceSelectionType = this.systemRepository.CurrentlyActiveAllianceSelectionType;

            List<AllianceSelectionEventWizard> allianceSelections = new List<AllianceSelectionEventWizard>();

            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                //---all finished alliance selections and Team places become Guids to reduce the amount of mass team searches in loops.
                var targetCaptainRALVIDORTeamId = default(Guid);
                var targetRound1RALVIDORTeamId = default(Guid);
                var targetRound2RALVIDORTeamId = default(Guid);
                var targetRound3RALVIDORTeamId = default(Guid);

                // Both team lists are loaded once before the loop, inactive teams included. The
                // participant list keeps only those with both an alliance number and a role, so
                // every lookup in the loop runs in memory. Each helper opens its own context while
                // this one is still open.
                List<Team> teams = this.GetAllTeamsFromEventAsTeamType(isActiveOnly: false);
                List<EventParticipant> eventParticipants = this.GetAllTeamsFromEventAsParticipantType(isActiveOnly: false, isOnAllianceOnly: true);
                List<Alliance> alliances =
                    eventContext
                        .Alliances.Where(a => a.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId)
                        .ToList();

                foreach (Alliance alliance in alliances)
                {
                    // Holds the team number of the team that a backup replaced; 0 means no
                    // replacement. It is reset for every alliance.
                    int targetRound0TeamNumber = 0;

                    // Each role is resolved first to a team id and then to a team number. An
                    // unfilled role gives Guid.Empty and then 0. SingleOrDefault throws if two
                    // participants of the same alliance hold the same role.
                    targetCaptainRALVIDORTeamId =
                        eventParticipants
                            .Where(ep => ep.AllianceNumber == alliance.AllianceNumber && ep.AllianceParticipantType == AllianceParticipantType.Captain)
                            .Select(ep => ep.RALVIDORTeamId)
                            .SingleOrDefault();
                    var targetCaptainTeamNumber =
                        teams
                            .Where(t => t.RALVIDORTeamId == targetCaptainRALVIDORTeamId)
                            .Select(t => t.TeamNumber)
                            .SingleOrDefault();

                    targetRound1RALVIDORTeamId =
                        eventParticipants
                            .Where(ep => ep.AllianceNumber == alliance.AllianceNumber && ep.AllianceParticipantType == AllianceParticipantType.Round1)
                            .Select(ep => ep.RALVIDORTeamId)
                            .SingleOrDefault();
                    var targetRound1TeamNumber =
                        teams
                            .Where(t => t.RALVIDORTeamId == targetRound1RALVIDORTeamId)
                            .Select(t => t.TeamNumber)
                            .SingleOrDefault();

                    targetRound2RALVIDORTeamId =
                        eventParticipants
                            .Where(ep => ep.AllianceNumber == alliance.AllianceNumber && ep.AllianceParticipantType == AllianceParticipantType.Round2)
                            .Select(ep => ep.RALVIDORTeamId)
                            .SingleOrDefault();
                    var targetRound2TeamNumber =
                        teams
                            .Where(t => t.RALVIDORTeamId == targetRound2RALVIDORTeamId)
                            .Select(t => t.TeamNumber)
                            .SingleOrDefault();

                    // The fourth slot holds the Round3 pick for four-team alliances, or the backup
                    // for three-team alliances with backups. For any other selection type it is
                    // never assigned and stays Guid.Empty, so the Round3 fields come out empty.
                    if (allianceSelectionType == AllianceSelectionType.FourTeam)
                    {
                        targetRound3RALVIDORTeamId =
                            eventParticipants
                                .Where(ep => ep.AllianceNumber == alliance.AllianceNumber && ep.AllianceParticipantType == AllianceParticipantType.Round3)
                                .Select(ep => ep.RALVIDORTeamId)
                                .SingleOrDefault();
                    }
                    else if (allianceSelectionType == AllianceSelectionType.ThreeTeamWithBackups)
                    {
                        targetRound3RALVIDORTeamId =
                            eventParticipants
                                .Where(ep => ep.AllianceNumber == alliance.AllianceNumber && ep.AllianceParticipantType == AllianceParticipantType.Backup)
                                .Select(ep => ep.RALVIDORTeamId)
                                .SingleOrDefault();

                        //Get the BackupReplacedTeamId.
                        Guid? backupReplacedTeam =
                            eventContext.Alliances.Where(a => a.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId).Where(a => a.AllianceNumber == alliance.AllianceNumber).Select(a => a.BackupReplacedTeamId).Single();
                        // The alliance row is read again from the database, and Single requires
                        // exactly one row for this event and alliance number. When a backup
                        // replaced a team, that team's number is kept so the slot it held can be
                        // flagged below. The Single there throws if the replaced team is not among
                        // the event's teams.
                        if (backupReplacedTeam.HasValue)
                        {
                            targetRound0TeamNumber =
                                teams
                                    .Where(t => t.RALVIDORTeamId == backupReplacedTeam.Value)
                                    .Select(t => t.TeamNumber)
                                    .Single();
                        }
                    }

                    int targetRound3TeamNumber =
                        teams
                            .Where(t => t.RALVIDORTeamId == targetRound3RALVIDORTeamId)
                            .Select(t => t.TeamNumber).
                            SingleOrDefault();

                    // A slot whose team id is Guid.Empty gets null in its numeric fields and an
                    // empty string in its raw field. A SubstituteChecked flag is set when the
                    // slot's team number equals the replaced team's number. Example: if team 1234
                    // was replaced by a backup and 1234 is the Round1 pick, only
                    // Round1SubstituteChecked is true. SubstituteButtonEnabled is true only while
                    // the fourth slot is empty.
                    allianceSelections.Add(new AllianceSelectionEventWizard
                    {
                        RALVIDOREventId = this.systemRepository.CurrentlyActiveRALVIDOREventId,
                        Number = alliance.AllianceNumber,
                        Name = alliance.AllianceName,

                        CaptainTeamNumber = targetCaptainRALVIDORTeamId == default(Guid) ? (int?)null : targetCaptainTeamNumber,
                        CaptainTeamNumberHold = targetCaptainRALVIDORTeamId == default(Guid) ? (int?)null : targetCaptainTeamNumber,
                        CaptainTeamNumberRaw = targetCaptainRALVIDORTeamId == default(Guid) ? "" : targetCaptainTeamNumber.ToString(),
                        CaptainSubstituteChecked = targetCaptainTeamNumber == targetRound0TeamNumber && targetRound0TeamNumber != 0 ? true : false,
                        CaptainTabIndex = this.GetTabIndex(alliance.AllianceNumber, AllianceParticipantType.Captain),

                        Round1TeamNumber = targetRound1RALVIDORTeamId == default(Guid) ? (int?)null : targetRound1TeamNumber,
                        Round1TeamNumberHold = targetRound1RALVIDORTeamId == default(Guid) ? (int?)null : targetRound1TeamNumber,
                        Round1TeamNumberRaw = targetRound1RALVIDORTeamId == default(Guid) ? "" : targetRound1TeamNumber.ToString(),
                        Round1SubstituteChecked = targetRound1TeamNumber == targetRound0TeamNumber && targetRound0TeamNumber != 0 ? true : false,
                        Round1TabIndex = this.GetTabIndex(alliance.AllianceNumber, AllianceParticipantType.Round1),

                        Round2TeamNumber = targetRound2RALVIDORTeamId == default(Guid) ? (int?)null : targetRound2TeamNumber,
                        Round2TeamNumberHold = targetRound2RALVIDORTeamId == default(Guid) ? (int?)null : targetRound2TeamNumber,
                        Round2TeamNumberRaw = targetRound2RALVIDORTeamId == default(Guid) ? "" : targetRound2TeamNumber.ToString(),
                        Round2SubstituteChecked = targetRound2TeamNumber == targetRound0TeamNumber && targetRound0TeamNumber != 0 ? true : false,
                        Round2TabIndex = this.GetTabIndex(alliance.AllianceNumber, AllianceParticipantType.Round2),

                        Round3TeamNumber = targetRound3RALVIDORTeamId == default(Guid) ? (int?)null : targetRound3TeamNumber,
                        Round3TeamNumberHold = targetRound3RALVIDORTeamId == default(Guid) ? (int?)null : targetRound3TeamNumber,
                        Round3TeamNumberRaw = targetRound3RALVIDORTeamId == default(Guid) ? "" : targetRound3TeamNumber.ToString(),
                        SubstituteButtonEnabled = targetRound3RALVIDORTeamId == default(Guid) ? true : false
                    });
                }
            }

            return allianceSelections;
        }
        /// <summary>
        /// Let the client handle tab indexes to get around all the buggy behavior with SAME IDS in other Alliances.
        /// The data sent will be sorted by the tabIndex already, so this algo is acceptable.
        /// </summary>
        /// <param name="alliance"></param>
        /// <param name="participantType"></param>
        /// <returns></returns>
        private int GetTabIndex(int alliance, AllianceParticipantType participantType)
        {
            // Captains take their alliance number, and first picks take alliance plus 8, so
            // alliances 1 to 8 give 1 to 8 and 9 to 16. Second picks run backwards, from 7 for
            // alliance 1 down to 0 for alliance 8. A second pick outside alliances 1 to 8, or any
            // other role, gets 99. Example: alliance 3 gives 3 for its captain, 11 for its first
            // pick and 5 for its second pick.
            switch (participantType)
            {
                case AllianceParticipantType.Captain:
                    {
                        return alliance;
                    }
                case AllianceParticipantType.Round1:
                    {
                        return alliance + 8;
                    }
                case AllianceParticipantType.Round2:
                    {
                        switch (alliance)
                        {
                            case 1: return 7;
                            case 2: return 6;
                            case 3: return 5;
                            case 4: return 4;
                            case 5: return 3;
                            case 6: return 2;
                            case 7: return 1;
                            case 8: return 0;
                            default: return 99;
                        }
                    }
                default: return 99;
            }
        }
        public List<Team> GetAllTeamsFromEventAsTeamType(bool isActiveOnly)
        {
            List<Team> teams = new List<Team>();
            // Team ids come from the event database, and the Team rows come from the system
            // database through one Single query per id. A participant whose team is absent from
            // the system database makes Single throw. The teams keep the order of the participant
            // query.
            List<Guid> teamIdList = new List<Guid>();

            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                var intTeams = eventContext.EventParticipants.Where(ep => ep.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId);
                // Keeps only participants whose IsActive is true; false or unset ones are dropped.
                if (isActiveOnly == true)
                {
                    intTeams = intTeams.Where(x => x.IsActive == true);
                }
                teamIdList = intTeams.Select(x => x.RALVIDORTeamId).ToList();
            }

            using (IFRCDbSystemContext systemContext = this.systemContextFactory.Invoke())
            {
                foreach (Guid teamId in teamIdList)
                {
                    teams.Add(systemContext.Teams.Where(t => t.RALVIDORTeamId == teamId).Single());
                }
            }

            return teams;
        }
        public List<EventParticipant> GetAllTeamsFromEventAsParticipantType(bool isActiveOnly, bool isOnAllianceOnly)
        {
            List<EventParticipant> eventParticipants = new List<EventParticipant>();

            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                // Filters are composed on the query and run as one SQL statement at ToList.
                // isOnAllianceOnly keeps participants that have both an alliance number and a role
                // set.
                var intEventParticipants = eventContext.EventParticipants.Where(ep => ep.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId);
                if (isActiveOnly == true)
                {
                    intEventParticipants = intEventParticipants.Where(x => x.IsActive == true);
                }
                if (isOnAllianceOnly == true)
                {
                    intEventParticipants = intEventParticipants.Where(x => x.AllianceNumber != null && x.AllianceParticipantType != null);
                }
                eventParticipants = intEventParticipants.ToList();
            }

            return eventParticipants;
        }
        #endregion

        #region <<-Rankings Module->>
        /// <summary>
        /// Build the rankings shown on the various clients based on the logic built into the ranks.
        /// </summary>
        /// <param name="eventIdParam"></param>
        /// <returns></returns>
        public List<RankModel> GetRankings(Guid eventIdParam)
        {
            List<RankModel> rankModels = new List<RankModel>();

            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                // Rankings are read for the given event, which need not be the active one, in
                // ascending rank order. Each row then needs a team number lookup through the
                // system repository, and Value assumes every ranked team has a number.
                List<TeamRanking> rankings = eventContext.TeamRankings.Where(t => t.RALVIDOREventId == eventIdParam).OrderBy(x => x.Ranking).ToList();

                foreach (TeamRanking ranking in rankings)
                {
                    RankModel model = new RankModel()
                    {
                        Team = this.systemRepository.GetTeamNumber(ranking.RALVIDORTeamId).Value,
                        Rank = ranking.Ranking,
                        Wins = ranking.Wins,
                        Losses = ranking.Losses,
                        Ties = ranking.Ties,
                        RS = ranking.QualifyingScore,
                        AvgScore = ranking.PointsScoredAverage,
                        Played = ranking.MatchesPlayed,
                        DQ = (decimal)ranking.Disqualified,
                        Sort1 = ranking.SortOrder1,
                        Sort2 = ranking.SortOrder2,
                        Sort3 = ranking.SortOrder3,
                        Sort4 = ranking.SortOrder4,
                        Sort5 = ranking.SortOrder5,
                        Sort6 = ranking.SortOrder6
                    };

                    rankModels.Add(model);
                }
            }
            return rankModels;
        }
        public int CountOfRankingsRecords(TournamentLevel levelParam)
        {
            int count = 0;
            using (IFRCDbEventContext eventDbContext = this.eventContextFactory.Invoke())
            {
                // Qualification counts ranking rows and Playoff counts alliance rows of the active
                // event. Every other level returns 0 without running a query.
                switch (levelParam)
                {
                    case TournamentLevel.Qualification:
                        count = eventDbContext.TeamRankings.Count(x => x.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId);
                        break;
                    case TournamentLevel.Playoff:
                        count = eventDbContext.Alliances.Count(x => x.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId);
                        break;
                    default:
                        break;
                }
            }
            return count;
        }
        #endregion

        #region <<-Award Eligibility API->>
        /// <summary>
        /// GetAwardEligibility_AllTeams is in the AwardBaseRepository currently.
        /// </summary>
        /// <returns></returns>
        public List<AwardEligibilityAwardAssignmentModel> GetAwardEligibility_HistoricalAssignments()
        {
            // Rows come from the historical assignments view with no event filter, so the
            // assignments of every event in the view are returned.
            List<AwardEligibilityAwardAssignmentModel> awards = new List<AwardEligibilityAwardAssignmentModel>();

            using (IFRCDbEventContext eventDbContext = this.eventContextFactory.Invoke())
            {
                // Historical assignments with no team are skipped, because RALVIDORTeamId.Value is read
                // below.
                foreach (var award in
                    eventDbContext
                        .AwardAssignmentsHistoricalView
                        .Where(aa => aa.RALVIDORTeamId != null))
                {
                    awards.Add(new AwardEligibilityAwardAssignmentModel
                    {
                        RALVIDORAwardId = award.RALVIDORAwardId,
                        RALVIDOREventId = award.RALVIDOREventId,
                        RALVIDORTeamId = award.RALVIDORTeamId.Value
                    });
                }
            }

            return awards;
        }
        /// <summary>
        /// GetAwardEligibility_HistoricalAssignments is NOT in the AwardBaseRepository currently.
        /// </summary>
        /// <param name="RALVIDOREventId"></param>
        /// <returns></returns>
        public List<AwardEligibilityTeamModel> GetAwardEligibility_AllTeams(Guid RALVIDOREventId)
        {
            List<AwardEligibilityTeamModel> teams = new List<AwardEligibilityTeamModel>();

            using (IFRCDbEventContext eventDbContext = this.eventContextFactory.Invoke())
            {
                // Only active participants of the given event are included. The event id here is
                // the parameter, not the active event.
                foreach (ParticipantView eventParticipant in
                    eventDbContext
                        .ParticipantsView
                        .Where(t => t.RALVIDOREventId == RALVIDOREventId)
                        .Where(t => t.IsActive == true)
                        )
                {
                    teams.Add(new AwardEligibilityTeamModel
                    {
                        RALVIDORTeamId = eventParticipant.RALVIDORTeamId,
                        RALVIDORDistrictId = eventParticipant.RALVIDORDistrictId,
                        TeamNumber = eventParticipant.TeamNumber,
                        RookieYear = eventParticipant.RookieYear
                    });
                }
            }

            return teams;
        }
        #endregion
        #region <<-Helpers->>
        /// <summary>
        /// Selects which timestamp UpdateMatchDateTime writes. The member name also ends up in
        /// ModifiedBy.
        /// </summary>
        protected enum DateToUpdate { AutoStart = 0, AutoEnd, TeleopStart, TeleopEnd, RefCommit, CancelMatch, PostMatch };
        protected void UpdateMatchDateTime(Guid matchIdParam, DateTime timeParam, DateToUpdate dateToUpdate)
        {
            using (IFRCDbEventContext eventDbContext = this.eventContextFactory.Invoke())
            {
                // An unknown match id leaves the database untouched. SingleOrDefault throws if the
                // id matches more than one row.
                Match match = eventDbContext.Matches.SingleOrDefault(m => m.RALVIDORMatchId == matchIdParam);
                if (match != null)
                {
                    switch (dateToUpdate)
                    {
                        case DateToUpdate.AutoStart: match.AutoStartTime = timeParam; break;
                        case DateToUpdate.AutoEnd: match.AutoEndTime = timeParam; break;
                        case DateToUpdate.TeleopStart: match.TeleopStartTime = timeParam; break;
                        case DateToUpdate.TeleopEnd: match.TeleopEndTime = timeParam; break;
                        case DateToUpdate.RefCommit: match.RefCommitTime = timeParam; break;
                        case DateToUpdate.CancelMatch: match.CancelMatchTime = timeParam; break;
                        case DateToUpdate.PostMatch: match.PostMatchTime = timeParam; break;
                        default: break;
                    }
                    // The same time also stamps ModifiedOn, and ModifiedBy names the method and
                    // the field, for example UpdateMatchDateTime:TeleopEnd. A value outside the
                    // enum members writes only these two fields.
                    match.ModifiedOn = timeParam;
                    match.ModifiedBy = $"{nameof(this.UpdateMatchDateTime)}:{dateToUpdate.ToString()}";
                    eventDbContext.SaveChanges();
                }
            }
        }
        #endregion

        #region <<-Event Property Reset Calls->>
        public void ResetEventParticipation()
        {
            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                // Participants added from the UI are deleted, and those not added from the UI are
                // reactivated with a purge audit stamp. Both changes reach the database in the
                // single SaveChanges at the end.
                var eventParticipantsFromUI =
                    eventContext.EventParticipants.Where(ep => ep.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId).Where(ep => ep.WasAddedFromUI == true).ToList();

                foreach (EventParticipant participant in eventContext.EventParticipants.Where(ep => ep.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId).Where(ep => ep.WasAddedFromUI == false).ToList())
                {
                    participant.IsActive = true;
                    participant.ModifiedBy = "RALVIDOR Data Purge Reset";
                    participant.ModifiedOn = DateTime.UtcNow;
                }

                eventContext.EventParticipants.RemoveRange(eventParticipantsFromUI);

                eventContext.SaveChanges();
            }
        }
        public void ClearScheduleData(TournamentLevel tourneyLevel, bool stationsOnly)
        {
            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                List<ScheduleStation> stations = new List<ScheduleStation>();
                List<ScheduleDetail> details = new List<ScheduleDetail>();

                details =
                    eventContext
                        .ScheduleDetails.Where(sd => sd.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId)
                        .Where(sd => sd.TournamentLevel == tourneyLevel)
                        .ToList();

                // Runs one station query per detail. AddRange enumerates each query right away, so
                // all stations are tracked before removal.
                foreach (ScheduleDetail sd in details)
                {
                    stations.AddRange(eventContext.Stations.Where(ss => ss.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId));
                }
                //Stations are gone based on ScheduleDetail. Only then remove the ScheduleDetails.
                eventContext.Stations.RemoveRange(stations);
                // With stationsOnly, the details keep their times and numbers and only lose their
                // team assignments.
                if (stationsOnly == false)
                {
                    eventContext.ScheduleDetails.RemoveRange(details);
                }
                // All deletions go through one SaveChanges, so either the whole clear is stored
                // or, if it throws, none of it is.
                eventContext.SaveChanges();
            }
        }

        public void ClearScheduleParameterDaysBreaksCycles(Guid RALVIDORScheduleParameterId)
        {
            // Each set is loaded with ToList before the nested queries run, so a query never
            // starts while another result is still being read on the same context.
            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                //Find the Day, the the Breaks, then the Cycles, then the Days.
                foreach (ScheduleParameterDay currentDay in eventContext.ScheduleParameterDays.Where(spd => spd.RALVIDORScheduleParameterId == RALVIDORScheduleParameterId).ToList())
                {
                    //Breaks
                    foreach (ScheduleParameterBreak currentBreak in eventContext.ScheduleParameterBreaks.Where(spb => spb.RALVIDORScheduleParameterDayId == currentDay.RALVIDORScheduleParameterDayId).ToList())
                    {
                        eventContext.ScheduleParameterBreaks.Remove(currentBreak);
                    }
                    //Cycles
                    foreach (ScheduleParameterCycle currentCycle in eventContext.ScheduleParameterCycles.Where(spc => spc.RALVIDORScheduleParameterDayId == currentDay.RALVIDORScheduleParameterDayId).ToList())
                    {
                        eventContext.ScheduleParameterCycles.Remove(currentCycle);
                    }
                    //Day
                    eventContext.ScheduleParameterDays.Remove(currentDay);
                }

                //Perameter
                eventContext.ScheduleParameters.RemoveRange(eventContext.ScheduleParameters.Where(sp => sp.RALVIDORScheduleParameterId == RALVIDORScheduleParameterId));

                // The removals above are only marked until this single save, which deletes the
                // breaks, cycles, days and parameter row together.
                eventContext.SaveChanges();
            }
        }
        /// <summary>
        /// Deletes all ScheduleParameter stuff except the schedule detail dates.
        /// </summary>
        public void ClearScheduleParameterDaysBreaksCycles(TournamentLevel tourneyLevel)
        {
            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                // Finds the first parameter row of the level for the active event. Guid.Empty
                // means that no row exists.
                var RALVIDORScheduleParameterId =
                    eventContext
                        .ScheduleParameters.Where(sp => sp.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId)
                        .Where(sp => sp.TournamentLevel == tourneyLevel)
                        .Select(sp => sp.RALVIDORScheduleParameterId)
                        .FirstOrDefault();

                if (RALVIDORScheduleParameterId == default(Guid))
                {
                    //Opening an event live with no data.
                    return;
                }

                // Delegates to the id overload, which opens a second context while this one, used
                // only for the lookup, is still open.
                this.ClearScheduleParameterDaysBreaksCycles(RALVIDORScheduleParameterId);
            }
        }
        public void ClearMatchData(TournamentLevel tourneyLevel)
        {
            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                // The explicit transaction makes the deletion of logs, statuses and matches commit
                // together. On any failure it is logged, rolled back and the exception is rethrown
                // to the caller.
                using (IDbContextTransaction transaction = eventContext.Database.BeginTransaction())
                {
                    try
                    {
                        List<Match> matches = new List<Match>();
                        List<MatchStationLog> logs = new List<MatchStationLog>();
                        List<MatchStationStatus> statuses = new List<MatchStationStatus>();

                        foreach (ScheduleDetail detail in
                            eventContext
                                .ScheduleDetails
                                .Where(sd => sd.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId)
                                .Where(sd => sd.TournamentLevel == tourneyLevel)
                                .ToList())
                        {
                            // Collects every play of every detail of the level, one query per
                            // detail.
                            matches.AddRange(eventContext.Matches.Where(m => m.RALVIDORScheduleDetailId == detail.RALVIDORScheduleDetailId));
                        }
                        foreach (Match detail in matches)
                        {
                            logs.AddRange(eventContext.MatchStationLogs.Where(msl => msl.RALVIDORMatchId == detail.RALVIDORMatchId));
                            statuses.AddRange(eventContext.MatchStationStatuses.Where(msl => msl.RALVIDORMatchId == detail.RALVIDORMatchId));
                        }
                        // Station logs and statuses are removed along with the matches they
                        // reference. The schedule details themselves are kept, so the schedule can
                        // be played again.
                        eventContext.MatchStationLogs.RemoveRange(logs);
                        eventContext.MatchStationStatuses.RemoveRange(statuses);
                        eventContext.Matches.RemoveRange(matches);
                        eventContext.SaveChanges();
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        this.logger.LogError("Error clearing match data", ex);
                        transaction.Rollback();
                        throw;
                    }
                }
            }
        }
        public void ClearMatchData(TournamentLevel tourneyLevel, int matchNumber)
        {
            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                using (IDbContextTransaction transaction = eventContext.Database.BeginTransaction())
                {
                    try
                    {
                        // Removes every play of the given match number in this level, together
                        // with its station statuses and logs. A match number with no plays removes
                        // nothing but still commits.
                        foreach (Match match in eventContext.Matches.Join(eventContext.ScheduleDetails, m => m.RALVIDORScheduleDetailId, sd => sd.RALVIDORScheduleDetailId, (m, sd) => new { m, sd }).Where(h => h.sd.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId).Where(h => h.sd.TournamentLevel == tourneyLevel).Where(h => h.sd.MatchNumber == matchNumber).Select(h => h.m).ToList())
                        {
                            eventContext.MatchStationStatuses.RemoveRange(eventContext.MatchStationStatuses.Where(mss => mss.RALVIDORMatchId == match.RALVIDORMatchId));

                            eventContext.MatchStationLogs.RemoveRange(
                                eventContext.MatchStationLogs.Where(msl => msl.RALVIDORMatchId == match.RALVIDORMatchId));

                            eventContext.Matches.Remove(match);
                        }

                        eventContext.SaveChanges();
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        this.logger.LogError("Error clearing match data", ex);
                        transaction.Rollback();
                        throw;
                    }
                }
            }
        }
        public void ClearAlliances()
        {
            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                List<EventParticipant> eventParticipants =
                    eventContext
                    .EventParticipants.Where(ep => ep.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId)
                    .ToList();
                List<Alliance> alliances =
                    eventContext
                    .Alliances.Where(a => a.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId)
                    .ToList();

                // Alliance membership is stored on the participants as well as in the alliance
                // rows, so both are cleared. The participants themselves stay in the event.
                foreach (EventParticipant eventParticipant in eventParticipants)
                {
                    eventParticipant.AllianceNumber = null;
                    eventParticipant.AllianceParticipantType = null;
                }
                eventContext.Alliances.RemoveRange(alliances);

                eventContext.SaveChanges();
            }
        }
        /// <summary>
        /// Clears the Award Assignment for the event and the provided division id if provided.
        /// </summary>
        public void ClearAwardAssignments()
        {
            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                // Remove all award assignments for this awardee.
                eventContext
                    .AwardAssignments
                    .RemoveRange(
                    eventContext
                        .AwardAssignments
                        .Where(aa => aa.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId)
                    );
                // When the active event has a division event, that event's assignments are removed
                // as well. Both removals are saved together.
                var divisionRALVIDOREventId = this.systemRepository.CurrentlyActiveDivisionRALVIDOREventId;
                if (divisionRALVIDOREventId != null)
                {
                    // Remove all award assignments for the event's division awardee.
                    eventContext
                        .AwardAssignments
                        .RemoveRange(
                        eventContext
                            .AwardAssignments
                            .Where(aa => aa.RALVIDOREventId == divisionRALVIDOREventId.Value)
                        );
                }

                eventContext.SaveChanges();
            }
        }
        public void ClearAllRankings()
        {
            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                // Deletes every ranking row of the active event in one save.
                eventContext.TeamRankings.RemoveRange(eventContext.TeamRankings.Where(tr => tr.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId));

                eventContext.SaveChanges();
            }
        }
        public void ClearWPAKeys()
        {
            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                // Both the key and its status are cleared for every participant of the active
                // event, whether active or not.
                foreach (EventParticipant eventParticipant in
                    eventContext
                        .EventParticipants.Where(ep => ep.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId)
                        .ToList())
                {
                    eventParticipant.WPAKey = null;
                    eventParticipant.WPAKeyStatus = null;
                }

                eventContext.SaveChanges();
            }
        }
        public void ClearCards()
        {
            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                // Only the qualification card status is reset to None; the other participant
                // fields are left as they are.
                foreach (EventParticipant eventParticipant in
                    eventContext
                        .EventParticipants.Where(ep => ep.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId)
                        .ToList())
                {
                    eventParticipant.CardCarryQualification = CardStatusType.None;
                }
                eventContext.SaveChanges();
            }
        }
        #endregion

        #region <<-Match Select->>
        public Dictionary<Guid, string> TestMatchDictionary()
        {
            Dictionary<Guid, string> teamDictionary = new Dictionary<Guid, string>();
            using (IFRCDbEventContext eventDbContext = this.eventContextFactory.Invoke())
            {
                // Lists the committed test matches of the active event, meaning those whose detail
                // has level None, newest play first.
                foreach (var match in
                    eventDbContext
                        .Matches.Join(eventDbContext.ScheduleDetails, m => m.RALVIDORScheduleDetailId, sd => sd.RALVIDORScheduleDetailId, (m, sd) => new { m, sd })
                        .Where(h => h.sd.TournamentLevel == TournamentLevel.None)
                        .Where(h => h.m.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId)
                        .OrderByDescending(x => x.m.PlayNumber)
                        .Where(x => x.m.ScoreKeeperCommitTime != null)
                        .Select(x => x.m)
                        .ToList())
                {
                    // AutoStartTime is treated as UTC and shown in local time, and it must be set
                    // on every committed test match or Value throws. Example: play 3 with an auto
                    // start of 18:05 UTC, on a machine at UTC-5, is labeled Test Match - Play 3
                    // (1:05 PM).
                    teamDictionary.Add(match.RALVIDORMatchId, $"Test Match - Play {match.PlayNumber} ({System.TimeZoneInfo.ConvertTimeFromUtc(match.AutoStartTime.Value, TimeZoneInfo.Local).ToString("h:mm tt")})");
                }
            }

            return teamDictionary;
        }
        public Dictionary<Guid, string> CurrentLevelDictionary(TournamentLevel tourneyLevelParam)
        {
            Dictionary<Guid, string> teamDictionary = new Dictionary<Guid, string>();
            using (IFRCDbEventContext eventDbContext = this.eventContextFactory.Invoke())
            {
                // The join yields one row per play, so Distinct collapses a detail with several
                // committed plays into one entry, keyed by its schedule detail id and listed
                // highest match number first. Level None never appears, even when it is the level
                // requested.
                foreach (var scheduleDetail in
                    eventDbContext
                        .ScheduleDetails.Join(eventDbContext.Matches, sd => sd.RALVIDORScheduleDetailId, m => m.RALVIDORScheduleDetailId, (sd, m) => new { sd, m })
                        .Where(h => h.sd.TournamentLevel == tourneyLevelParam)
                        .Where(h => h.sd.TournamentLevel != TournamentLevel.None)
                        .Where(h => h.sd.RALVIDOREventId == this.systemRepository.CurrentlyActiveRALVIDOREventId)
                        .Where(x => x.m.ScoreKeeperCommitTime != null)
                        .Select(x => x.sd)
                        .Distinct()
                        .OrderByDescending(x => x.MatchNumber)
                        .ToList())
                {
                    // A detail without a start time gets empty parentheses after its description.
                    teamDictionary.Add(
                        scheduleDetail.RALVIDORScheduleDetailId,
                        $"{scheduleDetail.Description} ({(scheduleDetail.StartTime.HasValue ? System.TimeZoneInfo.ConvertTimeFromUtc(scheduleDetail.StartTime.Value, TimeZoneInfo.Local).ToString("h:mm tt") : "")})");
                }
            }

            return teamDictionary;
        }
        public void ReplaceMatchResults(Guid originRALVIDORMatchId, Guid destinationRALVIDORScheduleDetailId)
        {
            using (IFRCDbEventContext eventDbContext = this.eventContextFactory.Invoke())
            {
                // Get the origin match that will be copied.
                Match originMatch =
                    eventDbContext
                        .Matches.Where(m => m.RALVIDORMatchId == originRALVIDORMatchId)
                        .Single();

                // Get the destination match, the last replay.
                Match destinationMatch =
                    eventDbContext
                        .Matches.Join(eventDbContext.ScheduleDetails, m => m.RALVIDORScheduleDetailId, sd => sd.RALVIDORScheduleDetailId, (m, sd) => new { m, sd })
                        .Where(h => h.sd.RALVIDORScheduleDetailId == destinationRALVIDORScheduleDetailId)
                        .OrderByDescending(h => h.m.PlayNumber)
                        .Select(h => h.m)
                        .First();

                // Only the timing and scoring fields listed here are copied onto the latest play
                // of the destination detail. The destination keeps its own id, play number and
                // schedule detail link. Single throws if the origin id is unknown, and First
                // throws if the destination detail has no match.
                destinationMatch.InitialPreStartTime = originMatch.InitialPreStartTime;
                destinationMatch.FinalPreStartTime = originMatch.FinalPreStartTime;
                destinationMatch.PreStartCount = originMatch.PreStartCount;
                destinationMatch.AutoStartTime = originMatch.AutoStartTime;
                destinationMatch.AutoEndTime = originMatch.AutoEndTime;
                destinationMatch.TeleopStartTime = originMatch.TeleopStartTime;
                destinationMatch.TeleopEndTime = originMatch.TeleopEndTime;
                destinationMatch.RefCommitTime = originMatch.RefCommitTime;
                destinationMatch.ScoreKeeperCommitTime = originMatch.ScoreKeeperCommitTime;
                destinationMatch.PostMatchTime = originMatch.PostMatchTime;
                destinationMatch.RedScore = originMatch.RedScore;
                destinationMatch.BlueScore = originMatch.BlueScore;
                destinationMatch.RedPenalty = originMatch.RedPenalty;
                destinationMatch.BluePenalty = originMatch.BluePenalty;
                destinationMatch.RedAutoScore = originMatch.RedAutoScore;
                destinationMatch.BlueAutoScore = originMatch.BlueAutoScore;
                destinationMatch.ScoreDetails = originMatch.ScoreDetails;
                destinationMatch.HeadRefReview = originMatch.HeadRefReview;
                destinationMatch.ModifiedOn = DateTime.UtcNow;
                // The audit note carries only the first 15 characters of the origin id's standard
                // string form.
                destinationMatch.ModifiedBy = $"Settings Copy of RALVIDORMatchId {originRALVIDORMatchId.ToString().Substring(0, 15)}";

                // Only the destination match is changed; the origin match is left as it was.
                eventDbContext.SaveChanges();
            }
        }
        #endregion

        #region <<-Backup->>
        public void IncrementalBackupEvent(string path, int timeout)
        {
            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                // The timeout, in seconds, applies only to commands on this context, so a long
                // backup is not cut off by the default command timeout.
                eventContext.Database.SetCommandTimeout(timeout);

                string databaseName = eventContext.Database.GetDbConnection().Database;
                // A differential backup records only the changes since the database's last full
                // backup, so FullBackupEvent must have run against it first. The disk path is
                // resolved on the database server. The database name, path and backup name are all
                // passed as parameters.
                string sql = @"BACKUP DATABASE @databaseName TO DISK = @path WITH DIFFERENTIAL , NAME = @name";
                eventContext.Database.ExecuteSqlCommand(
                    sql,
                    new SqlParameter("@databaseName", databaseName),
                    new SqlParameter("@path", path),
                    new SqlParameter("@name", "Incremental Backup of " + databaseName));
            }
        }
        public void FullBackupEvent(string path, int timeout)
        {
            using (IFRCDbEventContext eventContext = this.eventContextFactory.Invoke())
            {
                eventContext.Database.SetCommandTimeout(timeout);

                string databaseName = eventContext.Database.GetDbConnection().Database;
                // Takes a full backup of the same database, which also becomes the base for later
                // differential backups.
                string sql = @"BACKUP DATABASE @databaseName TO DISK = @path";
                eventContext.Database.ExecuteSqlCommand(
                    sql,
                    new SqlParameter("@databaseName", databaseName),
                    new SqlParameter("@path", path));
            }
        }
        #endregion

        #region <<-Disposal->>
        public void Dispose()
        {
            // Releases the lifetime scope and keeps the finalizer from running afterwards.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        ~EventBaseRepository()
        {
            // The finalizer path passes false, so the scope is not touched from the finalizer
            // thread.
            this.Dispose(false);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Setting scope to null makes any later Dispose call do nothing.
            if (disposing && this.scope != null)
            {
                this.scope.Dispose();
                this.scope = null;
            }
        }
        #endregion
    }
}
