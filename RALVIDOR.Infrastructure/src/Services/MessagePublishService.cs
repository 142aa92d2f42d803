/*
 * Receives each event notification of the IMessageEvents contract as a WCF service operation and
 * hands it on through the inherited static FireEvent, together with the logger. Every operation
 * has the same shape. It writes a debug entry naming the event and its id, passes its arguments on
 * unchanged and in the order received, and catches any exception so that it is logged and does not
 * travel back to the caller. The service runs per call, so each incoming operation gets a fresh
 * instance and its own logger, and no instance state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Service;
using Microsoft.Practices.Composite.Logging;

namespace RALVIDOR.Infrastructure.Services
{
    /// <summary>
    /// PerCall makes WCF build a new instance for every operation, so the _logger field initializer
    /// runs once per incoming message rather than once per host.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class MessagePublishService : PublishService<IMessageEvents>, IMessageEvents
    {
        /// <summary>
        /// Created per instance, and so per call; every operation logs through it and also hands it
        /// to FireEvent as that call's first argument.
        /// </summary>
        ILoggerFacade _logger = new EntLibLoggerAdapter();

        #region IMessageEvents Members

        /// <summary>
        /// Typical shape: for eventId 7 this logs "Fireing VideoSwitchChanged EventId 7" at debug
        /// level, then calls FireEvent(_logger, 7, switchInfo); the methods below follow the same
        /// pattern with their own arguments.
        /// </summary>
        public void VideoSwitchChanged(int eventId, VideoSwitchInfo switchInfo)
        {
            // The debug log call sits inside the try as well, so a failure while logging is caught
            // by the same handler and FireEvent is then skipped; a failure in the catch block's
            // own log call is not caught and leaves the method.
            try
            {
                _logger.Log(string.Format("Fireing VideoSwitchChanged EventId {0}", eventId), Category.Debug, Priority.High);
                // FireEvent is reached through the class name, so it is a static member shared by
                // all instances; it receives the logger followed by this method's arguments in
                // parameter order.
                MessagePublishService.FireEvent(_logger, eventId, switchInfo);
            }
            catch (Exception exp)
            {
                // Only the message is logged, not the stack trace or inner exception; the
                // exception is swallowed, so the call returns normally even when nothing was
                // published.
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        /// <summary>
        /// Unlike most operations here, this one takes the whole event info object instead of an
        /// int id and forwards that object as FireEvent's second argument.
        /// </summary>
        public void MatchChanged(FIRSTEventInfo eventInfo, MatchInfo match)
        {
            try
            {
                // Reading eventInfo.EventId happens inside the try, so a null eventInfo raises a
                // NullReferenceException that the catch logs, and FireEvent is never called for
                // that message.
                _logger.Log(string.Format("Fireing MatchChanged EventId {0}", eventInfo.EventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventInfo, match);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        /// <summary>
        /// The sound index is an int with no range check here, so any value, negative included, is
        /// passed through as received.
        /// </summary>
        public void PlaySound(int eventId, int soundIndex)
        {
            try
            {
                _logger.Log(string.Format("Fireing PlaySound EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, soundIndex);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        public void TimerChanged(int eventId, int timer)
        {
            try
            {
                // No debug entry is written before firing in this operation, so for timer changes
                // only a failure leaves a trace in the log.
                MessagePublishService.FireEvent(_logger, eventId, timer);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        public void ScoreChanged(int eventId, Score2010Info score)
        {
            try
            {
                _logger.Log(string.Format("Fireing ScoreChanged EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, score);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        /// <summary>
        /// Three payload values follow the id, and FireEvent receives them in the same order:
        /// tournament level first, then the schedule list. A null or empty list is forwarded
        /// without any check.
        /// </summary>
        public void ScheduleChanged(int eventId, int tournamentLevel, List<ScheduleDetailInfo> scheduleItems)
        {
            try
            {
                _logger.Log(string.Format("Fireing ScheduleChanged EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, tournamentLevel, scheduleItems);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        public void RankChanged(int eventId, List<TeamRankingInfo> teamRanks)
        {
            try
            {
                _logger.Log(string.Format("Fireing RankChanged EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, teamRanks);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        public void TournamentSelectionChanged(FIRSTEventInfo eventInfo)
        {
            try
            {
                // string.Format is given no arguments here, so the text is logged as is and
                // carries no event id, unlike the other operations.
                _logger.Log(string.Format("Fireing TournamentSelectionChanged"), Category.Debug, Priority.High);
                // Only the event info object is forwarded, with no separate id before it.
                MessagePublishService.FireEvent(_logger, eventInfo);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        /// <summary>
        /// MatchReady, MatchCommit, the start, end and pause operations and both timer warnings
        /// share one signature and body, differing only in the logged name. The arguments FireEvent
        /// receives have the same form in each, so nothing in the payload itself tells these events
        /// apart.
        /// </summary>
        public void MatchReady(int eventId, MatchInfo match)
        {
            try
            {
                _logger.Log(string.Format("Fireing MatchReady EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, match);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        public void MatchCommit(int eventId, MatchInfo match)
        {
            try
            {
                _logger.Log(string.Format("Fireing MatchCommit EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, match);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        public void MatchStartAuto(int eventId, MatchInfo match)
        {
            try
            {
                _logger.Log(string.Format("Fireing MatchStartAuto EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, match);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        public void MatchStartTeleop(int eventId, MatchInfo match)
        {
            try
            {
                _logger.Log(string.Format("Fireing MatchStartTeleop EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, match);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        public void MatchEndAuto(int eventId, MatchInfo match)
        {
            try
            {
                _logger.Log(string.Format("Fireing MatchEndAuto EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, match);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        public void MatchEndTeleop(int eventId, MatchInfo match)
        {
            try
            {
                _logger.Log(string.Format("Fireing MatchEndTeleop EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, match);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        public void MatchPause(int eventId, MatchInfo match)
        {
            try
            {
                _logger.Log(string.Format("Fireing MatchPause EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, match);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        /// <summary>
        /// The pairing info is forwarded as one object and its contents are not inspected here.
        /// </summary>
        public void AllianceChanged(int eventId, AlliancePairingInfo allianceInfo)
        {
            try
            {
                _logger.Log(string.Format("Fireing AllianceChanged EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, allianceInfo);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        public void MatchTimerWarning1(int eventId, MatchInfo match)
        {
            try
            {
                _logger.Log(string.Format("Fireing MatchTimerWarning1 EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, match);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        public void MatchTimerWarning2(int eventId, MatchInfo match)
        {
            try
            {
                _logger.Log(string.Format("Fireing MatchTimerWarning2 EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, match);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        public void UserAction(int eventId, UserActionData userAction)
        {
            try
            {
                _logger.Log(string.Format("Fireing UserAction EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, userAction);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }
        public void Alert(int eventId, AlertData alert)
        {
            try
            {
                _logger.Log(string.Format("Fireing Alert EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, alert);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        /// <summary>
        /// BackupStarted and BackupCompleted carry the same BackupData type; which of the two is
        /// raised is told only by the operation invoked.
        /// </summary>
        public void BackupStarted(int eventId, BackupData backup)
        {
            try
            {
                _logger.Log(string.Format("Fireing BackupStarted EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, backup);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        public void BackupCompleted(int eventId, BackupData backup)
        {
            try
            {
                _logger.Log(string.Format("Fireing BackupCompleted EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, backup);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }
        public void BracketUpdated(int eventId, BracketInfo bracketInfo)
        {
            try
            {
                _logger.Log(string.Format("Fireing BracketUpdated EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, bracketInfo);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        /// <summary>
        /// The four ping operations send only the id, so FireEvent gets the logger and the id and
        /// no payload.
        /// </summary>
        public void PingAudienceScreen(int eventId)
        {
            try
            {
                _logger.Log(string.Format("Fireing PingAudienceScreen EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }


        public void AudienceScreenPingResponse(int eventId)
        {
            try
            {
                _logger.Log(string.Format("Fireing AudienceScreenPingResponse EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        public void PingPitScreen(int eventId)
        {
            try
            {
                _logger.Log(string.Format("Fireing PingPitScreen EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }


        /// <summary>
        /// Mirrors AudienceScreenPingResponse for the pit screen; like the other ping operations it
        /// forwards only the id.
        /// </summary>
        public void PitScreenPingResponse(int eventId)
        {
            try
            {
                _logger.Log(string.Format("Fireing PitScreenPingResponse EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        /// <summary>
        /// The control data, like every payload in this class, is forwarded as the same reference
        /// it arrived with, without validation.
        /// </summary>
        public void DSControl(int eventId, DSControlInfo control)
        {
            try
            {
                _logger.Log(string.Format("Fireing DSControl EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, control);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        public void DSToRALVIDORStatus(int eventId, DSToRALVIDORStatusInfo status)
        {
            try
            {
                _logger.Log(string.Format("Fireing DSToRALVIDORStatus EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, status);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }

        /// <summary>
        /// The two flags are forwarded as separate arguments, inMatchPlay first, so anything that
        /// consumes them depends on that position.
        /// </summary>
        public void MatchPlayStatus(int eventId, bool inMatchPlay, bool inMatchPreStart)
        {
            try
            {
                _logger.Log(string.Format("Fireing MatchPlayStatus EventId {0}", eventId), Category.Debug, Priority.High);
                MessagePublishService.FireEvent(_logger, eventId, inMatchPlay, inMatchPreStart);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Exception fireing event {0}", exp.Message), Category.Exception, Priority.High);
            }
        }
        #endregion

    }
}
