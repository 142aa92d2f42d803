/*
 * Lets the operator set or clear the settings service's BackgroundVideoMessage, with Message bound
 * to the text entry and two always-enabled commands applying it.
 */
using RALVIDOR.Common.Contract;
using RALVIDOR.Contract.Interfaces;
using Prism.Commands;
using Prism.Mvvm;
using System.Windows.Input;

namespace RALVIDOR.Match.Module.ViewModels
{
    public class MessageViewModel : BindableBase
    {
        private string message;
        private IMessageBoxService messageBox;
        private ISettingsDataService systemService;

        /// <summary>
        /// The notifying settings service is stored as the plain settings interface, so only that
        /// interface's members are used here.
        /// </summary>
        public MessageViewModel(ISettingsWithNotifyDataService systemServiceParam, IMessageBoxService messageBoxParam)
        {
            this.messageBox = messageBoxParam;
            this.systemService = systemServiceParam;

            this.SendMessage = new DelegateCommand(onSendMessage, canSendMessage);
            this.ClearMessage = new DelegateCommand(onClearMessage, canClearMessage);
        }

        #region Commands

        public ICommand SendMessage { get; private set; }
        public ICommand ClearMessage { get; private set; }

        #endregion 
        public string Message { get => message; set { SetProperty(ref message, value); } }

        public void onSendMessage()
        {
            // Message is sent as it stands, so a null or empty entry reaches the service
            // unchanged.
            systemService.BackgroundVideoMessage = this.Message;
        }
        public void onClearMessage()
        {
            // Clearing writes an empty string and leaves the Message text in the entry untouched.
            systemService.BackgroundVideoMessage = "";
        }

        private bool canSendMessage()
        {
            return true;
        }
        private bool canClearMessage()
        {
            return true;
        }
    }

}
