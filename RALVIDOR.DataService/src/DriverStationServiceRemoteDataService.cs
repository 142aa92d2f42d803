/*
 * Sends driver-station updates to a remote HTTP service with PUT requests through the shared
 * RemoteDataServiceImp helper. Each request URL is the name of the calling method followed by an
 * id segment, and the route prefix is supplied by this class to its base.
 */
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Models;
using Microsoft.Extensions.Logging;
using System;
using System.Reflection;
using System.Collections.Generic;

namespace RALVIDOR.DataService
{
    public class DriverStationServiceRemoteDataService : EventBaseRemoteDataService, IDriverStationServiceDataService, IEventBaseDataService
    {
        /// <summary>
        /// Route prefix this service supplies to the base class for all of its calls.
        /// </summary>
        protected override string API_PREFIX { get { return "api/v1.0/driverstationservice"; } }

        public DriverStationServiceRemoteDataService(Uri proxyUriParam, ILogger<DriverStationServiceRemoteDataService> loggerParam) : base(proxyUriParam, loggerParam) { }

        public void UpdateMatchStationLogs(Guid matchIdParam, IMatchStationLogData[] logParams)
        {
            List<MatchStationLogData> logs = new List<MatchStationLogData>();
            foreach (IMatchStationLogData item in logParams)
            {
                // The direct cast needs every element to be a MatchStationLogData; any other
                // implementation throws InvalidCastException, and a null array throws before any
                // request is sent.
                logs.Add((MatchStationLogData)item);
            }
            // The route segment is the method's own name, so renaming the method changes the URL,
            // e.g. "UpdateMatchStationLogs/{guid}".
            string urlParam = $"{MethodBase.GetCurrentMethod().Name}/{matchIdParam}";

            RemoteDataServiceImp<MatchStationLogData[]>.put(this, urlParam, logs.ToArray());
        }
        public void UpdateWPAKeyStatus(int teamNumberParam, WPAKeyStatusType statusParam)
        {
            // For team 254 this gives "UpdateWPAKeyStatus/254".
            string urlParam = $"{MethodBase.GetCurrentMethod().Name}/{teamNumberParam}";

            RemoteDataServiceImp<WPAKeyStatusType>.put(this, urlParam, statusParam);
        }
    }
}
