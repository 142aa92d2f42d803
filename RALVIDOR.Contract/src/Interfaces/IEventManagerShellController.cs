/*
 * Contract for the event manager shell. Its get-only ICommand properties open the wizard, reports,
 * match play, match test, match review, field test, settings and about views, plus an update
 * check, and each is ready for WPF command binding.
 */
using System.Windows.Input;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IEventManagerShellController : IController
    {
        ICommand OpenWizard { get; }
        ICommand OpenReportMenu { get; }
        ICommand OpenMatchPlay { get; }
        ICommand OpenMatchTest { get; }
        ICommand OpenMatchReview { get; }

        ICommand OpenFieldTest { get; }

        ICommand OpenSettings { get; }
        ICommand OpenAbout { get; }

        ICommand CheckForUpdatesCommand { get; }
    }
}
