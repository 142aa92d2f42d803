/*
 * Modal error dialog that shows a message, an optional exception and an error code, type and
 * description, and reports which button closed it. The constructor hooks Initialized, and
 * OnInitialized then attaches one routed Click handler to the button panel. ShowDialog binds the
 * view to itself, lets SetButtonVisibility show buttons and preset a result, and blocks. It then
 * returns the stored result, which a click may have replaced before setting DialogResult.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace RALVIDOR.Infrastructure.Views
{
    /// <summary>
    /// Interaction logic for ErrorMessageView.xaml
    /// </summary>
    public partial class ErrorMessageView : ContentDialog
    {
        private MessageBoxButton _messageBoxButton;
        private MessageBoxResult _messageBoxResult;

        private string _message = string.Empty;
        private Exception _exception;

        /// <summary>
        /// These defaults remain when a caller never assigns ErrorCode, ErrorType or
        /// ErrorDescription.
        /// </summary>
        private int _errorCode = 9999;
        private string _errorType = "Unknown";
        private string _errorDescription = "This is an unknown error";

        public ErrorMessageView()
        {
            // The handler is subscribed before InitializeComponent, so it is already attached
            // whenever Initialized is raised.
            this.Initialized += new EventHandler(OnInitialized);
            this.InitializeComponent();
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

        /// <summary>
        /// This property is write-only, and SetButtonVisibility reads it only inside ShowDialog, so
        /// it must be assigned before ShowDialog is called.
        /// </summary>
        public MessageBoxButton MessageBoxButton
        {
            set
            {
                _messageBoxButton = value;
            }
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

        /// <summary>
        /// This method hides the base ShowDialog. Setting DataContext to this view lets the XAML
        /// bindings resolve against the view's own properties. The nullable return always carries a
        /// value.
        /// </summary>
        public MessageBoxResult? ShowDialog()
        {
            this.DataContext = this;
            this.SetButtonVisibility();

            // The base return value is ignored; _messageBoxResult is what the caller receives.
            base.ShowDialog();

            return _messageBoxResult;
        }

        private void OnInitialized(object sender, EventArgs e)
        {
            // One handler on the panel catches Click events that bubble up from any button inside
            // it, so individual buttons need no handlers of their own.
            this.buttonsStackPanel.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnButtonClick));
        }

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            // A button name outside the four cases leaves the preset result unchanged.
            Button source = e.OriginalSource as Button;

            switch (source.Name)
            {
                case "OKButton":
                    _messageBoxResult = MessageBoxResult.OK;
                    break;
                case "YesButton":
                    _messageBoxResult = MessageBoxResult.Yes;
                    break;
                case "NoButton":
                    _messageBoxResult = MessageBoxResult.No;
                    break;
                case "CancelButton":
                    _messageBoxResult = MessageBoxResult.Cancel;
                    break;
            }

            this.DialogResult = true;
        }

        /// <summary>
        /// Only OK is handled here: its one button is both IsDefault (Enter) and IsCancel (Escape),
        /// so either key yields OK. For any other value, the result stays MessageBoxResult.None and
        /// the buttons stay as declared in XAML.
        /// </summary>
        private void SetButtonVisibility()
        {
            switch (_messageBoxButton)
            {
                case MessageBoxButton.OK:
                    _messageBoxResult = MessageBoxResult.OK;
                    OKButton.Visibility = Visibility.Visible;
                    this.SetIsDefault(OKButton);
                    this.SetIsCancel(OKButton);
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
