/*
 * Acts as the client end of a duplex subscription channel to the server's SubscriptionService over
 * net.tcp. The constructor calls Initialize, which builds a proxy and gives it this object as its
 * callback instance context; Subscribe or UnSubscribe then pass an event operation name to the
 * server. Incoming callbacks arrive at the public methods in the last region, and each forwards
 * its arguments to a private delegate field that callers fill through the matching custom event.
 * Handlers are added and removed under a lock on this object, while raising reads the field
 * without that lock.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Composite.Logging;
using RALVIDOR.Contract;
using System.ServiceModel;
using RALVIDOR.Contract.Service;

namespace RALVIDOR.Infrastructure.Services
{
    /// <summary>
    /// Because Initialize hands this instance to the proxy as its callback context, calls pushed
    /// through the channel land on the event implementation methods of this same object rather than
    /// on a separate handler.
    /// </summary>
    public class RALVIDORSubscribeService : IFMSSubscribeService, IMessageEvents
    {
        #region Public Event Name Constants

        /// <summary>
        /// Each value is a string for Subscribe or UnSubscribe; apart from EVENT_ALL, every value
        /// equals the name of one of the callback methods below, not always the constant's own
        /// name.
        /// </summary>
        public const string EVENT_ALL = "";
        public const string EVENT_VIDEO_SWITCH_CHANGED = "VideoSwitchChanged";
        public const string EVENT_MATCH_CHANGED = "MatchChanged";
        public const string EVENT_TIMER_CHANGED = "TimerChanged";
        public const string EVENT_SCORE_CHANGED = "ScoreChanged";
        public const string EVENT_SCHEDULE_CHANGED = "ScheduleChanged";
        public const string EVENT_RANK_CHANGED = "RankChanged";
        public const string EVENT_TOURNAMENT_SELECTION_CHANGED = "TournamentSelectionChanged";
        public const string EVENT_MATCH_READY = "MatchReady";
        public const string EVENT_MATCH_TIMER_WARNING1 = "MatchTimerWarning1";
        public const string EVENT_MATCH_TIMER_WARNING2 = "MatchTimerWarning2";
        public const string EVENT_MATCH_COMMIT = "MatchCommit";
        public const string EVENT_MATCH_START_AUTO = "MatchStartAuto";
        public const string EVENT_MATCH_START_TELEOP = "MatchStartTeleop";
        public const string EVENT_MATCH_END_AUTO = "MatchEndAuto";
        public const string EVENT_MATCH_END_TELEOP = "MatchEndTeleop";
        public const string EVENT_MATCH_PAUSE = "MatchPause";
        public const string EVENT_ALLIANCE_CHANGED = "AllianceChanged";
        public const string EVENT_UserAction = "UserAction";
        /// <summary>
        /// The value is BracketUpdated, matching the callback method and BracketUpdatedEvent, even
        /// though the constant's name says CHANGED.
        /// </summary>
        public const string EVENT_BRACKET_CHANGED = "BracketUpdated";
        public const string EVENT_AUDIENCE_PING = "PingAudienceScreen";
        public const string EVENT_AUDIENCE_PING_RESPONSE = "AudienceScreenPingResponse";
        public const string EVENT_PIT_PING = "PingPitScreen";
        public const string EVENT_PIT_PING_RESPONSE = "PitScreenPingResponse";
        public const string EVENT_DS_CONTROL = "DSControl";
        /// <summary>
        /// The constant's name reads RALVIDOR to DS, but its value is DSToRALVIDORStatus, the name
        /// of the callback that raises DSToRALVIDORStatusEvent.
        /// </summary>
        public const string EVENT_RALVIDOR_TO_DS_STATUS = "DSToRALVIDORStatus";
        public const string EVENT_MATCH_PLAY_STATUS = "MatchPlayStatus";
        public const string EVENT_BACKUP_COMPLETED = "BackupCompleted";

        #endregion Public Event Name Constants

        #region Private Members

        /// <summary>
        /// Current duplex proxy; null until Initialize succeeds, and replaced by a new instance on
        /// each later successful Initialize. Subscribe and UnSubscribe test it for null and read
        /// its State to decide whether to rebuild it.
        /// </summary>
        MessageSubscriptionServiceProxy _subscriptionService;

        /// <summary>
        /// Used for the exceptions that Initialize, Subscribe and UnSubscribe catch, and for their
        /// warning and debug messages.
        /// </summary>
        private ILoggerFacade _logger;

        #endregion Private Members

        #region Event Delegates

        /// <summary>
        /// One delegate type per callback, each with exactly the parameters of its callback method,
        /// so a handler receives the same values the callback was given.
        /// </summary>
        public delegate void OnVideoSwitchChanged(int eventId, VideoSwitchInfo switchInfo);
        public delegate void OnPingAudienceScreen(int eventId);
        public delegate void OnPingAudienceScreenResponse(int eventId);
        public delegate void OnPingPitScreen(int eventId);
        public delegate void OnPingPitScreenResponse(int eventId);
        public delegate void OnMatchChanged(FIRSTEventInfo eventInfo, MatchInfo match);
        public delegate void OnTimerChanged(int eventId, int timer);
        public delegate void OnScoreChanged(int eventId, Score2010Info score);
        public delegate void OnScheduleChanged(int eventId, int tournamentLevel, List<ScheduleDetailInfo> scheduleItems);
        public delegate void OnRankChanged(int eventId, List<TeamRankingInfo> teamRanks);
        public delegate void OnTournamentSelectionChanged(FIRSTEventInfo eventInfo);
        public delegate void OnMatchReady(int eventId, MatchInfo match);
        public delegate void OnMatchCommit(int eventId, MatchInfo match);
        public delegate void OnMatchStartAuto(int eventId, MatchInfo match);
        public delegate void OnMatchStartTeleop(int eventId, MatchInfo match);
        public delegate void OnMatchEndAuto(int eventId, MatchInfo match);
        public delegate void OnMatchPause(int eventId, MatchInfo match);
        public delegate void OnMatchEndTeleop(int eventId, MatchInfo match);
        public delegate void OnMatchTimerWarning1(int eventId, MatchInfo match);
        public delegate void OnMatchTimerWarning2(int eventId, MatchInfo match);
        public delegate void OnAllianceChanged(int eventId, AlliancePairingInfo allianceInfo);
        public delegate void OnUserAction(int eventId, UserActionData userAction);
        public delegate void OnAlert(int eventId, AlertData alert);
        public delegate void OnBackupStarted(int eventId, BackupData backup);
        public delegate void OnBackupCompleted(int eventId, BackupData backup);
        public delegate void OnBracketUpdated(int eventId, BracketInfo bracketInfo);
        public delegate void OnDSControl(int eventId, DSControlInfo control);
        public delegate void OnDSToRALVIDORStatus(int eventId, DSToRALVIDORStatusInfo status);
        public delegate void OnMatchPlayStatus(int eventId, bool inMatchPlay, bool inMatchPreStart);

        /// <summary>
        /// Backing fields for the events below; each stays null until a handler is added and
        /// becomes null again when the last handler is removed, which is what the null checks in
        /// the callbacks test.
        /// </summary>
        private OnVideoSwitchChanged _videoSwitchChanged;

        private OnPingAudienceScreen _pingAudienceScreen;

        private OnPingAudienceScreenResponse _pingAudienceScreenResponse;

        private OnPingPitScreen _pingPitScreen;

        private OnPingPitScreenResponse _pingPitScreenResponse;

        private OnMatchChanged _matchChanged;

        private OnTimerChanged _timerChanged;

        private OnScoreChanged _scoreChanged;

        private OnScheduleChanged _scheduleChanged;

        private OnRankChanged _rankChanged;

        private OnTournamentSelectionChanged _tournamentSelectionChanged;

        private OnMatchReady _matchReady;

        private OnMatchCommit _matchCommit;

        private OnMatchStartAuto _matchStartAuto;

        private OnMatchStartTeleop _matchStartTeleop;

        private OnMatchEndAuto _matchEndAuto;

        private OnMatchPause _matchPause;

        private OnMatchEndTeleop _matchEndTeleop;

        private OnMatchTimerWarning1 _matchTimerWarning1;

        private OnMatchTimerWarning2 _matchTimerWarning2;

        private OnAllianceChanged _allianceChanged;

        private OnUserAction _userAction;

        private OnAlert _alert;

        private OnBackupStarted _backupStarted;

        private OnBackupCompleted _backupCompleted;

        private OnBracketUpdated _bracketUpdated;

        private OnDSControl _dsControl;

        private OnDSToRALVIDORStatus _dsToRALVIDORStatus;

        private OnMatchPlayStatus _matchPlayStatus;

        /// <summary>
        /// Every event here uses explicit accessors that combine or remove under lock(this), so two
        /// threads adding handlers at once both end up in the combined delegate; all accessors
        /// share that one lock with any outside code that locks on this instance.
        /// </summary>
        public event OnVideoSwitchChanged VideoSwitchChangedEvent
        {
            add { lock (this) { _videoSwitchChanged += value; } }
            remove { lock (this) { _videoSwitchChanged -= value; } }
        }

        public event OnPingAudienceScreen PingAudienceScreenEvent
        {
            add { lock (this) { _pingAudienceScreen += value; } }
            remove { lock (this) { _pingAudienceScreen -= value; } }
        }

        /// <summary>
        /// Raised by the AudienceScreenPingResponse callback, whose word order differs from this
        /// event's name.
        /// </summary>
        public event OnPingAudienceScreenResponse PingAudienceScreenResponseEvent
        {
            add { lock (this) { _pingAudienceScreenResponse += value; } }
            remove { lock (this) { _pingAudienceScreenResponse -= value; } }
        }

        public event OnPingPitScreen PingPitScreenEvent
        {
            add { lock (this) { _pingPitScreen += value; } }
            remove { lock (this) { _pingPitScreen -= value; } }
        }

        /// <summary>
        /// Raised by the PitScreenPingResponse callback, whose word order differs from this event's
        /// name.
        /// </summary>
        public event OnPingPitScreenResponse PingPitScreenResponseEvent
        {
            add { lock (this) { _pingPitScreenResponse += value; } }
            remove { lock (this) { _pingPitScreenResponse -= value; } }
        }

        /// <summary>
        /// Like TournamentSelectionChangedEvent and unlike the rest, handlers receive a whole
        /// FIRSTEventInfo rather than an integer event id.
        /// </summary>
        public event OnMatchChanged MatchChangedEvent
        {
            add { lock (this) { _matchChanged += value; } }
            remove { lock (this) { _matchChanged -= value; } }
        }

        public event OnTimerChanged TimerChangedEvent
        {
            add { lock (this) { _timerChanged += value; } }
            remove { lock (this) { _timerChanged -= value; } }
        }

        public event OnScoreChanged ScoreChangedEvent
        {
            add { lock (this) { _scoreChanged += value; } }
            remove { lock (this) { _scoreChanged -= value; } }
        }

        public event OnScheduleChanged ScheduleChangedEvent
        {
            add { lock (this) { _scheduleChanged += value; } }
            remove { lock (this) { _scheduleChanged -= value; } }
        }

        public event OnRankChanged RankChangedEvent
        {
            add { lock (this) { _rankChanged += value; } }
            remove { lock (this) { _rankChanged -= value; } }
        }

        public event OnTournamentSelectionChanged TournamentSelectionChangedEvent
        {
            add { lock (this) { _tournamentSelectionChanged += value; } }
            remove { lock (this) { _tournamentSelectionChanged -= value; } }
        }

        public event OnMatchReady MatchReadyEvent
        {
            add { lock (this) { _matchReady += value; } }
            remove { lock (this) { _matchReady -= value; } }
        }

        public event OnMatchCommit MatchCommitEvent
        {
            add { lock (this) { _matchCommit += value; } }
            remove { lock (this) { _matchCommit -= value; } }
        }

        public event OnMatchStartAuto MatchStartAutoEvent
        {
            add { lock (this) { _matchStartAuto += value; } }
            remove { lock (this) { _matchStartAuto -= value; } }
        }

        public event OnMatchStartTeleop MatchStartTeleopEvent
        {
            add { lock (this) { _matchStartTeleop += value; } }
            remove { lock (this) { _matchStartTeleop -= value; } }
        }

        public event OnMatchEndAuto MatchEndAutoEvent
        {
            add { lock (this) { _matchEndAuto += value; } }
            remove { lock (this) { _matchEndAuto -= value; } }
        }

        public event OnMatchPause MatchPauseEvent
        {
            add { lock (this) { _matchPause += value; } }
            remove { lock (this) { _matchPause -= value; } }
        }

        public event OnMatchEndTeleop MatchEndTeleopEvent
        {
            add { lock (this) { _matchEndTeleop += value; } }
            remove { lock (this) { _matchEndTeleop -= value; } }
        }

        public event OnMatchTimerWarning1 MatchTimerWarning1Event
        {
            add { lock (this) { _matchTimerWarning1 += value; } }
            remove { lock (this) { _matchTimerWarning1 -= value; } }
        }

        public event OnMatchTimerWarning2 MatchTimerWarning2Event
        {
            add { lock (this) { _matchTimerWarning2 += value; } }
            remove { lock (this) { _matchTimerWarning2 -= value; } }
        }

        public event OnAllianceChanged AllianceChangedEvent
        {
            add { lock (this) { _allianceChanged += value; } }
            remove { lock (this) { _allianceChanged -= value; } }
        }

        /// <summary>
        /// The On prefix here, as on OnAlertEvent and OnBackupStartedEvent, is part of the public
        /// event name, so code attaching handlers must use it as written.
        /// </summary>
        public event OnUserAction OnUserActionEvent
        {
            add { lock (this) { _userAction += value; } }
            remove { lock (this) { _userAction -= value; } }
        }

        /// <summary>
        /// Alert and BackupStarted, raised by the callbacks of the same names, have no name
        /// constant in the list at the top of the class.
        /// </summary>
        public event OnAlert OnAlertEvent
        {
            add { lock (this) { _alert += value; } }
            remove { lock (this) { _alert -= value; } }
        }

        public event OnBackupStarted OnBackupStartedEvent
        {
            add { lock (this) { _backupStarted += value; } }
            remove { lock (this) { _backupStarted -= value; } }
        }

        public event OnBackupCompleted BackupCompletedEvent
        {
            add { lock (this) { _backupCompleted += value; } }
            remove { lock (this) { _backupCompleted -= value; } }
        }

        public event OnBracketUpdated BracketUpdatedEvent
        {
            add { lock (this) { _bracketUpdated += value; } }
            remove { lock (this) { _bracketUpdated -= value; } }
        }

        public event OnDSControl DSControlEvent
        {
            add { lock (this) { _dsControl += value; } }
            remove { lock (this) { _dsControl -= value; } }
        }

        public event OnDSToRALVIDORStatus DSToRALVIDORStatusEvent
        {
            add { lock (this) { _dsToRALVIDORStatus += value; } }
            remove { lock (this) { _dsToRALVIDORStatus -= value; } }
        }

        public event OnMatchPlayStatus MatchPlayStatusEvent
        {
            add { lock (this) { _matchPlayStatus += value; } }
            remove { lock (this) { _matchPlayStatus -= value; } }
        }

        #endregion Event Delegates

        #region Public Constructors/Initializers

        /// <summary>
        /// Initialize runs inside the constructor and catches its own failures, so a failure while
        /// building the proxy leaves the object constructed with a null proxy instead of failing
        /// construction.
        /// </summary>
        public RALVIDORSubscribeService(ILoggerFacade logger)
        {
            // Must come before Initialize, whose catch block logs through this field.
            this._logger = logger;

            Initialize();
        }

        /// <summary>
        /// Public so it can be run again; each successful call builds a fresh proxy and overwrites
        /// the field, and Subscribe and UnSubscribe call it when they find the proxy unusable.
        /// </summary>
        public void Initialize()
        {
            // Wrapping this object makes it the callback target of the duplex proxy, so calls from
            // the server come back to this instance's event implementation methods.
            InstanceContext context = new InstanceContext(this);

            try
            {
                // Host and port come from the contract assembly's settings; with a SubscribePort
                // of 8000 the address ends in :8000/SubscriptionService. A malformed host makes
                // the EndpointAddress constructor throw, and the catch below logs that.
                string endpointAddress = string.Format("net.tcp://{0}:{1}/SubscriptionService", Contract.Settings.Default.RALVIDORServerIP, Contract.Settings.Default.SubscribePort);
                EndpointAddress address = new EndpointAddress(endpointAddress);

                _subscriptionService = new MessageSubscriptionServiceProxy(context, "SubscribeService", address);
            }
            catch (Exception exception)
            {
                // Failure is only logged, which leaves _subscriptionService unchanged; on the
                // first call that means null, and a later Subscribe then retries the initialisation.
                _logger.Log("Exception creating an instance of the subscriber service", exception);
            }
        }

        #endregion Public Constructors/Initializers

        #region Public Subscription Methods

        /// <summary>
        /// Returns true only when the remote Subscribe call completes without an exception; every
        /// caught failure is logged and reported as false, so callers must check the result rather
        /// than wait for an exception.
        /// </summary>
        public bool Subscribe(string eventOperation)
        {
            // Rebuilds the proxy when there is none yet or its channel has faulted, which a
            // channel does after certain communication errors. If the rebuild fails too, the field
            // stays null, the call below throws NullReferenceException, and the general catch
            // turns that into false.
            if (_subscriptionService == null || _subscriptionService.State == CommunicationState.Faulted)
            {
                _logger.Log("Subscription service is in the failted state so attempting to reinitialize", Category.Warn, Priority.High);
                Initialize();
            }

            try
            {
                _logger.Log(string.Format("Attempting to subscribe to: {0}", eventOperation), Category.Debug, Priority.High);
                // A proxy that is Closed or Closing is not rebuilt by the check above; a call on
                // it throws and ends in the general catch.
                _subscriptionService.Subscribe(eventOperation);
                return true;
            }
            catch (EndpointNotFoundException exception)
            {
                // EndpointNotFoundException, typically raised when nothing listens at the
                // configured address, is caught first to log a shorter message; C# requires this
                // derived catch to come before the general one.
                _logger.Log("Endpoint not found", exception);
                return false;
            }
            catch (Exception exception)
            {
                _logger.Log("Exception trying to subscribe to the subscriber service", exception);
                return false;
            }
        }

        /// <summary>
        /// Mirrors Subscribe, with the same result of true only on success, but uses a different
        /// test for rebuilding.
        /// </summary>
        public bool UnSubscribe(string eventOperation)
        {
            // Unlike Subscribe, a null proxy is not rebuilt here: the call below then throws
            // NullReferenceException and the method returns false. Only a faulted proxy is
            // replaced.
            if (_subscriptionService != null && _subscriptionService.State == CommunicationState.Faulted)
            {
                _logger.Log("Subscription service is in the failted state so attempting to reinitialize", Category.Warn, Priority.High);
                Initialize();
            }

            try
            {
                _logger.Log(string.Format("Attempting to unsubscribe from: {0}", eventOperation), Category.Debug, Priority.High);
                _subscriptionService.Unsubscribe(eventOperation);
                return true;
            }
            catch (EndpointNotFoundException exception)
            {
                _logger.Log("Endpoint not found", exception);
                return false;
            }
            catch (Exception exception)
            {
                _logger.Log("Exception trying to unsubscribe from the subscriber service", exception);
                return false;
            }
        }

        #endregion Public Subscription Methods

        #region Event Implementation Methods

        /// <summary>
        /// Each callback in this region forwards its arguments unchanged. If a handler is attached,
        /// it calls the multicast delegate synchronously on the thread that delivered the callback,
        /// so a slow handler delays the callback's return. An exception from one handler skips the
        /// handlers after it and propagates out of the callback.
        /// </summary>
        public void VideoSwitchChanged(int eventId, VideoSwitchInfo switchInfo)
        {
            if (_videoSwitchChanged != null)
            {
                _videoSwitchChanged(eventId, switchInfo);
            }
        }

        /// <summary>
        /// Forwards both arguments as received; no event id is taken out of eventInfo.
        /// </summary>
        public void MatchChanged(FIRSTEventInfo eventInfo, MatchInfo match)
        {
            if (_matchChanged != null)
            {
                _matchChanged(eventInfo, match);
            }
        }

        public void TimerChanged(int eventId, int timer)
        {
            if (_timerChanged != null)
            {
                _timerChanged(eventId, timer);
            }
        }

        public void ScoreChanged(int eventId, Score2010Info score)
        {
            if (_scoreChanged != null)
            {
                _scoreChanged(eventId, score);
            }
        }

        /// <summary>
        /// The list reference is passed on as received, so every handler sees, and can change, the
        /// same List instance.
        /// </summary>
        public void ScheduleChanged(int eventId, int tournamentLevel, List<ScheduleDetailInfo> scheduleItems)
        {
            if (_scheduleChanged != null)
            {
                _scheduleChanged(eventId, tournamentLevel, scheduleItems);
            }
        }

        public void RankChanged(int eventId, List<TeamRankingInfo> teamRanks)
        {
            if (_rankChanged != null)
            {
                _rankChanged(eventId, teamRanks);
            }
        }

        public void TournamentSelectionChanged(FIRSTEventInfo eventInfo)
        {
            if (_tournamentSelectionChanged != null)
            {
                _tournamentSelectionChanged(eventInfo);
            }
        }

        public void MatchReady(int eventId, MatchInfo match)
        {
            if (_matchReady != null)
            {
                _matchReady(eventId, match);
            }
        }

        public void MatchCommit(int eventId, MatchInfo match)
        {
            if (_matchCommit != null)
            {
                _matchCommit(eventId, match);
            }
        }

        public void MatchStartAuto(int eventId, MatchInfo match)
        {
            if (_matchStartAuto != null)
            {
                _matchStartAuto(eventId, match);
            }
        }

        public void MatchStartTeleop(int eventId, MatchInfo match)
        {
            if (_matchStartTeleop != null)
            {
                _matchStartTeleop(eventId, match);
            }
        }

        public void MatchEndAuto(int eventId, MatchInfo match)
        {
            if (_matchEndAuto != null)
            {
                _matchEndAuto(eventId, match);
            }
        }

        public void MatchEndTeleop(int eventId, MatchInfo match)
        {
            if (_matchEndTeleop != null)
            {
                _matchEndTeleop(eventId, match);
            }
        }

        public void MatchPause(int eventId, MatchInfo match)
        {
            if (_matchPause != null)
            {
                _matchPause(eventId, match);
            }
        }

        public void AllianceChanged(int eventId, AlliancePairingInfo allianceInfo)
        {
            if (_allianceChanged != null)
            {
                _allianceChanged(eventId, allianceInfo);
            }
        }

        public void MatchTimerWarning1(int eventId, MatchInfo match)
        {
            if (_matchTimerWarning1 != null)
            {
                _matchTimerWarning1(eventId, match);
            }
        }

        public void MatchTimerWarning2(int eventId, MatchInfo match)
        {
            if (_matchTimerWarning2 != null)
            {
                _matchTimerWarning2(eventId, match);
            }
        }

        public void UserAction(int eventId, UserActionData userAction)
        {
            if (_userAction != null)
            {
                _userAction(eventId, userAction);
            }
        }

        public void Alert(int eventId, AlertData alert)
        {
            if (_alert != null)
            {
                _alert(eventId, alert);
            }
        }

        public void BackupStarted(int eventId, BackupData backup)
        {
            if (_backupStarted != null)
            {
                _backupStarted(eventId, backup);
            }
        }

        public void BackupCompleted(int eventId, BackupData backup)
        {
            if (_backupCompleted != null)
            {
                _backupCompleted(eventId, backup);
            }
        }

        public void BracketUpdated(int eventId, BracketInfo bracketInfo)
        {
            if (_bracketUpdated != null)
            {
                _bracketUpdated(eventId, bracketInfo);
            }
        }

        /// <summary>
        /// Raises PingAudienceScreenEvent; the reply arrives separately through
        /// AudienceScreenPingResponse.
        /// </summary>
        public void PingAudienceScreen(int eventId)
        {
            if (_pingAudienceScreen != null)
            {
                _pingAudienceScreen(eventId);
            }
        }

        public void AudienceScreenPingResponse(int eventId)
        {
            if (_pingAudienceScreenResponse != null)
            {
                _pingAudienceScreenResponse(eventId);
            }
        }

        public void PingPitScreen(int eventId)
        {
            if (_pingPitScreen != null)
            {
                _pingPitScreen(eventId);
            }
        }

        public void PitScreenPingResponse(int eventId)
        {
            if (_pingPitScreenResponse != null)
            {
                _pingPitScreenResponse(eventId);
            }
        }

        public void DSControl(int eventId, DSControlInfo control)
        {
            if (_dsControl != null)
            {
                _dsControl(eventId, control);
            }
        }

        public void DSToRALVIDORStatus(int eventId, DSToRALVIDORStatusInfo status)
        {
            if (_dsToRALVIDORStatus != null)
            {
                _dsToRALVIDORStatus(eventId, status);
            }
        }

        /// <summary>
        /// The two flags are forwarded independently; nothing here checks how they combine before
        /// handlers see them.
        /// </summary>
        public void MatchPlayStatus(int eventId, bool inMatchPlay, bool inMatchPreStart)
        {
            if (_matchPlayStatus != null)
            {
                _matchPlayStatus(eventId, inMatchPlay, inMatchPreStart);
            }
        }

        #endregion Event Implementation Methods
    }
}
