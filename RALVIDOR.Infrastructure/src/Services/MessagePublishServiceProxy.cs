/*
 * Client side of the IMessageEvents contract: a WCF ClientBase proxy whose operations each pass
 * their arguments, unchanged and in order, to the channel that ClientBase creates for the chosen
 * endpoint. The constructors only decide how that endpoint is found. No method here logs or
 * catches, so any communication exception reaches the caller.
 */
using System.Collections.Generic;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Service;
using System.ServiceModel;

namespace RALVIDOR.Infrastructure.Services
{
    /// <summary>
    /// Because this is a ClientBase, its owner should close or dispose each instance. Once its
    /// channel has faulted, the same instance cannot send again and a new one is needed.
    /// </summary>
    public class MessagePublishServiceProxy : ClientBase<IMessageEvents>, IMessageEvents
    {
        /// <summary>
        /// With no arguments, WCF looks up the single client endpoint for IMessageEvents in the
        /// application configuration; this fails if there is none or more than one.
        /// </summary>
        public MessagePublishServiceProxy()
        { }

        /// <summary>
        /// Picks a named client endpoint from configuration and takes both binding and address from
        /// it.
        /// </summary>
        public MessagePublishServiceProxy(string endpointConfigurationName)
            : base(endpointConfigurationName)
        { }

        /// <summary>
        /// Uses the named endpoint's binding and settings but overrides its address with the given
        /// string.
        /// </summary>
        public MessagePublishServiceProxy(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        { }

        public MessagePublishServiceProxy(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        { }

        /// <summary>
        /// Needs no configuration at all: binding and address come entirely from the caller.
        /// </summary>
        public MessagePublishServiceProxy(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        { }

        #region IMessageEvents Members


        public void VideoSwitchChanged(int eventId, VideoSwitchInfo switchInfo)
        {
            // Channel opens the connection on first use, so the first call from a new proxy also
            // pays the opening cost and can fail with a connection error.
            base.Channel.VideoSwitchChanged(eventId, switchInfo);
        }

        /// <summary>
        /// Passes the whole event info object, not an id, matching the service operation's
        /// parameters.
        /// </summary>
        public void MatchChanged(FIRSTEventInfo eventInfo, MatchInfo match)
        {
            base.Channel.MatchChanged(eventInfo, match);
        }

        public void TimerChanged(int eventId, int timer)
        {
            base.Channel.TimerChanged(eventId, timer);
        }

        public void ScoreChanged(int eventId, Score2010Info score)
        {
            base.Channel.ScoreChanged(eventId, score);
        }

        /// <summary>
        /// Arguments stay in contract order: id, tournament level, then the schedule list.
        /// </summary>
        public void ScheduleChanged(int eventId, int tournamentLevel, List<ScheduleDetailInfo> scheduleItems)
        {
            base.Channel.ScheduleChanged(eventId, tournamentLevel, scheduleItems);
        }

        public void RankChanged(int eventId, List<TeamRankingInfo> teamRanks)
        {
            base.Channel.RankChanged(eventId, teamRanks);
        }

        public void TournamentSelectionChanged(FIRSTEventInfo eventInfo)
        {
            base.Channel.TournamentSelectionChanged(eventInfo);
        }

        public void MatchReady(int eventId, MatchInfo match)
        {
            base.Channel.MatchReady(eventId, match);
        }

        public void MatchCommit(int eventId, MatchInfo match)
        {
            base.Channel.MatchCommit(eventId, match);
        }

        public void MatchStartAuto(int eventId, MatchInfo match)
        {
            base.Channel.MatchStartAuto(eventId, match);
        }

        public void MatchStartTeleop(int eventId, MatchInfo match)
        {
            base.Channel.MatchStartTeleop(eventId, match);
        }

        public void MatchEndAuto(int eventId, MatchInfo match)
        {
            base.Channel.MatchEndAuto(eventId, match);
        }

        public void MatchEndTeleop(int eventId, MatchInfo match)
        {
            base.Channel.MatchEndTeleop(eventId, match);
        }

        public void MatchPause(int eventId, MatchInfo match)
        {
            base.Channel.MatchPause(eventId, match);
        }

        public void AllianceChanged(int eventId, AlliancePairingInfo allianceInfo)
        {
            base.Channel.AllianceChanged(eventId, allianceInfo);
        }

        public void MatchTimerWarning1(int eventId, MatchInfo match)
        {
            base.Channel.MatchTimerWarning1(eventId, match);
        }

        public void MatchTimerWarning2(int eventId, MatchInfo match)
        {
            base.Channel.MatchTimerWarning2(eventId, match);
        }

        public void UserAction(int eventId, UserActionData userAction)
        {
            base.Channel.UserAction(eventId, userAction);
        }

        public void Alert(int eventId, AlertData alert)
        {
            base.Channel.Alert(eventId, alert);
        }
         
        public void BackupStarted(int eventId, BackupData backup)
        {
            base.Channel.BackupStarted(eventId, backup);
        }
        public void BackupCompleted(int eventId, BackupData backup)
        {
            base.Channel.BackupCompleted(eventId, backup);
        }

        public void BracketUpdated(int eventId, BracketInfo bracketInfo)
        {
            base.Channel.BracketUpdated(eventId, bracketInfo);
        }

        /// <summary>
        /// The ping and response calls carry only the id.
        /// </summary>
        public void PingAudienceScreen(int eventId)
        {
            base.Channel.PingAudienceScreen(eventId);
        }

        public void AudienceScreenPingResponse(int eventId)
        {
            base.Channel.AudienceScreenPingResponse(eventId);
        }

        public void PingPitScreen(int eventId)
        {
            base.Channel.PingPitScreen(eventId);
        }
        public void PitScreenPingResponse(int eventId)
        {
            base.Channel.PitScreenPingResponse(eventId);
        }
        public void DSControl(int eventId, DSControlInfo control)
        {
            base.Channel.DSControl(eventId, control);
        }
        public void DSToRALVIDORStatus(int eventId, DSToRALVIDORStatusInfo status)
        {
            base.Channel.DSToRALVIDORStatus(eventId, status);
        }

        /// <summary>
        /// The two flags travel in order, inMatchPlay first.
        /// </summary>
        public void MatchPlayStatus(int eventId, bool inMatchPlay, bool inMatchPreStart)
        {
            base.Channel.MatchPlayStatus(eventId, inMatchPlay, inMatchPreStart);
        }

        #endregion
    }
}
