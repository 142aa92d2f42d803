using System.Collections.Generic;
using System.ServiceModel;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Service;
using Microsoft.Practices.Composite.Logging;

namespace RALVIDOR.Infrastructure.Services
{
    /// <summary>
    /// Service class to handle publishing (sends events to all subscribed services and UI)
    /// </summary>
    public class RALVIDORPublishService : IFMSPublishService, IMessageEvents
    {
        #region Private Fields

        private MessagePublishServiceProxy _publishProxy;
        private ILoggerFacade _logger;
        
        #endregion
        
        #region Public Constructors

        public RALVIDORPublishService()
        {
            _logger = new EmptyLoggerFacade();
            Initialize();
        }
        
        public RALVIDORPublishService(ILoggerFacade logger)
        {
            _logger = logger;
            Initialize();
        }
        
        #endregion
        
        #region IMessagePublishService Members
        
        /// <summary>
        /// Call to publish VideoSwitch changes to subscribed services and clients
        /// </summary>
        /// <param name="eventId">event id that current module is thraed into</param>
        /// <param name="switchInfo">video switch information</param>
        public void VideoSwitchChanged(int eventId, VideoSwitchInfo switchInfo)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: VideoSwitchChanged event id: {0}"
                , switchInfo.SwitchNumber), Category.Debug, Priority.Low);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }
            
            _publishProxy.VideoSwitchChanged(eventId, switchInfo);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing VideoSwitchChanged", Category.Exception, Priority.High);
            }
        }
        
        /// <summary>
        /// Call to publish match changes (that would effect the scoring screen
        /// </summary>
        /// <param name="eventInfo">event information - available on match</param>
        /// <param name="match">MatchInfo object containing updated match information</param>
        public void MatchChanged(FIRSTEventInfo eventInfo, MatchInfo match)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: MatchChanged macth number: {0}"
                , match.MatchNumber), Category.Debug, Priority.Low);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }
            
            _publishProxy.MatchChanged(eventInfo, match);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing MatchChanged", Category.Exception, Priority.High);
            }
        }
        
        /// <summary>
        /// Call to publish timer update
        /// </summary>
        /// <param name="eventId">event id that current module is thraed into</param>
        public void TimerChanged(int eventId, int timer)
        {
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }
            
            _publishProxy.TimerChanged(eventId, timer);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing TimerChanged", Category.Exception, Priority.High);
            }
        }

        /// <summary>
        /// Call to publish score changes
        /// </summary>
        /// <param name="eventId">event id that current module is thraed into</param>
        /// <param name="score">contains information about the match and if available scores as well</param>
        public void ScoreChanged(int eventId, Score2010Info score)
        {
            if (score.Match != null)
            {
                _logger.Log(string.Format("MessagePublishServiceProxy: ScoreChanged event Match Number: {0}"
                    , score.Match.MatchNumber), Category.Debug, Priority.Low);
            }
            else
            {
                _logger.Log(string.Format("MessagePublishServiceProxy: ScoreChanged event Red: {0} Blue: {1}"
                           , score.RedFinalScore, score.BlueFinalScore), Category.Debug, Priority.Low);
            }
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }
            
            _publishProxy.ScoreChanged(eventId, score);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing ScoreChanged", Category.Exception, Priority.High);
            }
        }

        /// <summary>
        /// Call to publish schedule changes
        /// </summary>
        /// <param name="eventId">event id that current module is thraed into</param>
        /// <param name="tournamentLevel">Level of tournament</param>
        /// <param name="scheduleItems">List of schedule items firing across the network</param>
        public void ScheduleChanged(int eventId, int tournamentLevel, List<ScheduleDetailInfo> scheduleItems)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: ScheduleChanged event ScheduleItems count: {0}"
                , scheduleItems.Count), Category.Debug, Priority.Low);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }

            _publishProxy.ScheduleChanged(eventId, tournamentLevel, scheduleItems);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing ScheduleChanged", Category.Exception, Priority.High);
            }
        }

        /// <summary>
        /// Publish team rankings/standings info
        /// </summary>
        /// <param name="eventId">event id that current module is thraed into</param>
        /// <param name="teamRanks">List of team rank information</param>
        public void RankChanged(int eventId, List<TeamRankingInfo> teamRanks)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: RankChanged event Rank Count: {0}"
                , teamRanks.Count), Category.Debug, Priority.Low);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }

            _publishProxy.RankChanged(eventId, teamRanks);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing RankChanged", Category.Exception, Priority.High);
            }
        }

        /// <summary>
        /// Issue to indicate the event has changed
        /// </summary>
        /// <param name="eventInfo">event information</param>
        public void TournamentSelectionChanged(FIRSTEventInfo eventInfo)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: EventSelectionChanged event EventId: {0}"
                , eventInfo.EventId), Category.Debug, Priority.Low);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }
            
            _publishProxy.TournamentSelectionChanged(eventInfo);
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing TournamentSelectionChanged", Category.Exception, Priority.High);
            }
        }

        /// <summary>
        /// Issue to indicate a match is ready to be played
        /// </summary>
        /// <param name="eventId">event id that current module is thraed into</param>
        /// <param name="match">MatchInfo containing match information</param>
        public void MatchReady(int eventId, MatchInfo match)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: MatchReady event EventId: {0}"
                , eventId), Category.Debug, Priority.Low);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }
            
            _publishProxy.MatchReady(eventId, match);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing MatchReady", Category.Exception, Priority.High);
            }
        }
        
        /// <summary>
        /// Issue to indicate they match scores are ready to be committed
        /// </summary>
        /// <param name="eventId">event id that current module is thraed into</param>
        /// <param name="match">MatchInfo containing match information</param>
        public void MatchCommit(int eventId, MatchInfo match)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: MatchCommit event EventId: {0} Match: {1}"
                , eventId, match.MatchNumber), Category.Debug, Priority.Low);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }

            _publishProxy.MatchCommit(eventId, match);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing MatchCommit", Category.Exception, Priority.High);
            }
        }
        
        public void MatchStartAuto(int eventId, MatchInfo match)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: MatchStartAuto event EventId: {0} Match: {1}"
                , eventId, match.MatchNumber), Category.Debug, Priority.Low);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }
            
            _publishProxy.MatchStartAuto(eventId, match);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing MatchStartAuto", Category.Exception, Priority.High);
            }
        }
        
        public void MatchStartTeleop(int eventId, MatchInfo match)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: MatchStartTeleop event EventId: {0} Match: {1}"
                , eventId, match.MatchNumber), Category.Debug, Priority.Low);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }

            _publishProxy.MatchStartTeleop(eventId, match);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing MatchStartTeleop", Category.Exception, Priority.High);
            }
        }
        
        public void MatchEndAuto(int eventId, MatchInfo match)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: MatchEndAuto event EventId: {0} Match {1}"
                , eventId, match.MatchNumber), Category.Debug, Priority.Low);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }
            
            _publishProxy.MatchEndAuto(eventId, match);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing MatchEndAuto", Category.Exception, Priority.High);
            }
        }
        
        public void MatchEndTeleop(int eventId, MatchInfo match)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: MatchEndTeleop event EventId: {0} Match: {1}"
                , eventId, match.MatchNumber), Category.Debug, Priority.Low);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }
            
            _publishProxy.MatchEndTeleop(eventId, match);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing MatchEndTeleop", Category.Exception, Priority.High);
            }
        }

        public void MatchPause(int eventId, MatchInfo match)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: MatchPause event EventId: {0} Match {1}"
                , eventId, match.MatchNumber), Category.Debug, Priority.Low);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }
            
            _publishProxy.MatchPause(eventId, match);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing MatchPause", Category.Exception, Priority.High);
            }
        }
        
        public void AllianceChanged(int eventId, AlliancePairingInfo allianceInfo)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: AllianceChanged event EventId: {0}"
                , eventId), Category.Debug, Priority.Low);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }

            _publishProxy.AllianceChanged(eventId, allianceInfo);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing AllianceChanged", Category.Exception, Priority.High);
            }
        }

        public void MatchTimerWarning1(int eventId, MatchInfo match)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: MatchTimerWarning1 event EventId: {0} Match: {1}"
                , eventId, match.MatchNumber), Category.Debug, Priority.Low);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }

            _publishProxy.MatchTimerWarning1(eventId, match);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing MatchTimerWarning1", Category.Exception, Priority.High);
            }
        }

        public void MatchTimerWarning2(int eventId, MatchInfo match)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: MatchTimerWarning2 event EventId: {0} Match: {1}"
                , eventId, match.MatchNumber), Category.Debug, Priority.Low);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }

            _publishProxy.MatchTimerWarning2(eventId, match);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing MatchTimerWarning2", Category.Exception, Priority.High);
            }
        }
        
        public void UserAction(int eventId, UserActionData userAction)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: UserAction event Application: {0} Module: {1} Action: {2}"
                , userAction.Application, userAction.Module, userAction.UserAction), Category.Debug, Priority.Low);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }

            _publishProxy.UserAction(eventId, userAction);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing UserAction", Category.Exception, Priority.High);
            }
        }
        
        public void Alert(int eventId, AlertData alert)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: Alert event Application: {0} Module: {1} Action: {2}"
                , alert.Application, alert.Module, alert.Alert), Category.Debug, Priority.Low);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }

            _publishProxy.Alert(eventId, alert);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing Alert", Category.Exception, Priority.High);
            }
        }
        
        public void BackupStarted(int eventId, BackupData backup)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: BackupStarted event"), Category.Debug, Priority.Low);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }
            
            _publishProxy.BackupStarted(eventId, backup);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing BackupStarted", Category.Exception, Priority.High);
            }
        }
        
        public void BackupCompleted(int eventId, BackupData backup)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: BackupCompleted event"), Category.Debug, Priority.Low);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }

            _publishProxy.BackupCompleted(eventId, backup);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing BackupCompleted", Category.Exception, Priority.High);
            }
        }

        public void BracketUpdated(int eventId, BracketInfo bracketInfo)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: BracketChanged event"), Category.Debug, Priority.Low);
            
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }
            
            _publishProxy.BracketUpdated(eventId, bracketInfo);
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing BracketUpdated", Category.Exception, Priority.High);
            }
        }

        public void PingAudienceScreen(int eventId)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: PingAudienceScreen event"), Category.Debug, Priority.Low);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }

            _publishProxy.PingAudienceScreen(eventId);
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing PingAudienceScreen", Category.Exception, Priority.High);
            }
        }

        public void AudienceScreenPingResponse(int eventId)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: AudienceScreenPingResponse event"), Category.Debug, Priority.Low);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }

            _publishProxy.AudienceScreenPingResponse(eventId);
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing AudienceScreenPingResponse", Category.Exception, Priority.High);
            }
        }

        public void PingPitScreen(int eventId)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: PingPitScreen event"), Category.Debug, Priority.Low);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }

            _publishProxy.PingPitScreen(eventId);
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing PingPitScreen", Category.Exception, Priority.High);
            }
        }

        public void PitScreenPingResponse(int eventId)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: PitScreenPingResponse event"), Category.Debug, Priority.Low);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }

            _publishProxy.PitScreenPingResponse(eventId);
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing PitScreenPingResponse", Category.Exception, Priority.High);
            }
        }

        public void DSControl(int eventId, DSControlInfo control)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: DSControl event"), Category.Debug, Priority.Low);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }

            _publishProxy.DSControl(eventId, control);
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing DSControl", Category.Exception, Priority.High);
            }
        }

        public void DSToRALVIDORStatus(int eventId, DSToRALVIDORStatusInfo status)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: DSToRALVIDORStatus event"), Category.Debug, Priority.Low);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }

            _publishProxy.DSToRALVIDORStatus(eventId, status);
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing DSToRALVIDORStatus", Category.Exception, Priority.High);
            }
        }

        public void MatchPlayStatus(int eventId, bool inMatchPlay, bool inMatchPreStart)
        {
            _logger.Log(string.Format("MessagePublishServiceProxy: MatchPlayStatus event"), Category.Debug, Priority.Low);

            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy is in the faulted state", Category.Warn, Priority.Low);
                Initialize();
            }

            _publishProxy.MatchPlayStatus(eventId, inMatchPlay, inMatchPreStart);
            if (_publishProxy.State == CommunicationState.Faulted)
            {
                _logger.Log("Publish Service Proxy entered into a faulted state when executing MatchPlayStatus", Category.Exception, Priority.High);
            }
        }
        
        #endregion
        
        #region Helper Methods
        
        private void Initialize()
        {
            string publishServiceUri = "net.tcp://" + Settings.Default.RALVIDORServerIP + ":" + Settings.Default.PublishPort + "/PublishingService";
            EndpointAddress pubish = new EndpointAddress(publishServiceUri);
            
            _publishProxy = new MessagePublishServiceProxy("PublishService", pubish);
        }

        private class EmptyLoggerFacade : ILoggerFacade
        {
            public void Log(string message, Category category, Priority priority)
            {
            }
        }
        #endregion
    }
}
