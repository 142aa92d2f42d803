/*
 * Modal message dialog, declared as MessageBoxSuccess, that shows a message with a
 * MessageBox-style button set and reports which button closed it. ShowDialog makes the dialog its
 * own DataContext, shows the buttons for the chosen MessageBoxButton and returns the recorded
 * result once the modal loop ends. A click on any button in the panel records that button's
 * MessageBoxResult and closes the dialog with DialogResult true.
 */
using System;
using System.Media;
using System.Windows;
using System.Windows.Controls;

namespace RALVIDOR.Infrastructure.Views
{
    /// <summary>
    /// Interaction logic for MessageBoxSuccess.xaml
    /// </summary>
    public partial class MessageBoxSuccess : ContentDialog
    {
        MessageBoxButton _messageBoxButton;
        MessageBoxResult _messageBoxResult;

        string _message = string.Empty;

        public MessageBoxSuccess()
        {
            Initialized += OnInitialized;
            InitializeComponent();
        }

        public MessageBoxButton MessageBoxButton
        {
            set { _messageBoxButton = value; }
        }

        public MessageBoxResult MessageBoxResult
        {
            get { return _messageBoxResult; }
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

            // If the dialog closes without a button click, for example through the Close command,
            // the value preset by SetButtonVisibility is returned.
            return _messageBoxResult;
        }

        void OnInitialized(object sender, EventArgs e)
        {
            // Click events from every button in the panel bubble up to this one handler.
            buttonsStackPanel.AddHandler(Button.ClickEvent, new RoutedEventHandler(OnButtonClick));
        }

        void OnButtonClick(object sender, RoutedEventArgs e)
        {
            Button btn = e.OriginalSource as Button;

            switch (btn.Name)
            {
                case "OKButton": _messageBoxResult = MessageBoxResult.OK; break;
                case "YesButton": _messageBoxResult = MessageBoxResult.Yes; break;
                case "NoButton": _messageBoxResult = MessageBoxResult.No; break;
                case "CancelButton": _messageBoxResult = MessageBoxResult.Cancel; break;
            }
            DialogResult = true;
        }

        private void SetButtonVisibility()
        {
            // Each case presets the result to the non-committing answer, shows its buttons, and
            // marks one as default (Enter, with focus) and one as cancel (Escape); for example,
            // OKCancel closed without a click returns Cancel, and an unset MessageBoxButton means
            // OK.
            switch (_messageBoxButton)
            {
                case MessageBoxButton.OK:
                    _messageBoxResult = MessageBoxResult.OK;
                    OKButton.Visibility = Visibility.Visible;
                    SetIsDefault(OKButton);
                    SetIsCancel(OKButton);
                    break;

                case MessageBoxButton.OKCancel:
                    _messageBoxResult = MessageBoxResult.Cancel;
                    OKButton.Visibility = Visibility.Visible;
                    CancelButton.Visibility = Visibility.Visible;
                    SetIsDefault(OKButton);
                    SetIsCancel(CancelButton);
                    break;

                case MessageBoxButton.YesNo:
                    // YesNo is the only layout that sets IsCloseButtonEnabled, and it sets it to
                    // false, the value the base constructor already assigns.
                    IsCloseButtonEnabled = false;
                    _messageBoxResult = MessageBoxResult.No;
                    YesButton.Visibility = Visibility.Visible;
                    NoButton.Visibility = Visibility.Visible;
                    SetIsDefault(YesButton);
                    SetIsCancel(NoButton);
                    break;

                case MessageBoxButton.YesNoCancel:
                    _messageBoxResult = MessageBoxResult.Cancel;
                    YesButton.Visibility = Visibility.Visible;
                    NoButton.Visibility = Visibility.Visible;
                    CancelButton.Visibility = Visibility.Visible;
                    SetIsDefault(YesButton);
                    SetIsCancel(CancelButton);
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
