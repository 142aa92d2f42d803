/*
 * Bindable view model with a parameterless constructor and no members, state or controller link of
 * its own.
 */
using RALVIDOR.Base;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Contract.Extensions;
using RALVIDOR.Contract.Interfaces;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Prism.Mvvm;
using System.Timers;

namespace RALVIDOR.Audience.Module.ViewModels
{
    internal class AudienceConfig_ShortcutsViewModel : BindableBase
    {
        public AudienceConfig_ShortcutsViewModel()
        {
        }
    }
}
