/*
 * Serves match, schedule and alliance data for the local event by forwarding almost every call to
 * the injected IMatchRepository and returning its result unchanged. The UpdateServer methods each
 * open a child Autofac scope from parentScope, resolve IFMSDataService in it and ask it to queue
 * one kind of upload. The one piece of state kept here is team participant status: a dictionary
 * loaded from the repository on the first lookup or by an explicit reload, which both
 * GetEventParticipantStatus and GetAllianceNumberFromTeamNumber read. Lookups never refresh a
 * cache that is already loaded, so changes to participant data stay invisible until
 * ReloadEventParticipantStatusCache runs.
 */
#region

using System;
using System.Collections.Generic;

using Autofac;
using Autofac.Features.OwnedInstances;

using DM = RALVIDOR.DataModel.TablesV1;

using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Interfaces.ViewItems;

using C = RALVIDOR.Contract;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;


using RALVIDOR.Contract.Interfaces;
using Microsoft.Extensions.Logging;

#endregion

namespace RALVIDOR.DataService
{
    public class MatchLocalDataService : EventBaseLocalDataService, IMatchDataService
    {
        //Repository
        private IMatchRepository repository;
        /// <summary>
        /// Keyed by team number. Stays null until the first status lookup or an explicit reload,
        /// and a reload replaces it whole rather than merging into it.
        /// </summary>
        private Dictionary<int, C.EventParticipantStatus> eventParticipantStatusCache;

        public MatchLocalDataService(ISystemBaseRepository systemRepositoryParam, IMatchRepository repositoryParam, ILifetimeScope parentScopeParam, ILogger<MatchLocalDataService> loggerParam)
            : base(systemRepositoryParam, repositoryParam, parentScopeParam, loggerParam)
        {
            // The same object is also handed to the base constructor; this typed field gives
            // access to the match-specific methods below.
            repository = repositoryParam;

            logger.LogInformation("Created MatchLocalDataService");
        }

        /// <summary>
        /// Each UpdateServer* method resolves the RALVIDOR data service in its own child lifetime scope,
        /// which is disposed right after enqueueing. Only the request is queued here; the upload
        /// itself happens elsewhere.
        /// </summary>
        public void UpdateServerSchedules()
        {
            // Disposing the child scope at the end of the using block releases any disposable
            // instances it created, so the resolved service lives only as long as this call.
            using (var ralvidorDataSvcScope = parentScope.BeginLifetimeScope())
            {
                IFMSDataService ralvidorDataSvc = ralvidorDataSvcScope.Resolve<IFMSDataService>();
                ralvidorDataSvc.EnqueueSchedulesUploadRequest();
                logger.LogInformation("Enqueue Sync Schedules");
            }
        }

        /// <summary>
        /// Same scope pattern as schedules; only the enqueue method differs, here for match
        /// results.
        /// </summary>
        public void UpdateServerMatchResults()
        {
            using (var ralvidorDataSvcScope = parentScope.BeginLifetimeScope())
            {
                IFMSDataService ralvidorDataSvc = ralvidorDataSvcScope.Resolve<IFMSDataService>();
                ralvidorDataSvc.EnqueueMatchResultsUploadRequest();
                logger.LogInformation("Enqueue Sync MatchResults");
            }
        }

        public void UpdateServerRankings()
        {
            using (var ralvidorDataSvcScope = parentScope.BeginLifetimeScope())
            {
                IFMSDataService ralvidorDataSvc = ralvidorDataSvcScope.Resolve<IFMSDataService>();
                ralvidorDataSvc.EnqueueTeamRankingsUploadRequest();
                logger.LogInformation("Enqueue Sync Team Rankings");
            }
        }

        /// <summary>
        /// Queues the RALVIDOR log upload in the same way.
        /// </summary>
        public void UpdateServerRALVIDORLogs()
        {
            using (var ralvidorDataSvcScope = parentScope.BeginLifetimeScope())
            {
                IFMSDataService ralvidorDataSvc = ralvidorDataSvcScope.Resolve<IFMSDataService>();
                ralvidorDataSvc.EnqueueRALVIDORLogsUploadRequest();
                logger.LogInformation("Enqueue Sync RALVIDOR Logs");
            }
        }

        public void UpdateServerEventNotes()
        {
            using (var ralvidorDataSvcScope = parentScope.BeginLifetimeScope())
            {
                IFMSDataService ralvidorDataSvc = ralvidorDataSvcScope.Resolve<IFMSDataService>();
                ralvidorDataSvc.EnqueueEventNotesUploadRequest();
                logger.LogInformation("Enqueue Sync Server Notes");
            }
        }

        /// <summary>
        /// Alliance upload request, again resolved in a short-lived child scope.
        /// </summary>
        public void UpdateServerAlliances()
        {
            using (var ralvidorDataSvcScope = parentScope.BeginLifetimeScope())
            {
                IFMSDataService ralvidorDataSvc = ralvidorDataSvcScope.Resolve<IFMSDataService>();
                ralvidorDataSvc.EnqueueAlliancesUploadRequest();
                logger.LogInformation("Enqueue Sync Alliances");
            }
        }

