using System.Collections.Generic;
using RALVIDOR.Contract;

namespace RALVIDOR.Infrastructure.Services
{
    /// <summary>
    /// Publishes the field events to the RALVIDOR publish/subscribe service; implemented by RALVIDORPublishService
    /// (over WCF) and RALVIDORMockPublishService.
    /// </summary>
    public interface IFMSPublishService
    {
        void VideoSwitchChanged(int eventId, VideoSwitchInfo switchInfo);
        void MatchChanged(FIRSTEventInfo eventInfo, MatchInfo match);
        void TimerChanged(int eventId, int timer);
        void ScoreChanged(int eventId, Score2010Info score);
        void ScheduleChanged(int eventId, int tournamentLevel, List<ScheduleDetailInfo> scheduleItems);
        void RankChanged(int eventId, List<TeamRankingInfo> teamRanks);
        void UserAction(int eventId, UserActionData userAction);
        void BackupCompleted(int eventId, BackupData backup);
        void BracketUpdated(int eventId, BracketInfo bracketInfo);
        void PingAudienceScreen(int eventId);
        void PingPitScreen(int eventId);
        void DSControl(int eventId, DSControlInfo control);
        void DSToRALVIDORStatus(int eventId, DSToRALVIDORStatusInfo status);
        void MatchPlayStatus(int eventId, bool inMatchPlay, bool inMatchPreStart);
    }
}
