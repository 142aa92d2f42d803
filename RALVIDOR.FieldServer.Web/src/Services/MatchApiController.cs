/*
 * Exposes match operations as versioned HTTP endpoints and hands each one to a match data service.
 * Every action calls the injected factory with the base class's fieldType and primaryFieldUri and
 * the current Request, then passes its route and body values to the service it gets back. Most
 * actions return the service's result as is. The list-returning GET actions instead clone each
 * item out of its wrapper and dispose the wrapper. Those GET actions and the UpdateServer actions
 * catch any exception, log it and return normally, so callers cannot tell from the response that a
 * call failed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Net.Http;
using System.Net.Http.Headers;


using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.DataContext;
using RALVIDOR.DataRepository;
using RALVIDOR.DataRepository.ViewItems;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.FieldServer.Web.Configuration;
using Microsoft.Extensions.Primitives;
using Autofac;
using Autofac.Features.OwnedInstances;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Logging;
using System.Transactions;
using Microsoft.EntityFrameworkCore;

namespace RALVIDOR.FieldServer.Web.Services
{
    /// <summary>
    /// Every action route below is relative to this prefix, so the UpdateMatchAutoStart action is
    /// reached under the version segment, then match/put/UpdateMatchAutoStart/{matchIdParam}.
    /// </summary>
    [Route("api/v{version:restApiVersionRange(1.0,1.0)}/match")]
    public class MatchApiController : EventBaseApiController
    {
        /// <summary>
        /// Typed copy of the factory given to the base constructor. Each action invokes it with the
        /// field type, primary field URI and HTTP request of the current call to obtain the service
        /// that does the work.
        /// </summary>
        private Func<FieldTypes, Uri, HttpRequest ,IMatchDataService> dataServiceFactory; 

        // This constructor needs to fit with the registered factory defined in Startup.ConfigureScoreDataServices
        public MatchApiController(
            Func<FieldTypes, Uri, HttpRequest, IMatchDataService> dataServiceFactoryParam,
            ISettingsWithNotifyDataService settingsDataServiceParam,
            IOptions<AppSettings> appSettingsParam, 
            ILogger<MatchApiController> loggerParam)
            : base(dataServiceFactoryParam,  settingsDataServiceParam, appSettingsParam, loggerParam)
        {
            // The base constructor also receives this factory, but the actions call it only
            // through this field, whose type returns an IMatchDataService.
            dataServiceFactory = dataServiceFactoryParam;
        }

        /// <summary>
        /// This route has two segments after the action name, and the overload below has three, so
        /// the two InsertOrUpdateMatch actions never match the same URL.
        /// </summary>
        [HttpPut("put/InsertOrUpdateMatch/{fieldTypeParam}/{isPreStart}")]
        public Tuple<Guid, int> InsertOrUpdateMatch(FieldTypes fieldTypeParam, bool isPrestart, [FromBody] InsertOrUpdateMatchWebAPIData dataParams)
        {

           // The factory is chosen with the base class's fieldType, while the service call
           // receives fieldTypeParam from the route. Only this overload forwards
           // FieldConfigurationDetails from the body.
           return dataServiceFactory(fieldType, primaryFieldUri, Request).InsertOrUpdateMatch(fieldTypeParam, dataParams.DSConfig, dataParams.FieldConfigurationDetails, dataParams.ScoreDetails,
                isPrestart);
        }

        /// <summary>
        /// Ties the match to an existing schedule detail given by its Guid. Unlike the two-segment
        /// overload, it does not pass the body's FieldConfigurationDetails on.
        /// </summary>
        [HttpPut("put/InsertOrUpdateMatch/{scheduleDetailParam}/{fieldTypeParam}/{isPreStart}")]
        public Tuple<Guid, int> InsertOrUpdateMatch(Guid scheduleDetailParam, FieldTypes fieldTypeParam, bool isPreStart, [FromBody] InsertOrUpdateMatchWebAPIData dataParams)
        {
            return dataServiceFactory(fieldType, primaryFieldUri, Request).InsertOrUpdateMatch(scheduleDetailParam, fieldTypeParam, dataParams.DSConfig, 
                  dataParams.ScoreDetails, isPreStart);
        }

        /// <summary>
        /// The body is a single JSON date-time value rather than an object. The seven timestamp
        /// actions that follow take the same body shape and differ only in which service method
        /// records it.
        /// </summary>
        [HttpPut("put/UpdateMatchAutoStart/{matchIdParam}")]
        public void UpdateMatchAutoStart(Guid matchIdParam, [FromBody] DateTime timeParam)
        {
             dataServiceFactory(fieldType, primaryFieldUri, Request).UpdateMatchAutoStart(matchIdParam, timeParam);
        }

        [HttpPut("put/UpdateMatchAutoEnd/{matchIdParam}")]
        public void UpdateMatchAutoEnd(Guid matchIdParam, [FromBody] DateTime timeParam)
        {
            dataServiceFactory(fieldType, primaryFieldUri, Request).UpdateMatchAutoEnd(matchIdParam, timeParam);
        }


        [HttpPut("put/UpdateMatchTeleopStart/{matchIdParam}")]
        public void UpdateMatchTeleopStart(Guid matchIdParam, [FromBody] DateTime timeParam)
        {
            dataServiceFactory(fieldType, primaryFieldUri, Request).UpdateMatchTeleopStart(matchIdParam, timeParam);
        }

        [HttpPut("put/UpdateMatchTeleopEnd/{matchIdParam}")]
        public void UpdateMatchTeleopEnd(Guid matchIdParam, [FromBody] DateTime timeParam)
        {
            dataServiceFactory(fieldType, primaryFieldUri, Request).UpdateMatchTeleopEnd(matchIdParam, timeParam);
        }

        [HttpPut("put/UpdateMatchRefCommit/{matchIdParam}")]
        public void UpdateMatchRefCommit(Guid matchIdParam, [FromBody] DateTime timeParam)
        {
            dataServiceFactory(fieldType, primaryFieldUri, Request).UpdateMatchRefCommit(matchIdParam, timeParam);
        }

        /// <summary>
        /// Cancellation uses the same timestamp body as the phase markers around it. Any rule about
        /// which states can be cancelled is left to the service.
        /// </summary>
        [HttpPut("put/UpdateMatchCancelMatch/{matchIdParam}")]
        public void UpdateMatchCancelMatch(Guid matchIdParam, [FromBody] DateTime timeParam)
        {
            dataServiceFactory(fieldType, primaryFieldUri, Request).UpdateMatchCancelMatch(matchIdParam, timeParam);
        }

        [HttpPut("put/UpdateMatchPostMatch/{matchIdParam}")]
        public void UpdateMatchPostMatch(Guid matchIdParam, [FromBody] DateTime timeParam)
        {
            dataServiceFactory(fieldType, primaryFieldUri, Request).UpdateMatchPostMatch(matchIdParam, timeParam);
        }

        /// <summary>
        /// The body carries only the tournament level. The nullable TimeSpan comes straight from
        /// the service, and ASP.NET Core by default answers a null result with 204 No Content.
        /// </summary>
        [HttpPut("put/UpdateMatchCycleTime/{matchIdParam}")]
        public TimeSpan? UpdateMatchCycleTime(Guid matchIdParam, [FromBody] TournamentLevel tourneyLevelParam)
        {
            var srv = dataServiceFactory(fieldType, primaryFieldUri, Request);
            return srv.UpdateMatchCycleTime(matchIdParam, tourneyLevelParam);
        }

        /// <summary>
        /// Update Match Score - used by ScoreKeeper plugin
        /// </summary>
        [HttpPut("put/UpdateMatch")]
        public void UpdateMatch([FromBody] MatchModuleMatchViewItem matchItemParam)
        {
            // The service supplies the target item. Its Value is filled from the request body and
            // then handed back to the service, so the deserialized body object itself never
            // reaches UpdateMatch.
            var matchModuleObjectMatch = dataServiceFactory(fieldType, primaryFieldUri, Request).GetEmptyMatchModuleMatchViewItem();

            matchModuleObjectMatch.Value.Copy(matchItemParam);

            // The factory is invoked again here rather than reusing the instance from the first
            // call.
            dataServiceFactory(fieldType, primaryFieldUri, Request).UpdateMatch(matchModuleObjectMatch);
        }

        /// <summary>
        /// Update Match Score - used by ScoreKeeper plugin
        /// </summary>
        [HttpPut("put/UpdateMatchReview")]
        public void UpdateMatchReview([FromBody] MatchModuleMatchViewItem matchItemParam)
        {
            // Same get-empty, copy, submit sequence as UpdateMatch, but the filled item goes to
            // UpdateMatchReview.
            var matchModuleObjectMatch = dataServiceFactory(fieldType, primaryFieldUri, Request).GetEmptyMatchModuleMatchViewItem();

            matchModuleObjectMatch.Value.Copy(matchItemParam);

            dataServiceFactory(fieldType, primaryFieldUri, Request).UpdateMatchReview(matchModuleObjectMatch);
        }
        
        /// <summary>
        /// Signal syncAgent to reload the EventParticipant status cache
        /// </summary>
        [HttpPut("put/ReloadEventParticipantStatusCache")]
        public void ReloadEventParticipantStatusCache()
        {
            // No input and no result. The reload itself happens entirely inside the service.
            var srv = dataServiceFactory(fieldType, primaryFieldUri, Request);
            srv.ReloadEventParticipantStatusCache();
        }

        /// <summary>
        /// Returns the team wpakey, key status, card status and alliance as an out parameter from the WPAKey, EventParticipant tables. Return by API to LC main site
        /// </summary>
        /// <param name="teamNumberParam">Team number that is looked up</param>
        [HttpGet("get/GetEventParticipantStatus/{teamNumberParam}")]
        public EventParticipantStatus GetEventParticipantStatus(int teamNumberParam)
        {
            var srv = dataServiceFactory(fieldType, primaryFieldUri, Request);
            // Remains null unless the service reports success, so an unknown team yields a null
            // body, which is 204 No Content under ASP.NET Core defaults.
            EventParticipantStatus retVal = null;
            string wpaKey;
            WPAKeyStatusType? keyStatus;
            CardStatusType? cardStatusQualification;
            CardStatusType? cardStatusPlayoff;
            int? allianceNumber;
            bool result = false;
            // The service returns its findings through five out parameters. The return value only
            // tells whether they are valid.
            result = srv.GetEventParticipantStatus(teamNumberParam, out wpaKey, out keyStatus, out cardStatusQualification, out cardStatusPlayoff, out allianceNumber);
            // When the lookup succeeds, the out values are packed into one serializable object
            // together with the requested team number.
            if (result) retVal = new EventParticipantStatus() { TeamNumber = teamNumberParam, WPAKey = wpaKey, KeyStatus = keyStatus, CardStatusQualification = cardStatusQualification, CardStatusPlayoff = cardStatusPlayoff, AllianceNumber = allianceNumber };
            return retVal;
        }

        /// <summary>
        /// API that gets header only for current schedule. This is used to facilitate time based actions upon match states.
        /// </summary>
        [HttpGet("get/GetCurrentSchedule")]
        public MatchModuleScheduleViewItem[] GetCurrentSchedule()
        {             
            // Built up item by item, so if a later item fails, the items already added are still
            // returned.
            var retVal = new List<MatchModuleScheduleViewItem>();

            try
            {
                var srv = dataServiceFactory(fieldType, primaryFieldUri, Request);
                var mvi = srv.GetCurrentSchedule();
                foreach (var matchmodule in mvi)
                {
                    // The cast assumes each wrapper's Value is a schedule item. Any other type
                    // throws InvalidCastException, which the catch below turns into a logged error
                    // and a partial result.
                    retVal.Add(((MatchModuleScheduleViewItem)matchmodule.Value).Clone());
                    // The clone is taken before the wrapper is disposed, so the returned array
                    // doesn't rely on the disposed wrapper.
                    matchmodule.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, and the caller gets a successful response
                // holding whatever was collected, possibly an empty array.
                logger.LogError("Error in GetCurrentSchedule", ex);
            }
            // Converting the list to an array gives a snapshot for serialization. With no schedule
            // or an early failure it is a zero-length array, not null.
            return retVal.ToArray(); 
        }

        /// <summary>
        /// API that gets header only for current match results.
        /// </summary>
        [HttpGet("get/GetCurrentResults")]
        public MatchModuleMatchViewItem[] GetCurrentResults() 
        {             
            var retVal = new List<MatchModuleMatchViewItem>();

            try
            {
                var srv = dataServiceFactory(fieldType, primaryFieldUri, Request);

                var matches = srv.GetCurrentResults();
                foreach (var match in matches)
                {
                    // Same clone-then-dispose pattern as GetCurrentSchedule, applied to match
                    // results.
                    retVal.Add(((MatchModuleMatchViewItem)match.Value).Clone());
                    match.Dispose();
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error in GetCurrentResults", ex);
            }
            return retVal.ToArray();
        }
        
        /// <summary>
        /// API that gets the log entries of a match for the given alliance station.
        /// </summary>
        [HttpGet("get/GetLog/{matchIdParam}/{allianceParam}/{stationParam}")]
        public MatchModuleMatchShowLogViewItem[] GetLog(Guid matchIdParam, AllianceType allianceParam, StationType stationParam)
        {
            var retVal = new List<MatchModuleMatchShowLogViewItem>();

            try
            {
                var srv = dataServiceFactory(fieldType, primaryFieldUri, Request);

                // The log is filtered by match, alliance and station together, so each call
                // returns the entries of a single station.
                var matches = srv.GetLog(matchIdParam, allianceParam, stationParam);
                foreach (var match in matches)
                {
                    // Each log entry is cloned before its wrapper is disposed, following the same
                    // pattern as the other list actions.
                    retVal.Add(((MatchModuleMatchShowLogViewItem)match.Value).Clone());
                    match.Dispose();
                }
            }
            catch (Exception ex)
            {
                // On failure the caller receives the entries gathered so far instead of an error
                // status.
                logger.LogError("Error in GetLog", ex);
            }
            return retVal.ToArray();
        }
        
        /// <summary>
        /// Signals the LocalSQLSyncAgent to sync the schedule (finals/semis) server bundle from ScoreBoard to RALVIDOR  
        /// </summary>
        [HttpPut("put/UpdateServerSchedules")]
        public void UpdateServerSchedules()
        {
            try
            {
                var srv = dataServiceFactory(fieldType, primaryFieldUri, Request);
                 // Only triggers the service's schedule sync. The action returns nothing, so the
                 // caller never sees whether the sync succeeded.
                 srv.UpdateServerSchedules();

            }
            catch (Exception ex)
            {
                // Swallowing the exception here means a failed sync still answers the PUT as a
                // success. The same holds for the other UpdateServer actions below.
                logger.LogError("UPdateServerSchedules", ex );
            }
        }
        
        /// <summary>
        /// Signals the LocalSQLSyncAgent to sync the match results bundle from ScoreBoard to RALVIDOR  
        /// </summary>
        [HttpPut("put/UpdateServerMatchResults")]
        public void UpdateServerMatchResults()
        {
            try
            {
                var srv = dataServiceFactory(fieldType, primaryFieldUri, Request);
                // Triggers the service's match-results sync, with the same log-and-continue
                // handling as the schedule sync.
                srv.UpdateServerMatchResults();
            }
            catch (Exception ex)
            {
                logger.LogError("UpdateServerMatchResults", ex );
            }
        }

        /// <summary>
        /// Signals the LocalSQLSyncAgent to sync the rankings bundle from ScoreBoard to RALVIDOR  
        /// </summary>
        [HttpPut("put/UpdateServerRankings")]
        public void UpdateServerRankings()
        {
            try
            {
                var srv = dataServiceFactory(fieldType, primaryFieldUri, Request);
                // Triggers the service's rankings sync. As with the other signal actions, failures
                // are only logged.
                srv.UpdateServerRankings();
            }
            catch (Exception ex)
            {
                logger.LogError("UpdateServerRankings", ex );
            }
        }
        /// <summary>
        /// Signals the LocalSQLSyncAgent to sync the RALVIDOR logs bundle from ScoreBoard to RALVIDOR  
        /// </summary>
        [HttpPut("put/UpdateServerRALVIDORLogs")]
        public void UpdateServerRALVIDORLogs()
        {
            try
            {
                var srv = dataServiceFactory(fieldType, primaryFieldUri, Request);
                // Triggers the service's sync of the log bundle. Failures are logged under the
                // action's name.
                srv.UpdateServerRALVIDORLogs();
            }
            catch (Exception ex)
            {
                logger.LogError("UpdateServerRALVIDORLogs", ex );
            }
        }
        /// <summary>
        /// Signals the LocalSQLSyncAgent to sync the alliances bundle from ScoreBoard to RALVIDOR  
        /// </summary>
        [HttpPut("put/UpdateServerAlliances")]
        public void UpdateServerAlliances()
        {
            try
            {
                var srv = dataServiceFactory(fieldType, primaryFieldUri, Request);
                // Triggers the service's alliances sync, with failures logged and not returned.
                srv.UpdateServerAlliances();
            }
            catch (Exception ex)
            {
                logger.LogError("UpdateServerAlliances", ex );
            }
        }
        /// <summary>
        /// Signals the LocalSQLSyncAgent to sync the event notes bundle from ScoreBoard to RALVIDOR  
        /// </summary>
        [HttpPut("put/UpdateServerEventNotes")]
        public void UpdateServerEventNotes()
        {
            try
            {
                var srv = dataServiceFactory(fieldType, primaryFieldUri, Request);
                // Triggers the service's event-notes sync, the last of the six signal actions that
                // share this pattern.
                srv.UpdateServerEventNotes();
            }
            catch (Exception ex)
            {
                logger.LogError("UpdateServerEventNotes", ex );
            }
        }
        
        /// <summary>
        /// Unlike most actions here, this one has no exception handling, so a service failure
        /// reaches ASP.NET Core as an error response. A null alliance number is returned as is.
        /// </summary>
        [HttpGet("get/GetAllianceNumberFromTeamNumber/{teamNumberParam}")]
        public int? GetAllianceNumberFromTeamNumber(int teamNumberParam)
        {
            var srv = dataServiceFactory(fieldType, primaryFieldUri, Request);
            return srv.GetAllianceNumberFromTeamNumber(teamNumberParam);
        }
    }
}
