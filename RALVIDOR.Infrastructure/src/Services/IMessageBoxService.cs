/*
 * Contract for modal user prompts: titled or warning messages return a nullable button result,
 * errors pair text with an exception, and a busy state can be set and queried.
 */
using System;
using System.Windows;

namespace RALVIDOR.Infrastructure.Services
{
    /// <summary>
    /// Custom interface for displaying a message box
    /// </summary>
    public interface IMessageBoxService
    {
        MessageBoxResult? ShowMessage(string title, string message, MessageBoxButton buttons);

        MessageBoxResult? ShowWarning(string message, MessageBoxButton buttons);

        void ShowError(string message, Exception ex);

        void ShowBusy(bool busy);

        bool IsBusy();

        bool ShowAreYouSure(string message);
    }
}
