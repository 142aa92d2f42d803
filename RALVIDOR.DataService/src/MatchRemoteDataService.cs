/*
 * Client for match data that sends each call as a request to a remote web API under the
 * api/v1.0/match prefix and leaves transport to the generic RemoteDataServiceImp helpers. Most
 * methods build their route from their own runtime method name plus formatted path values, send
 * any payload as the body, and return the reply. Writes go through put and reads through get.
 * Returned view items are copied into fresh Autofac Owned instances resolved from the injected
 * lifetime scope. Callers own every Owned item they receive and must dispose it, while UpdateMatch
 * and UpdateMatchReview dispose the item handed to them.
 */
using Autofac;
using Autofac.Features.OwnedInstances;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces.ViewItems;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataRepository.ViewItems;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;

namespace RALVIDOR.DataService
{
    public class MatchRemoteDataService : EventBaseRemoteDataService, IMatchDataService, IEventBaseDataService
    {
        //  Member Variables
        private ILifetimeScope scope;

        //  Properties
        protected override string API_PREFIX { get { return "api/v1.0/match"; } }

        //  Constructor(s)
        public MatchRemoteDataService(Uri proxyUriParam, ILifetimeScope scopeParam, ILogger<MatchRemoteDataService> loggerParam)
            : base(proxyUriParam, loggerParam)
        {
            // Each Resolve of an Owned<T> through this scope creates a nested lifetime scope that
            // lives until that Owned is disposed, so every view item handed out below carries its
            // own disposable scope.
            scope = scopeParam;
        }

        #region IMatchDataService

        /// <summary>
        /// Overload that also sends default field configuration details; the route holds field type
        /// and prestart flag, while driver stations and byte blobs travel in the body.
        /// driverStationsParam must not be null, since it is enumerated directly.
        /// </summary>
        public Tuple<Guid, int> InsertOrUpdateMatch(FieldTypes fieldTypeParam, IDriverStationConfig[] driverStationsParam,
            byte[] defaultFieldConfigurationDetailsParam, byte[] defaultScoreDetailsParam, bool isPrestart)
        {
            List<DriverStationConfig> dsConfigBuilder = new List<DriverStationConfig>();

            // Copies each interface value field by field into a concrete DriverStationConfig, so
            // only these nine fields reach the payload; a property added to IDriverStationConfig
            // is not sent unless it is also copied here.
            foreach (IDriverStationConfig config in driverStationsParam)
            {
                dsConfigBuilder.Add(new DriverStationConfig
                {
                    Alliance = config.Alliance,
                    CardCarry = config.CardCarry,
                    IsBypassed = config.IsBypassed,
                    IsDisqualified = config.IsDisqualified,
                    IsTestRobot = config.IsTestRobot,
                    Station = config.Station,
                    TeamNumber = config.TeamNumber,
                    WPAKey = config.WPAKey,
                    WPAKeyStatus = config.WPAKeyStatus
                });
            }

            InsertOrUpdateMatchWebAPIData data = new InsertOrUpdateMatchWebAPIData
            {
                DSConfig = dsConfigBuilder.ToArray(),
                FieldConfigurationDetails = defaultFieldConfigurationDetailsParam,
                ScoreDetails = defaultScoreDetailsParam
            };

            // The route is built from the runtime method name, so renaming this method changes the
            // request path. Enums format as their member name and bools as True or False, giving
            // for example InsertOrUpdateMatch/<field type name>/True.
            string apiArguments = string.Format("{0}/{1}/{2}",
                MethodInfo.GetCurrentMethod().Name,
                fieldTypeParam,
                isPrestart
                );
            return RemoteDataServiceImp<InsertOrUpdateMatchWebAPIData, Tuple<Guid, int>>.put(this, apiArguments, data);
        }

        /// <summary>
        /// Overload keyed by a schedule detail Guid; it sends no field configuration details, so
        /// that payload property is left unset.
        /// </summary>
        public Tuple<Guid, int> InsertOrUpdateMatch(Guid scheduleDetailParam,
            FieldTypes fieldTypeParam, IDriverStationConfig[] driverStationsParam, byte[] defaultScoreDetailsParam, bool isPrestart)
        {
            List<DriverStationConfig> dsConfigBuilder = new List<DriverStationConfig>();

            foreach (IDriverStationConfig config in driverStationsParam)
            {
                dsConfigBuilder.Add(new DriverStationConfig
                {
                    Alliance = config.Alliance,
                    CardCarry = config.CardCarry,
                    IsBypassed = config.IsBypassed,
                    IsDisqualified = config.IsDisqualified,
                    IsTestRobot = config.IsTestRobot,
                    Station = config.Station,
                    TeamNumber = config.TeamNumber,
                    WPAKey = config.WPAKey,
                    WPAKeyStatus = config.WPAKeyStatus
                });
            }

            InsertOrUpdateMatchWebAPIData data = new InsertOrUpdateMatchWebAPIData
            {
                DSConfig = dsConfigBuilder.ToArray(),
                ScoreDetails = defaultScoreDetailsParam
            };

            // The Guid is placed before the field type, giving InsertOrUpdateMatch/<guid>/<field
            // type name>/False when isPrestart is false, which is one segment longer than the
            // other overload.
            string apiArguments = string.Format("{0}/{1}/{2}/{3}",
                MethodInfo.GetCurrentMethod().Name,
                scheduleDetailParam,
                fieldTypeParam,
                isPrestart
                );
            return RemoteDataServiceImp<InsertOrUpdateMatchWebAPIData, Tuple<Guid, int>>.put(this, apiArguments, data);
        }