        #region matches

        /// <summary>
        /// This overload supplies field configuration details and no schedule detail id. The
        /// overload below takes a schedule detail Guid instead and no configuration bytes. Both
        /// return the repository's tuple unchanged.
        /// </summary>
        public Tuple<Guid, int> InsertOrUpdateMatch(FieldTypes fieldTypeParam, IDriverStationConfig[] driverStationsParam, byte[] defaultFieldConfigurationDetailsParam, byte[] defaultScoreDetailsParam, bool isPrestart)
        {
            return repository.InsertOrUpdateMatch(fieldTypeParam, driverStationsParam, defaultFieldConfigurationDetailsParam, defaultScoreDetailsParam, isPrestart);
        }

        public Tuple<Guid, int> InsertOrUpdateMatch(Guid scheduleDetailParam, FieldTypes fieldTypeParam, IDriverStationConfig[] driverStationsParam, byte[] defaultScoreDetailsParam, bool isPrestart)
        {
            return repository.InsertOrUpdateMatch(scheduleDetailParam, fieldTypeParam, driverStationsParam, defaultScoreDetailsParam, isPrestart);
        }

        /// <summary>
        /// Each UpdateMatch* timestamp method records one phase time for the given match id. All of
        /// them write straight through to the repository, with no caching or checks here.
        /// </summary>
        public void UpdateMatchAutoStart(Guid matchIdParam, DateTime timeParam)
        {
            repository.UpdateMatchAutoStart(matchIdParam, timeParam);
        }

        public void UpdateMatchAutoEnd(Guid matchIdParam, DateTime timeParam)
        {
            repository.UpdateMatchAutoEnd(matchIdParam, timeParam);
        }

        public void UpdateMatchTeleopStart(Guid matchIdParam, DateTime timeParam)
        {
            repository.UpdateMatchTeleopStart(matchIdParam, timeParam);
        }

        public void UpdateMatchTeleopEnd(Guid matchIdParam, DateTime timeParam)
        {
            repository.UpdateMatchTeleopEnd(matchIdParam, timeParam);
        }

        public void UpdateMatchRefCommit(Guid matchIdParam, DateTime timeParam)
        {
            repository.UpdateMatchRefCommit(matchIdParam, timeParam);
        }

        public void UpdateMatchCancelMatch(Guid matchIdParam, DateTime timeParam)
        {
            repository.UpdateMatchCancelMatch(matchIdParam, timeParam);
        }

        public void UpdateMatchPostMatch(Guid matchIdParam, DateTime timeParam)
        {
            repository.UpdateMatchPostMatch(matchIdParam, timeParam);
        }

        /// <summary>
        /// Returns null whenever the repository does, so callers must handle a missing cycle time.
        /// </summary>
        public TimeSpan? UpdateMatchCycleTime(Guid matchIdParam, TournamentLevel tourneyLevelParam)
        {
            return repository.UpdateMatchCycleTime(matchIdParam, tourneyLevelParam);

        }

        /// <summary>
        /// Replaces the whole cache with a new repository snapshot. Call this after participant
        /// data changes, because lookups load the cache only while it is null.
        /// </summary>
        public void ReloadEventParticipantStatusCache()
        {
            eventParticipantStatusCache = repository.SelectEventParticipantStatusCache();
        }

        /// <summary>
        /// Every out value is cleared first, so a team missing from the cache returns false with
        /// all five outs null. A team present whose status has no AllianceNumber returns true with
        /// allianceNumberParam null.
        /// </summary>
        public bool GetEventParticipantStatus(int teamNumberParam, out string wpaKeyParam, out WPAKeyStatusType? wpaKeyStatusParam, out CardStatusType? cardStatusQualParam, out CardStatusType? cardStatusElimParam, out int? allianceNumberParam)
        {
            bool foundTeam = false;
            wpaKeyParam = null;
            wpaKeyStatusParam = null;
            cardStatusQualParam = null;
            cardStatusElimParam = null;
            allianceNumberParam = null;

            //Get Status if not already loaded
            if (eventParticipantStatusCache == null)
            {
                // If the repository returns null, the cache stays null, the lookup reports not
                // found, and the next call tries to load it again.
                eventParticipantStatusCache = repository.SelectEventParticipantStatusCache();
            }
            if (eventParticipantStatusCache != null && eventParticipantStatusCache.ContainsKey(teamNumberParam))
            {
                foundTeam = true;

                C.EventParticipantStatus tmpStatus = eventParticipantStatusCache[teamNumberParam];

                // The key is read through a cast to C.WPAKeyExport, while the other fields come
                // straight from the status object.
                wpaKeyParam = ((C.WPAKeyExport)tmpStatus).WPAKey;
                wpaKeyStatusParam = tmpStatus.KeyStatus;
                cardStatusQualParam = tmpStatus.CardStatusQualification;
                cardStatusElimParam = tmpStatus.CardStatusPlayoff;
                allianceNumberParam = tmpStatus.AllianceNumber;
            }

            return foundTeam;
        }

