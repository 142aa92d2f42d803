/*
 * Serves match results, per-station logs and playoff matchups, alongside the inherited event
 * endpoints. The result and log actions get wrapper objects from the data service. For each
 * wrapper they cast Value to the view-item type, clone it and dispose the wrapper, so the response
 * carries the clones. Those actions catch every exception, log it and return whatever they had
 * collected, while the playoff matchup action lets exceptions propagate.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataRepository.ViewItems;
using RALVIDOR.FieldServer.Web.Configuration;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;

namespace RALVIDOR.FieldServer.Web.Services
{
    [Route("api/v{version:restApiVersionRange(1.0,1.0)}/fieldmonitor")]
    public class FieldMonitorApiController : EventBaseApiController
    {
        /// <summary>
        /// The same factory given to the base, kept here with the field-monitor interface type so
        /// the result methods can be called.
        /// </summary>
        Func<FieldTypes, Uri, HttpRequest, IFieldMonitorDataService> dataServiceFactory;

        public FieldMonitorApiController(Func<FieldTypes, Uri, HttpRequest, IFieldMonitorDataService> dataServiceFactoryParam, ISettingsWithNotifyDataService settingsServiceParam, IOptions<AppSettings> appSettingsParam, ILogger<FieldMonitorApiController> loggerParam)
            : base(dataServiceFactoryParam, settingsServiceParam, appSettingsParam, loggerParam)
        {
            dataServiceFactory = dataServiceFactoryParam;
        }

        #region Get

        [HttpGet]
        [Route("get/GetResultsByRALVIDORMatchId/{matchIdParam}")]
        public FieldServerWebMatchViewItem GetResultsByRALVIDORMatchId(Guid matchIdParam)
        {
            // Stays null if the lookup or the cast fails; ASP.NET Core by default answers a null
            // object result with 204 No Content rather than an error status.
            FieldServerWebMatchViewItem result = null;
            try
            {
                var data = dataServiceFactory(fieldType, primaryFieldUri, Request).GetResultsByRALVIDORMatchId(matchIdParam);
                // If Value holds another type, the cast throws InvalidCastException; a null data
                // or Value throws before Clone. Either way control lands in the catch below and
                // the result stays null.
                result = ((FieldServerWebMatchViewItem)data.Value).Clone();
                // Dispose runs only after Clone, so the copy is made before the wrapper is
                // released.
                data.Dispose();
            }
            catch (Exception ex)
            {
                logger.LogError("Error in GetResultsByRALVIDORMatchid", ex);
            }

            return result;
        }

        [HttpGet]
        [Route("get/GetResultsByTeamNumber/{teamNumberParam}")]
        public FieldServerWebMatchViewItem[] GetResultsByTeamNumber(int teamNumberParam)
        {
            // Created before the try so that, on failure, items already cloned are still returned;
            // for example, if the third wrapper's cast throws, the response holds the first two.
            List<FieldServerWebMatchViewItem> results = new List<FieldServerWebMatchViewItem>();
            try
            {
                var datas = dataServiceFactory(fieldType, primaryFieldUri, Request).GetResultsByTeamNumber(teamNumberParam);
                foreach (var data in datas)
                {
                    // The same cast, clone and dispose order as the single-match action, applied
                    // to each wrapper in turn.
                    FieldServerWebMatchViewItem item = ((FieldServerWebMatchViewItem)data.Value).Clone();
                    results.Add(item);
                    data.Dispose();
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error in GetResultsByTeamNumber", ex);
            }
            // An empty array can mean that the team has no matches or that the lookup failed; only
            // the log tells the two apart.
            return results.ToArray();
        }

        [HttpGet]
        [Route("get/GetResults/{levelParam}")]
        public FieldServerWebMatchViewItem[] GetResults(TournamentLevel levelParam)
        {
            List<FieldServerWebMatchViewItem> results = new List<FieldServerWebMatchViewItem>();
            try
            {
                // The level from the URL selects which matches the service returns.
                var datas = dataServiceFactory(fieldType, primaryFieldUri, Request).GetResults(levelParam);
                foreach (var data in datas)
                {
                    FieldServerWebMatchViewItem item = ((FieldServerWebMatchViewItem)data.Value).Clone();
                    results.Add(item);
                    data.Dispose();
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error in GetResults", ex);
            }
            return results.ToArray();
        }

        [HttpGet]
        [Route("get/GetLog/{matchIdParam}/{allianceParam}/{stationParam}")]
        public FieldServerWebMatchShowLogViewItem[] GetLog(Guid matchIdParam, AllianceType allianceParam, StationType stationParam)
        {
            List<FieldServerWebMatchShowLogViewItem> results = new List<FieldServerWebMatchShowLogViewItem>();
            try
            {
                // Log rows are selected by match, alliance and station, all three taken from the
                // URL.
                var datas = dataServiceFactory(fieldType, primaryFieldUri, Request).GetLog(matchIdParam, allianceParam, stationParam);
                foreach (var data in datas)
                {
                    FieldServerWebMatchShowLogViewItem item = ((FieldServerWebMatchShowLogViewItem)data.Value).Clone();
                    results.Add(item);
                    data.Dispose();
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error in GetLog", ex);
            }
            // As in the result actions, an exception partway through still returns the rows
            // gathered before it.
            return results.ToArray();
        }

        [HttpGet]
        [Route("get/GetPlayoffMatchups/{playoffSizeParam}/{sublevelParam}")]
        public List<PitPlayoffMatchup> GetPlayoffMatchups(PlayoffSizeTypes playoffSizeParam, PlayoffSublevel sublevelParam)
        {
            // This action has no try/catch and does no cloning: the list is returned as the
            // service built it, and a service exception surfaces as an error response.
            return dataServiceFactory(fieldType, primaryFieldUri, Request).GetPlayoffMatchups(playoffSizeParam, sublevelParam);
        }

        #endregion

        #region Post



        #endregion

        #region Put



        #endregion

        #region Delete



        #endregion
    }
}
