/*
 * Draws a horizontal timer bar that grows as a match runs and changes color and opacity to mark
 * warnings and the end of the match. A caller passes match state and times to
 * AudienceControllerEntryPoint. That method turns them into elapsed seconds and sends them through
 * SetTimerBar and UpdateProgressBar to CalculateTimerBarWidth. Warnings and the end of teleop go
 * through FlashBar, and ResetBar puts the bar back to green at its minimum width. The auto and
 * teleop lengths are kept in fields so the Loaded handler can reset the bar.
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
    // Interaction logic for RTSContainer.xaml
    public partial class RTSContainer : UserControl
    {
        /// <summary>
        /// These hold the last auto and teleop lengths received. Both start at zero, so a reset
        /// before any match data uses a total of 0 and gives the minimum width.
        /// </summary>
        private ushort _autoTime;
        private ushort _teleopTime;
               
        /// <summary>
        /// This one opacity animation is reused by the blinking modes, and each FlashBar call
        /// rewrites its settings before starting it.
        /// </summary>
        DoubleAnimation _flash = new DoubleAnimation();
        DoubleAnimation _flash2 = new DoubleAnimation();
        /// <summary>
        /// Pixels the bar adds at full time, on top of a fixed 12-pixel base.
        /// </summary>
        private ushort _timerBarMaxWidth;

        public RTSContainer()
        {
            InitializeComponent();
            _autoTime = 0;
            _teleopTime = 0;
            _timerBarMaxWidth = 250;
        }

        private void xaml_loaded(object sender, RoutedEventArgs e)
        {
            // Runs when the control loads. With the stored times still zero, the bar ends green at
            // the 12-pixel minimum.
            ResetBar(_autoTime, _teleopTime);
        }

        public void AudienceControllerEntryPoint(MatchStateType matchState, ushort matchTime, ushort autoTime, ushort teleopTime)
        {
            _autoTime = autoTime;
            _teleopTime = teleopTime;

            // Only WaitingForMatchReady together with a matchTime of 888 clears the bar. Other
            // waiting states leave it as it is.
            if (matchState == MatchStateType.WaitingForMatchReady && matchTime == 888)
            {
                // Clear the Progress Bar
                ResetBar(_autoTime, _teleopTime);
                return;
            }

            if (matchState == MatchStateType.MatchAuto)
            {
                // Elapsed time is autoTime minus matchTime, out of the whole match length. The
                // ushorts are promoted to int here, so a matchTime above autoTime gives a negative
                // value.
                SetTimerBar(0, autoTime + teleopTime, autoTime - matchTime);
                return;
            }
            if (matchState == MatchStateType.MatchTeleop)
            {
                // In teleop, elapsed time counts from the start of auto. With auto 15 and teleop
                // 135, a matchTime of 60 gives 150 - 60 = 90 out of 150.
                SetTimerBar(0, autoTime + teleopTime, (teleopTime + autoTime) - matchTime);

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
        /// Mode 0 stops the opacity animation, 1 shows solid yellow, 2 an endless yellow blink, and
        /// 3 a short red blink. Other values do nothing, and any exception is swallowed.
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
                        // Passing null removes any running opacity animation, so the yellow bar
                        // shows steadily at its base opacity.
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
                        // Fades from full to half opacity and back, one second each way, until
                        // another mode replaces it.
                        timerBar.BeginAnimation(UIElement.OpacityProperty, _flash);
                        break;

                    case 3:
                        // Blink(red)
                        gradientBrush1.GradientStops.Clear();
                        gradientBrush1.GradientStops.Add(new GradientStop(Colors.Red, 0.0));

                        _flash.From = 1.0;
                        _flash.To = 0.5;
                        _flash.AutoReverse = true;
                        // Four iterations of a half-second fade with reverse give about four
                        // seconds of red blinking, after which the animation stops.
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

                // This follows the zeroed Width. An elapsed value of 0 always yields the 12-pixel
                // minimum, whatever the total.
                UpdateProgressBar(0, autoTime + teleopTime, 0);
                gradientBrush1.GradientStops.Clear();
                gradientBrush1.GradientStops.Add(new GradientStop(Colors.Green, 0.0));
            }
            catch (Exception) { }
        }
		private int CalculateTimerBarWidth(int min, int max, int currentTime)
		{
			int temp = 12;

			// Computes 250 / max * currentTime + 12 in decimal, rounded to the nearest integer
			// with ties to even. For example, max 150 and currentTime 75 give about 137, and full
			// time gives 262. If max is zero or less, the width stays 12.
			if (max > 0) temp = Convert.ToInt32((Convert.ToDecimal(_timerBarMaxWidth) / Convert.ToDecimal(max)  * Convert.ToDecimal(currentTime) + 12));
			return temp;
		}
		private void UpdateProgressBar(int min, int max, int currentValue)
		{
			try
			{
				int width = CalculateTimerBarWidth(min, max, currentValue);

				// A negative width, which comes from a negative enough elapsed time, leaves the
				// bar unchanged because WPF rejects a negative Width.
				if (width < 0) return;

				timerBar.Width = width;
			}
			catch (Exception) { }
		}
		#endregion
	}
}
