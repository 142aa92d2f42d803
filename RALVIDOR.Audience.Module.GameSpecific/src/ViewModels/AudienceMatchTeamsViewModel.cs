/*
 * Declares a Prism BindableBase view model with no properties, fields or logic; its only
 * constructor takes no arguments and performs no work.
 */
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using System.Windows.Controls;
using RALVIDOR.DataService.GameSpecific;
using System.Collections.Concurrent;
using Prism.Mvvm;

namespace RALVIDOR.Audience.Module.GameSpecific.ViewModels
{
    public class AudienceMatchTeamsViewModel : BindableBase
    {
        public AudienceMatchTeamsViewModel()
        {
        }
    }
}
