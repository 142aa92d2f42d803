/*
 * Exposes driver-station write operations over HTTP. Each PUT action asks the injected factory for
 * a data service built from the field type, the primary field address and the current request,
 * then forwards its route and body values to it. The same factory is handed to the base
 * controller, so the inherited read endpoints also run against this service under the
 * driverstationservice route prefix.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.FieldServer.Web.Configuration;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;

namespace RALVIDOR.FieldServer.Web.Services
{
    [Route("api/v{version:restApiVersionRange(1.0,1.0)}/driverstationservice")]
    public class DriverStationServiceApiController : EventBaseApiController
    {
        /// <summary>
        /// Kept alongside the base class's copy because the base stores the factory typed to the
        /// narrower event interface; this field keeps the driver-station methods callable.
        /// </summary>
        Func<FieldTypes, Uri, HttpRequest, IDriverStationServiceDataService> dataServiceFactory;

        /// <summary>
        /// Passing this factory to the base compiles through delegate covariance, so the
        /// driver-station service interface must convert to the event-base one.
        /// </summary>
        public DriverStationServiceApiController(Func<FieldTypes, Uri, HttpRequest, IDriverStationServiceDataService> dataServiceFactoryParam, ISettingsWithNotifyDataService settingsServiceParam, IOptions<AppSettings> appSettingsParam, ILogger<DriverStationServiceApiController> loggerParam)
            : base(dataServiceFactoryParam, settingsServiceParam, appSettingsParam, loggerParam)
        {
            dataServiceFactory = dataServiceFactoryParam;
        }

        #region Get



        #endregion

        #region Post



        #endregion

        #region Put

        [HttpPut]
        [Route("put/UpdateMatchStationLogs/{matchIdParam}")]
        public void UpdateMatchStationLogs(Guid matchIdParam, [FromBody] MatchStationLogData[] logParams)
        {
            // matchIdParam comes from the URL and the log array from the JSON body; the void
            // return gives an empty success response unless the data service throws.
            dataServiceFactory(fieldType, primaryFieldUri, Request).UpdateMatchStationLogs(matchIdParam, logParams);
        }

        [HttpPut]
        [Route("put/UpdateWPAKeyStatus/{teamNumberParam}")]
        public void UpdateWPAKeyStatus(int teamNumberParam, [FromBody] WPAKeyStatusType statusParam)
        {
            dataServiceFactory(fieldType, primaryFieldUri, Request).UpdateWPAKeyStatus(teamNumberParam, statusParam);
        }

        #endregion

        #region Delete



        #endregion
    }
}
