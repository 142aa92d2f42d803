using System;
using System.Collections.Generic;
using System.Windows;
using System.Threading.Tasks;

using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;

namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// Events broadcast across the system to screens and services.
    /// </summary>
    public interface IInfrastructureEvents
    {
        /// <param name="keyParam">System Config Key</param>
        Task SystemConfigValueChanged(SystemConfigKey keyParam);

        /// <summary>
        /// Show match with scores to audience screens
        /// </summary>
        /// <param name="showParam">Show Match param</param>
        Task AudienceShowMatchResult(AudienceShowMatchResult showParam);

        Task AudienceShowAwardAssignment(AudienceShowAwardAssignment showParam);

        /// <summary>
        /// Match Timer warning (timer should be black)
        /// </summary>
        Task MatchTimerWarning1();

        /// <summary>
        /// Match Timer warning 2 (timer should be red)
        /// </summary>
        Task MatchTimerWarning2();

        Task TimeOutWarning1();

        /// <summary>
        /// Time left to display
        /// </summary>
        /// <param name="timeLeftParam">Time Left param</param>
        Task MatchTimerChanged(ushort timeLeftParam);

        /// <summary>
        /// Request audience screen to respond
        /// </summary>
        Task PingAudienceScreen(bool playSound);

        /// <summary>
        /// Response back from Audience screen 
        /// </summary>
        Task AudienceScreenPingResponse(AudiencePingResponse pingResponse);

        Task FieldNetworkStatus(List<FieldNetworkStatusInfo> info);

        Task MatchStatusInfoChanged(MatchStatusInfo matchStatusInfoChangedParam);

        Task MatchStatusChanged(MatchStatusChange statusParam);

        Task PLC_IO_STATUS_Changed(PLCIOStatusChangedData param);

        /// <summary>
        /// Each RequestUpdate asks the matching Changed event to be raised again with the current
        /// state.
        /// </summary>
        Task PLC_IO_STATUS_RequestUpdate();

        Task PLC_ESTOP_STATUS_Changed(PLCEStopStatusChangedData param);

        Task PLC_ESTOP_STATUS_RequestUpdate();

        Task PLC_CONNECTION_STATUS_Changed(PLCConnectionStatusChangedData param);
        
        Task PLC_CONNECTION_STATUS_RequestUpdate();
        
        Task PLC_MATCH_STATUS_Changed(PLCMatchStatusChangedData param);
        
        Task PLC_MATCH_STATUS_RequestUpdate();

        Task AllianceSelectionChanged(AllianceSelectionChange param);
        
        /// <summary>
        /// updateIndexParam is passed to handlers to say whether the schedule index should be
        /// updated.
        /// </summary>
        Task ScheduleChanged(bool updateIndexParam);

        Task ScheduleAheadBehindChanged(string aheadBehindParam);

        Task LastCycleTimeCalculated(TimeSpan cycleTime);

        Task BackupProgress(RALVIDOR.Base.Enums.BackupStateChanged stateParam);

        Task ProgressBarStatusViewChanged(Visibility visibilityParam);
        
        Task CurrentlyActiveEventChanged(Guid eventIdParam);
        
        Task ActiveTournamentLevelChanged(TournamentLevel tourneyLevel);
        
        /// <summary>
        /// Raised once the database for the active event has been created.
        /// </summary>
        Task CurrentlyActiveEventDbCreated();

        Task AzureSyncStatusChanged(AzureSyncStatus syncStatusParam);

        Task AzureBlobEventStatusChanged(AzureBlobEventStatus blobEventParam);
    }
}
