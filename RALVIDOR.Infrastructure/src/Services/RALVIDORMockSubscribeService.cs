/*
 * Stands in for the subscription service and does nothing with what it receives. Subscribe and
 * UnSubscribe report success for any method name without recording it, and every message-event
 * callback returns at once without touching state. The class has no fields apart from its events,
 * so calls in any order, repeated calls or null arguments all leave it unchanged. It declares
 * events with the same delegate types as the real service so callers can attach handlers, but no
 * member here raises them.
 */
using RALVIDOR.Contract;

namespace RALVIDOR.Infrastructure.Services
{
	/// <summary>
	/// Implements both the subscribe contract and the message-event callback contract, so one
	/// instance can be passed where either one is expected.
	/// </summary>
	public class RALVIDORMockSubscribeService :  IFMSSubscribeService, RALVIDOR.Contract.Service.IMessageEvents
	{
		#region Subscription methods

        /// <summary>
        /// Returns true for any input, including null or empty names, so callers that check the
        /// result always take their success path.
        /// </summary>
        public bool Subscribe(string methodName)
        {
            return true;
        }

        /// <summary>
        /// Like Subscribe, reports success even for a name that was never subscribed, since no
        /// subscription list is kept.
        /// </summary>
        public bool UnSubscribe(string methodName)
        {
            return true;
        }
        
        #endregion //Subscription methods

        #region IMessageEvent Members

        /// <summary>
        /// Each callback in this region takes its arguments and discards them; nothing is passed on
        /// to the matching event declared below.
        /// </summary>
        public void VideoSwitchChanged(int eventId, VideoSwitchInfo switchInfo)
        {
        }

        public void MatchChanged(FIRSTEventInfo eventInfo, MatchInfo match)
        {
        }

        public void MatchReady(int eventId, MatchInfo match)
        {
        }

        public void MatchCommit(int eventId, MatchInfo match)
        {
        }

        public void MatchStartAuto(int eventId, MatchInfo match)
        {
        }

        public void MatchStartTeleop(int eventId, MatchInfo match)
        {
        }

        public void MatchEndAuto(int eventId, MatchInfo match)
        {
        }

        public void MatchEndTeleop(int eventId, MatchInfo match)
        {
        }


        /// <summary>
        /// The two timer warnings are separate callbacks, and both are ignored in the same way.
        /// </summary>
        public void MatchTimerWarning1(int eventId, MatchInfo match)
        {
        }

        public void MatchTimerWarning2(int eventId, MatchInfo match)
        {
        }

        public void MatchPause(int eventId, MatchInfo match)
        {
        }

        /// <summary>
        /// The timer value is not stored, so nothing here can later report the current time.
        /// </summary>
        public void TimerChanged(int eventId, int timer)
        {
        }

        public void ScoreChanged(int eventId, Score2010Info score)
        {
        }

        /// <summary>
        /// The list is neither read nor kept, so the caller may change or reuse it after the call.
        /// </summary>
        public void ScheduleChanged(int eventId, int tournamentLevel, System.Collections.Generic.List<RALVIDOR.Contract.ScheduleDetailInfo> scheduleItems)
        {
        }

        public void RankChanged(int eventId, System.Collections.Generic.List<RALVIDOR.Contract.TeamRankingInfo> teamRanks)
        {
        }

        public void TournamentSelectionChanged(FIRSTEventInfo eventInfo)
        {
        }

        public void AllianceChanged(int eventId, RALVIDOR.Contract.AlliancePairingInfo allianceInfo)
        {
        }

        public void UserAction(int eventId, RALVIDOR.Contract.UserActionData userAction)
        {
        }

        public void Alert(int eventId, RALVIDOR.Contract.AlertData alert)
        {
        }

        public void BackupStarted(int eventId, RALVIDOR.Contract.BackupData backup)
        {
        }

        public void BackupCompleted(int eventId, RALVIDOR.Contract.BackupData backup)
        {
        }

        public void BracketUpdated(int eventId, RALVIDOR.Contract.BracketInfo bracketInfo)
        {
        }

        public void PingAudienceScreen(int eventId)
        {
        }

        public void AudienceScreenPingResponse(int eventId)
        {
        }

        public void PingPitScreen(int eventId)
        {
        }

