/*
 * Shows match progress as a bar whose width follows elapsed time and whose color and opacity
 * signal warnings and the match end. AudienceControllerEntryPoint takes the match state and times,
 * derives elapsed seconds, and passes them through SetTimerBar and UpdateProgressBar to
 * CalculateTimerBarWidth. FlashBar switches the bar's color and blinking. ResetBar stops any
 * animation and returns the bar to green at its smallest width. The auto and teleop lengths are
 * stored in fields so the Loaded handler has values for its reset.
 */
using RALVIDOR.Audience.Module.GameSpecific.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media; 
using RALVIDOR.Common.Base.Constants;
using RALVIDOR.Common.Base.Enums;
using GSEnums = RALVIDOR.GameSpecific.S2022.Enums;
using System.Windows.Media.Animation;


namespace RALVIDOR.Audience.Module.GameSpecific.Views
{ 
    // Interaction logic for RTSContainerFlipped.xaml
    public partial class RTSContainerFlipped : UserControl
    {
        /// <summary>
        /// These are the latest auto and teleop lengths from the entry point. They are zero until
        /// the first call, which makes an early reset compute with a total of 0.
        /// </summary>
        private ushort _autoTime;
        private ushort _teleopTime;
               
        /// <summary>
        /// Shared animation for the blinking modes. FlashBar sets From, To, repeat and duration on
        /// it each time before use.
        /// </summary>
        DoubleAnimation _flash = new DoubleAnimation();
        DoubleAnimation _flash2 = new DoubleAnimation();
        /// <summary>
        /// Extra pixels added at full time, on top of the constant 12 used in the width formula.
        /// </summary>
        private ushort _timerBarMaxWidth;

        public RTSContainerFlipped()
        {
            InitializeComponent();
            _autoTime = 0;
            _teleopTime = 0;
            _timerBarMaxWidth = 250;
        }

        private void xaml_loaded(object sender, RoutedEventArgs e)
        {
            // The handler for the control's Loaded event resets the bar with whatever lengths are
            // stored, zero if no match data has arrived yet.
            ResetBar(_autoTime, _teleopTime);
        }

        public void AudienceControllerEntryPoint(MatchStateType matchState, ushort matchTime, ushort autoTime, ushort teleopTime)
        {
            _autoTime = autoTime;
            _teleopTime = teleopTime;

            // The bar is cleared only when the state is WaitingForMatchReady and matchTime is
            // exactly 888. Every other case falls through to the checks below.
            if (matchState == MatchStateType.WaitingForMatchReady && matchTime == 888)
            {
                // Clear the Progress Bar
                ResetBar(_autoTime, _teleopTime);
                return;
            }

            if (matchState == MatchStateType.MatchAuto)
            {
                // During auto, the bar fills by autoTime minus matchTime out of auto plus teleop.
                // The int arithmetic allows a negative result when matchTime exceeds autoTime.
                SetTimerBar(0, autoTime + teleopTime, autoTime - matchTime);
                return;
            }
            if (matchState == MatchStateType.MatchTeleop)
            {
                // During teleop, elapsed time includes the whole auto period. With auto 15 and
                // teleop 135, a matchTime of 100 gives 150 - 100 = 50, a third of the bar.
                SetTimerBar(0, autoTime + teleopTime, (teleopTime + autoTime) - matchTime);

                // Once teleop reaches zero the bar is drawn full and then switched to the red
                // blink.
                if (matchTime == 0)
                {
                    //Score blinker
                    FlashBar(3);
                }
            }
        }

