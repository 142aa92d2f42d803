/*
 * A client for the hub named fieldMonitorHub, built on HubClient. It pushes match status, field
 * monitor data, robot version data and schedule ahead/behind text to the server. Each method sends
 * its argument as given to the server method of the same name. Any exception is logged under that
 * method's name and swallowed, so a lost update is never reported to the caller.
 */
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Common.Contract.Services;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RALVIDOR.Common.Infrastructure.Services
{
    public class FieldMonitorHubClient : HubClient, IFieldMonitorHubClient
    {
        public FieldMonitorHubClient(Uri clientUriParam, ILogger<FieldMonitorHubClient> loggerParam)
            : base(clientUriParam, loggerParam)
        {
        }

        public FieldMonitorHubClient(ILogger<FieldMonitorHubClient> loggerParam)
            : base(loggerParam)
        {
        }

        /// <summary>
        /// The inherited client code reads this name to pick the hub to connect to.
        /// </summary>
        protected override string HubName
        {
            get
            {
                return "fieldMonitorHub";
            }
        }

        public async Task MatchStatusInfoChanged(MatchStatusInfo matchStatusInfoChangedParam)
        {
            try
            {
                // This sends the same server method name as FTAAppHubClient, but on a different
                // hub.
                await Hub.InvokeAsync("MatchStatusInfoChanged", matchStatusInfoChangedParam);
            }
            catch (Exception e)
            {
                logger.LogError(e, "MatchStatusInfoChanged");
            }
        }
        public async Task FieldMonitorDataChanged(IList<FieldMonitorData> dataParam)
        {
            try
            {
                // The whole list is sent in a single call, so one failure drops every entry.
                await Hub.InvokeAsync("FieldMonitorDataChanged", dataParam);
            }
            catch (Exception e)
            {
                logger.LogError(e, "FieldMonitorDataChanged");
            }
        }

        public async Task RobotVersionDataChanged(RobotVersionData dataParam)
        {
            try
            {
                await Hub.InvokeAsync("RobotVersionDataChanged", dataParam);
            }
            catch (Exception e)
            {
                logger.LogError(e, "RobotVersionDataChanged");
            }
        }

        public async Task ScheduleAheadBehindChanged(string aheadBehindParam)
        {
            try
            {
                // The ahead/behind value is plain text and is sent without any parsing or checks.
                await Hub.InvokeAsync("ScheduleAheadBehindChanged", aheadBehindParam);
            }
            catch (Exception e)
            {
                logger.LogError(e, "ScheduleAheadBehindChanged");
            }
        }
    }
}
