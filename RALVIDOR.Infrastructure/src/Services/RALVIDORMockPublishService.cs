/*
 * Accepts every match, score, schedule, ranking, alliance, backup, ping and driver-station
 * notification declared by IMessageEvents and discards it, because each method body is empty and
 * the class keeps no fields. Callers can pass it wherever an IFMSPublishService or IMessageEvents
 * is expected, and each call returns at once without changing any state.
 */
using System.Collections.Generic;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Service;

namespace RALVIDOR.Infrastructure.Services
{
    /// <summary>
    /// Holds no state, so one instance can be shared, and calls may come in any order or repeat
    /// without changing later behaviour.
    /// </summary>
    public class RALVIDORMockPublishService : IFMSPublishService, IMessageEvents
    {
        #region IMessageEvents Members

        public void VideoSwitchChanged(int eventId, VideoSwitchInfo switchInfo)
        {
        }

        /// <summary>
        /// Unlike the other match callbacks, this one takes the whole event info instead of an
        /// event id. Neither argument is read, so a null passes through unnoticed.
        /// </summary>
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

        public void MatchTimerWarning1(int eventId, MatchInfo match)
        {
        }

        public void MatchTimerWarning2(int eventId, MatchInfo match)
        {
        }

        public void MatchPause(int eventId, MatchInfo match)
        {
        }

        public void TimerChanged(int eventId, int timer)
        {
        }

        public void ScoreChanged(int eventId, Score2010Info score)
        {
        }

        public void ScheduleChanged(int eventId, int tournamentLevel, List<ScheduleDetailInfo> scheduleItems)
        {
        }

        public void RankChanged(int eventId, List<TeamRankingInfo> teamRanks)
        {
        }

        public void TournamentSelectionChanged(FIRSTEventInfo eventInfo)
        {
        }

        public void AllianceChanged(int eventId, AlliancePairingInfo allianceInfo)
        {
        }

        public void UserAction(int eventId, UserActionData userAction)
        {
        }

        public void Alert(int eventId, AlertData alert)
        {
        }

        public void BackupStarted(int eventId, BackupData backup)
        {
        }

        public void BackupCompleted(int eventId, BackupData backup)
        {
        }

        public void BracketUpdated(int eventId, BracketInfo bracketInfo)
        {
        }

        /// <summary>
        /// Nothing is sent, so no AudienceScreenPingResponse follows from this class. The same
        /// holds for PingPitScreen and PitScreenPingResponse.
        /// </summary>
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

        public void DSControl(int eventId, DSControlInfo control)
        {
        }

        public void DSToRALVIDORStatus(int eventId, DSToRALVIDORStatusInfo status)
        {
        }

        public void MatchPlayStatus(int eventId, bool inMatchPlay, bool inMatchPreStart)
        {
        }

        #endregion
    }
}