        public void PitScreenPingResponse(int eventId)
        {
        }

        public void DSControl(int eventId, RALVIDOR.Contract.DSControlInfo control)
        {
        }

        public void DSToRALVIDORStatus(int eventId, RALVIDOR.Contract.DSToRALVIDORStatusInfo status)
        {
        }

        /// <summary>
        /// Both flags are dropped; no match-play state is tracked for later queries.
        /// </summary>
        public void MatchPlayStatus(int eventId, bool inMatchPlay, bool inMatchPreStart)
        {
        }

        #endregion

        #region Events
        //Video Switch
        public event RALVIDORSubscribeService.OnVideoSwitchChanged VideoSwitchChangedEvent;

        //Audience screen ping
        public event RALVIDORSubscribeService.OnPingAudienceScreen PingAudienceScreenEvent;
        /// <summary>
        /// The event delegate types come from RALVIDORSubscribeService, so handlers written for
        /// that service attach here unchanged.
        /// </summary>
        public event RALVIDORSubscribeService.OnPingAudienceScreenResponse PingAudienceScreenResponseEvent;

        //Match
        public event RALVIDORSubscribeService.OnMatchChanged MatchChangedEvent;
        public event RALVIDORSubscribeService.OnRankChanged RankChangedEvent;
        public event RALVIDORSubscribeService.OnScheduleChanged ScheduleChangedEvent;
        public event RALVIDORSubscribeService.OnScoreChanged ScoreChangedEvent;
        public event RALVIDORSubscribeService.OnTimerChanged TimerChangedEvent;

        //Tournament level select
        public event RALVIDORSubscribeService.OnTournamentSelectionChanged TournamentSelectionChangedEvent;
        /// <summary>
        /// C# events can only be invoked inside their declaring class, and this class never invokes
        /// them, so handlers added to these match-phase events are not called from here.
        /// </summary>
        public event RALVIDORSubscribeService.OnMatchStartAuto MatchStartAutoEvent;
        public event RALVIDORSubscribeService.OnMatchStartTeleop MatchStartTeleopEvent;
        public event RALVIDORSubscribeService.OnMatchCommit MatchCommitEvent;
        public event RALVIDORSubscribeService.OnMatchEndAuto MatchEndAutoEvent;
        public event RALVIDORSubscribeService.OnMatchEndTeleop MatchEndTeleopEvent;
        public event RALVIDORSubscribeService.OnMatchPause MatchPauseEvent;
        public event RALVIDORSubscribeService.OnMatchReady MatchReadyEvent;
        public event RALVIDORSubscribeService.OnMatchTimerWarning1 MatchTimerWarning1Event;
        public event RALVIDORSubscribeService.OnMatchTimerWarning2 MatchTimerWarning2Event;

        //Alliance changed
        public event RALVIDORSubscribeService.OnAllianceChanged AllianceChangedEvent;

        // Bracket updated
        public event RALVIDORSubscribeService.OnBracketUpdated BracketUpdatedEvent;
        public event RALVIDORSubscribeService.OnPingPitScreenResponse PingPitScreenResponseEvent;
        public event RALVIDORSubscribeService.OnPingPitScreen PingPitScreenEvent;

        //Driver Station monitoring
        public event RALVIDORSubscribeService.OnDSControl DSControlEvent;
        /// <summary>
        /// The driver station events follow the same pattern: they can be subscribed to, but this
        /// class does not raise them.
        /// </summary>
        public event RALVIDORSubscribeService.OnDSToRALVIDORStatus DSToRALVIDORStatusEvent;

        //Match play display
        public event RALVIDORSubscribeService.OnMatchPlayStatus MatchPlayStatusEvent;

        //Systemlogs
        public event RALVIDORSubscribeService.OnBackupCompleted BackupCompletedEvent;
        #endregion // Events

        /// <summary>
        /// Does nothing, so calling it before Subscribe, after Subscribe or not at all makes no
        /// difference.
        /// </summary>
        public void Initialize()
        {
        }

		#region Constructor
        /// <summary>
        /// Needs no setup, so an instance is ready to use as soon as it is created.
        /// </summary>
        public RALVIDORMockSubscribeService()
		{
		}
		#endregion //Constructor
	}
}
