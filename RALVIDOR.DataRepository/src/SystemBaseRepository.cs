/*
 * Reads and updates the system database through short-lived contexts made by a factory, and caches
 * the single active FIRSTEvent row that the many CurrentlyActive properties read.
 * CurrentlyActiveEventImp fills the cache lazily under firstEventLock. ResetCurrentlyActiveEvent
 * clears it, and so does each CurrentlyActiveEventChanged message from the hub, which the
 * constructor subscribes to. Changing the active event or its tournament level writes to the
 * database and then sends CurrentlyActiveEventChanged through the hub client. The other methods
 * are separate lookups of teams, events, registrations, awards, seasons and districts, each
 * opening and disposing its own context, and Dispose removes the hub subscription.
 */
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Base.Helpers;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Common.Contract.Models;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.DataRepository
{
    /// <summary>
    /// The hub subscription made in the constructor lasts until Dispose is called.
    /// </summary>
    public class SystemBaseRepository : ISystemBaseRepository, IDisposable
    {
        /// <summary>
        /// Called once per operation, and every caller wraps the result in using, so no context
        /// outlives a method and returned entities are no longer tracked by a live context.
        /// </summary>
        protected Func<IFRCDbSystemContext> systemContextFactory;

        protected ILogger logger = null;
        protected IInfrastructureHubClient hubClient;
        /// <summary>
        /// Registration token returned by Hub.On; disposing it removes the handler, and
        /// HubClientClosed sets it back to null.
        /// </summary>
        private IDisposable currentlyActiveEventChangedHandler;

        /// <summary>
        /// Cached active event with Tournament.Season and each child's Tournament.Season loaded;
        /// null means either not loaded yet or no active event, so with none active every read
        /// queries again.
        /// </summary>
        protected FIRSTEvent firstEvent = null;
        /// <summary>
        /// Guards the lazy load in CurrentlyActiveEventImp, the reset in ResetCurrentlyActiveEvent
        /// and the reload in the CurrentlyActiveRALVIDOREventId setter.
        /// </summary>
        protected object firstEventLock = new object();

        #region Initialization

        /// <summary>
        /// Subscribes at once, so hubClient.Hub must already exist when the repository is
        /// constructed, or the constructor throws.
        /// </summary>
        public SystemBaseRepository(Func<IFRCDbSystemContext> systemContextFactoryParam, IInfrastructureHubClient hubClientParam, ILogger<SystemBaseRepository> loggerParam)
        {
            systemContextFactory = systemContextFactoryParam;
            logger = loggerParam;
            hubClient = hubClientParam;
            HubClientConnected();
        }       

        /// <summary>
        /// Idempotent: a second call finds the token null and does nothing.
        /// </summary>
        private void HubClientClosed()
        {
            if (currentlyActiveEventChangedHandler != null)
            {
                currentlyActiveEventChangedHandler.Dispose();
                currentlyActiveEventChangedHandler = null;
            }
        }

        private void HubClientConnected()
        {
            // The handler can run on another thread than the property readers, which is why the
            // cache is only touched under firstEventLock.
            currentlyActiveEventChangedHandler = hubClient.Hub.On<Guid>("CurrentlyActiveEventChanged", (data) => CurrentlyActiveEventChangedEvent(data));
        }

        /// <summary>
        /// The received id is only logged and passed on; the cache is cleared rather than set to
        /// that event, so the next read loads whichever row has IsActive set.
        /// </summary>
        protected virtual void CurrentlyActiveEventChangedEvent(Guid ralvidorEventIdParam)
        {
            logger.LogDebug("CurrentlyActiveEventChanged: {0}", ralvidorEventIdParam);
            ResetCurrentlyActiveEvent(ralvidorEventIdParam);
        }

        #endregion Initialization

        #region Events
        /// <summary>
        /// The first read after a reset runs one query with all includes; SingleOrDefault returns
        /// null when no row is active and throws if more than one row has IsActive set.
        /// </summary>
        protected FIRSTEvent CurrentlyActiveEventImp
        {
            get
            {
                lock (firstEventLock)
                {
                    if (firstEvent == null)
                    {
                        using (var systemContext = systemContextFactory())
                        {
                            firstEvent = systemContext.FIRSTEvents
                                .Include(t => t.Tournament)
                                    .ThenInclude(s => s.Season)
                                .Include(x => x.ChildEvents)
                                    .ThenInclude(x => x.Tournament)
                                    .ThenInclude(x => x.Season)
                                .SingleOrDefault(e => e.IsActive);
                        }
                    }
                    // Read under the lock: a hub message's reset may clear the cache as soon as it is released.
                    return firstEvent;
                }
            }
        }

        /// <summary>
        /// The id parameter is not used; any call just drops the cache so the next read reloads
        /// from the database.
        /// </summary>
        public void ResetCurrentlyActiveEvent(Guid newRALVIDOREventIdParam)
        {
            lock (firstEventLock)
            {
                firstEvent = null;
            }
        }

        /// <summary>
        /// Each member below reads CurrentlyActiveEventImp afresh, so with no active event each
        /// check may query the database. Most of them throw RALVIDORException in that case, while
        /// CurrentlyActiveRALVIDOREventId returns Guid.Empty.
        /// </summary>
        public bool CurrentlyActiveEvent => CurrentlyActiveEventImp != null;

        /// <summary>
        /// Year of the season of the active event's own tournament.
        /// </summary>
        public int CurrentlyActiveEventYear
        {
            get
            {
                if (CurrentlyActiveEventImp == null)
                {
                    throw new RALVIDORException("No active event");
                }

                return CurrentlyActiveEventImp.Tournament.Season.Year;
            }
        }

        public int CurrentlyActiveNumberOfFields
        {
            get
            {
                if (CurrentlyActiveEventImp == null)
                {
                    throw new RALVIDORException("No active event");
                }

                return CurrentlyActiveEventImp.NumberOfFields;
            }
        }

        /// <summary>
        /// True only when the cached event has a ParentEvent reference.
        /// </summary>
        public bool CurrentlyActiveIsSingleDayChildEvent
        {
            get
            {
                if (CurrentlyActiveEventImp == null)
                {
                    throw new RALVIDORException("No active event");
                }

                return CurrentlyActiveEventImp.ParentEvent != null;
            }
        }

        /// <summary>
        /// True for the tournament types DistrictChampionship, DistrictChampionshipWithLevels and
        /// DistrictEvent; every other type gives false.
        /// </summary>
        public bool CurrentlyActiveIsDistrictEvent
        {
            get
            {
                if (CurrentlyActiveEventImp == null)
                {
                    throw new RALVIDORException("No active event");
                }
                return CurrentlyActiveEventImp.Tournament.TournamentType == TournamentType.DistrictChampionship ||
                       CurrentlyActiveEventImp.Tournament.TournamentType == TournamentType.DistrictChampionshipWithLevels ||
                       CurrentlyActiveEventImp.Tournament.TournamentType == TournamentType.DistrictEvent ||
                       CurrentlyActiveEventImp.Tournament.TournamentType == TournamentType.DistrictChampionshipWithLevels ||
                       CurrentlyActiveEventImp.Tournament.TournamentType == TournamentType.DistrictChampionship;
            }
        }

        /// <summary>
        /// Unlike the other getters, returns Guid.Empty instead of throwing when nothing is active.
        /// </summary>
        public Guid CurrentlyActiveRALVIDOREventId
        {
            get
            {
                if (CurrentlyActiveEventImp == null)
                {
                    return Guid.Empty;
                }

                return CurrentlyActiveEventImp.RALVIDOREventId;
            }

            // Acts only when the value differs from the current id, with no active event counting
            // as Guid.Empty. Every event row is set inactive and saved first, then the matching
            // row, if any, is loaded with the same includes, activated and saved, so at most one
            // row is left active.
            set
            {
                // Example: nothing active and value Empty fails the first clause; active X and
                // value X fails the second; active X and value Empty passes both, so all rows are
                // deactivated and firstEvent ends null.
                if ((CurrentlyActiveEventImp != null || value != Guid.Empty) &&
                    (CurrentlyActiveEventImp == null || CurrentlyActiveEventImp.RALVIDOREventId != value))
                {
                    firstEvent = null;
                    lock (firstEventLock)
                    {
                        using (var systemContext = systemContextFactory())
                        {
                            //turn off active
                            foreach (var tournament in systemContext.FIRSTEvents)
                            {
                                // Every row is loaded and marked inactive, including rows that
                                // already were, before the new one is chosen.
                                tournament.IsActive = false;
                            }
                            systemContext.SaveChanges();

                            // An id that matches no row leaves every row inactive and firstEvent
                            // null.
                            if (value != Guid.Empty)
                            {
                                firstEvent = systemContext.FIRSTEvents
                                    .Include(t => t.Tournament)
                                        .ThenInclude(s => s.Season)
                                    .Include(x => x.ChildEvents)
                                        .ThenInclude(x => x.Tournament)
                                        .ThenInclude(x => x.Season)
                                    .SingleOrDefault(e => e.RALVIDOREventId == value);

                                if (firstEvent != null)
                                {
                                    firstEvent.IsActive = true;
                                    systemContext.SaveChanges();
                                }
                            }
                            else
                            {
                                firstEvent = null;
                            }
                            
                        }
                    }
                    // Read after the lock is released; if firstEvent is null this queries again,
                    // so an empty or unknown value is announced as Guid.Empty.
                    hubClient.CurrentlyActiveEventChanged(CurrentlyActiveRALVIDOREventId);
                }
            }
        }

        /// <summary>
        /// Null when the tournament has no division event id.
        /// </summary>
        public Guid? CurrentlyActiveDivisionRALVIDOREventId
        {
            get
            {
                if (CurrentlyActiveEventImp == null)
                {
                    throw new RALVIDORException("No active event");
                }

                return CurrentlyActiveEventImp.Tournament.DivisionRALVIDOREventId;
            }
        }

        public string CurrentlyActiveEventCode
        {
            get
            {
                if (CurrentlyActiveEventImp == null)
                {
                    throw new RALVIDORException("No active event");
                }

                return CurrentlyActiveEventImp.Tournament.TournamentCode;
            }

        }

        public string CurrentlyActiveEventPIN
        {
            get
            {
                if (CurrentlyActiveEventImp == null)
                {
                    throw new RALVIDORException("No active event");
                }

                return CurrentlyActiveEventImp.PinCode;
            }

        }

        public string CurrentlyActiveEventName
        {
            get
            {
                if (CurrentlyActiveEventImp == null)
                {
                    throw new RALVIDORException("No active event");
                }

                return CurrentlyActiveEventImp.EventName;
            }

        }

        public Common.Base.Enums.AllianceSelectionType CurrentlyActiveAllianceSelectionType
        {
            get
            {
                if (CurrentlyActiveEventImp == null)
                {
                    throw new RALVIDORException("No active event");
                }

                return CurrentlyActiveEventImp.AllianceSelectionType;
            }

        }

        public Common.Base.Enums.PlayoffSizeTypes CurrentlyActiveNumberOfAlliances
        {
            get
            {
                if (CurrentlyActiveEventImp == null)
                {
                    throw new RALVIDORException("No active event");
                }

                // Returns the event's AllianceCount.
                return CurrentlyActiveEventImp.AllianceCount;

            }

        }

        public Common.Base.Enums.TournamentType CurrentlyActiveTournamentType
        {
            get
            {
                if (CurrentlyActiveEventImp == null)
                {
                    throw new RALVIDORException("No active event");
                }

                return CurrentlyActiveEventImp.Tournament.TournamentType;
            }
        }

        public Common.Base.Enums.TournamentLevel CurrentlyActiveTournamentLevel
        {
            get
            {
                if (CurrentlyActiveEventImp == null)
                {
                    throw new RALVIDORException("No active event");
                }

                return CurrentlyActiveEventImp.ActiveTournamentLevel;
            }

            set
            {
                if (CurrentlyActiveEventImp == null)
                {
                    throw new RALVIDORException("No active event");
                }

                // The cached entity belongs to a disposed context, so it is attached and marked
                // Modified. That writes every column of the row from the cached copy, not only the
                // level, and the cache keeps the new value without a reload. It is read once, as a
                // reset between reads would give another copy.
                using (var systemContext = systemContextFactory())
                {
                    FIRSTEvent activeEvent = CurrentlyActiveEventImp;
                    activeEvent.ActiveTournamentLevel = value;
                    systemContext.FIRSTEvents.Attach(activeEvent);
                    systemContext.Entry(activeEvent).State = EntityState.Modified;
                    systemContext.SaveChanges();
                }

                // Sends the unchanged event id so that CurrentlyActiveEventChanged handlers learn
                // the event's settings were written.
                hubClient.CurrentlyActiveEventChanged(CurrentlyActiveRALVIDOREventId);
            }
        }

        public DateTime CurrentlyActiveEventStartDate
        {
            get
            {
                if (CurrentlyActiveEventImp == null)
                {
                    throw new RALVIDORException("No active event");
                }

                return CurrentlyActiveEventImp.StartDate;
            }

        }

        public DateTime CurrentlyActiveEventEndDate
        {
            get
            {
                if (CurrentlyActiveEventImp == null)
                {
                    throw new RALVIDORException("No active event");
                }

                return CurrentlyActiveEventImp.EndDate;
            }

        }

        public string CurrentlyActiveEventTimeZone
        {
            get
            {
                if (CurrentlyActiveEventImp == null)
                {
                    throw new RALVIDORException("No active event");
                }

                return CurrentlyActiveEventImp.Timezone;
            }

        }

        #endregion Events

        #region Teams
        /// <summary>
        /// Gives the smallest number among active, non-UI-added teams whose rookie year is the
        /// event's season year or the one before, and 10000 when the event has no season or no such
        /// team exists. Example: season year Y with qualifying teams 9012 (rookie Y) and 9050
        /// (rookie Y-1) gives 9012.
        /// </summary>
        public int GetStartingRookieNumber(Guid RALVIDOREventId)
        {
            using (var systemContext = systemContextFactory())
            {
                // SingleOrDefault gives 0 when the event id has no tournament, which the check
                // below catches; it throws if the id matches more than one tournament.
                var targetYear = systemContext.Tournaments.Join(systemContext.Seasons, 
                    t => t.RALVIDORSeasonId, 
                    s => s.RALVIDORSeasonId, 
                    (t, s) => new { t, s }).Where(h => h.t.RALVIDOREventId == RALVIDOREventId).Select(h => h.s.Year).SingleOrDefault();
                if (targetYear > 0)
                {
                    var startingRookieNumberOfTeams = (from a in systemContext.Teams
                                                       where (a.RookieYear == targetYear || a.RookieYear == targetYear - 1) &&
                                                             a.WasAddedFromUI == false &&
                                                             a.IsActive == true
                                                       orderby a.TeamNumber
                                                       select a.TeamNumber).FirstOrDefault();
                    // FirstOrDefault on an int column yields 0 for an empty result, so 0 here
                    // means no rookie team was found.
                    if (startingRookieNumberOfTeams == 0)
                    {
                        return 10000;
                    }
                    return startingRookieNumberOfTeams;
                }
                return 10000;
            }
        }

        /// <summary>
        /// A team counts as a rookie when it is active, its rookie year is the event's season year
        /// or one less, and its number is at least GetStartingRookieNumber's threshold. Example:
        /// threshold 9012, team 9100 with rookie year Y-1 gives true, while team 8500 with rookie
        /// year Y gives false.
        /// </summary>
        public bool GetTeamIsRookie(Guid RALVIDOREventId, Guid RALVIDORTeamId)
        {
            bool returnValue = false;
            using (var systemContext = systemContextFactory())
            {
                // Opens a second context of its own while this one is still open.
                var startingRookieNumberOfTeams = GetStartingRookieNumber(RALVIDOREventId);
                // Single throws when the event id has no tournament with a season, so unlike
                // GetStartingRookieNumber an unknown event raises an exception here.
                var targetYear = systemContext.Tournaments.Join(systemContext.Seasons,
                    t => t.RALVIDORSeasonId,
                    s => s.RALVIDORSeasonId,
                    (t, s) => new { t, s }).Where(h => h.t.RALVIDOREventId == RALVIDOREventId).Select(h => h.s.Year).Single();
                // Unlike the threshold query, WasAddedFromUI is not checked here.
                var team = systemContext.Teams.Where(t => t.RALVIDORTeamId == RALVIDORTeamId)
                                              .Where(t => (t.RookieYear == targetYear || t.RookieYear == targetYear - 1))
                                              .Where(t => t.TeamNumber >= startingRookieNumberOfTeams)
                                              .Where(t => t.IsActive == true)
                                              .FirstOrDefault();
                if (team != null)
                {
                    returnValue = true;
                }
            }
            return returnValue;
        }

        public Team GetTeamFromId(Guid ralvidorTeamId)
        {
            Team team = null;
            using (var systemContext = systemContextFactory())
            {
                // Only active rows match; SingleOrDefault returns null for none and throws if more
                // than one active row has the id. No related entities are requested with Include.
                team = systemContext.Teams.Where(t => t.RALVIDORTeamId == ralvidorTeamId)
                                          .Where(t => t.IsActive == true)
                                          .SingleOrDefault();
            }
            return team;
        }

        public Team GetTeamFromNumber(int teamNumber)
        {
            Team team = null;
            using (var systemContext = systemContextFactory())
            {
                // Same rules as GetTeamFromId: null for no active team with the number, an
                // exception for more than one.
                team = systemContext.Teams.Where(t => t.TeamNumber == teamNumber)
                                          .Where(t => t.IsActive == true)
                                          .SingleOrDefault();
            }
            return team;
        }

        public int? GetTeamNumber(Guid ralvidorTeamIdParam)
        {
            int? teamNumber = 0;
            using (var systemContext = systemContextFactory())
            {
                // The null-conditional turns a missing active team into a null result.
                teamNumber = systemContext.Teams.SingleOrDefault(t => t.RALVIDORTeamId == ralvidorTeamIdParam && t.IsActive == true)?.TeamNumber;
            }
            return teamNumber;
        }

        public Guid GetRALVIDORTeamId(int teamNumberParam)
        {
            Guid ralvidorTeamId = Guid.Empty;
            using (var systemContext = systemContextFactory())
            {
                // Guid.Empty when no active team has the number; throws if several active teams
                // share it, which the overload taking a season narrows by year.
                var team = systemContext.Teams.SingleOrDefault(t => t.TeamNumber == teamNumberParam && t.IsActive == true);
                if (team != null)
                {
                    ralvidorTeamId = team.RALVIDORTeamId;
                }
            }
            return ralvidorTeamId;
        }

        /// <summary>
        /// Same lookup limited to team rows whose season has the given year.
        /// </summary>
        public Guid GetRALVIDORTeamId(int teamNumberParam, int seasonParam)
        {
            Guid ralvidorTeamId = Guid.Empty;
            using (var systemContext = systemContextFactory())
            {
                var team = systemContext.Teams.Join(systemContext.Seasons, //replaces Include(x => x.Season) while maintaining tracking
                        t => t.RALVIDORSeasonId,
                        s => s.RALVIDORSeasonId,
                        (t, s) => new { t, s })
                        .Where(h => h.s.Year == seasonParam)
                        .Where(h => h.t.TeamNumber == teamNumberParam)
                        .Where(h => h.t.IsActive == true)
                        .Select(h => h.t)
                        .SingleOrDefault();
                if (team != null)
                {
                    ralvidorTeamId = team.RALVIDORTeamId;
                }
            }
            return ralvidorTeamId;
        }

        /// <summary>
        /// Matches DetailKey against the enum member's name from ToString; returns null when no row
        /// matches and throws when more than one does.
        /// </summary>
        public TeamDetail GetTeamDetail(Guid ralvidorTeamId, Common.Base.Enums.TeamDetailTypes detailType)
        {
            var teamDetailRetVal = new TeamDetail();
            using (var systemContext = systemContextFactory())
            {
                var item = systemContext.TeamDetails.Where(t => t.RALVIDORTeamId == ralvidorTeamId)
                                                  .Where(t => t.DetailKey == detailType.ToString())
                                                  .SingleOrDefault();
                teamDetailRetVal = (item is TeamDetail ? item as TeamDetail : null);
            }
            return teamDetailRetVal;

        }

        #endregion Teams

        #region Events
        /// <summary>
        /// Splits the code at '-': the trimmed first part is the parent code, the trimmed second
        /// part is the child code, and any further parts are ignored. Example: "ABC-XY" gives
        /// parent "ABC" and child "XY"; "ABC" has no second part, so only the plain lookup at the
        /// end runs.
        /// </summary>
        public Guid GetRALVIDOREventId(string eventCode, int seasonParam, bool restrictDivisions)
        {
            Guid ralvidorEventId = Guid.Empty;
            string childEventCode = null;
            var singleDayEvent = false;
            string[] tempArr = eventCode.Split(new char[] { '-' });
            string parentEventCode = tempArr[0].Trim();

            try
            {
                // Indexing a missing second element throws IndexOutOfRangeException, which is
                // caught below to mark a code with no '-'.
                string childEventCodeTest = tempArr[1].Trim();
            }
            catch (Exception)
            {
                singleDayEvent = true;
            }
            if (singleDayEvent == false)
            {
                childEventCode = tempArr[1].Trim();
            }

            using (var systemContext = systemContextFactory())
            {
                if (childEventCode != null)
                {
                    // The join keeps only tournaments that also have a FIRSTEvent row, and the
                    // season filter goes through the Season navigation; nothing matching yields
                    // the default Guid.
                    var tempVar =
                    (from t in systemContext.Tournaments
                        join e in systemContext.FIRSTEvents on t.RALVIDOREventId equals e.RALVIDOREventId
                        where t.TournamentCode == childEventCode && t.Season.Year == seasonParam
                        select t.RALVIDOREventId).FirstOrDefault();

                    if (tempVar == default(Guid))
                    {
                        // With divisions allowed, falls back to the tournament with the child code
                        // whose DivisionRALVIDOREventId is the parent tournament's event id. With
                        // restrictDivisions set, an unmatched child gives Guid.Empty.
                        if (!restrictDivisions)
                        {
                            var parentTournament = (from t in systemContext.Tournaments 
                            join s in systemContext.Seasons on t.RALVIDORSeasonId equals s.RALVIDORSeasonId
                            where s.Year == seasonParam select t)
                            .Where(t=>t.TournamentCode == parentEventCode)
                            .Select(t => t.RALVIDOREventId)
                            .FirstOrDefault();
                            // Matches by child code and the parent's event id; if the parent code
                            // was not found, parentTournament is Guid.Empty and the match is made
                            // against that value.
                            ralvidorEventId = systemContext.Tournaments.Where(t => t.TournamentCode == childEventCode)
                                                                  .Where(t => t.DivisionRALVIDOREventId == parentTournament)
                                                                  .Select(t => t.RALVIDOREventId)
                                                                  .FirstOrDefault();
                        }
                    }
                    else
                    {
                        ralvidorEventId = tempVar;
                    }
                    return ralvidorEventId;
                }
                // Codes without '-' are compared whole and untrimmed, and need only a tournament
                // in a season of that year, not a FIRSTEvent row.
                ralvidorEventId = (from t in systemContext.Tournaments join s in systemContext.Seasons on t.RALVIDORSeasonId equals s.RALVIDORSeasonId
                            where s.Year == seasonParam && t.TournamentCode == eventCode
                            select t.RALVIDOREventId).FirstOrDefault();
            }
            return ralvidorEventId;
        }
        #endregion Events

        #region Demo
        public List<Team> GetDemoTeams()
        {
            List<Team> qryRetVal = null;
            using (var systemContext = systemContextFactory())
            {
                // Returns every row flagged DemoTeam, active or not.
                qryRetVal = systemContext.Teams.Where(t => t.DemoTeam == true).ToList();

            }
            return qryRetVal;
        }
        #endregion Demo

        #region Registration
        public List<EventRegistration> GetRegRecordsForEvent(Guid RALVIDOREventId)
        {
            List<EventRegistration> registrationList = new List<EventRegistration>();
            using (var systemContext = systemContextFactory())
            {
                // Only active registrations for the event; the list is empty when there are none.
                registrationList = systemContext.EventRegistrations.Where(x => x.RALVIDOREventId == RALVIDOREventId)
                                                                   .Where(x => x.IsActive == true)
                                                                   .ToList();
            }
            
            return registrationList;
        }
        #endregion Registration

        #region Awards
        public List<AwardEligibilityEventModel> GetAwardEligibility_AllEvents()
        {
            List<AwardEligibilityEventModel> qryRetVal = new List<AwardEligibilityEventModel>();
            using (var systemContext = systemContextFactory())
            {
                // Include loads each Tournament in the same query so TournamentType can be read
                // while enumerating; one model is added per FIRSTEvent row.
                foreach (var item in systemContext.FIRSTEvents.Include(x => x.Tournament))
                {
                    qryRetVal.Add(new AwardEligibilityEventModel { RALVIDOREventId = item.RALVIDOREventId, RALVIDORDistrictId = item.RALVIDORDistrictId, TournamentType = item.Tournament.TournamentType });
                }
            }

            return qryRetVal;
        }

        public List<AwardEligibilityAwardModel> GetAwardEligibility_AllAwards()
        {
            List<AwardEligibilityAwardModel> qryRetVal = new List<AwardEligibilityAwardModel>();
            using (var systemContext = systemContextFactory())
            {
                // Copies every award row into a flat model.
                foreach (var item in systemContext.Awards.Select(a => a))
                {
                    qryRetVal.Add(new AwardEligibilityAwardModel
                    {
                        RALVIDORAwardId = item.RALVIDORAwardId,
                        TournamentType = item.TournamentType,
                        AwardType = item.AwardType,
                        CultureType = item.CultureType,
                        AwardName = item.AwardName
                    });
                }
            }

            return qryRetVal;
        }

        public Award GetSingleAwardInfo(Guid RALVIDORAwardId)
        {
            var awardRetVal = new Award();
            using (var systemContext = systemContextFactory())
            {
                // Single throws when no award has the id, so callers get an exception rather than
                // null.
                awardRetVal = systemContext.Awards.Where(a => a.RALVIDORAwardId == RALVIDORAwardId)
                                                  .Single();
            }
            return awardRetVal;
        }
        #endregion Awards

        #region General
        public Guid? CurrentlyActiveSeasonGuid
        {
            get
            {
                Guid? qryRetVal = null;
                using (var systemContext = systemContextFactory())
                {
                    // SingleOrDefault throws if more than one season is active; an empty result
                    // gives the default Guid, which becomes null below.
                    var qryRetValGuid = systemContext.Seasons.Where(s => s.IsActive).Select(s => s.RALVIDORSeasonId).SingleOrDefault();
                    qryRetVal =  (qryRetValGuid == default(Guid) ? (Guid?)null : qryRetValGuid);

                }
                return qryRetVal;
            }
        }

        /// <summary>
        /// Returns the Guid for the district with the given districtCode.
        /// </summary>
        /// <param name="districtCode"></param>
        /// <returns>Guid from the District table</returns>
        public Guid GetRALVIDORDistrictId(string districtCode)
        {
            Guid qryRetVal = Guid.Empty;
            using (var systemContext = systemContextFactory())
            {
                // Guid.Empty when no district has the code; throws when more than one does.
                var item = systemContext.Districts.Where(r => r.DistrictCode == districtCode).SingleOrDefault();
                if (item != null)
                {
                    qryRetVal = item.RALVIDORDistrictId;
                }
            }
            return qryRetVal;
        }

        /// <summary>
        /// Returns the Guid for the Season with the given year.
        /// </summary>
        /// <param name="year"></param>
        /// <returns>Guid from the Season table</returns>
        public Guid GetRALVIDORSeasonId(int year)
        {
            Guid qryRetVal = Guid.Empty;
            using (var systemContext = systemContextFactory())
            {
                // Guid.Empty when no season has the year; throws when several do.
                var item = systemContext.Seasons.Where(s => s.Year == year).SingleOrDefault();
                if (item != null)
                {
                    qryRetVal = item.RALVIDORSeasonId;
                }
            }
            return qryRetVal;
        }

        /// <summary>
        /// Returns null when there is no active season, no row for it, or no stored
        /// ExpectedVersions; otherwise the bytes are turned back into a RobotSoftwareVersions by
        /// SerializationHelper. The active season id comes from one context and the row is reloaded
        /// in a second.
        /// </summary>
        public RobotSoftwareVersions GetRobotSoftwareVersions()
        {
            RobotSoftwareVersions retVal = null;
            var seasonId = CurrentlyActiveSeasonGuid;
            if (seasonId != null)
            {
                using (var systemContext = systemContextFactory())
                {
                    var item = systemContext.Seasons.Where(s => s.RALVIDORSeasonId == seasonId).SingleOrDefault();
                    if ((item is Season) && (item.ExpectedVersions != null))
                    {
                        retVal = SerializationHelper.FromByteArray<RobotSoftwareVersions>(item.ExpectedVersions);
                    }
                }
            }
            return retVal;
        }        
        #endregion

        #region IDisposable Support
        public void Dispose()
        {
            // Removes the hub handler; SuppressFinalize then stops the finalizer from running
            // Dispose(false).
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~SystemBaseRepository()
        {
            // Passes false, so HubClientClosed is not run from the finalizer.
            Dispose(false);
        }

        /// <summary>
        /// Virtual so derived repositories can add their own cleanup; only the disposing path
        /// touches the subscription.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                HubClientClosed();
            }

        }
        #endregion
    }
}
