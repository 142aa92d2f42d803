/*
 * General-purpose modal prompt that shows a message and returns the button the user picked. The
 * constructor registers OnInitialized before InitializeComponent, and that handler attaches one
 * Click handler to the button panel. ShowDialog binds the view to itself and lets
 * SetButtonVisibility reveal the buttons for the requested MessageBoxButton and preset a result.
 * It then blocks and returns that result, which a click may have replaced.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace RALVIDOR.Infrastructure.Views
{
    /// <summary>
    /// Interaction logic for MessageBox.xaml
    /// </summary>
    public partial class MessageBox : ContentDialog
    {
        private MessageBoxButton _messageBoxButton;
        private MessageBoxResult _messageBoxResult;

        private string _message = string.Empty;

        public MessageBox()
        {
            this.Initialized += new EventHandler(OnInitialized);
            this.InitializeComponent();
        }

        /// <summary>
        /// This input is write-only and must be assigned before ShowDialog, because
        /// SetButtonVisibility reads it only then.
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

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public MessageBoxResult? ShowDialog()
        {
            // The XAML bindings, such as the one for Message, resolve against this view itself.
            this.DataContext = this;
            this.SetButtonVisibility();

            base.ShowDialog();

            return _messageBoxResult;
        }

        private void OnInitialized(object sender, EventArgs e)
        {
            // A single handler on the panel receives Click events bubbling up from every button
            // inside it.
            this.buttonsStackPanel.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnButtonClick));
        }

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            Button source = e.OriginalSource as Button;

            // Each case maps a button's XAML name to its result, so renaming a button in XAML
            // makes its clicks keep the preset result instead.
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

            // Every click sets DialogResult to true, even for Cancel or No, so the caller learns
            // the choice only from the returned value.
            this.DialogResult = true;
        }

        /// <summary>
        /// The preset result is what ShowDialog returns when no click sets one: OK gives OK,
        /// OKCancel and YesNoCancel give Cancel, and YesNo gives No.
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
                // Enter triggers OK and Escape triggers Cancel, and exiting without a click
                // returns the preset Cancel.
                case MessageBoxButton.OKCancel:
                    _messageBoxResult = MessageBoxResult.Cancel;
                    OKButton.Visibility = Visibility.Visible;
                    CancelButton.Visibility = Visibility.Visible;
                    this.SetIsDefault(OKButton);
                    this.SetIsCancel(CancelButton);
                    break;
                case MessageBoxButton.YesNo:
                    // This is the only case that turns IsCloseButtonEnabled off, because there is
                    // no Cancel button; No is both the Escape choice and the preset result.
                    this.IsCloseButtonEnabled = false;
                    _messageBoxResult = MessageBoxResult.No;
                    YesButton.Visibility = Visibility.Visible;
                    NoButton.Visibility = Visibility.Visible;
                    this.SetIsDefault(YesButton);
                    this.SetIsCancel(NoButton);
                    break;
                // Yes is the Enter default, and Cancel is both the Escape choice and the preset
                // result.
                case MessageBoxButton.YesNoCancel:
                    _messageBoxResult = MessageBoxResult.Cancel;
                    YesButton.Visibility = Visibility.Visible;
                    NoButton.Visibility = Visibility.Visible;
                    CancelButton.Visibility = Visibility.Visible;
                    this.SetIsDefault(YesButton);
                    this.SetIsCancel(CancelButton);
                    break;
            }
        }

        /// <summary>
        /// The method also moves keyboard focus onto the button, so Enter activates it as soon as
        /// the dialog opens.
        /// </summary>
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
