using System;
using System.Windows;

namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// UI dialog service, so view code asks through this interface rather than showing dialogs
    /// directly.
    /// </summary>
    public interface IMessageBoxService
    {
        /// <summary>
        /// Displays a message to the user and waits for their response.
        /// </summary>
        /// <param name="title">The title of the message box</param>
        /// <param name="message">The message to display to the user</param>
        /// <param name="buttons">The buttons to display in the message box</param>
        /// <returns>The user response to the message, or null</returns>
        MessageBoxResult? ShowMessage(string title, string message, MessageBoxButton buttons);

        /// <summary>
        /// Warns the user with the specified message.
        /// </summary>
        /// <param name="message">The warning message to display</param>
        /// <param name="buttons">The buttons to show</param>
        MessageBoxResult? ShowWarning(string message, MessageBoxButton buttons);

        /// <summary>
        /// Displays an exception message to the user.
        /// </summary>
        /// <param name="message">An overview message to display to the user</param>
        void ShowError(string message, Exception ex);

        /// <summary>
        /// Blocks and unblocks the UI for messages to the user
        /// </summary>
        void ShowBusy(bool busy);

        /// <summary>
        /// Returns true if the program is currently blocked for background work.
        /// 
        /// Used to determine if system events should be blocked from triggering
        /// </summary>
        /// <returns></returns>
        bool IsBusy();

        /// <summary>
        /// Prompts the user with a yes/no question.
        /// </summary>
        /// <param name="message">The message to display to the user</param>
        /// <returns>True if the user has responded yes.</returns>
        bool ShowAreYouSure(string message);

        /// <summary>
        /// Returns nothing, so the caller cannot learn how the user dismissed it.
        /// </summary>
        void ShowSuccess(string title, string message);
    }
}
