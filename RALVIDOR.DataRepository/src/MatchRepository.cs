/*
 * Stores and reads the match records of the currently active event: schedule rows, their stations,
 * one or more plays per scheduled match, per-station play statuses, alliances and timeout notes.
 * Match setup goes from one of the two public InsertOrUpdateMatch overloads, which sync schedule
 * station teams, into the private overload, which either reuses the newest play of the schedule
 * row or adds a new play. Every step shares one context and one transaction, so a failure anywhere
 * rolls the whole setup back. The read methods turn rows into view items resolved as Autofac Owned
 * instances, and the schedule view takes its scores from GetCurrentResults. Each method opens its
 * own short-lived context and reads the active event, level and team lookups from
 * systemRepository. Getters wrapped in try/catch log the error and return their default, while the
 * transactional writers roll back and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
using RALVIDOR.DataModel;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataModel.ViewsV1;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace RALVIDOR.DataRepository
{
    /// <summary>
    /// Repository for match scheduling, play tracking and scoring. It relies on the
    /// systemRepository, eventContextFactory, scope and logger members that EventBaseRepository
    /// sets up from the constructor arguments.
    /// </summary>
    public class MatchRepository : EventBaseRepository, IMatchRepository
    {
        /// <summary>
        /// All dependencies go straight to the base class, and this constructor keeps no state of
        /// its own.
        /// </summary>
        public MatchRepository(ISystemBaseRepository systemRepositoryParam, Func<IFRCDbSystemContext> systemContextFactoryParam, Func<IFRCDbEventContext> eventContextFactoryParam, ILifetimeScope scopeParam, ILogger<MatchRepository> loggerParam) : base(systemRepositoryParam, systemContextFactoryParam, eventContextFactoryParam, scopeParam, loggerParam) { }
        //--------------------------------public methods--------------------------------//
        public Tuple<Guid, int> InsertOrUpdateMatch(FieldTypes fieldTypeParam, IDriverStationConfig[] driverStationsParam, byte[] defaultFieldConfigurationDetailsParam, byte[] defaultScoreDetailsParam, bool isPrestart)
        {
            // Sets up a test match for a field type. It finds or creates the test schedule row,
            // assigns each driver station's team, then lets the private overload pick or create
            // the play. The returned pair is (match id, play number). The empty default is
            // replaced on every successful path, because each branch of the private overload
            // assigns a result.
            Tuple<Guid, int> retVal = new Tuple<Guid, int>(Guid.Empty, 0);
            // The number depends on the field type, so each field type keeps its own test schedule
            // row within the event.
            int matchNumber = RALVIDORStaticValues.GetTestMatchNumber(fieldTypeParam);
            // The event id is read once, so every row written in this call belongs to the same
            // event even if the active event changes meanwhile.
            Guid eventId = systemRepository.CurrentlyActiveRALVIDOREventId;
            using (IFRCDbEventContext context = eventContextFactory())
            {
                // The schedule row, its stations, the play and its station statuses are written
                // under this one transaction, so a partly configured test match is never
                // committed.
                using (var transaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        // TournamentLevel.None marks test rows. SingleOrDefault throws if two test
                        // rows share this event and number, and that exception goes through the
                        // rollback path below.
                        ScheduleDetail testScheduleRec = context.ScheduleDetails.SingleOrDefault(x => x.RALVIDOREventId == eventId && x.MatchNumber == matchNumber && x.TournamentLevel == TournamentLevel.None);
                        if (testScheduleRec == null)
                        {
                            // One timestamp is shared by the schedule row and its stations, so
                            // their start, created and modified times match exactly.
                            DateTime timeNow = DateTime.UtcNow;
                            string userId = "Test Match";
                            // The id is generated on the client, so the private overload can
                            // already key its match query on it before anything is saved.
                            testScheduleRec = new ScheduleDetail() {
                                RALVIDOREventId = eventId, RALVIDORScheduleDetailId = Guid.NewGuid(),
                                TournamentLevel = TournamentLevel.None, Description = "Test Match", FieldType = fieldTypeParam,
                                MatchNumber = matchNumber, FieldConfigurationDetails = defaultFieldConfigurationDetailsParam,
                                StartTime = timeNow, CreatedOn = timeNow, CreatedBy = userId, ModifiedOn = timeNow
                            };
                            // The row is only tracked here. Nothing reaches the database until
                            // SaveChanges runs after the private overload has added the play.
                            context.ScheduleDetails.Add(testScheduleRec);
                            // One schedule station is created for each driver station config,
                            // taking its alliance and station position from the config.
                            foreach (IDriverStationConfig ds in driverStationsParam)
                            {
                                ScheduleStation station = new ScheduleStation() { RALVIDORScheduleDetailId = testScheduleRec.RALVIDORScheduleDetailId, Alliance = ds.Alliance, Station = ds.Station, RALVIDOREventId = eventId, IsSurrogate = false, CreatedOn = timeNow, CreatedBy = userId, ModifiedOn = timeNow };
                                // A test robot leaves the station without a team id, so later
                                // views treat that seat as having no team.
                                if (!ds.IsTestRobot)
                                {
                                    // On first creation the team id comes from systemRepository by
                                    // team number. The update branch below reads it from
                                    // ParticipantsView for the active event instead.
                                    station.RALVIDORTeamId = systemRepository.GetRALVIDORTeamId(ds.TeamNumber);
                                }
                                // Attached through the navigation collection, so the stations are
                                // saved together with their parent row.
                                testScheduleRec.Stations.Add(station);
                            }
                        }
                        else
                        {
                            //update station teams in case they changed
                            foreach (IDriverStationConfig ds in driverStationsParam)
                            {
                                // Single requires exactly one existing station at this alliance
                                // and position. A config for a seat that was never created throws
                                // and aborts the whole setup.
                                ScheduleStation station = context.Stations.Single(s => s.RALVIDORScheduleDetailId == testScheduleRec.RALVIDORScheduleDetailId && s.Alliance == ds.Alliance && s.Station == ds.Station);
                                if (ds.IsTestRobot)
                                {
                                    // Switching a seat to a test robot clears any team that an
                                    // earlier test run stored there.
                                    station.RALVIDORTeamId = null;
                                }
                                else
                                {
                                    // First throws when the team number is not a participant of
                                    // the active event, which rolls back the setup.
                                    station.RALVIDORTeamId = context.ParticipantsView.Where(fep => fep.RALVIDOREventId == eventId && fep.TeamNumber == ds.TeamNumber).Select(x => x.RALVIDORTeamId).First();
                                }
                            }
                        }

                        // The same context is passed in, so the play rows the private overload
                        // adds are committed or rolled back together with the station changes
                        // above.
                        retVal = InsertOrUpdateMatch(testScheduleRec, fieldTypeParam, driverStationsParam, defaultScoreDetailsParam, context, isPrestart);

                        // SaveChanges runs inside the open transaction. Other connections see the
                        // rows only after Commit succeeds.
                        context.SaveChanges();
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        // The error is logged and the transaction rolled back, then the exception
                        // is rethrown unchanged so the caller still sees the failure.
                        logger.LogError("Error inserting new match record", ex);
                        transaction.Rollback();
                        throw;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Sets up a scheduled (non-test) match by its schedule row id. It rewrites the team on
        /// each matching schedule station and then delegates to the private overload inside one
        /// transaction. Unlike the test overload, it never creates schedule rows or stations.
        /// </summary>
        public Tuple<Guid, int> InsertOrUpdateMatch(Guid scheduleDetailParam, FieldTypes fieldTypeParam, IDriverStationConfig[] driverStationsParam, byte[] defaultScoreDetailsParam, bool isPrestart)
        {
            Tuple<Guid, int> retVal = new Tuple<Guid, int>(Guid.Empty, 0);
            Guid eventId = systemRepository.CurrentlyActiveRALVIDOREventId;
            TournamentLevel level = systemRepository.CurrentlyActiveTournamentLevel;
            using (IFRCDbEventContext context = eventContextFactory())
            {
                using (var transaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        // First throws if no schedule row has this id, and the catch below then
                        // rolls back and rethrows.
                        ScheduleDetail scheduleDetail = context.ScheduleDetails.First(x => x.RALVIDORScheduleDetailId == scheduleDetailParam);
                        foreach (IDriverStationConfig ds in driverStationsParam)
                        {
                            // Each driver station must match exactly one schedule station of this
                            // row, or Single throws and the setup is abandoned.
                            ScheduleStation station = context.Stations.Single(s => s.RALVIDORScheduleDetailId == scheduleDetailParam && s.Alliance == ds.Alliance && s.Station == ds.Station);
                            if (ds.IsTestRobot)
                            {
                                // A test robot in a scheduled seat clears the team from the
                                // schedule station itself, not only from the play status.
                                station.RALVIDORTeamId = null;
                            }
                            else
                            {
                                // The team id is resolved through ParticipantsView for the active
                                // event. First throws if that team is not registered there.
                                station.RALVIDORTeamId = context.ParticipantsView.Where(fep => fep.RALVIDOREventId == eventId && fep.TeamNumber == ds.TeamNumber).Select(x => x.RALVIDORTeamId).First();
                            }
                        }

                        // The schedule row loaded above is passed in so the private overload can
                        // read its id without another query.
                        retVal = InsertOrUpdateMatch(scheduleDetail, fieldTypeParam, driverStationsParam, defaultScoreDetailsParam, context, isPrestart);

                        // Station and play changes are saved as one unit. Commit follows only when
                        // SaveChanges succeeds.
                        context.SaveChanges();
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Logged, rolled back and rethrown, so the caller never gets a result for
                        // a setup that was not stored.
                        logger.LogError("Error inserting new match record", ex);
                        transaction.Rollback();
                        throw;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Decides which play of a schedule row this setup belongs to. With no play yet, or when
        /// the newest play was cancelled or has post-match time, a new play is added with the next
        /// number. A newest play that never prestarted is started now. A newest play that
        /// prestarted but is neither cancelled nor finished is updated in place. Example: plays 1
        /// and 2 exist and play 2 has PostMatchTime, so play 3 is created. Changes are only
        /// tracked, and the caller saves and commits.
        /// </summary>
        private Tuple<Guid, int> InsertOrUpdateMatch(ScheduleDetail scheduleDetailParam, FieldTypes fieldTypeParam, IDriverStationConfig[] driverStationsParam, byte[] defaultScoreDetailsParam, IFRCDbEventContext context, bool isPrestart)
        {
            Tuple<Guid, int> retVal = new Tuple<Guid, int>(Guid.Empty, 0);
            // The event id is read again from systemRepository rather than passed in, so new plays
            // and statuses carry the event that is active at this moment.
            Guid eventId = systemRepository.CurrentlyActiveRALVIDOREventId;
            // Only the newest play (highest PlayNumber) counts. StationStatuses is included
            // because the in-progress branch rewrites those statuses in place.
            Match existingMatch = context.Matches.Include(x => x.StationStatuses).Where(m => m.RALVIDORScheduleDetailId == scheduleDetailParam.RALVIDORScheduleDetailId).OrderByDescending(m => m.PlayNumber).FirstOrDefault();
            // The default of 1 is used when the schedule row has no play yet. It is replaced only
            // when the newest play is already over.
            int playNumberToInsert = 1;
            bool isNewMatch = true;
            if (existingMatch != null)
            {   //see if this match is the current match waiting to start else increment playnumber for new match
                // A play row can exist with no prestart time. It is reused rather than numbered
                // again, so its play number stays the same.
                if (existingMatch.InitialPreStartTime == null)
                {
                    //existing match record whose setup never started -- start setup now and add station statuses
                    existingMatch.InitialPreStartTime = DateTime.UtcNow;
                    // Its first prestart starts the counter at 1, and the initial and final
                    // prestart times begin equal.
                    existingMatch.PreStartCount = 1;
                    existingMatch.FinalPreStartTime = existingMatch.InitialPreStartTime;
                    // InitialPreStartTime was set just above, so the DateTime.UtcNow fallback is
                    // not taken here.
                    existingMatch.ModifiedOn = existingMatch.InitialPreStartTime ?? DateTime.UtcNow;
                    existingMatch.ModifiedBy = "Match Repo Updater";

                    // This branch adds a fresh status for each driver station config, copying
                    // bypass and disqualification flags as they stand at setup.
                    foreach (IDriverStationConfig ds in driverStationsParam)
                    {
                        MatchStationStatus station = new MatchStationStatus()
                        {
                            RALVIDOREventId = eventId,
                            RALVIDORMatchId = existingMatch.RALVIDORMatchId
                        };
                        if (!ds.IsTestRobot)
                        {
                            // A participant lookup for the active event. First throws if the team
                            // number is unknown, and the caller's transaction then rolls back.
                            station.RALVIDORTeamId = context.ParticipantsView.Where(fep => fep.RALVIDOREventId == eventId && fep.TeamNumber == ds.TeamNumber).Select(x => x.RALVIDORTeamId).First();
                        }
                        station.Alliance = ds.Alliance;
                        station.Station = ds.Station;
                        station.BypassedAtStart = ds.IsBypassed;
                        station.Disqualified = ds.IsDisqualified;
                        context.MatchStationStatuses.Add(station);
                    }
                    // Clearing isNewMatch stops the insert block below from adding a second play
                    // for the same setup.
                    isNewMatch = false;
                    retVal = new Tuple<Guid, int>(existingMatch.RALVIDORMatchId, existingMatch.PlayNumber);
                }
                else if (existingMatch.InitialPreStartTime != null && //match was not aborted before setup could start
                    existingMatch.CancelMatchTime == null && //match was not cancelled after setup could start
                    existingMatch.PostMatchTime == null) //match has not yet started/ended
                {
                    //existing match -- setup started but not finished, could be prestart or savestart update
                    if (isPrestart)
                    {   //if prestart then increment counter
                        // Only prestart calls count. Example: PreStartCount 2 becomes 3 and
                        // FinalPreStartTime moves to now. A save-start call keeps both values.
                        existingMatch.PreStartCount += 1;
                        existingMatch.FinalPreStartTime = DateTime.UtcNow;
                    }
                    // On a save-start call this keeps the last prestart time as ModifiedOn rather
                    // than the current time.
                    existingMatch.ModifiedOn = existingMatch.FinalPreStartTime ?? DateTime.UtcNow;
                    existingMatch.ModifiedBy = "Match Repo Updater";

                    // Statuses are changed in place here, and no new status rows are added in this
                    // branch.
                    foreach (MatchStationStatus station in existingMatch.StationStatuses)
                    {
                        // Driven by the stored statuses. First throws if a stored status has no
                        // config at its alliance and station, and configs with no stored status
                        // are ignored.
                        IDriverStationConfig cfg = driverStationsParam.First(x => x.Alliance == station.Alliance && x.Station == station.Station);
                        if (cfg.IsTestRobot)
                        {
                            station.RALVIDORTeamId = null;
                        }
                        else
                        {
                            // The team is looked up again each time, so a team change made between
                            // prestarts reaches the play status.
                            station.RALVIDORTeamId = context.ParticipantsView.Where(fep => fep.RALVIDOREventId == eventId && fep.TeamNumber == cfg.TeamNumber).Select(x => x.RALVIDORTeamId).First(); ;
                        }
                        // Bypass and disqualification are overwritten from the current configs on
                        // every update, so the latest setup values win.
                        station.BypassedAtStart = cfg.IsBypassed;
                        station.Disqualified = cfg.IsDisqualified;
                    }
                    isNewMatch = false;
                    retVal = new Tuple<Guid, int>(existingMatch.RALVIDORMatchId, existingMatch.PlayNumber);
                }
                else
                {
                    // Example: the newest play 2 was cancelled, so the next play number is 3. The
                    // old play row is left as it was.
                    playNumberToInsert = existingMatch.PlayNumber + 1;
                }
            }

            // Reached when there was no play, or when the newest play was cancelled or has
            // post-match time.
            if (isNewMatch)
            {   //new match -- either no existing match or setup finished
                DateTime timeNow = DateTime.UtcNow;
                // A new play starts prestarted once, with both prestart times set to now. Its
                // ScoreDetails begins as the supplied default score bytes.
                Match newMatchRecord = new Match()
                {
                    RALVIDORMatchId = Guid.NewGuid(),
                    RALVIDORScheduleDetailId = scheduleDetailParam.RALVIDORScheduleDetailId,
                    PlayNumber = playNumberToInsert,
                    FieldType = fieldTypeParam,
                    InitialPreStartTime = timeNow,
                    FinalPreStartTime = timeNow,
                    PreStartCount = 1,
                    RALVIDOREventId = eventId,
                    CreatedOn = timeNow,
                    CreatedBy = "Match Repo Inserter",
                    ModifiedOn = timeNow,
                    ScoreDetails = defaultScoreDetailsParam
                };
                context.Matches.Add(newMatchRecord);
                foreach (IDriverStationConfig ds in driverStationsParam)
                {
                    // For real teams the Single below acts as a check: it throws unless the team
                    // has exactly one EventParticipants row for the active event, which aborts the
                    // whole setup.
                    if (!ds.IsTestRobot)
                    {
                        Guid ralvidorTeamId = systemRepository.GetRALVIDORTeamId(ds.TeamNumber);
                        context.EventParticipants.Single(fep => fep.RALVIDOREventId == eventId && fep.RALVIDORTeamId == ralvidorTeamId);
                    }

                    // A status row is created for each driver station config, keyed to the new
                    // play's id generated above.
                    MatchStationStatus station = new MatchStationStatus()
                    {
                        RALVIDOREventId = eventId,
                        RALVIDORMatchId = newMatchRecord.RALVIDORMatchId
                    };
                    if (!ds.IsTestRobot)
                    {
                        // The team id for the status comes from ParticipantsView by team number
                        // for the active event. A test robot's status keeps no team.
                        station.RALVIDORTeamId = context.ParticipantsView.Where(fep => fep.RALVIDOREventId == eventId && fep.TeamNumber == ds.TeamNumber).Select(x => x.RALVIDORTeamId).First();
                    }
                    station.Alliance = ds.Alliance;
                    station.Station = ds.Station;
                    station.BypassedAtStart = ds.IsBypassed;
                    station.Disqualified = ds.IsDisqualified;
                    context.MatchStationStatuses.Add(station);
                }

                // The caller receives the new play's id and number. Nothing is saved yet.
                retVal = new Tuple<Guid, int>(newMatchRecord.RALVIDORMatchId, newMatchRecord.PlayNumber);
            }

            return retVal;
        }

        /// <summary>
        /// Creates the next playoff schedule row by copying the teams and station layout of playoff
        /// match matchNumber - 1. Example: matchNumber 15 copies every station of playoff match 14.
        /// There is no explicit transaction, but the single SaveChanges writes the row and its
        /// stations together.
        /// </summary>
        public void InsertOvertimeMatch(int matchNumber)
        {
            string userId = "MatchRepo InsertOvertime";
            DateTime timeNow = DateTime.UtcNow;
            using (IFRCDbEventContext context = eventContextFactory())
            {
                // Single throws if playoff match matchNumber - 1 is missing or duplicated, and
                // nothing is added in that case.
                ScheduleDetail previousMatch = context.ScheduleDetails.Where(sd => sd.TournamentLevel == TournamentLevel.Playoff && sd.MatchNumber == matchNumber - 1).Single();
                // The stations are loaded as an array before the new rows are added, so the loop
                // below copies only the previous match's seats.
                ScheduleStation[] participants = context.Stations.Where(ss => ss.RALVIDORScheduleDetailId == previousMatch.RALVIDORScheduleDetailId).ToArray();
                Guid newRALVIDORScheduleDetailId = Guid.NewGuid();
                ScheduleDetail matchDetailNew = new ScheduleDetail()
                {
                    RALVIDORScheduleDetailId = newRALVIDORScheduleDetailId,
                    RALVIDOREventId = previousMatch.RALVIDOREventId,
                    TournamentLevel = TournamentLevel.Playoff,
                    MatchNumber = matchNumber,
                    FieldType = previousMatch.FieldType,
                    Description = RALVIDORStaticValues.WLTGame_MatchNumberAndLevelToDescription(matchNumber, TournamentLevel.Playoff, systemRepository.CurrentlyActiveNumberOfAlliances, systemRepository.CurrentlyActiveTournamentType),
                    StartTime = timeNow,
                    CreatedOn = timeNow,
                    ModifiedOn = timeNow,
                    CreatedBy = userId
                };
                context.ScheduleDetails.Add(matchDetailNew);
                // Each seat keeps its alliance, position, team and surrogate flag. Only the
                // schedule row id and audit fields change.
                foreach (ScheduleStation station in participants)
                {
                    ScheduleStation newStation = new ScheduleStation()
                    {
                        RALVIDORScheduleDetailId = newRALVIDORScheduleDetailId,
                        Alliance = station.Alliance,
                        Station = station.Station,
                        RALVIDOREventId = station.RALVIDOREventId,
                        RALVIDORTeamId = station.RALVIDORTeamId,
                        IsSurrogate = station.IsSurrogate,
                        CreatedOn = timeNow,
                        ModifiedOn = timeNow,
                        CreatedBy = userId
                    };
                    context.Stations.Add(newStation);
                }
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Returns the schedule row for this level and number, or null if there is none.
        /// SingleOrDefault throws if several rows match. The entity is returned after its context
        /// is disposed, so its navigation collections are not loaded.
        /// </summary>
        public ScheduleDetail CheckScheduleDetailExists(TournamentLevel levelParam, int matchNumberParam)
        {
            using (IFRCDbEventContext context = eventContextFactory())
            {
                return context.ScheduleDetails.Where(sd => sd.MatchNumber == matchNumberParam).Where(sd => sd.TournamentLevel == levelParam).SingleOrDefault();
            }
        }

        /// <summary>
        /// Each of the timing setters below passes a DateToUpdate value to the inherited
        /// UpdateMatchDateTime, and that value selects which time is written for the match.
        /// </summary>
        public void UpdateMatchAutoStart(Guid matchIdParam, DateTime timeParam)
        {
            UpdateMatchDateTime(matchIdParam, timeParam, DateToUpdate.AutoStart);
        }

        public void UpdateMatchAutoEnd(Guid matchIdParam, DateTime timeParam)
        {
            UpdateMatchDateTime(matchIdParam, timeParam, DateToUpdate.AutoEnd);
        }

        public void UpdateMatchTeleopStart(Guid matchIdParam, DateTime timeParam)
        {
            UpdateMatchDateTime(matchIdParam, timeParam, DateToUpdate.TeleopStart);
        }

        public void UpdateMatchTeleopEnd(Guid matchIdParam, DateTime timeParam)
        {
            UpdateMatchDateTime(matchIdParam, timeParam, DateToUpdate.TeleopEnd);
        }

        public void UpdateMatchRefCommit(Guid matchIdParam, DateTime timeParam)
        {
            UpdateMatchDateTime(matchIdParam, timeParam, DateToUpdate.RefCommit);
        }

        /// <summary>
        /// This setter passes the CancelMatch value, following the same route as the other timing
        /// setters.
        /// </summary>
        public void UpdateMatchCancelMatch(Guid matchIdParam, DateTime timeParam)
        {
            UpdateMatchDateTime(matchIdParam, timeParam, DateToUpdate.CancelMatch);
        }

        /// <summary>
        /// The time from the auto start of the level's previous match to this match's auto start,
        /// stored on the match; null when the level has no earlier started match.
        /// </summary>
        public TimeSpan? UpdateMatchCycleTime(Guid matchIdParam, TournamentLevel tourneyLevelParam)
        {
            // Example: matches of the same event and level have auto starts at 10:00, 10:07 and
            // 10:15, so the 10:15 match gets a cycle time of 8 minutes.
            using (var context = eventContextFactory.Invoke())
            {
                // Single throws if the match id is unknown. ScheduleDetail is included because the
                // next query reads the match's event id through it.
                Match match = context.Matches.Include(x => x.ScheduleDetail).Single(x => x.RALVIDORMatchId == matchIdParam);
                // Only other matches of the same event and level that started strictly earlier are
                // considered. Max of the nullable start times is null when no such match exists.
                DateTime? previousStart = context.Matches
                    .Where(x => x.ScheduleDetail.RALVIDOREventId == match.ScheduleDetail.RALVIDOREventId && x.ScheduleDetail.TournamentLevel == tourneyLevelParam && x.RALVIDORMatchId != matchIdParam && x.AutoStartTime < match.AutoStartTime)
                    .Max(x => x.AutoStartTime);

                // Lifted subtraction: if either start time is null, CycleTime becomes null and is
                // stored as null.
                match.CycleTime = match.AutoStartTime - previousStart;
                context.SaveChanges();
                return match.CycleTime;
            }
        }

        public void UpdateMatchPostMatch(Guid matchIdParam, DateTime timeParam)
        {
            UpdateMatchDateTime(matchIdParam, timeParam, DateToUpdate.PostMatch);
        }

        /// <summary>
        /// Builds a lookup keyed by team number of the active event's participants, with key
        /// status, qualification card and, for teams on an alliance, the alliance's playoff card.
        /// Dictionary.Add throws if two participants share a team number.
        /// </summary>
        public Dictionary<int, EventParticipantStatus> SelectEventParticipantStatusCache()
        {
            Dictionary<int, EventParticipantStatus> retVal = new Dictionary<int, EventParticipantStatus>();
            List<ParticipantView> participants = new List<ParticipantView>();
            using (IFRCDbEventContext context = eventContextFactory())
            {
                // The whole participant list is loaded first. The loop below then runs one
                // alliance query per participant that has an alliance number.
                participants = context.ParticipantsView.Where(x => x.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId).ToList();
                foreach (ParticipantView participant in participants)
                {
                    CardStatusType? cardCarryPlayoff = null;
                    // Participants without an alliance number keep a null playoff card status.
                    if (participant.AllianceNumber != null)
                    {
                        // Single throws if no alliance row has this number or several do. The
                        // query matches on alliance number only.
                        cardCarryPlayoff = context.Alliances.Where(x => x.AllianceNumber == participant.AllianceNumber).Select(x => x.CardCarryPlayoff).Single();
                    }
                    retVal.Add(participant.TeamNumber, new EventParticipantStatus()
                    {
                        TeamNumber = participant.TeamNumber,
                        AllianceNumber = participant.AllianceNumber,
                        WPAKey = participant.WPAKey,
                        KeyStatus = participant.WPAKeyStatus,
                        CardStatusQualification = participant.CardCarryQualification,
                        CardStatusPlayoff = cardCarryPlayoff
                    });
                }
            }
            return retVal;
        }

        /// <summary>
        /// Turns the stored log of one station in one match into view items, one per log entry, in
        /// their stored order. It returns an empty array, not null, when no log exists. Each item
        /// is an Owned instance that the caller must dispose.
        /// </summary>
        public Owned<IMatchModuleMatchShowLogViewItem>[] GetLog(Guid matchIdParam, AllianceType allianceParam, StationType stationParam)
        {
            Owned<IMatchModuleMatchShowLogViewItem>[] retVal = null;

            using (IFRCDbEventContext context = eventContextFactory())
            {
                List<Owned<IMatchModuleMatchShowLogViewItem>> items = new List<Owned<IMatchModuleMatchShowLogViewItem>>();
                // FirstOrDefault means that if several log rows exist for this match, alliance and
                // station, only one of them is read.
                byte[] serializedLog = context.MatchStationLogs
                    .Where(x => x.RALVIDORMatchId == matchIdParam
                        && x.Alliance == allianceParam
                        && x.Station == stationParam)
                    .Select(x => x.RALVIDORLogData).FirstOrDefault();

                if (serializedLog != null)
                {
                    // The blob is deserialized as a RALVIDORLog array through SerializationHelper,
                    // and the loop reads its entries in order.
                    RALVIDORLog[] deserializedLog = SerializationHelper.FromByteArray<RALVIDORLog[]>(serializedLog);
                    foreach (RALVIDORLog log in deserializedLog)
                    {
                        // Autofac's Owned gives each item its own lifetime scope. Disposing the
                        // item releases it and anything resolved for it.
                        Owned<IMatchModuleMatchShowLogViewItem> item = scope.Resolve<Owned<IMatchModuleMatchShowLogViewItem>>();
                        IMatchModuleMatchShowLogViewItem logItem = item.Value;
                        logItem.TimeStamp = log.TimeStamp;
                        logItem.MatchTime = log.MatchTime;
                        logItem.Auto = log.IsAuto;
                        logItem.DSLinkActive = log.Connection;
                        logItem.Enabled = log.IsEnabled;
                        logItem.EStopPressed = log.IsEstopped;
                        logItem.LinkActive = log.LinkActive;
                        logItem.RadioLink = log.RadioLink;
                        logItem.RIOLink = log.RIOLink;
                        logItem.AverageTripTime = (int)log.AverageTripTime;
                        logItem.LostPackets = log.LostPackets;
                        logItem.Battery = log.Battery;
                        logItem.Brownout = log.Brownout;
                        logItem.Signal = log.Signal;
                        logItem.Noise = log.Noise;
                        logItem.SNR = log.SNR;
                        logItem.DataRateTotal = log.DataRateTotal;
                        items.Add(item);
                    }
                }
                retVal = items.ToArray();
            }

            return retVal;
        }

        /// <summary>
        /// Builds the schedule grid for the active event and level, one item per schedule row in
        /// match number order. Each item has its teams, any committed final scores and a derived
        /// status. It returns null when no event is active or the level is neither Playoff nor
        /// Qualification.
        /// </summary>
        public Owned<IMatchModuleScheduleViewItem>[] GetCurrentSchedule()
        {
            Owned<IMatchModuleScheduleViewItem>[] retVal = null;
            using (IFRCDbEventContext context = eventContextFactory())
            {
                // When no event is active the context is opened but not queried, and retVal stays
                // null.
                if (systemRepository.CurrentlyActiveEvent)
                {
                    if (systemRepository.CurrentlyActiveTournamentLevel == TournamentLevel.Playoff ||
                        systemRepository.CurrentlyActiveTournamentLevel == TournamentLevel.Qualification ||
                        systemRepository.CurrentlyActiveTournamentLevel == TournamentLevel.Playoff)
                    {
                        // Scores come from GetCurrentResults, which includes only rows whose
                        // newest play is committed, so uncommitted matches show no final score.
                        Owned<IMatchModuleMatchViewItem>[] matches = GetCurrentResults();
                        List<Owned<IMatchModuleScheduleViewItem>> returnResult = new List<Owned<IMatchModuleScheduleViewItem>>();
                        // Stations and Matches are included because team seats and the status
                        // rules below read both collections.
                        foreach (ScheduleDetail detail in context.ScheduleDetails
                            .Include(x => x.Stations)
                            .Include(y => y.Matches)
                            .Where(s => s.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId && s.TournamentLevel == systemRepository.CurrentlyActiveTournamentLevel)
                            .OrderBy(s => s.MatchNumber))
                        {
                            Owned<IMatchModuleScheduleViewItem> viewItem = scope.Resolve<Owned<IMatchModuleScheduleViewItem>>();
                            IMatchModuleScheduleViewItem item = viewItem.Value;
                            item.FieldType = detail.FieldType;
                            item.Description = detail.Description;
                            item.RALVIDOREventId = detail.RALVIDOREventId;
                            item.MatchNumber = detail.MatchNumber;
                            item.ScheduleDetailId = detail.RALVIDORScheduleDetailId;
                            // StartTime is stored as UTC and converted to the machine's local time
                            // for display. A null start stays null.
                            item.StartTime = detail.StartTime != null ? TimeZoneInfo.ConvertTimeFromUtc((DateTime)detail.StartTime, TimeZoneInfo.Local) : detail.StartTime;
                            item.TournamentLevel = detail.TournamentLevel;

                            // Matching on number and level finds the committed result for this
                            // row. SingleOrDefault gives null when the match is not committed, and
                            // the scores then stay unset.
                            Owned<IMatchModuleMatchViewItem> match = matches.Where(x => x.Value.MatchNumber == detail.MatchNumber).SingleOrDefault(x => x.Value.TournamentLevel == detail.TournamentLevel);
                            if (match != null && match.Value != null)
                            {
                                item.FinalScoreBlue = match.Value.BlueScore;
                                item.FinalScoreRed = match.Value.RedScore;
                            }

                            foreach (ScheduleStation station in detail.Stations)
                            {
                                // Seats without a team, such as test robots or unfilled seats,
                                // leave their team number field unset.
                                if (station.RALVIDORTeamId != null)
                                {
                                    switch (station.Alliance)
                                    {
                                        case AllianceType.Blue:
                                            switch (station.Station)
                                            {
                                                case StationType.Station1:
                                                    item.TeamNumberBlue1 = systemRepository.GetTeamNumber((Guid)station.RALVIDORTeamId);
                                                    break;
                                                case StationType.Station2:
                                                    item.TeamNumberBlue2 = systemRepository.GetTeamNumber((Guid)station.RALVIDORTeamId);
                                                    break;
                                                case StationType.Station3:
                                                    item.TeamNumberBlue3 = systemRepository.GetTeamNumber((Guid)station.RALVIDORTeamId);
                                                    break;
                                            }
                                            break;
                                        case AllianceType.Red:
                                            switch (station.Station)
                                            {
                                                case StationType.Station1:
                                                    item.TeamNumberRed1 = systemRepository.GetTeamNumber((Guid)station.RALVIDORTeamId);
                                                    break;
                                                case StationType.Station2:
                                                    item.TeamNumberRed2 = systemRepository.GetTeamNumber((Guid)station.RALVIDORTeamId);
                                                    break;
                                                case StationType.Station3:
                                                    item.TeamNumberRed3 = systemRepository.GetTeamNumber((Guid)station.RALVIDORTeamId);
                                                    break;
                                            }
                                            break;
                                    }
                                }
                            }

                            // Status rules in order: no StartTime or no plays means NotStarted. A
                            // committed newest play means Played. A single play with no auto start
                            // means NotStarted. Anything else means InProgress. Example: two plays
                            // with the newest uncommitted and not yet in auto is InProgress,
                            // because the single-play check fails.
                            int playCount = detail.Matches.Count();
                            if (detail.StartTime == null)
                            {   //not in prestart or loaded prestart yet
                                item.MatchStatus = MatchStatusTypes.NotStarted;
                            }
                            else if (playCount == 0)
                            {   //prestart has not happened
                                item.MatchStatus = MatchStatusTypes.NotStarted;
                            }
                            else if (detail.Matches.OrderByDescending(x => x.PlayNumber).First().ScoreKeeperCommitTime != null)
                            {   //committed
                                item.MatchStatus = MatchStatusTypes.Played;
                            }
                            else if (playCount == 1 && detail.Matches.OrderByDescending(x => x.PlayNumber).Single().AutoStartTime == null)
                            {   //prestart with values but auto has not started yet maintiain ready status
                                item.MatchStatus = MatchStatusTypes.NotStarted;
                            }
                            else
                            { //all other options imply match has started
                                item.MatchStatus = MatchStatusTypes.InProgress;
                            }

                            returnResult.Add(viewItem);
                        }
                        retVal = returnResult.ToArray();
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Builds result items for the active event and level, one per schedule row whose newest
        /// play is committed, in match number order. Each item carries scores, score details, head
        /// referee review and per-seat team, card and disqualification. It returns null when no
        /// event is active or the level is neither Playoff nor Qualification.
        /// </summary>
        public Owned<IMatchModuleMatchViewItem>[] GetCurrentResults()
        {
            Owned<IMatchModuleMatchViewItem>[] retVal = null;
            using (IFRCDbEventContext context = eventContextFactory())
            {
                if (systemRepository.CurrentlyActiveEvent)
                {
                    if (systemRepository.CurrentlyActiveTournamentLevel == TournamentLevel.Playoff ||
                        systemRepository.CurrentlyActiveTournamentLevel == TournamentLevel.Qualification ||
                        systemRepository.CurrentlyActiveTournamentLevel == TournamentLevel.Playoff)
                    {
                        List<Owned<IMatchModuleMatchViewItem>> returnResult = new List<Owned<IMatchModuleMatchViewItem>>();
                        // ThenInclude loads the station statuses of every play, because the team,
                        // card and disqualification fields are read from them.
                        foreach (ScheduleDetail detail in context.ScheduleDetails
                            .Include(m => m.Matches)
                            .ThenInclude(s => s.StationStatuses)
                            .Where(s => s.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId && s.TournamentLevel == systemRepository.CurrentlyActiveTournamentLevel)
                            .OrderBy(s => s.MatchNumber))
                        {
                            // Only the newest play is shown. Earlier plays of a replayed match are
                            // ignored even if they were committed.
                            Match match = detail.Matches.OrderByDescending(m => m.PlayNumber).FirstOrDefault();
                            if (match != null && match.ScoreKeeperCommitTime != null) //only show committed loaded matches
                            {
                                Owned<IMatchModuleMatchViewItem> item = scope.Resolve<Owned<IMatchModuleMatchViewItem>>();
                                IMatchModuleMatchViewItem result = item.Value;
                                result.MatchId = match.RALVIDORMatchId;
                                result.HeadRefReview = match.HeadRefReview;
                                result.Description = detail.Description;
                                result.RALVIDOREventId = detail.RALVIDOREventId;
                                result.MatchNumber = detail.MatchNumber;
                                result.ScheduleDetailId = detail.RALVIDORScheduleDetailId;
                                // Unlike the schedule view, this start time is passed on in UTC
                                // without conversion.
                                result.ActualStartTime = detail.StartTime;
                                result.TournamentLevel = detail.TournamentLevel;
                                result.ScoreDetails = match.ScoreDetails;
                                result.BlueScore = match.BlueScore;
                                result.RedScore = match.RedScore;

                                foreach (MatchStationStatus station in match.StationStatuses)
                                {
                                    // A seat without a team reports team number 0.
                                    int teamNumber = 0;
                                    if (station.RALVIDORTeamId != null)
                                    {
                                        // .Value throws if GetTeamNumber finds no number for this
                                        // team id, and that exception escapes this method.
                                        teamNumber = systemRepository.GetTeamNumber((Guid)station.RALVIDORTeamId).Value;
                                    }
                                    switch (station.Alliance)
                                    {
                                        case AllianceType.Blue:
                                            switch (station.Station)
                                            {
                                                case StationType.Station1:
                                                    result.TeamNumberBlue1 = teamNumber;
                                                    result.CardBlue1 = station.Card;
                                                    result.IsDisqualifiedBlue1 = station.Disqualified;
                                                    break;
                                                case StationType.Station2:
                                                    result.TeamNumberBlue2 = teamNumber;
                                                    result.CardBlue2 = station.Card;
                                                    result.IsDisqualifiedBlue2 = station.Disqualified;
                                                    break;
                                                case StationType.Station3:
                                                    result.TeamNumberBlue3 = teamNumber;
                                                    result.CardBlue3 = station.Card;
                                                    result.IsDisqualifiedBlue3 = station.Disqualified;
                                                    break;
                                            }
                                            break;
                                        case AllianceType.Red:
                                            switch (station.Station)
                                            {
                                                case StationType.Station1:
                                                    result.TeamNumberRed1 = teamNumber;
                                                    result.CardRed1 = station.Card;
                                                    result.IsDisqualifiedRed1 = station.Disqualified;
                                                    break;
                                                case StationType.Station2:
                                                    result.TeamNumberRed2 = teamNumber;
                                                    result.CardRed2 = station.Card;
                                                    result.IsDisqualifiedRed2 = station.Disqualified;
                                                    break;
                                                case StationType.Station3:
                                                    result.TeamNumberRed3 = teamNumber;
                                                    result.CardRed3 = station.Card;
                                                    result.IsDisqualifiedRed3 = station.Disqualified;
                                                    break;
                                            }
                                            break;
                                    }
                                }
                                returnResult.Add(item);
                            }
                        }
                        retVal = returnResult.ToArray();
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns a blank owned item. The caller disposes it, or hands it to UpdateMatch or
        /// UpdateMatchReview, both of which dispose it in their finally blocks.
        /// </summary>
        public Owned<IMatchModuleMatchViewItem> GetEmptyMatchModuleMatchViewItem()
        {
            return scope.Resolve<Owned<IMatchModuleMatchViewItem>>();
        }

        /// <summary>
        /// Commits scorekeeper results: copies scores, score details, per-seat cards and head
        /// referee review onto the match, and stamps the commit time. That stamp is what makes the
        /// match count as Played in the schedule and appear in GetCurrentResults. If the match id
        /// is unknown, nothing is written. The passed item is always disposed, so the caller must
        /// not use it afterwards.
        /// </summary>
        public void UpdateMatch(Owned<IMatchModuleMatchViewItem> matchItem)
        {
            using (IFRCDbEventContext context = eventContextFactory())
            {
                using (var transaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        // Station statuses are included because each seat's card is written below.
                        // SingleOrDefault returns null for an unknown id.
                        Match match = context.Matches.Include(s => s.StationStatuses).Where(m => m.RALVIDORMatchId == matchItem.Value.MatchId).SingleOrDefault();
                        if (match != null)
                        {
                            match.ScoreDetails = matchItem.Value.ScoreDetails;
                            match.BlueAutoScore = matchItem.Value.BlueAutoScore;
                            match.BluePenalty = matchItem.Value.BluePenalty;
                            match.BlueScore = matchItem.Value.BlueScore;
                            match.RedAutoScore = matchItem.Value.RedAutoScore;
                            match.RedPenalty = matchItem.Value.RedPenalty;
                            match.RedScore = matchItem.Value.RedScore;

                            // Disqualification flags are not copied here, and only
                            // UpdateMatchReview changes them.
                            foreach (MatchStationStatus station in match.StationStatuses)
                            {
                                switch (station.Alliance)
                                {
                                    case AllianceType.Blue:
                                        switch (station.Station)
                                        {
                                            case StationType.Station1:
                                                station.Card = matchItem.Value.CardBlue1;
                                                break;
                                            case StationType.Station2:
                                                station.Card = matchItem.Value.CardBlue2;
                                                break;
                                            case StationType.Station3:
                                                station.Card = matchItem.Value.CardBlue3;
                                                break;
                                        }
                                        break;
                                    case AllianceType.Red:
                                        switch (station.Station)
                                        {
                                            case StationType.Station1:
                                                station.Card = matchItem.Value.CardRed1;
                                                break;
                                            case StationType.Station2:
                                                station.Card = matchItem.Value.CardRed2;
                                                break;
                                            case StationType.Station3:
                                                station.Card = matchItem.Value.CardRed3;
                                                break;
                                        }
                                        break;
                                }
                            }
                            match.HeadRefReview = matchItem.Value.HeadRefReview;
                            // Every commit restamps the time, so committing again moves the match
                            // later in the commit order that GetPreviousMatch sorts by.
                            match.ScoreKeeperCommitTime = DateTime.UtcNow;
                            match.ModifiedOn = match.ScoreKeeperCommitTime ?? DateTime.UtcNow;
                            match.ModifiedBy = "UpdateMatch";
                            context.SaveChanges();
                            transaction.Commit();
                        }
                    }
                    catch (Exception x)
                    {
                        logger.LogError("Error on match update", x);
                        transaction.Rollback();
                        throw;
                    }
                    finally
                    {
                        // Runs after commit, rollback or the skipped save for an unknown id, so
                        // the owned scope is always released.
                        matchItem.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Saves a review edit of a match: the same score and card copy as UpdateMatch, plus
        /// per-seat disqualification. ScoreKeeperCommitTime is left unchanged, so commit order and
        /// Played status stay as they were. The review item is always disposed.
        /// </summary>
        public void UpdateMatchReview(Owned<IMatchModuleMatchViewItem> reviewItem)
        {
            using (IFRCDbEventContext context = eventContextFactory())
            {
                using (var transaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        // Station statuses are loaded so that each seat's card and
                        // disqualification can be rewritten below.
                        Match match = context.Matches.Include(s => s.StationStatuses).Where(m => m.RALVIDORMatchId == reviewItem.Value.MatchId).SingleOrDefault();
                        if (match != null)
                        {
                            match.ScoreDetails = reviewItem.Value.ScoreDetails;
                            match.BlueAutoScore = reviewItem.Value.BlueAutoScore;
                            match.BluePenalty = reviewItem.Value.BluePenalty;
                            match.BlueScore = reviewItem.Value.BlueScore;
                            match.RedAutoScore = reviewItem.Value.RedAutoScore;
                            match.RedPenalty = reviewItem.Value.RedPenalty;
                            match.RedScore = reviewItem.Value.RedScore;

                            foreach (MatchStationStatus station in match.StationStatuses)
                            {
                                switch (station.Alliance)
                                {
                                    case AllianceType.Blue:
                                        switch (station.Station)
                                        {
                                            case StationType.Station1:
                                                station.Card = reviewItem.Value.CardBlue1;
                                                station.Disqualified = reviewItem.Value.IsDisqualifiedBlue1;
                                                break;
                                            case StationType.Station2:
                                                station.Card = reviewItem.Value.CardBlue2;
                                                station.Disqualified = reviewItem.Value.IsDisqualifiedBlue2;
                                                break;
                                            case StationType.Station3:
                                                station.Card = reviewItem.Value.CardBlue3;
                                                station.Disqualified = reviewItem.Value.IsDisqualifiedBlue3;
                                                break;
                                        }
                                        break;
                                    case AllianceType.Red:
                                        switch (station.Station)
                                        {
                                            case StationType.Station1:
                                                station.Card = reviewItem.Value.CardRed1;
                                                station.Disqualified = reviewItem.Value.IsDisqualifiedRed1;
                                                break;
                                            case StationType.Station2:
                                                station.Card = reviewItem.Value.CardRed2;
                                                station.Disqualified = reviewItem.Value.IsDisqualifiedRed2;
                                                break;
                                            case StationType.Station3:
                                                station.Card = reviewItem.Value.CardRed3;
                                                station.Disqualified = reviewItem.Value.IsDisqualifiedRed3;
                                                break;
                                        }
                                        break;
                                }
                            }

                            // Only the modified stamp changes, and no commit time is set by a
                            // review.
                            match.ModifiedOn = DateTime.UtcNow;
                            match.ModifiedBy = "UpdateMatchReview";
                            context.SaveChanges();
                            transaction.Commit();
                        }
                    }
                    catch (Exception x)
                    {
                        logger.LogError("Error on match review update", x);
                        transaction.Rollback();
                        throw;
                    }
                    finally
                    {
                        reviewItem.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the alliance numbers of the participants seated at Station2 of a schedule row.
        /// Station2 is the representative seat, and there is one entry per Station2 row. No
        /// ordering is applied, so entries cannot be matched to Red or Blue by position. Returns
        /// null after logging on error.
        /// </summary>
        public int?[] GetAllianceNumbers(Guid scheduleDetailParam)
        {
            int?[] retVal = null;
            try
            {
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    retVal = context.Stations
                        .Include(st => st.EventParticipant)
                        .Where(s => s.RALVIDORScheduleDetailId == scheduleDetailParam && s.Station == StationType.Station2)
                        .Select(c => c.EventParticipant.AllianceNumber)
                        .ToArray();
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetAllianceNumbers", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Returns the alliance with this number. A missing or duplicate number makes Single throw,
        /// and the error is logged and null returned.
        /// </summary>
        public Alliance GetAlliance(int allianceNumberParam)
        {
            Alliance retVal = null;
            try
            {
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    retVal = context.Alliances.Single(x => x.AllianceNumber == allianceNumberParam);
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetAlliance", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Attaches a detached alliance as Modified, so every column of that row is written from
        /// the passed object. Errors propagate, because there is no catch here.
        /// </summary>
        public void UpdateAlliance(Alliance allianceParam)
        {
            using (IFRCDbEventContext context = eventContextFactory())
            {
                context.Entry(allianceParam).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                context.SaveChanges();
            }
        }

        /// <summary>
        /// All event participants on the given alliance, or null after a logged error.
        /// </summary>
        public EventParticipant[] GetAllianceParticipants(Int32 allianceNumberParam)
        {
            EventParticipant[] retVal = null;
            try
            {
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    retVal = context.EventParticipants.Where(x => x.AllianceNumber == allianceNumberParam).ToArray();
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetAllianceParticipants", ex);
            }
            return retVal;
        }

        /// <summary>
        /// A match row without its related rows loaded. Null when the id is unknown or the query
        /// fails.
        /// </summary>
        public Match GetMatch(Guid matchIdParam)
        {
            Match retVal = null;
            try
            {
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    retVal = context.Matches.FirstOrDefault(s => s.RALVIDORMatchId == matchIdParam);
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetMatch", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Same as GetMatch, with the schedule row also loaded.
        /// </summary>
        public Match GetMatchWithScheduleDetail(Guid matchIdParam)
        {
            Match retVal = null;
            try
            {
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    retVal = context.Matches.Include(x => x.ScheduleDetail).FirstOrDefault(s => s.RALVIDORMatchId == matchIdParam);
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetMatchWithScheduleDetail", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Loads the match with its schedule row and that row's stations, so the seat teams can be
        /// read after the context is disposed.
        /// </summary>
        public Match GetMatchWithScheduleDetailAndStations(Guid matchIdParam)
        {
            Match retVal = null;
            try
            {
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    retVal = context.Matches.Include(x => x.ScheduleDetail).Include(x => x.ScheduleDetail.Stations).FirstOrDefault(s => s.RALVIDORMatchId == matchIdParam);
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetMatchWithScheduleDetailAndStations", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Newest play (highest PlayNumber) for a schedule row, with its station statuses. Null
        /// when the row has no play or the query fails.
        /// </summary>
        public Match GetMatchByScheduleDetailId(Guid scheduleDetailIdParam)
        {
            Match retVal = null;
            try
            {
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    retVal = context.Matches.Include(x => x.ScheduleDetail).Include(x => x.StationStatuses).Where(x => x.ScheduleDetail.RALVIDORScheduleDetailId == scheduleDetailIdParam).OrderByDescending(x => x.PlayNumber).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetMatchByScheduleDetailId", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Every play of a schedule row, newest first. An error leaves the initial empty list, so
        /// callers get an empty list rather than null.
        /// </summary>
        public List<Match> GetMatchAllPlaysByScheduleDetailId(Guid scheduleDetailIdParam)
        {
            List<Match> retVal = new List<Match>();
            try
            {
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    retVal = context.Matches.Include(x => x.ScheduleDetail).Include(x => x.StationStatuses).Where(x => x.ScheduleDetail.RALVIDORScheduleDetailId == scheduleDetailIdParam).OrderByDescending(x => x.PlayNumber).ToList();
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetMatchAllPlaysByScheduleDetailId", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Newest play of the match with this number and level. When no play exists, First throws,
        /// and the error is logged and null returned.
        /// </summary>
        public Match GetMatchByMatchNumber(int matchNumberParam, TournamentLevel levelParam)
        {
            Match retVal = null;
            try
            {
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    retVal = context.Matches.Include(x => x.ScheduleDetail).Include(x => x.StationStatuses).Where(x => x.ScheduleDetail.MatchNumber == matchNumberParam && x.ScheduleDetail.TournamentLevel == levelParam).OrderByDescending(x => x.PlayNumber).First();
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetMatchByMatchNumber", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Every play, not only the newest, of matches numbered from startInclusive through
        /// endInclusive at the level. Example: 1 to 3 returns all plays of matches 1, 2 and 3, in
        /// no set order.
        /// </summary>
        public List<Match> GetMatchesInRange(TournamentLevel levelParam, int startInclusive, int endInclusive)
        {
            List<Match> retVal = null;
            try
            {
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    retVal = context.Matches.Include(x => x.ScheduleDetail).Where(x => x.ScheduleDetail.MatchNumber >= startInclusive && x.ScheduleDetail.MatchNumber <= endInclusive && x.ScheduleDetail.TournamentLevel == levelParam).ToList();
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetMatchesInRange", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Marks the detached match as Modified. EF Core applies that state to this entity only, so
        /// all its columns are written and related rows are left alone.
        /// </summary>
        public void UpdateMatch(Match matchParam)
        {
            using (IFRCDbEventContext context = eventContextFactory())
            {
                context.Entry(matchParam).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Collects the stations of each listed playoff match number. Numbers with no schedule row
        /// are skipped. The result is null when nothing is found or an error is logged, never an
        /// empty array.
        /// </summary>
        public ScheduleStation[] GetScheduleStations(int[] matchNumbersParam)
        {
            ScheduleStation[] retVal = null;
            try
            {
                List<ScheduleStation> stations = new List<ScheduleStation>();
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    foreach (int matchNumber in matchNumbersParam)
                    {
                        // SingleOrDefault throws if a number has more than one playoff row, which
                        // sends the whole call to the catch and a null result.
                        ScheduleDetail matchInfo = context.ScheduleDetails.Include(sd => sd.Stations).SingleOrDefault(sd => sd.TournamentLevel == TournamentLevel.Playoff && sd.MatchNumber == matchNumber);
                        if (matchInfo != null)
                        {
                            stations.AddRange(matchInfo.Stations);
                        }
                    }
                }
                if (stations.Count > 0)
                {
                    retVal = stations.ToArray();
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetScheduleStations", ex);
            }
            return retVal;
        }

        /// <summary>
        /// The team's qualification seats, ordered by match number, with each schedule row loaded.
        /// Null after a logged error.
        /// </summary>
        public ScheduleStation[] GetQualificationScheduleStations(Guid teamIdParam)
        {
            ScheduleStation[] retVal = null;
            try
            {
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    retVal = context.Stations
                        .Include(s => s.ScheduleDetail)
                        .Where(st => st.RALVIDORTeamId == teamIdParam && st.ScheduleDetail.TournamentLevel == TournamentLevel.Qualification)
                        .OrderBy(s => s.ScheduleDetail.MatchNumber)
                        .ToArray();
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetScheduleStations", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Playoff seats whose participant belongs to the alliance, ordered by match number. Seats
        /// without a participant cannot match the filter.
        /// </summary>
        public ScheduleStation[] GetPlayoffScheduleStations(Int32 allianceNumberParam)
        {
            ScheduleStation[] retVal = null;
            try
            {
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    retVal = context.Stations
                        .Include(x => x.EventParticipant)
                        .Include(s => s.ScheduleDetail)
                        .Where(
                            st => st.EventParticipant.AllianceNumber
                                == allianceNumberParam
                                && st.ScheduleDetail.TournamentLevel == TournamentLevel.Playoff)
                        .OrderBy(s => s.ScheduleDetail.MatchNumber)
                        .ToArray();
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetScheduleStations", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Writes all the given stations in one transaction, so either every station update is
        /// saved or none is. Errors are rethrown without being logged here.
        /// </summary>
        public void UpdateScheduleStations(ScheduleStation[] stationsParam)
        {
            using (IFRCDbEventContext context = eventContextFactory())
            {
                using (var transaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        foreach (ScheduleStation station in stationsParam)
                        {
                            context.Entry(station).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                        }
                        context.SaveChanges();
                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        transaction.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// An empty list returns at once without opening a context. Otherwise every status is
        /// written as a whole row in one transaction.
        /// </summary>
        public void UpdateMatchStationStatus(List<MatchStationStatus> statusParams)
        {
            if (statusParams.Count > 0)
            {
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    using (var transaction = context.Database.BeginTransaction())
                    {
                        try
                        {
                            foreach (MatchStationStatus status in statusParams)
                            {
                                context.Entry(status).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                            }
                            context.SaveChanges();
                            transaction.Commit();
                        }
                        catch (Exception)
                        {
                            transaction.Rollback();
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// All alliance rows, or null after a logged error.
        /// </summary>
        public Alliance[] GetAlliances()
        {
            Alliance[] retVal = null;
            try
            {
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    retVal = context.Alliances.ToArray();
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetAlliancesForRanking", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Alliance number on one side of a playoff match, read from that side's Station2
        /// participant. Null when there is no such seat or an error occurs.
        /// </summary>
        public Int32? GetAllianceNumber(Int32 matchNumberParam, AllianceType typeParam)
        {
            Int32? retVal = null;
            try
            {
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    retVal = context.Stations.Include(x => x.EventParticipant).Include(x => x.ScheduleDetail).Where(x => x.ScheduleDetail.MatchNumber == matchNumberParam && x.ScheduleDetail.TournamentLevel == TournamentLevel.Playoff && x.Alliance == typeParam && x.Station == StationType.Station2).Select(x => x.EventParticipant.AllianceNumber).SingleOrDefault();
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetAllianceNumber", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Playoff schedule rows whose StartTime is still null, meaning that in the schedule view
        /// they always show as NotStarted.
        /// </summary>
        public ScheduleDetail[] GetPlayoffScheduleDetailWhereStartTimeIsNull()
        {
            ScheduleDetail[] retVal = null;
            try
            {
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    retVal = context.ScheduleDetails.Where(x => x.TournamentLevel == TournamentLevel.Playoff && x.StartTime == null).ToArray();
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetPlayoffScheduleDetailWhereStartTimeIsNull", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Writes the given schedule rows in one transaction, with an all-or-nothing save, and
        /// rethrows on failure.
        /// </summary>
        public void UpdateScheduleDetails(ScheduleDetail[] detailsParam)
        {
            using (IFRCDbEventContext context = eventContextFactory())
            {
                using (var transaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        foreach (ScheduleDetail detail in detailsParam)
                        {
                            context.Entry(detail).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                        }
                        context.SaveChanges();
                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        transaction.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Playoff schedule row for a match number. A missing or duplicate row makes Single throw,
        /// and the error is logged and null returned.
        /// </summary>
        public ScheduleDetail GetPlayoffScheduleDetail(int matchNumberParam)
        {
            ScheduleDetail retVal = null;
            try
            {
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    retVal = context.ScheduleDetails.Single(x => x.MatchNumber == matchNumberParam && x.TournamentLevel == TournamentLevel.Playoff);
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetPlayoffScheduleDetal", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Overwrites one schedule row inside a transaction, and a failure is rolled back and
        /// rethrown.
        /// </summary>
        public void UpdateScheduleDetail(ScheduleDetail detailParam)
        {
            using (IFRCDbEventContext context = eventContextFactory())
            {
                using (var transaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        context.Entry(detailParam).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                        context.SaveChanges();
                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        transaction.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Schedule row by id, or null after a logged error when the id is unknown.
        /// </summary>
        public ScheduleDetail GetScheduleDetail(Guid ralvidorScheduleDetailIdParam)
        {
            ScheduleDetail retVal = null;
            try
            {
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    retVal = context.ScheduleDetails.Single(x => x.RALVIDORScheduleDetailId == ralvidorScheduleDetailIdParam);
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetScheduleDetail", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Schedule row by id with its stations loaded, or null after a logged error.
        /// </summary>
        public ScheduleDetail GetScheduleDetailAndStations(Guid ralvidorScheduleDetailIdParam)
        {
            ScheduleDetail retVal = null;
            try
            {
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    retVal = context.ScheduleDetails.Include(x => x.Stations).Single(x => x.RALVIDORScheduleDetailId == ralvidorScheduleDetailIdParam);
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetScheduleDetailAndStations", ex);
            }
            return retVal;
        }

        /// <summary>
        /// The play most recently committed by the scorekeeper at this level on this field type,
        /// with its schedule row. Null when none has been committed.
        /// </summary>
        public Match GetPreviousMatch(TournamentLevel levelParam, FieldTypes fieldTypeParam)
        {
            Match retVal = null;
            try
            {
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    retVal = context.Matches.Include(x => x.ScheduleDetail).Where(x => x.ScheduleDetail.TournamentLevel == levelParam && x.ScoreKeeperCommitTime != null && x.FieldType == fieldTypeParam).OrderByDescending(x => x.ScoreKeeperCommitTime).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetScheduleDetail", ex);
            }
            return retVal;
        }

        /// <summary>
        /// The schedule row and match are overwritten together, so neither change is saved without
        /// the other.
        /// </summary>
        public void UpdateScheduleDetailAndMatch(ScheduleDetail scheduleDetailParam, Match matchParam)
        {
            using (IFRCDbEventContext context = eventContextFactory())
            {
                using (var transaction = context.Database.BeginTransaction())
                {
                    try
                    {
                        context.Entry(scheduleDetailParam).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                        context.Entry(matchParam).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                        context.SaveChanges();
                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        transaction.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Number of plays recorded for a playoff match. Example: a match replayed once returns 2.
        /// Returns 0 when the match has no plays or the query fails.
        /// </summary>
        public int GetPlayoffMatchPlayCount(int matchNumberParam)
        {
            int retVal = 0;
            try
            {
                using (IFRCDbEventContext context = eventContextFactory())
                {
                    retVal = context.Matches.Include(x => x.ScheduleDetail).Where(x => x.ScheduleDetail.MatchNumber == matchNumberParam && x.ScheduleDetail.TournamentLevel == TournamentLevel.Playoff).Count();
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error on GetPlayoffMatchPlayCount", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Reports for each alliance, in alliance number order, whether it has used its timeout. An
        /// alliance counts as having used it when a timeout note's text begins with its name. The
        /// notes are read in a context that is closed before GetAlliances opens its own.
        /// </summary>
        public List<AllianceTimeoutStatus> TimeoutStatusPerAlliance()
        {
            List<EventNote> timeoutNotes = new List<EventNote>();
            using (IFRCDbEventContext context = eventContextFactory())
            {
                // The note type is stored as the enum's name string, the same form
                // InsertAllianceTimeoutNote writes.
                timeoutNotes = context.EventNotes.Where(x => x.EventNoteType == EventNoteTypes.RALVIDORAllianceTimeout.ToString()).ToList();
            }
            List<AllianceTimeoutStatus> retVal = new List<AllianceTimeoutStatus>();
            foreach (Alliance alliance in GetAlliances().OrderBy(x => x.AllianceNumber))
            {
                // CorrespondingNote is the first matching note, or null when TimeoutUsed is false.
                retVal.Add(new AllianceTimeoutStatus() { Number = alliance.AllianceNumber, Name = alliance.AllianceName, TimeoutUsed = timeoutNotes.Any(x => x.Note.StartsWith(alliance.AllianceName)), CorrespondingNote = timeoutNotes.FirstOrDefault(x => x.Note.StartsWith(alliance.AllianceName)) });
            }
            return retVal;
        }

        /// <summary>
        /// Records an alliance timeout as a private event note for the active event. The note text
        /// begins with the alliance name and a colon, which is the prefix TimeoutStatusPerAlliance
        /// checks for.
        /// </summary>
        public void InsertAllianceTimeoutNote(string allianceName, int afterMatchNumber)
        {
            using (IFRCDbEventContext context = eventContextFactory())
            {
                EventNote newNote = new EventNote()
                {
                    RALVIDOREventNoteId= Guid.NewGuid(),
                    RALVIDOREventId = systemRepository.CurrentlyActiveRALVIDOREventId,
                    EventNoteType = EventNoteTypes.RALVIDORAllianceTimeout.ToString(),
                    Note = $"{allianceName}: Timeout at {DateTime.UtcNow} UTC with Current Match {afterMatchNumber}",
                    IsPrivate = true,
                    IsDeleted = false,
                    CreatedBy = "MatchRepo Insert Timeout",
                    CreatedOn = DateTime.UtcNow,
                    ModifiedOn = DateTime.UtcNow
                };
                context.EventNotes.Add(newNote);
                context.SaveChanges();
            }
        }
    }
}
