using Microsoft.Practices.Unity;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Service;

namespace RALVIDOR.Infrastructure.Services
{
    /// <summary>
    /// This service handles business logic for the data service subscriptions      
    /// </summary>
    public interface IFMSSubscribeService : IMessageEvents
    {
        /// <summary>
        /// Notification of a video switch change
        /// </summary>
        event RALVIDORSubscribeService.OnVideoSwitchChanged VideoSwitchChangedEvent;

        /// <summary>
        /// Ping and ping-response pairs let screens report that they are still reachable.
        /// </summary>
        event RALVIDORSubscribeService.OnPingAudienceScreenResponse PingAudienceScreenResponseEvent;

        event RALVIDORSubscribeService.OnPingAudienceScreen PingAudienceScreenEvent;

        event RALVIDORSubscribeService.OnPingPitScreenResponse PingPitScreenResponseEvent;

        event RALVIDORSubscribeService.OnPingPitScreen PingPitScreenEvent;

        /// <summary>
        /// Notification that the selected match has changed
        /// </summary>
        event RALVIDORSubscribeService.OnMatchChanged MatchChangedEvent;

        /// <summary>
        /// Notification that the ranking has changed
        /// </summary>
        event RALVIDORSubscribeService.OnRankChanged RankChangedEvent;

        /// <summary>
        /// Notification that the schedule has been changed
        /// </summary>
        event RALVIDORSubscribeService.OnScheduleChanged ScheduleChangedEvent;

        /// <summary>
        /// Notification that the score has changed
        /// </summary>
        event RALVIDORSubscribeService.OnScoreChanged ScoreChangedEvent;

        /// <summary>
        /// Notification that the match timer was updated
        /// </summary>
        event RALVIDORSubscribeService.OnTimerChanged TimerChangedEvent;

        /// <summary>
        /// Notification that the tournament selection has changed
        /// </summary>
        event RALVIDORSubscribeService.OnTournamentSelectionChanged TournamentSelectionChangedEvent;

        /// <summary>
        /// Notification that the match has started in auto mode
        /// </summary>
        event RALVIDORSubscribeService.OnMatchStartAuto MatchStartAutoEvent;

        /// <summary>
        /// Notification that the match has started in teleop mode
        /// </summary>
        event RALVIDORSubscribeService.OnMatchStartTeleop MatchStartTeleopEvent;

        /// <summary>
        /// Notifcation that the match has been committed
        /// </summary>
        event RALVIDORSubscribeService.OnMatchCommit MatchCommitEvent;

        /// <summary>
        /// Notification that the match has ended autonomous mode
        /// </summary>
        event RALVIDORSubscribeService.OnMatchEndAuto MatchEndAutoEvent;

        /// <summary>
        /// Notification that the match has ended teleop mode
        /// </summary>
        event RALVIDORSubscribeService.OnMatchEndTeleop MatchEndTeleopEvent;

        /// <summary>
        /// Notification that the timer has paused
        /// </summary>
        event RALVIDORSubscribeService.OnMatchPause MatchPauseEvent;

        /// <summary>
        /// Notification that the match state has changed to the ready state
        /// </summary>
        event RALVIDORSubscribeService.OnMatchReady MatchReadyEvent;

        /// <summary>
        /// Notifies of a match timer warning 1
        /// </summary>
        event RALVIDORSubscribeService.OnMatchTimerWarning1 MatchTimerWarning1Event;

        /// <summary>
        /// Notifies of a match timer warning 2
        /// </summary>
        event RALVIDORSubscribeService.OnMatchTimerWarning2 MatchTimerWarning2Event;

        /// <summary>
        /// Notification that the selected alliance has changed
        /// </summary>
        event RALVIDORSubscribeService.OnAllianceChanged AllianceChangedEvent;

        /// <summary>
        /// Notification that the double elimination bracket has been updated
        /// </summary>
        event RALVIDORSubscribeService.OnBracketUpdated BracketUpdatedEvent;

        /// <summary>
        /// Driver station control and status notifications.
        /// </summary>
        event RALVIDORSubscribeService.OnDSControl DSControlEvent;

        event RALVIDORSubscribeService.OnDSToRALVIDORStatus DSToRALVIDORStatusEvent;

        event RALVIDORSubscribeService.OnMatchPlayStatus MatchPlayStatusEvent;

	    event RALVIDORSubscribeService.OnBackupCompleted BackupCompletedEvent;

        /// <summary>
        /// Initialize
        /// </summary>
        void Initialize();

        /// <summary>
        /// Subscribes for the specified notification
        /// </summary>
        /// <param name="methodName">Name of the notification of interest</param>
        /// <returns><code>true</code> if the subscription succeeded; false otherwise</returns>
        bool Subscribe(string methodName);

        /// <summary>
        /// Takes the same method name given to Subscribe.
        /// </summary>
        bool UnSubscribe(string methodName);
    }
}
