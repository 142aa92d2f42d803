/*
 * Prism bindable view model with only a parameterless constructor and no state of its own.
 */
using RALVIDOR.Base.Enums;
using Prism.Mvvm;

namespace RALVIDOR.Audience.Module.ViewModels
{
    internal class AltMatchScoreContainerViewModel : BindableBase
    {
        public AltMatchScoreContainerViewModel()
        {
        }
    }
}