        /// <summary>
        /// Results are Autofac Owned wrappers, so the caller takes ownership and should dispose
        /// each item to release its lifetime scope.
        /// </summary>
        public Owned<IMatchModuleMatchShowLogViewItem>[] GetLog(Guid matchIdParam, AllianceType allianceParam, StationType stationParam)
        {
            return repository.GetLog(matchIdParam, allianceParam, stationParam);
        }

        #region MatchModule

        public Owned<IMatchModuleScheduleViewItem>[] GetCurrentSchedule()
        {
            return repository.GetCurrentSchedule();
        }

        public Owned<IMatchModuleMatchViewItem>[] GetCurrentResults()
        {
            return repository.GetCurrentResults();
        }

        public Owned<IMatchModuleMatchViewItem> GetEmptyMatchModuleMatchViewItem()
        {
            // The same ownership rule applies to this single empty item.
            return repository.GetEmptyMatchModuleMatchViewItem();
        }

        public void UpdateMatch(Owned<IMatchModuleMatchViewItem> matchItem)
        {
            repository.UpdateMatch(matchItem);
        }

        public void UpdateMatchReview(Owned<IMatchModuleMatchViewItem> reviewItem)
        {
            repository.UpdateMatchReview(reviewItem);
        }

        #endregion

        #endregion

        #region AllianceSelection

        public DM.Alliance[] GetAlliances()
        {
            return repository.GetAlliances();
        }

        public DM.Alliance GetAlliance(int allianceNumberParam)
        {
            return repository.GetAlliance(allianceNumberParam);
        }

        /// <summary>
        /// Looks up by match number and alliance side in the repository, unlike the team-based
        /// method below, which reads the local cache.
        /// </summary>
        public int? GetAllianceNumber(int matchNumberParam, AllianceType typeParam)
        {
            return repository.GetAllianceNumber(matchNumberParam, typeParam);
        }

        public int? GetAllianceNumberFromTeamNumber(int teamNumber)
        {
            // Called only to make sure the cache is loaded; all of its outputs are discarded, and
            // the alliance number is then read from the cache directly.
            GetEventParticipantStatus(teamNumber, out string wpaKeyParam, out WPAKeyStatusType? wpaKeyStatusParam, out CardStatusType? cardStatusQualParam, out CardStatusType? cardStatusElimParam, out int? allianceNumberParam);
            if (eventParticipantStatusCache.ContainsKey(teamNumber))
                return eventParticipantStatusCache[teamNumber].AllianceNumber;
            return null;
        }

        public DM.EventParticipant[] GetAllianceParticipants(int allianceNumberParam)
        {
            return repository.GetAllianceParticipants(allianceNumberParam);
        }

        public List<C.AllianceTimeoutStatus> TimeoutStatusPerAlliance()
        {
            return repository.TimeoutStatusPerAlliance();
        }

        public void InsertAllianceTimeoutNote(string allianceName, int afterMatchNumber)
        {
            // Passes the alliance name and match number to the repository unchanged.
            repository.InsertAllianceTimeoutNote(allianceName, afterMatchNumber);
        }

        #endregion

        #region schedule

        public DM.ScheduleStation[] GetScheduleStations(int[] matchNumbersParam)
        {
            // Passes the whole array of match numbers to the repository as given, including an
            // empty one.
            return repository.GetScheduleStations(matchNumbersParam);
        }

        public void UpdateScheduleStations(DM.ScheduleStation[] stationsParam)
        {
            repository.UpdateScheduleStations(stationsParam);
        }

        public int GetPlayoffMatchPlayCount(int matchNumberParam)
        {
            return repository.GetPlayoffMatchPlayCount(matchNumberParam);
        }

        public DM.ScheduleDetail GetPlayoffScheduleDetail(int matchNumberParam)
        {
            return repository.GetPlayoffScheduleDetail(matchNumberParam);
        }

        public void UpdateScheduleDetail(DM.ScheduleDetail detailParam)
        {
            repository.UpdateScheduleDetail(detailParam);
        }
        

        public void UpdateScheduleDetails(DM.ScheduleDetail[] detailsParam)
        {
            // Batch form of UpdateScheduleDetail; the array goes to the repository in one call
            // rather than being looped over here.
            repository.UpdateScheduleDetails(detailsParam);
        }
        public DM.Match GetMatchByMatchNumber(Int32 matchNumberParam, TournamentLevel levelParam)
        {
            return repository.GetMatchByMatchNumber(matchNumberParam, levelParam);
        }

        public List<DM.Match> GetMatchesInRange(TournamentLevel levelParam, int startInclusive, int endInclusive)
        {
            // The level and both bounds go to the repository unchanged, with no check here that
            // start is at most end.
            return repository.GetMatchesInRange(levelParam, startInclusive, endInclusive);
        }
        public DM.ScheduleDetail[] GetPlayoffScheduleDetailWhereStartTimeIsNull()
        {
            // Returns the playoff schedule details that the repository selects by a null start
            // time.
            return repository.GetPlayoffScheduleDetailWhereStartTimeIsNull();
        }

        #endregion

    }
}
