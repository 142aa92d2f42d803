/*
 * Shows modal dialogs owned by the application's main window for messages, warnings, errors,
 * confirmations and success notes. It also forwards a busy flag to the hub client as a progress
 * bar visibility. Each dialog method builds a fresh window, sets its title, text and buttons, and
 * blocks in ShowDialog until the window closes. Because of this, calls need the UI thread and an
 * existing main window. ShowError logs the exception before anything is shown. IsBusy reports the
 * last value passed to ShowBusy.
 */
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Infrastructure.Views;
using Prism.Regions;
using System;
using System.Windows;
using RALVIDOR.Contract;
using RALVIDOR.Infrastructure;
using System.Xml.Schema;
using System.Net.Http;
using System.Xml.Serialization;
using Microsoft.Extensions.Logging;
using MessageBox = RALVIDOR.Infrastructure.Views.MessageBox;

namespace RALVIDOR.Infrastructure.Services
{
    public class MessageBoxService : IMessageBoxService
    {
        private IRegionManager _regionManager;
        private IInfrastructureHubClient hubClient;
        private Microsoft.Extensions.Logging.ILogger logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBoxService" /> class.
        /// </summary>
        /// <param name="regionManager">The region manager.</param>
        /// <param name="hubClientParam">The hub client parameter.</param>
        public MessageBoxService(IRegionManager regionManager, IInfrastructureHubClient hubClientParam, Microsoft.Extensions.Logging.ILogger<MessageBoxService> loggerParam)
        {
            _regionManager = regionManager;
            hubClient = hubClientParam;
            logger = loggerParam;

            HubClientConnected();
        }

        private void HubClientClosed(Exception obj)
        {
        }

        /// <summary>
        /// Hubs the client connected.
        /// </summary>
        private void HubClientConnected()
        {
        }

        /// <summary>
        /// Shows the message.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="message">The message.</param>
        /// <param name="buttons">The buttons.</param>
        /// <returns></returns>
        public MessageBoxResult? ShowMessage(string title, string message, MessageBoxButton buttons)
        {
            MessageBox msgBox = new MessageBox { Title = title, Message = message, Owner = Application.Current.MainWindow, MessageBoxButton = buttons };
            // Blocks until the dialog closes, then returns whatever nullable result the MessageBox
            // view reports.
            return msgBox.ShowDialog();
        }

        public void ShowError(string message, Exception ex)
        {
            // Logging comes first, so the record exists before the modal dialog blocks this call.
            logger.LogError(ex, "Exception occurred");

            ErrorMessage err = new ErrorMessage { Title = "Error:", Message = message, Owner = Application.Current.MainWindow, MessageBoxButton = MessageBoxButton.OK, Exception = ex };

            // GetBaseException walks to the innermost exception, so the dialog shows the root
            // cause. For example, an InvalidOperationException wrapping an IOException reports the
            // type System.IO.IOException and the IOException's message.
            if (ex != null)
            {
                err.ErrorType = ex.GetBaseException().GetType().ToString();
                err.ErrorDescription = ex.GetBaseException().Message;
            }
            else
            {
                // Without an exception, the type line repeats the title "Error:" and the
                // description stays empty.
                err.ErrorType = err.Title;
                err.ErrorDescription = "";
            }

            err.ShowDialog();

        }

        /// <summary>
        /// Shows the busy.
        /// </summary>
        /// <param name="busy">if set to <c>true</c> [busy].</param>
        public void ShowBusy(bool busy)
        {
            isBusy = busy;
            // Any value other than true maps to Hidden, not Collapsed.
            Visibility showStatus = Visibility.Hidden;

            if (busy)
            {
                showStatus = Visibility.Visible;
            }

            // The visibility is passed on to the hub client rather than set on a view here, so
            // this service needs no reference to the progress bar itself.
            hubClient.ProgressBarStatusViewChanged(showStatus);
        }

        /// <summary>
        /// Shows the warning.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="buttons">The buttons.</param>
        /// <returns></returns>
        public MessageBoxResult? ShowWarning(string message, MessageBoxButton buttons)
        {
            MessageBox msgBox = new MessageBox { Title = "Warning", Message = message, Owner = Application.Current.MainWindow, MessageBoxButton = buttons };
            return msgBox.ShowDialog();
        }

        /// <summary>
        /// Shows the are you sure.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns></returns>
        public bool ShowAreYouSure(string message)
        {
            var confirmResult = false;
            MessageBox msgBox = new MessageBox { Owner = Application.Current.MainWindow, Message = message, Title = "Are You Sure?", MessageBoxButton = MessageBoxButton.YesNo };

            MessageBoxResult? result = msgBox.ShowDialog();

            // HasValue guards the null result, so only an explicit Yes yields true. No and null
            // both give false.
            if ((result.HasValue) && (result == MessageBoxResult.Yes))
            {
                confirmResult = true;
            }

            return confirmResult;
        }

        /// <summary>
        /// Written only by ShowBusy; starts as false.
        /// </summary>
        bool isBusy;
        /// <summary>
        /// Determines whether this instance is busy.
        /// </summary>
        /// <returns></returns>
        public bool IsBusy()
        {
            return isBusy;
        }

        public void ShowSuccess(string title, string message)
        {
            // The title gets a prefix, so "Saved" shows as "Success: Saved". The dialog result is
            // discarded, since only OK is offered.
            MessageBoxSuccess msgBox = new MessageBoxSuccess { Title = "Success: " + title, Message = message, Owner = Application.Current.MainWindow, MessageBoxButton = MessageBoxButton.OK };
            msgBox.ShowDialog();

        }
    }
}