        /// <summary>
        /// Records the auto start time; the match id goes in the path as
        /// UpdateMatchAutoStart/&lt;guid&gt; and the timestamp in the body. The phase updates that
        /// follow use this same shape and differ only in method name.
        /// </summary>
        public void UpdateMatchAutoStart(Guid matchIdParam, DateTime timeParam)
        {
            string apiArguments = string.Format("{0}/{1}",
                MethodInfo.GetCurrentMethod().Name,
                matchIdParam
                );
            RemoteDataServiceImp<DateTime>.put(this, apiArguments, timeParam);
        }

        public void UpdateMatchAutoEnd(Guid matchIdParam, DateTime timeParam)
        {
            string apiArguments = string.Format("{0}/{1}",
                MethodInfo.GetCurrentMethod().Name,
                matchIdParam
                );
            RemoteDataServiceImp<DateTime>.put(this, apiArguments, timeParam);
        }

        public void UpdateMatchTeleopStart(Guid matchIdParam, DateTime timeParam)
        {
            string apiArguments = string.Format("{0}/{1}",
                MethodInfo.GetCurrentMethod().Name,
                matchIdParam
                );
            RemoteDataServiceImp<DateTime>.put(this, apiArguments, timeParam);
        }

        public void UpdateMatchTeleopEnd(Guid matchIdParam, DateTime timeParam)
        {
            string apiArguments = string.Format("{0}/{1}",
                MethodInfo.GetCurrentMethod().Name,
                matchIdParam
                );
            RemoteDataServiceImp<DateTime>.put(this, apiArguments, timeParam);
        }

        public void UpdateMatchRefCommit(Guid matchIdParam, DateTime timeParam)
        {
            string apiArguments = string.Format("{0}/{1}",
                MethodInfo.GetCurrentMethod().Name,
                matchIdParam
                );
            RemoteDataServiceImp<DateTime>.put(this, apiArguments, timeParam);
        }

        public void UpdateMatchCancelMatch(Guid matchIdParam, DateTime timeParam)
        {
            string apiArguments = string.Format("{0}/{1}",
                MethodInfo.GetCurrentMethod().Name,
                matchIdParam
                );
            RemoteDataServiceImp<DateTime>.put(this, apiArguments, timeParam);
        }

        public void UpdateMatchPostMatch(Guid matchIdParam, DateTime timeParam)
        {
            string apiArguments = string.Format("{0}/{1}",
                MethodInfo.GetCurrentMethod().Name,
                matchIdParam
                );
            RemoteDataServiceImp<DateTime>.put(this, apiArguments, timeParam);
        }

        /// <summary>
        /// Unlike the other timestamp updates, this sends the tournament level as the body and
        /// returns the nullable TimeSpan from the server reply.
        /// </summary>
        public TimeSpan? UpdateMatchCycleTime(Guid matchIdParam, TournamentLevel tourneyLevelParam)
        {
            string apiArguments = string.Format("{0}/{1}",
                MethodInfo.GetCurrentMethod().Name,
                matchIdParam
                );
            return RemoteDataServiceImp<TournamentLevel, TimeSpan?>.put(this, apiArguments, tourneyLevelParam);
        }

        public Owned<IMatchModuleMatchViewItem> GetEmptyMatchModuleMatchViewItem()
        {
            // Resolves a blank item whose Owned wrapper the caller must later hand to UpdateMatch
            // or UpdateMatchReview, or dispose itself.
            return scope.Resolve<Owned<IMatchModuleMatchViewItem>>();
        }

        /// <summary>
        /// Sends a clone of the item and then disposes the Owned wrapper, which ends its lifetime
        /// scope, so the caller must not touch matchItem after this returns.
        /// </summary>
        public void UpdateMatch(Owned<IMatchModuleMatchViewItem> matchItem)
        {
            string apiArguments = MethodInfo.GetCurrentMethod().Name ?? "";
            // The cast needs the registered implementation of IMatchModuleMatchViewItem to be
            // MatchModuleMatchViewItem; any other type throws InvalidCastException before anything
            // is sent.
            RemoteDataServiceImp<MatchModuleMatchViewItem>.put(this, apiArguments,
                ((MatchModuleMatchViewItem)matchItem.Value).Clone());
            // Disposal runs only after put returns normally; if put throws, the item is not
            // disposed here.
            matchItem.Dispose();
        }

