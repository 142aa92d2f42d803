/*
 * Controller contract for video switching that takes an int or a VideoSwitchInfo, with a settable
 * view.
 */
using RALVIDOR.Match.Module.Views;
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Controllers
{
    public interface IVideoSwitcherController : IController
    {
        void SwitchVideo(int videoSwitch);
        void SwitchVideo(VideoSwitchInfo videoSwitch);
        IVideoSwitcherView VideoSwitchView
        {
            get;
            set;
        }
    }
}
