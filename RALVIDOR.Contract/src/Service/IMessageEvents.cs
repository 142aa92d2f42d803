/*
 * Declares the notifications sent to subscribers. They cover match steps, timer and score updates,
 * schedule, rank, alliance and bracket changes, user actions, alerts, backups, screen pings, and
 * DSControl and DSToRALVIDORStatus messages. Every operation is IsOneWay, so a sender gets no
 * result or fault back from a handler. ISubscriptionService's Subscribe and Unsubscribe take an
 * operation name as a string, and its summary points to these operations. Renaming one here
 * therefore changes the name that subscribers must pass.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace RALVIDOR.Contract.Service
{
    [ServiceContract]
    public interface IMessageEvents
    {
        [OperationContract(IsOneWay = true)]
        void VideoSwitchChanged(int eventId, VideoSwitchInfo switchInfo);

        /// <summary>
        /// Unlike every other match message, this one carries the whole FIRSTEventInfo instead of
        /// an event id, as TournamentSelectionChanged also does.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void MatchChanged(FIRSTEventInfo eventInfo, MatchInfo match);

        [OperationContract(IsOneWay = true)]
        void MatchReady(int eventId, MatchInfo match);

        [OperationContract(IsOneWay = true)]
        void MatchCommit(int eventId, MatchInfo match);

        [OperationContract(IsOneWay = true)]
        void MatchStartAuto(int eventId, MatchInfo match);

        [OperationContract(IsOneWay = true)]
        void MatchStartTeleop(int eventId, MatchInfo match);

        [OperationContract(IsOneWay = true)]
        void MatchEndAuto(int eventId, MatchInfo match);

        [OperationContract(IsOneWay = true)]
        void MatchEndTeleop(int eventId, MatchInfo match);

        [OperationContract(IsOneWay = true)]
        void MatchTimerWarning1(int eventId, MatchInfo match);

        [OperationContract(IsOneWay = true)]
        void MatchTimerWarning2(int eventId, MatchInfo match);

        [OperationContract(IsOneWay = true)]
        void MatchPause(int eventId, MatchInfo match);

        /// <summary>
        /// Carries only the timer value as an int, with no MatchInfo, and this contract sets no
        /// unit for it.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void TimerChanged(int eventId, int timer);

        [OperationContract(IsOneWay = true)]
        void ScoreChanged(int eventId, Score2010Info score);

        [OperationContract(IsOneWay = true)]
        void ScheduleChanged(int eventId, int tournamentLevel, List<ScheduleDetailInfo> scheduleItems);

        [OperationContract(IsOneWay = true)]
        void RankChanged(int eventId, List<TeamRankingInfo> teamRanks);

        [OperationContract(IsOneWay = true)]
        void TournamentSelectionChanged(FIRSTEventInfo eventInfo);

        [OperationContract(IsOneWay = true)]
        void AllianceChanged(int eventId, AlliancePairingInfo allianceInfo);

        [OperationContract(IsOneWay = true)]
        void BracketUpdated(int eventId, BracketInfo bracketInfo);

        [OperationContract(IsOneWay = true)]
        void UserAction(int eventId, UserActionData userAction);

        [OperationContract(IsOneWay = true)]
        void Alert(int eventId, AlertData alert);

        /// <summary>
        /// BackupStarted and BackupCompleted both carry a BackupData, so a handler tells them apart
        /// only by which operation arrives.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void BackupStarted(int eventId,BackupData backup);

        [OperationContract(IsOneWay = true)]
        void BackupCompleted(int eventId,BackupData backup);

        /// <summary>
        /// A one-way call cannot return a reply, so the matching PingResponse operation is a
        /// separate message that carries only the event id.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void PingAudienceScreen(int eventId);

        [OperationContract(IsOneWay = true)]
        void AudienceScreenPingResponse(int eventId);

        [OperationContract(IsOneWay = true)]
        void PingPitScreen(int eventId);

        [OperationContract(IsOneWay = true)]
        void PitScreenPingResponse(int eventId);

        [OperationContract(IsOneWay = true)]
        void DSControl(int eventId, DSControlInfo control);

        [OperationContract(IsOneWay = true)]
        void DSToRALVIDORStatus(int eventId, DSToRALVIDORStatusInfo status);

        /// <summary>
        /// The two flags are independent parameters, and nothing here stops either combination of
        /// them from being sent.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void MatchPlayStatus(int eventId, bool inMatchPlay, bool inMatchPreStart);
    }
}
