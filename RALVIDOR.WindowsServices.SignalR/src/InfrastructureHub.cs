/*
 * SignalR hub through which connected processes exchange infrastructure events: a caller invokes a
 * method and the hub forwards the same payload to the matching callback on its clients. Apart from
 * GetServerDateTime, every method logs a trace line and broadcasts. All of them reach every
 * connection, the caller included, except MatchStatusChanged, which skips the caller and logs
 * nothing. The hub keeps no state between calls, and broadcasts reach only this hub's own
 * connections.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace RALVIDOR.WindowsServices.SignalR
{
    public class InfrastructureHub : Hub<Contract.Interfaces.IInfrastructureEvents>
    {
        private readonly ILogger logger;
        public static string HubName { get { return "infrastructureHub"; } }

        public InfrastructureHub(ILogger<InfrastructureHub> loggerParam)
        {
            logger = loggerParam;
        }

        /// <summary>
        /// The result goes back only to the calling client as the invocation's return value;
        /// Task.Run just moves the clock read onto a pool thread.
        /// </summary>
        public async Task<DateTime> GetServerDateTime()
        {
            return await Task.Run(() => { return DateTime.UtcNow; });
        }

        /// <summary>
        /// Only the key of the changed setting is forwarded, not its new value, so a receiver
        /// needing the value must fetch it elsewhere.
        /// </summary>
        public async Task SystemConfigValueChanged(SystemConfigKey keyParam)
        {
            logger.LogTrace("SystemConfigValueChanged");
            await Clients.All.SystemConfigValueChanged(keyParam);
        }

        public async Task AudienceShowMatchResult(Contract.AudienceShowMatchResult showParam)
        {
            logger.LogTrace("AudienceShowMatchResult");
            await Clients.All.AudienceShowMatchResult(showParam);
        }

        public async Task AudienceShowAwardAssignment(Contract.AudienceShowAwardAssignment showParam)
        {
            logger.LogTrace("AudienceShowAwardAssignment");
            await Clients.All.AudienceShowAwardAssignment(showParam);
        }

        /// <summary>
        /// The warning methods carry no payload; the method name alone tells receivers which
        /// warning fired.
        /// </summary>
        public async Task TimeOutWarning1()
        {
            logger.LogTrace("TimeOutWarning1");
            await Clients.All.TimeOutWarning1();
        }

        public async Task MatchTimerWarning1()
        {
            logger.LogTrace("MatchTimerWarning1");
            await Clients.All.MatchTimerWarning1();
        }

        public async Task MatchTimerWarning2()
        {
            logger.LogTrace("MatchTimerWarning2");
            await Clients.All.MatchTimerWarning2();
        }

        /// <summary>
        /// playSound is passed through unchanged; the hub itself does nothing with it.
        /// </summary>
        public async Task PingAudienceScreen(bool playSound)
        {
            logger.LogTrace($"PingAudienceScreen Sound? {playSound}");
            await Clients.All.PingAudienceScreen(playSound);
        }

        /// <summary>
        /// pingResponse must not be null: its MachineName is read for the trace line first, so a
        /// null payload throws and nothing is broadcast. The reply goes to every client, not just
        /// the one that sent the ping.
        /// </summary>
        public async Task AudienceScreenPingResponse(Contract.AudiencePingResponse pingResponse)
        {
            logger.LogTrace("AudienceScreenPingResponse from " + pingResponse.MachineName);
            await Clients.All.AudienceScreenPingResponse(pingResponse);
        }

        /// <summary>
        /// The FTA app and field monitor hubs expose the same event, each reaching only its own
        /// connections.
        /// </summary>
        public async Task MatchStatusInfoChanged(Common.Contract.MatchStatusInfo matchStatusInfoChangedParam)
        {
            logger.LogTrace("MatchStatusInfoChanged");
            await Clients.All.MatchStatusInfoChanged(matchStatusInfoChangedParam);
        }

        /// <summary>
        /// Excluding the caller's own ConnectionId keeps the reporting client from getting its
        /// change echoed back; with only one connection nothing is sent.
        /// </summary>
        public async Task MatchStatusChanged(Contract.MatchStatusChange statusParam)
        {
            var exclude = new List<string> { Context.ConnectionId };
            await Clients.AllExcept(exclude.ToArray()).MatchStatusChanged(statusParam);
        }

        /// <summary>
        /// A ushort cannot be negative, so the forwarded time left always lies between 0 and 65535
        /// in whatever unit the sender uses.
        /// </summary>
        public async Task MatchTimerChanged(ushort timeLeftParam)
        {
            logger.LogTrace("MatchTimerChanged");
            await Clients.All.MatchTimerChanged(timeLeftParam);
        }

        /// <summary>
        /// The list is sent whole as one message; an empty list is still broadcast.
        /// </summary>
        public async Task FieldNetworkStatus(List<Contract.FieldNetworkStatusInfo> utilInfo)
        {
            logger.LogTrace("FieldNetworkStatus");
            await Clients.All.FieldNetworkStatus(utilInfo);
        }

        public async Task PLC_IO_STATUS_Changed(Contract.PLCIOStatusChangedData param)
        {
            logger.LogTrace("PLC_IO_STATUS_Changed");
            await Clients.All.PLC_IO_STATUS_Changed(param);
        }

        /// <summary>
        /// The RequestUpdate methods broadcast a request with no payload; the hub neither waits for
        /// nor gathers any answer.
        /// </summary>
        public async Task PLC_IO_STATUS_RequestUpdate()
        {
            logger.LogTrace("PLC_IO_STATUS_RequestUpdate");
            await Clients.All.PLC_IO_STATUS_RequestUpdate();
        }

        public async Task PLC_ESTOP_STATUS_Changed(Contract.PLCEStopStatusChangedData param)
        {
            logger.LogTrace("PLC_ESTOP_STATUS_Changed");
            await Clients.All.PLC_ESTOP_STATUS_Changed(param);
        }

        public async Task PLC_ESTOP_STATUS_RequestUpdate()
        {
            logger.LogTrace("PLC_ESTOP_STATUS_RequestUpdate");
            await Clients.All.PLC_ESTOP_STATUS_RequestUpdate();
        }

        public async Task PLC_CONNECTION_STATUS_Changed(Contract.PLCConnectionStatusChangedData param)
        {
            logger.LogTrace("PLC_CONNECTION_STATUS_Changed");
            await Clients.All.PLC_CONNECTION_STATUS_Changed(param);
        }

        public async Task PLC_CONNECTION_STATUS_RequestUpdate()
        {
            logger.LogTrace("PLC_CONNECTION_STATUS_RequestUpdate");
            await Clients.All.PLC_CONNECTION_STATUS_RequestUpdate();
        }

        public async Task PLC_MATCH_STATUS_Changed(Contract.PLCMatchStatusChangedData param)
        {
            logger.LogTrace("PLC_MATCH_STATUS_Changed");
            await Clients.All.PLC_MATCH_STATUS_Changed(param);
        }

        public async Task PLC_MATCH_STATUS_RequestUpdate()
        {
            logger.LogTrace("PLC_MATCH_STATUS_RequestUpdate");
            await Clients.All.PLC_MATCH_STATUS_RequestUpdate();
        }

        public async Task AllianceSelectionChanged(Contract.AllianceSelectionChange param)
        {
            logger.LogTrace("AllianceSelectionChanged");
            await Clients.All.AllianceSelectionChanged(param);
        }

        /// <summary>
        /// updateIndexParam is forwarded as given; the hub attaches no meaning to it.
        /// </summary>
        public async Task ScheduleChanged(bool updateIndexParam)
        {
            logger.LogTrace("ScheduleChanged");
            await Clients.All.ScheduleChanged(updateIndexParam);
        }

        /// <summary>
        /// The field monitor hub offers the same event; since each hub broadcasts only to its own
        /// connections, a sender wanting both audiences must invoke it on both.
        /// </summary>
        public async Task ScheduleAheadBehindChanged(string aheadBehindParam)
        {
            logger.LogTrace("ScheduleAheadBehindChanged");
            await Clients.All.ScheduleAheadBehindChanged(aheadBehindParam);
        }

        public async Task LastCycleTimeCalculated(TimeSpan cycleTime)
        {
            logger.LogTrace("LastCycleTimeCalculated");
            await Clients.All.LastCycleTimeCalculated(cycleTime);
        }

        public async Task BackupProgress(BackupStateChanged stateParam)
        {
            logger.LogTrace("BackupProgress");
            await Clients.All.BackupProgress(stateParam);
        }

        public async Task ProgressBarStatusViewChanged(Visibility visibilityParam)
        {
            logger.LogTrace("ProgressBarStatusViewChanged");
            await Clients.All.ProgressBarStatusViewChanged(visibilityParam);
        }

        public async Task CurrentlyActiveEventChanged(Guid eventIdParam)
        {
            logger.LogTrace("CurrentlyActiveEventChanged");
            await Clients.All.CurrentlyActiveEventChanged(eventIdParam);
        }

        public async Task ActiveTournamentLevelChanged(TournamentLevel tourneyLevel)
        {
            logger.LogTrace("ActiveTournamentLevelChanged");
            await Clients.All.ActiveTournamentLevelChanged(tourneyLevel);
        }

        /// <summary>
        /// No payload: receivers learn only that the database was created.
        /// </summary>
        public async Task CurrentlyActiveEventDbCreated()
        {
            logger.LogTrace("CurrentlyActiveEventDbCreated");
            await Clients.All.CurrentlyActiveEventDbCreated();
        }

        public async Task AzureSyncStatusChanged(Contract.AzureSyncStatus syncStatusParam)
        {
            logger.LogTrace("AzureSyncStatusChanged");
            await Clients.All.AzureSyncStatusChanged(syncStatusParam);
        }

        public async Task AzureBlobEventStatusChanged(Contract.AzureBlobEventStatus blobEventParam)
        {
            logger.LogTrace("AzureBlobEventStatusChanged");
            await Clients.All.AzureBlobEventStatusChanged(blobEventParam);
        }

    }
}
