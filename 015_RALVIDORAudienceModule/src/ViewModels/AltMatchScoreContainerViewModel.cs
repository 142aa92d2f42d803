using RALVIDOR.Audience.Module.GameSpecific.S2022.Views;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Contract.Enums;
using RALVIDOR.Contract.Messages;
using Prism.Mvvm;

namespace RALVIDOR.Audience.Module.ViewModels
{
    /// <summary>
    /// Holds no state or behaviour of its own beyond BindableBase.
    /// </summary>
    internal class AltMatchScoreContainerViewModel : BindableBase
    {
        public AltMatchScoreContainerViewModel()
        {
        }
    }
}
