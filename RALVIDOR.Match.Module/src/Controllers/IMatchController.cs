/*
 * Contract for the match-running controller. It exposes read-only match play and score views,
 * settable subscribe and publish services, and DelegateCommand objects for starting, stopping and
 * resetting a whole match, and its auto and teleop periods on their own. Per-station calls take
 * the AllianceType and StationType enums to change the team, cards, DQ and bypass state. Further
 * calls handle video switching and score changes.
 */
using RALVIDOR.Contract;
using RALVIDOR.Infrastructure.Services;
using Microsoft.Practices.Composite.Wpf.Commands;
using RALVIDOR.Match.Module.Views;
using RALVIDOR.Match.Module.Events;

namespace RALVIDOR.Match.Module.Controllers
{
    public interface IMatchController : IController
    {
        IMatchPlayView View
        {
            get;
        }

        IScoreView ScoreView
        {
            get;
        }

        IFMSSubscribeService SubscribeService
        {
            get;
            set;
        }

        IFMSPublishService PublishService
        {
            get;
            set;
        }

        /// <summary>
        /// These commands take a string parameter, except MatchPreStartCommand, which takes an
        /// FCUICommand.
        /// </summary>
        DelegateCommand<string> StartMatchCommand
        {
            get;
            set;
        }

        DelegateCommand<string> StopMatchCommand
        {
            get;
            set;
        }

        DelegateCommand<string> MatchResetCommand
        {
            get;
            set;
        }

        DelegateCommand<FCUICommand> MatchPreStartCommand
        {
            get;
            set;
        }

        DelegateCommand<string> StartAutoMatchCommand
        {
            get;
            set;
        }

        DelegateCommand<string> StopAutoMatchCommand
        {
            get;
            set;
        }

        DelegateCommand<string> ResetAutoMatchCommand
        {
            get;
            set;
        }

        DelegateCommand<string> RestoreMatchDefaultsCommand
        {
            get;
            set;
        }

        DelegateCommand<string> StartTeleopMatchCommand
        {
            get;
            set;
        }

        DelegateCommand<string> StopTeleopMatchCommand
        {
            get;
            set;
        }

        DelegateCommand<string> ResetTeleopMatchCommand
        {
            get;
            set;
        }

        void StationChanged(AllianceType alliance, StationType station);

        void TeamChanged(AllianceType alliance, StationType station, int teamId);

        void SetDQ(AllianceType alliance, StationType station, bool newValue);

        /// <summary>
        /// The second overload has no refreshAudience flag, so the value it uses is left to the
        /// implementation.
        /// </summary>
        void SetCard(AllianceType alliance, StationType station, bool refreshAudience);
        void SetCard(AllianceType alliance, StationType station);
        /// <summary>
        /// Unlike the other per-station calls, SetBypass returns a bool to the caller.
        /// </summary>
        bool SetBypass(AllianceType alliance, StationType station, bool newValue);
        void SwitchVideo(VideoSwitchInfo videoSwitch);
        void ScoreChanged();

    }
}
