/*
 * Shows when data was last downloaded and lets the operator clear the currently active event. The
 * constructor builds two commands and seeds the last-download time from the controller. That
 * time's setter also refreshes the display string that the page shows. The download command only
 * shows a message saying no extra data is available to download. Clearing the event needs a
 * successful restricted prompt before the controller is asked to clear it, and afterwards the
 * clear command re-checks whether it stays enabled.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.EventWizard.Module.Interfaces;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Windows.Input;

namespace RALVIDOR.EventWizard.Module.ViewModels
{
    public class DataDownloadViewModel : BindableBase
    {
        private DateTime? timeOfLastAzureDownload;

        private IEventWizardController controller;
        private IEventWizardDataService service;
        private IMessageBoxService messageBox;
        private IPromptBoxService promptBox;
        private ILogger logger;

        private DelegateCommand clearActiveEventCommand;

        public ICommand DataDownloadCommand { get; private set; }

        public ICommand ClearActiveEventCommand => clearActiveEventCommand;

        /// <summary>
        /// Stays "None" until TimeOfLastAzureDownload receives a time that is present and not the
        /// default.
        /// </summary>
        private string timeOfLastAzureDownloadString = "None";

        public DataDownloadViewModel(IEventWizardController controllerParam, IEventWizardDataService serviceParam,
        IMessageBoxService messageBoxParam, IPromptBoxService promptBoxParam,
        ILogger<DataDownloadViewModel> loggerParam)
        {
            controller = controllerParam;
            service = serviceParam;
            messageBox = messageBoxParam;
            promptBox = promptBoxParam;
            logger = loggerParam;

            clearActiveEventCommand = new DelegateCommand(OnClearActiveEvent, CanClearActiveEvent);

            // Assigned through the property rather than the field, so the display string is
            // refreshed as well.
            TimeOfLastAzureDownload = controller.TimeOfLastDataDownloadAzure;

            // CanShowMessage always returns true, so the download button is always enabled.
            DataDownloadCommand = new DelegateCommand(onOffSeasonButtonPressed, CanShowMessage);
        }
        private void onOffSeasonButtonPressed()
        {
            messageBox.ShowMessage("Option Unavailable", "RALVIDOR Off-Season includes all registered SELVIBEX Teams upon installation, and no additional data is available to download.", System.Windows.MessageBoxButton.OK);
        }



        /// <summary>Determines whether this instance can show message.</summary>
        /// <returns>
        /// <c>true</c> if this instance can show message; otherwise, <c>false</c>.</returns>
        private bool CanShowMessage()
        {
            return true;
        }

        #region Clear Active Event

        public void OnClearActiveEvent()
        {
            // A failed or cancelled prompt skips both the clear and the success message, but the
            // button state is still re-evaluated afterwards.
            if (promptBox.Prompt(PromptBoxTypes.FTARestricted, true))
            {
                controller.OnClearCurentlyActiveEvent();
                // Notify the operator.
                messageBox.ShowSuccess("Event Cleared", "Currently Active Event Cleared!");
            }

            // Update the button state.
            clearActiveEventCommand.RaiseCanExecuteChanged();
        }

        private bool CanClearActiveEvent()
        {
            // Guid.Empty stands for no active event and disables the clear button.
            return controller.CurrentlyActiveRALVIDOREventId() != Guid.Empty;
        }

        #endregion

        public DateTime? TimeOfLastAzureDownload
        {
            get => timeOfLastAzureDownload;
            set
            {
                // The backing field always takes the new value, but the string changes only for a
                // non-null, non-default time, so null or DateTime.MinValue leaves the earlier text
                // showing.
                SetProperty(ref timeOfLastAzureDownload, value);

                // Ensure the value is acceptable; if so, update the string.
                if (value.HasValue == true)
                {
                    if (value == null || value != default(DateTime))
                    {
                        TimeOfLastAzureDownloadString = value.ToString();
                    }
                }
            }
        }
        public string TimeOfLastAzureDownloadString
        {
            get => timeOfLastAzureDownloadString;
            set
            {
                SetProperty(ref timeOfLastAzureDownloadString, value);
            }
        }

    }
}
