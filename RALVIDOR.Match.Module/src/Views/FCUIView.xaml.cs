/*
 * A WPF control that shows one screen of an LCD-and-button panel and reports button presses.
 * Clicks on the six buttons go to the assigned controller as a ButtonPosition, and the controller
 * or another caller pushes display content back through RefreshFCUIData. Each refresh copies the
 * text and alignment of every LCD line into its text block. It then sets each button to enabled,
 * disabled or blinking, and blinking buttons share one opacity animation.
 */
using System.Windows.Controls;
using System.Windows;
using RALVIDOR.Match.Module.Controllers;
using RALVIDOR.Match.Module.Data;
using System.Windows.Media.Animation;
using RALVIDOR.Match.Module.Services;
using System;

namespace RALVIDOR.Match.Module.Views
{
    /// <summary>
    /// Interaction logic for FCUIView.xaml
    /// </summary>
    public partial class FCUIView : UserControl, IFCUIView
    {
        #region Private Member Variables

        /// <summary>
        /// Has no default value, so a controller must be assigned before any click handler runs, or
        /// the ButtonAction call throws a NullReferenceException.
        /// </summary>
        private IFCUIController _controller;
        /// <summary>
        /// One animation instance serves every blinking button, so all of them use the same timing
        /// settings.
        /// </summary>
        private DoubleAnimation _flash = new DoubleAnimation();

        #endregion

        #region Constructor

        public FCUIView()
        {
            InitializeComponent();

            _flash.From = 1.0;
            _flash.To = 0.0;
            _flash.AutoReverse = true;
            // Opacity fades from 1 to 0 in one second and AutoReverse brings it back, so one full
            // blink takes two seconds and repeats until removed.
            _flash.Duration = new Duration(TimeSpan.FromSeconds(1));
            _flash.RepeatBehavior = RepeatBehavior.Forever;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The property simply wraps the field, so it can be reassigned at any time and later
        /// clicks go to the new controller.
        /// </summary>
        public IFCUIController Controller
        {
            get { return _controller; }
            set { _controller = value; }
        }

        #endregion

        #region Event Handlers

        private void btnTopLeft_Click(object sender, RoutedEventArgs e)
        {
            // Each handler only names its button position, so the controller decides what a press
            // means.
            Controller.ButtonAction(ButtonPosition.TopLeft);
        }

        private void btnTopRight_Click(object sender, RoutedEventArgs e)
        {
            Controller.ButtonAction(ButtonPosition.TopRight);
        }

        private void btnMiddleLeft_Click(object sender, RoutedEventArgs e)
        {
            Controller.ButtonAction(ButtonPosition.MiddleLeft);
        }

        private void btnMiddleRight_Click(object sender, RoutedEventArgs e)
        {
            Controller.ButtonAction(ButtonPosition.MiddleRight);
        }

        private void btnBottomLeft_Click(object sender, RoutedEventArgs e)
        {
            Controller.ButtonAction(ButtonPosition.BottomLeft);
        }

        private void btnBottomRight_Click(object sender, RoutedEventArgs e)
        {
            Controller.ButtonAction(ButtonPosition.BottomRight);
        }

        #endregion

        #region IFCUIView Members

        /// <summary>
        /// Replaces the whole display from one FCUIScreen snapshot, and every LCD and button-state
        /// member of data must be set.
        /// </summary>
        public void RefreshFCUIData(FCUIScreen data)
        {
            //First Line of the LCD Displays:
            txtLCDTopLine1.Text = data.TopLCD.GetLine(LCDPosition.Line1).Text;
            txtLCDTopLine1.TextAlignment = GetAlignment(data.TopLCD.GetLine(LCDPosition.Line1).TextAlign);

            //Second Line of the LCD Displays:
            txtLCDTopLine2.Text = data.TopLCD.GetLine(LCDPosition.Line2).Text;
            txtLCDTopLine2.TextAlignment = GetAlignment(data.TopLCD.GetLine(LCDPosition.Line2).TextAlign);
            // The middle and bottom LCDs are read with the parameterless GetLine, while the top
            // LCD supplies two addressed lines.
            txtLCDMiddleLeftLine1.Text = data.MiddleLeftLCD.GetLine().Text;
            txtLCDMiddleLeftLine1.TextAlignment = GetAlignment(data.MiddleLeftLCD.GetLine().TextAlign);
            txtLCDMiddleRightLine1.Text = data.MiddleRightLCD.GetLine().Text;
            txtLCDMiddleRightLine1.TextAlignment = GetAlignment(data.MiddleRightLCD.GetLine().TextAlign);
            txtLCDBottomLeftLine1.Text = data.BottomLeftLCD.GetLine().Text;
            txtLCDBottomLeftLine1.TextAlignment = GetAlignment(data.BottomLeftLCD.GetLine().TextAlign);
            txtLCDBottomRightLine1.Text = data.BottomRightLCD.GetLine().Text;
            txtLCDBottomRightLine1.TextAlignment = GetAlignment(data.BottomRightLCD.GetLine().TextAlign);

            //Buttons
            SetButtonState(btnBottomLeft, data.BottomLeftButtonState);
            // Each button is refreshed on every call, so a state not repeated in the next snapshot
            // does not persist.
            SetButtonState(btnBottomRight, data.BottomRightButtonState);
            SetButtonState(btnMiddleLeft, data.MiddleLeftButtonState);
            SetButtonState(btnMiddleRight, data.MiddleRightButtonState);
            SetButtonState(btnTopLeft, data.TopLeftButtonState);
            SetButtonState(btnTopRight, data.TopRightButtonState);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A state outside On, Off and Blink matches no case and leaves the button exactly as it
        /// was.
        /// </summary>
        private void SetButtonState(Button button, ButtonState state)
        {
            switch (state)
            {
                case ButtonState.On:
                    // Passing null removes any running blink, so the opacity returns to its
                    // unanimated value before the button is enabled.
                    button.BeginAnimation(Button.OpacityProperty, null);
                    button.IsEnabled = true;
                    break;
                case ButtonState.Off:
                    button.BeginAnimation(Button.OpacityProperty, null);
                    button.IsEnabled = false;
                    break;
                case ButtonState.Blink:
                    // A blinking button stays enabled, so it can still be clicked while it
                    // flashes.
                    button.BeginAnimation(Button.OpacityProperty, _flash);
                    button.IsEnabled = true;
                    break;
            }           
        }

        private System.Windows.TextAlignment GetAlignment(Data.HorizontalAlignment allignment)
        {
            switch (allignment)
            {
                case Data.HorizontalAlignment.Center:
                    return TextAlignment.Center;
                case Data.HorizontalAlignment.Left:
                    return TextAlignment.Left;
                case Data.HorizontalAlignment.Right:
                    return TextAlignment.Right;
                // Any alignment value other than Left or Right falls back to centred text.
                default:
                    return TextAlignment.Center;
            }
        }

        #endregion
    }
}
