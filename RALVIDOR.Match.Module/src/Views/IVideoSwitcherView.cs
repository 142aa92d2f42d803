/*
 * Video switcher view contract holding a settable IVideoSwitcherController.
 */
using RALVIDOR.Match.Module.Controllers;

namespace RALVIDOR.Match.Module.Views
{
    public interface IVideoSwitcherView
    {
        IVideoSwitcherController Controller
        {
            get;
            set;
        }
    }
}
