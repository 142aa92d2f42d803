/*
 * Declares the callbacks a hub client implements for field network status, match timer and
 * audience screen events, PLC status, schedule and match preview changes, and system, match and
 * Azure status. Every member returns a Task and takes at most one argument, so each notification
 * is one awaitable call. The PLC block pairs each status area (I/O, e-stop, connection and match)
 * with a Changed method carrying a data object and a parameterless RequestUpdate. The interface
 * also extends IDisposable, so owners of an implementation must dispose it.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IInfrastructureHubClient : IHubClient, IDisposable
    {
        //FieldStatus
        Task FieldNetworkStatus(IList<FieldNetworkStatusInfo> infoList);

        //Others
        Task MatchTimerWarning1();
        Task MatchTimerWarning2();
        Task TimeOutWarning1();
        Task PingAudienceScreen(bool playSound);
        Task AudienceScreenPingResponse(AudiencePingResponse pingResponse);
        Task SystemConfigValueChanged(SystemConfigKey param);
        Task AudienceShowMatchResult(AudienceShowMatchResult showParam);
        Task AudienceShowAwardAssignment(AudienceShowAwardAssignment showParam);
        /// <summary>
        /// Time left arrives as a ushort, so it can never be negative and tops out at 65535, while
        /// the match play view model holds TimeLeft as an int.
        /// </summary>
        Task MatchTimerChanged(ushort timeLeftParam);

        //PLC Status
        Task PLC_IO_STATUS_Changed(PLCIOStatusChangedData param);
        Task PLC_IO_STATUS_RequestUpdate();
        Task PLC_ESTOP_STATUS_Changed(PLCEStopStatusChangedData param);

        Task PLC_ESTOP_STATUS_RequestUpdate();
        Task PLC_CONNECTION_STATUS_Changed(PLCConnectionStatusChangedData param);

        Task PLC_CONNECTION_STATUS_RequestUpdate();
        Task PLC_MATCH_STATUS_Changed(PLCMatchStatusChangedData param);

        Task PLC_MATCH_STATUS_RequestUpdate();

        //Match Preview
        Task AllianceSelectionChanged(AllianceSelectionChange param);
        Task ScheduleChanged(bool updateIndexParam);
        Task ScheduleAheadBehindChanged(string aheadBehindParam);
        Task LastCycleTimeCalculated(TimeSpan cycleTimeParam);

        //SystemStatusViewModel
        Task BackupProgress(BackupStateChanged stateParam);
        /// <summary>
        /// Takes a WPF Visibility value, which ties implementers to System.Windows.
        /// </summary>
        Task ProgressBarStatusViewChanged(Visibility visibilityParam);

        //System Status
        Task CurrentlyActiveEventChanged(Guid eventIdParam);
        Task ActiveTournamentLevelChanged(TournamentLevel tourneyLevel);
        Task CurrentlyActiveEventDbCreated();       //RALVIDORDatabase system status
        Task MatchStatusInfoChanged(MatchStatusInfo matchStatusInfoChangedParam);

        //Match Status
        Task MatchStatusChanged(MatchStatusChange statusParam);

        //Azure Status
        Task AzureSyncStatusChanged(AzureSyncStatus syncStatusParam);
        Task AzureBlobEventStatusChanged(AzureBlobEventStatus blobEventParam);
    }
}
