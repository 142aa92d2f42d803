/*
 * Forwards application notifications to a SignalR hub called "infrastructureHub" by invoking a hub
 * method, usually one named after the calling C# method, with the given argument. Each public
 * method wraps a single Hub.InvokeAsync call in a try/catch. A failed call is written to the log
 * under the method's name, and the awaiting caller resumes without an exception. Hub and logger
 * are not declared in this class and come from the HubClient base. The constructor hands the URI
 * and logger to that base, and this class itself only supplies the hub name.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Services;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace RALVIDOR.Infrastructure.Services
{
    /// <summary>
    /// Every method follows one pattern. The first InvokeAsync argument names the server-side hub
    /// method and must match it exactly. Any further arguments must match that method's parameters
    /// in count and order, because SignalR binds invocation arguments by position.
    /// </summary>
    public class InfrastructureHubClient : HubClient, IInfrastructureHubClient
    {
        /// <summary>
        /// Passes the hub URI and logger straight to the base; this class keeps no fields of its
        /// own.
        /// </summary>
        public InfrastructureHubClient(Uri clientUriParam, ILogger<InfrastructureHubClient> loggerParam) : base(clientUriParam, loggerParam)
        {
        }

        /// <summary>
        /// Returns the same constant on every read, so the hub name cannot vary at run time.
        /// </summary>
        protected override string HubName
        {
            get { return @"infrastructureHub"; }
        }

        /// <summary>
        /// The target name is a string literal rather than nameof, so renaming this C# method
        /// leaves the hub method name "SystemConfigValueChanged" unchanged.
        /// </summary>
        public async Task SystemConfigValueChanged(SystemConfigKey param)
        {
            try
            {
                await Hub.InvokeAsync("SystemConfigValueChanged", param);
            }
            catch (Exception ex)
            {
                // The exception is logged with the method name as the message and then discarded.
                // The returned task therefore completes successfully even when the hub call
                // failed, and callers cannot learn of the failure from this method.
                logger.LogError(ex, nameof(SystemConfigValueChanged));
            }
        }

        /// <summary>
        /// Uses nameof, so the hub method name tracks this C# method's name, and a rename here must
        /// be matched on the server.
        /// </summary>
        public async Task AudienceShowMatchResult(AudienceShowMatchResult showParam)
        {
            try
            {
                await Hub.InvokeAsync(nameof(AudienceShowMatchResult), showParam);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(AudienceShowMatchResult));
            }
        }

        public async Task AudienceShowAwardAssignment(AudienceShowAwardAssignment showParam)
        {
            try
            {
                await Hub.InvokeAsync(nameof(AudienceShowAwardAssignment), showParam);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(AudienceShowAwardAssignment));
            }
        }

        /// <summary>
        /// No payload is sent: InvokeAsync gets only the method name, so the server method must
        /// take no arguments; MatchTimerWarning2 and TimeOutWarning1 work the same way.
        /// </summary>
        public async Task MatchTimerWarning1()
        {
            try
            {
                await Hub.InvokeAsync(nameof(MatchTimerWarning1));
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(MatchTimerWarning1));
            }
        }

        public async Task MatchTimerWarning2()
        {
            try
            {
                await Hub.InvokeAsync(nameof(MatchTimerWarning2));
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(MatchTimerWarning2));
            }
        }

        public async Task TimeOutWarning1()
        {
            try
            {
                await Hub.InvokeAsync(nameof(TimeOutWarning1));
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(TimeOutWarning1));
            }
        }

        /// <summary>
        /// Like SystemConfigValueChanged, the name is a literal. The ushort parameter limits the
        /// value sent to 0 through 65535.
        /// </summary>
        public async Task MatchTimerChanged(ushort timeLeftParam)
        {
            try
            {
                await Hub.InvokeAsync("MatchTimerChanged", timeLeftParam);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(MatchTimerChanged));
            }
        }

        /// <summary>
        /// The flag is forwarded as is; this method does not interpret it.
        /// </summary>
        public async Task PingAudienceScreen(bool playSound)
        {
            try
            {
                await Hub.InvokeAsync(nameof(PingAudienceScreen), playSound);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(PingAudienceScreen));
            }
        }

        /// <summary>
        /// Sends the ping reply through the same inherited Hub property that PingAudienceScreen
        /// uses.
        /// </summary>
        public async Task AudienceScreenPingResponse(AudiencePingResponse pingResponse)
        {
            try
            {
                await Hub.InvokeAsync(nameof(AudienceScreenPingResponse), pingResponse);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(AudienceScreenPingResponse));
            }
        }

        /// <summary>
        /// The whole list goes as one argument, and an empty list is passed through without any
        /// check.
        /// </summary>
        public async Task FieldNetworkStatus(IList<FieldNetworkStatusInfo> infoList)
        {
            try
            {
                await Hub.InvokeAsync(nameof(FieldNetworkStatus), infoList);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(FieldNetworkStatus));
            }
        }

        /// <summary>
        /// The PLC methods come in pairs: a _Changed method that sends a status object and a
        /// _RequestUpdate method with no arguments. The underscored names reach the hub exactly as
        /// written, because nameof yields the identifier verbatim.
        /// </summary>
        public async Task PLC_IO_STATUS_Changed(PLCIOStatusChangedData statusChangedParam)
        {
            try
            {
                await Hub.InvokeAsync(nameof(PLC_IO_STATUS_Changed), statusChangedParam);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(PLC_IO_STATUS_Changed));
            }
        }

        /// <summary>
        /// Only the method name reaches the hub; the server method must be parameterless.
        /// </summary>
        public async Task PLC_IO_STATUS_RequestUpdate()
        {
            try
            {
                await Hub.InvokeAsync(nameof(PLC_IO_STATUS_RequestUpdate));
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(PLC_IO_STATUS_RequestUpdate));
            }
        }

        /// <summary>
        /// Same shape as PLC_IO_STATUS_Changed, carrying an emergency-stop status object instead.
        /// </summary>
        public async Task PLC_ESTOP_STATUS_Changed(PLCEStopStatusChangedData param)
        {
            try
            {
                await Hub.InvokeAsync(nameof(PLC_ESTOP_STATUS_Changed), param);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(PLC_ESTOP_STATUS_Changed));
            }
        }

        public async Task PLC_ESTOP_STATUS_RequestUpdate()
        {
            try
            {
                await Hub.InvokeAsync(nameof(PLC_ESTOP_STATUS_RequestUpdate));
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(PLC_ESTOP_STATUS_RequestUpdate));
            }
        }

        /// <summary>
        /// Same shape as the other _Changed methods, carrying a connection status object.
        /// </summary>
        public async Task PLC_CONNECTION_STATUS_Changed(PLCConnectionStatusChangedData param)
        {
            try
            {
                await Hub.InvokeAsync(nameof(PLC_CONNECTION_STATUS_Changed), param);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(PLC_CONNECTION_STATUS_Changed));
            }
        }

        public async Task PLC_CONNECTION_STATUS_RequestUpdate()
        {
            try
            {
                await Hub.InvokeAsync(nameof(PLC_CONNECTION_STATUS_RequestUpdate));
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(PLC_CONNECTION_STATUS_RequestUpdate));
            }
        }

        /// <summary>
        /// Same shape as the other _Changed methods, carrying a match status object.
        /// </summary>
        public async Task PLC_MATCH_STATUS_Changed(PLCMatchStatusChangedData statusChangedParam)
        {
            try
            {
                await Hub.InvokeAsync(nameof(PLC_MATCH_STATUS_Changed), statusChangedParam);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(PLC_MATCH_STATUS_Changed));
            }
        }

        public async Task PLC_MATCH_STATUS_RequestUpdate()
        {
            try
            {
                await Hub.InvokeAsync(nameof(PLC_MATCH_STATUS_RequestUpdate));
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(PLC_MATCH_STATUS_RequestUpdate));
            }
        }

        /// <summary>
        /// The change object is forwarded unchanged as the single argument.
        /// </summary>
        public async Task AllianceSelectionChanged(AllianceSelectionChange param)
        {
            try
            {
                await Hub.InvokeAsync(nameof(AllianceSelectionChanged), param);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(AllianceSelectionChanged));
            }
        }

        /// <summary>
        /// Sends one hub call per invocation; this class does not batch or throttle repeated
        /// progress updates.
        /// </summary>
        public async Task BackupProgress(BackupStateChanged stateParam)
        {
            try
            {
                await Hub.InvokeAsync(nameof(BackupProgress), stateParam);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(BackupProgress));
            }
        }

        /// <summary>
        /// The bool is passed through; what it selects is decided by the receiving side, not here.
        /// </summary>
        public async Task ScheduleChanged(bool updateIndexParam)
        {
            try
            {
                await Hub.InvokeAsync(nameof(ScheduleChanged), updateIndexParam);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(ScheduleChanged));
            }
        }

        /// <summary>
        /// The string is sent unchanged; null or empty values are not checked here.
        /// </summary>
        public async Task ScheduleAheadBehindChanged(string aheadBehindParam)
        {
            try
            {
                await Hub.InvokeAsync(nameof(ScheduleAheadBehindChanged), aheadBehindParam);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(ScheduleAheadBehindChanged));
            }
        }

        /// <summary>
        /// The TimeSpan is serialized by whichever hub protocol the connection uses, so the server
        /// parameter must be a type that protocol can read back.
        /// </summary>
        public async Task LastCycleTimeCalculated(TimeSpan cycleTimeParam)
        {
            try
            {
                await Hub.InvokeAsync(nameof(LastCycleTimeCalculated), cycleTimeParam);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(LastCycleTimeCalculated));
            }
        }

        /// <summary>
        /// The argument is the WPF System.Windows.Visibility enum, which is why System.Windows is
        /// imported. The server must accept a value of that enum or a compatible representation.
        /// </summary>
        public async Task ProgressBarStatusViewChanged(Visibility visibilityParam)
        {
            try
            {
                await Hub.InvokeAsync(nameof(ProgressBarStatusViewChanged), visibilityParam);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(ProgressBarStatusViewChanged));
            }
        }

        /// <summary>
        /// The event Guid is sent without validation.
        /// </summary>
        public async Task CurrentlyActiveEventChanged(Guid eventIdParam)
        {
            try
            {
                await Hub.InvokeAsync(nameof(CurrentlyActiveEventChanged), eventIdParam);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(CurrentlyActiveEventChanged));
            }
        }

        public async Task ActiveTournamentLevelChanged(TournamentLevel tourneyLevelParam)
        {
            try
            {
                await Hub.InvokeAsync(nameof(ActiveTournamentLevelChanged), tourneyLevelParam);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(ActiveTournamentLevelChanged));
            }
        }

        /// <summary>
        /// Parameterless notification; only the method name is sent.
        /// </summary>
        public async Task CurrentlyActiveEventDbCreated()
        {
            try
            {
                await Hub.InvokeAsync(nameof(CurrentlyActiveEventDbCreated));
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(CurrentlyActiveEventDbCreated));
            }
        }

        /// <summary>
        /// The Common.Contract qualifier selects MatchStatusInfo from that namespace rather than
        /// from another imported namespace.
        /// </summary>
        public async Task MatchStatusInfoChanged(Common.Contract.MatchStatusInfo matchStatusInfoChangedParam)
        {
            try
            {
                await Hub.InvokeAsync(nameof(MatchStatusInfoChanged), matchStatusInfoChangedParam);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(MatchStatusInfoChanged));
            }
        }

        /// <summary>
        /// Forwards the match status change object as the single argument.
        /// </summary>
        public async Task MatchStatusChanged(MatchStatusChange statusParam)
        {
            try
            {
                await Hub.InvokeAsync(nameof(MatchStatusChanged), statusParam);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(MatchStatusChanged));
            }
        }

        /// <summary>
        /// The sync status object is forwarded like the rest, and any exception is logged under
        /// this method's name.
        /// </summary>
        public async Task AzureSyncStatusChanged(AzureSyncStatus syncStatusParam)
        {
            try
            {
                await Hub.InvokeAsync(nameof(AzureSyncStatusChanged), syncStatusParam);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(AzureSyncStatusChanged));
            }
        }

        /// <summary>
        /// Last of the forwarding methods; it follows the same invoke-then-log pattern with the
        /// blob event status object.
        /// </summary>
        public async Task AzureBlobEventStatusChanged(AzureBlobEventStatus blobEventParam)
        {
            try
            {
                await Hub.InvokeAsync(nameof(AzureBlobEventStatusChanged), blobEventParam);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, nameof(AzureBlobEventStatusChanged));
            }
        }
    }
}
