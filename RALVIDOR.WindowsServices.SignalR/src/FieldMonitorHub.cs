/*
 * SignalR hub that rebroadcasts field monitor, match status, robot version and schedule
 * ahead/behind updates to every connected client, the sender included, without changing or storing
 * them.
 */
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RALVIDOR.WindowsServices.SignalR
{
    public class FieldMonitorHub : Hub<Contract.Interfaces.IFieldMonitorEvents>
    {
        public static string HubName { get { return "fieldMonitorHub"; } }

        public FieldMonitorHub(ILogger<FieldMonitorHub> loggerParam)
        {
        }

        public async Task MatchStatusInfoChanged(Common.Contract.MatchStatusInfo matchStatusInfoChangedParam)
        {
            await Clients.All.MatchStatusInfoChanged(matchStatusInfoChangedParam);
        }

        /// <summary>
        /// The whole list goes out as one message, so receivers get every item at once; an empty
        /// list is still broadcast.
        /// </summary>
        public async Task FieldMonitorDataChanged(IList<Common.Contract.FieldMonitorData> dataParam)
        {
            await Clients.All.FieldMonitorDataChanged(dataParam);
        }

        public async Task RobotVersionDataChanged(Common.Contract.RobotVersionData dataParam)
        {
            await Clients.All.RobotVersionDataChanged(dataParam);
        }

        public async Task ScheduleAheadBehindChanged(string aheadBehindParam)
        {
            await Clients.All.ScheduleAheadBehindChanged(aheadBehindParam);
        }
    }
}