        #region Timer Events
        public void MatchTimer2Warning()
        {
            // 2 Minute Warning
            FlashBar(2);
        }
        public void MatchTimer1Warning()
        {
            // 1 Minute Warning
            FlashBar(1);
        }
        public void SetTimerBar(int min, int max, int time)
        {
            UpdateProgressBar(min, max, time);
        }
        #endregion
        #region Progress Bar
        /// <summary>
        /// Mode 0 removes the opacity animation, 1 shows steady yellow, 2 blinks yellow forever,
        /// and 3 blinks red briefly. Any other mode changes nothing, and exceptions are discarded.
        /// </summary>
        public void FlashBar(int mode)
        {
            try
            {
                switch (mode)
                {
                    // Off
                    case 0:
                        timerBar.BeginAnimation(UIElement.OpacityProperty, null);
                        break;
                    case 1:
                        // Solid(yellow)
                        gradientBrush1.GradientStops.Clear();
                        gradientBrush1.GradientStops.Add(new GradientStop(Colors.Yellow, 0.0));

                        _flash.From = 1.0;
                        _flash.To = 1.0;
                        _flash.RepeatBehavior = RepeatBehavior.Forever;
                        _flash.AutoReverse = true;
                        _flash.Duration = new Duration(new TimeSpan(0, 0, 0, 1, 0));
                        // A null animation clears any running opacity animation, so the bar stays
                        // steadily yellow.
                        timerBar.BeginAnimation(UIElement.OpacityProperty, null);
                        break;

                    case 2:
                        // Blink(yellow)
                        gradientBrush1.GradientStops.Clear();
                        gradientBrush1.GradientStops.Add(new GradientStop(Colors.Yellow, 0.0));

                        _flash.From = 1.0;
                        _flash.To = 0.5;
                        _flash.RepeatBehavior = RepeatBehavior.Forever;
                        _flash.AutoReverse = true;
                        _flash.Duration = new Duration(new TimeSpan(0, 0, 0, 1, 0));
                        // Opacity runs from 1 down to 0.5 and back, one second each way, repeating
                        // until another mode is chosen.
                        timerBar.BeginAnimation(UIElement.OpacityProperty, _flash);
                        break;

                    case 3:
                        // Blink(red)
                        gradientBrush1.GradientStops.Clear();
                        gradientBrush1.GradientStops.Add(new GradientStop(Colors.Red, 0.0));

                        _flash.From = 1.0;
                        _flash.To = 0.5;
                        _flash.AutoReverse = true;
                        // Four iterations, each a half-second fade and a half-second return, give
                        // about four seconds of red blinking before it ends.
                        _flash.RepeatBehavior = new RepeatBehavior(4);
                        _flash.Duration = new Duration(new TimeSpan(0, 0, 0, 0, (int)(1.0 / 2.0 * 1000)));
                        timerBar.BeginAnimation(UIElement.OpacityProperty, _flash);
                        break;
                }
            }
            catch (Exception) { }
        }
        public void ResetBar(ushort autoTime, ushort teleopTime)
        {
            try
            {
                timerBar.Width = 0;

                FlashBar(0);

                // After Width is zeroed, an elapsed value of 0 gives the 12-pixel base whatever
                // the total length.
                UpdateProgressBar(0, autoTime + teleopTime, 0);
                gradientBrush1.GradientStops.Clear();
                gradientBrush1.GradientStops.Add(new GradientStop(Colors.Green, 0.0));
            }
            catch (Exception) { }
        }
        private int CalculateTimerBarWidth(int min, int max, int currentTime)
        {
            int temp = 12;

            // Width is 250 divided by max, times currentTime, plus 12, computed in decimal and
            // rounded with ties to even. For example, max 150 and currentTime 30 give 62, and a
            // full 150 gives 262. A max of zero or less keeps the width at 12.
            if (max > 0) temp = Convert.ToInt32((Convert.ToDecimal(_timerBarMaxWidth) / Convert.ToDecimal(max) * Convert.ToDecimal(currentTime) + 12));
            return temp;
        }
        private void UpdateProgressBar(int min, int max, int currentValue)
        {
            try
            {
                int width = CalculateTimerBarWidth(min, max, currentValue);

                // A negative result, from a sufficiently negative elapsed time, is skipped so the
                // bar keeps its last width, since WPF does not accept a negative Width.
                if (width < 0) return;

                timerBar.Width = width;
            }
            catch (Exception) { }
        }
		#endregion
	}
}
