/*
 * Contract for driving audience video switching: a write-only current switch, a configuration
 * check and an awaitable display-opened call.
 */
using RALVIDOR.Base.Enums;
using System.Threading.Tasks;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IAudienceOBSService
    {
        VideoSwitchOptions CurrentVideoSwitch { set; }

        void CheckConfiguration();

        Task DisplayOpened(VideoSwitchOptions optionParam);
    }
}