        /// <summary>
        /// Same sequence as UpdateMatch, sent under this method's own name so the server can tell a
        /// review update from a normal one.
        /// </summary>
        public void UpdateMatchReview(Owned<IMatchModuleMatchViewItem> reviewItem)
        {
            string apiArguments = MethodInfo.GetCurrentMethod().Name ?? "";
            RemoteDataServiceImp<MatchModuleMatchViewItem>.put(this, apiArguments,
                ((MatchModuleMatchViewItem)reviewItem.Value).Clone());
            reviewItem.Dispose();
        }

        public void ReloadEventParticipantStatusCache()
        {
            // The non-generic put sends only the method name, with no body and no return value.
            RemoteDataServiceImp.put(this, MethodInfo.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Returns true with every out value filled from the server record, or false with all of
        /// them left null when the server returns no record.
        /// </summary>
        public bool GetEventParticipantStatus(int teamNumberParam, out string wpaKeyParam, out WPAKeyStatusType? wpaKeyStatusParam,
            out CardStatusType? cardStatusQualParam, out CardStatusType? cardStatusPlayoffParam, out int? allianceNumberParam)
        {
            // C# requires every out parameter to be assigned on all paths, and these nulls are
            // also the values the caller sees on the false path.
            wpaKeyParam = null;
            wpaKeyStatusParam = null;
            cardStatusQualParam = null;
            cardStatusPlayoffParam = null;
            allianceNumberParam = null;

            // Team number alone forms the path arguments, for example team 254 gives "254", while
            // the method name goes to get separately.
            string apiArguments = string.Format("{0}",
                teamNumberParam
                );
            EventParticipantStatus status = RemoteDataServiceImp<EventParticipantStatus>
                .get(
                     this,
                     MethodInfo.GetCurrentMethod().Name,
                     apiArguments
                     );

            bool result = false;

            // A null status, meaning no record came back, leaves result false and the out values
            // null.
            if (status != null)
            {
                wpaKeyParam = status.WPAKey;
                wpaKeyStatusParam = status.KeyStatus;
                cardStatusQualParam = status.CardStatusQualification;
                cardStatusPlayoffParam = status.CardStatusPlayoff;
                allianceNumberParam = status.AllianceNumber;
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Fetches the schedule and wraps each row in its own Owned item; the caller must dispose
        /// every element of the returned array.
        /// </summary>
        public Owned<IMatchModuleScheduleViewItem>[] GetCurrentSchedule()
        {
            MatchModuleScheduleViewItem[] results = RemoteDataServiceImp<MatchModuleScheduleViewItem[]>
                .get(
                    this,
                    MethodInfo.GetCurrentMethod().Name
                    );

            List<Owned<IMatchModuleScheduleViewItem>> build = new List<Owned<IMatchModuleScheduleViewItem>>();

            // An empty array from the server yields an empty result. The server objects are never
            // handed out directly; each is copied into a scope-resolved instance.
            foreach (MatchModuleScheduleViewItem cur in results)
            {
                // The resolved value is cast to the concrete type so Copy can be called, which
                // again requires MatchModuleMatchViewItem-family registrations for these
                // interfaces.
                Owned<IMatchModuleScheduleViewItem> block = scope.Resolve<Owned<IMatchModuleScheduleViewItem>>();
                ((MatchModuleScheduleViewItem)block.Value).Copy(cur);
                build.Add(block);
            }

            return build.ToArray();
        }

        /// <summary>
        /// Same fetch and rewrap pattern as GetCurrentSchedule, applied to match results.
        /// </summary>
        public Owned<IMatchModuleMatchViewItem>[] GetCurrentResults()
        {
            MatchModuleMatchViewItem[] results = RemoteDataServiceImp<MatchModuleMatchViewItem[]>
                .get(
                    this,
                    MethodInfo.GetCurrentMethod().Name
                    );

            List<Owned<IMatchModuleMatchViewItem>> build = new List<Owned<IMatchModuleMatchViewItem>>();

            foreach (MatchModuleMatchViewItem cur in results)
            {
                Owned<IMatchModuleMatchViewItem> block = scope.Resolve<Owned<IMatchModuleMatchViewItem>>();
                ((MatchModuleMatchViewItem)block.Value).Copy(cur);
                build.Add(block);
            }

            return build.ToArray();
        }

        public Owned<IMatchModuleMatchShowLogViewItem>[] GetLog(Guid matchIdParam, AllianceType allianceParam, StationType stationParam)
        {
            // Unlike the update routes, these arguments omit the method name, which is passed to
            // get as its own argument, for example "<guid>/<alliance name>/<station name>".
            string apiArguments = string.Format("{0}/{1}/{2}",
                matchIdParam,
                allianceParam,
                stationParam
                );
            // Each log row is copied into a freshly resolved Owned item below, so the returned
            // array owns one lifetime scope per row.
            MatchModuleMatchShowLogViewItem[] results = RemoteDataServiceImp<MatchModuleMatchShowLogViewItem[]>
                .get(
                    this,
                    MethodInfo.GetCurrentMethod().Name,
                    apiArguments
                    );

            List<Owned<IMatchModuleMatchShowLogViewItem>> build = new List<Owned<IMatchModuleMatchShowLogViewItem>>();

            foreach (MatchModuleMatchShowLogViewItem cur in results)
            {
                Owned<IMatchModuleMatchShowLogViewItem> block = scope.Resolve<Owned<IMatchModuleMatchShowLogViewItem>>();
                ((MatchModuleMatchShowLogViewItem)block.Value).Copy(cur);
                build.Add(block);
            }

            return build.ToArray();
        }

        #endregion IMatchDataService

        #region IEventBaseDataService

        /// <summary>
        /// These server sync triggers all send a bare put named after the calling method, with no
        /// body and no result.
        /// </summary>
        public void UpdateServerSchedules()
        {
            RemoteDataServiceImp.put(this, MethodInfo.GetCurrentMethod().Name);
        }

        public void UpdateServerMatchResults()
        {
            RemoteDataServiceImp.put(this, MethodInfo.GetCurrentMethod().Name);
        }

        public void UpdateServerRankings()
        {
            RemoteDataServiceImp.put(this, MethodInfo.GetCurrentMethod().Name);
        }

        public void UpdateServerRALVIDORLogs()
        {
            RemoteDataServiceImp.put(this, MethodInfo.GetCurrentMethod().Name);
        }

        public void UpdateServerEventNotes()
        {
            RemoteDataServiceImp.put(this, MethodInfo.GetCurrentMethod().Name);
        }

        public void UpdateServerAlliances()
        {
            RemoteDataServiceImp.put(this, MethodInfo.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Returns the server's nullable alliance number for the team, with the team number as the
        /// only path argument.
        /// </summary>
        public int? GetAllianceNumberFromTeamNumber(int teamNumberParam)
        {
            string apiArguments = string.Format("{0}",
                teamNumberParam
                );
            return RemoteDataServiceImp<int?>
                .get(
                     this,
                     MethodInfo.GetCurrentMethod().Name,
                     apiArguments
                     );
        }

        /// <summary>
        /// Reads per-alliance timeout status with no path arguments, just the method name.
        /// </summary>
        public List<AllianceTimeoutStatus> TimeoutStatusPerAlliance()
        {
            return RemoteDataServiceImp<List<AllianceTimeoutStatus>>
                .get(
                     this,
                     MethodInfo.GetCurrentMethod().Name
                     );
        }

        public void InsertAllianceTimeoutNote(string allianceName, int afterMatchNumber)
        {
            throw new NotImplementedException();
        }

        public Alliance[] GetAlliances()
        {
            throw new NotImplementedException();
        }

        public Alliance GetAlliance(int allianceNumberParam)
        {
            throw new NotImplementedException();
        }

        public int? GetAllianceNumber(int matchNumberParam, AllianceType typeParam)
        {
            throw new NotImplementedException();
        }

        public EventParticipant[] GetAllianceParticipants(int allianceNumberParam)
        {
            throw new NotImplementedException();
        }

        public ScheduleStation[] GetScheduleStations(int[] matchNumbersParam)
        {
            throw new NotImplementedException();
        }

        public void UpdateScheduleStations(ScheduleStation[] stationsParam)
        {
            throw new NotImplementedException();
        }

        public int GetPlayoffMatchPlayCount(int matchNumberParam)
        {
            throw new NotImplementedException();
        }

        public ScheduleDetail GetPlayoffScheduleDetail(int matchNumberParam)
        {
            throw new NotImplementedException();
        }

        public void UpdateScheduleDetail(ScheduleDetail detailParam)
        {
            throw new NotImplementedException();
        }

        public void UpdateScheduleDetails(ScheduleDetail[] detailsParam)
        {
            throw new NotImplementedException();
        }

        public Match GetMatchByMatchNumber(int matchNumberParam, TournamentLevel levelParam)
        {
            throw new NotImplementedException();
        }

        public ScheduleDetail[] GetPlayoffScheduleDetailWhereStartTimeIsNull()
        {
            throw new NotImplementedException();
        }

        public List<Match> GetMatchesInRange(TournamentLevel levelParam, int startInclusive, int endInclusive)
        {
            throw new NotImplementedException();
        }

        #endregion IEventBaseDataService
    }
}
