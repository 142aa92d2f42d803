/*
 * Modal error dialog built on ContentDialog that shows a message, error code, type and
 * description, and can copy the full exception chain to the clipboard. Callers set the properties
 * and then call ShowDialog, which makes the dialog its own DataContext for the XAML bindings,
 * prepares the buttons and returns the MessageBoxResult recorded by the button that was clicked.
 * Unless they are assigned, the error code, type and description keep their placeholder defaults.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace RALVIDOR.Infrastructure.Views
{
    /// <summary>
    /// Interaction logic for ErrorMessage.xaml
    /// </summary>
    public partial class ErrorMessage : ContentDialog
    {
        MessageBoxButton _messageBoxButton;
        MessageBoxResult _messageBoxResult;

        string _message = string.Empty;
        int _errorCode = 9999;
        string _errorType = "Unknown";
        string _errorDescription = "This is an unknown error";
        Exception _exception;

        public ErrorMessage()
        {
            // Subscribed before InitializeComponent, which loads the XAML and raises Initialized,
            // so the button handler gets attached during that load.
            Initialized += OnInitialized;
            InitializeComponent();
        }

        public int ErrorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        public string ErrorType
        {
            get { return _errorType; }
            set { _errorType = value; }
        }

        public string ErrorDescription
        {
            get { return _errorDescription; }
            set { _errorDescription = value; }
        }

        public MessageBoxButton MessageBoxButton
        {
            set { _messageBoxButton = value; }
        }

        public MessageBoxResult MessageBoxResult
        {
            get { return _messageBoxResult; }
        }

        public Exception Exception
        {
            get { return _exception; }
            set { _exception = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public Nullable<MessageBoxResult> ShowDialog()
        {
            DataContext = this;
            SetButtonVisibility();
            base.ShowDialog();

            // Returns the field rather than the window's DialogResult, so the value is the one
            // preset by SetButtonVisibility unless a button click changed it.
            return _messageBoxResult;
        }

        void OnInitialized(object sender, EventArgs e)
        {
            // One handler on the panel catches Click events bubbling up from any button inside it.
            buttonsStackPanel.AddHandler(Button.ClickEvent, new RoutedEventHandler(OnButtonClick));
        }

        void OnButtonClick(object sender, RoutedEventArgs e)
        {
            Button btn = e.OriginalSource as Button;
            bool dialogResult = true;

            switch (btn.Name)
            {
                case "OKButton": _messageBoxResult = MessageBoxResult.OK; break;
                case "YesButton": _messageBoxResult = MessageBoxResult.Yes; break;
                case "NoButton": _messageBoxResult = MessageBoxResult.No; break;
                case "CancelButton": _messageBoxResult = MessageBoxResult.Cancel; break;
                // Copy still assigns DialogResult, set to false, which closes the dialog while
                // MessageBoxResult keeps its earlier value.
                case "CopyButton": Clipboard.SetText(GetFullException(Exception));
                    dialogResult = false;
                    break;
            }
            DialogResult = dialogResult;
        }

        /// <summary>
        /// Recurses into inner exceptions; an outer exception A with inner exception B and no stack
        /// traces yields "Message: A", a blank line, "Inner Exception", then "Message: B".
        /// </summary>
        private string GetFullException(Exception ex)
        {
            //Retornar os detalhes do Exception para o Clipboard
            string message = "";

            message += "Message: " + ex.Message;

            if (!string.IsNullOrEmpty(ex.StackTrace))
            {
                message += "\nStack Trace: " + ex.StackTrace;
            }

            if (ex.InnerException != null)
            {
                //Adicionar o inner exception
                message += "\n\nInner Exception\n" + GetFullException(ex.InnerException);
            }

            return message;
        }

        private void SetButtonVisibility()
        {
            // Only the OK layout is handled, and an unset MessageBoxButton is OK (value 0), so
            // that is the default; any other value shows no button here and leaves the result at
            // None.
            switch (_messageBoxButton)
            {
                case MessageBoxButton.OK:
                    _messageBoxResult = MessageBoxResult.OK;
                    OKButton.Visibility = Visibility.Visible;
                    SetIsDefault(OKButton);
                    SetIsCancel(OKButton);
                    break;
            }
        }

        private void SetIsDefault(Button button)
        {
            button.IsDefault = true;
            button.Focus();
        }

        private void SetIsCancel(Button button)
        {
            button.IsCancel = true;
        }
    }
}
