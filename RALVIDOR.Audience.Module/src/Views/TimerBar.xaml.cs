/*
 * Drives the audience display's horizontal match timer bar, its end-of-auto marker, the match
 * label beside it and the scrolling event name. AudienceControllerEntryPoint is the per-update
 * entry: it stores the auto and teleop durations, then either resets everything or turns the match
 * time into elapsed seconds for SetTimerBar. Every position comes from CalculateTimerBarWidth,
 * which scales elapsed seconds against the total match length and the width chosen by
 * beWideScreen, so beWideScreen must run before widths mean anything. FlashBar and ResetBar change
 * the bar's opacity animation and gradient colours, and ResetBar restores the green idle look.
 */
using RALVIDOR.Audience.Module.GameSpecific;
using RALVIDOR.Base.Enums;
using RALVIDOR.GameSpecific.S2022;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace RALVIDOR.Audience.Module.Views
{
    /// <summary>
    /// Interaction logic for TimerBar.xaml
    /// </summary>
    public partial class TimerBar : UserControl
    {

        #region private data

        /// <summary>
        /// Pixel width the whole match is mapped onto; it stays 0 until beWideScreen runs, and
        /// until then every computed bar width is 12.
        /// </summary>
        int _screenWidth;
        int _scrollingTime;
        /// <summary>
        /// Modes 1 to 3 of FlashBar reconfigure this one animation each time before starting it.
        /// </summary>
        DoubleAnimation _flash = new DoubleAnimation();
        DoubleAnimation _flash2 = new DoubleAnimation();
        /// <summary>
        /// True while the marquee could not be laid out yet, so that the next match update retries
        /// it.
        /// </summary>
        bool _shouldResetMarquee;
        ushort _autoTime;
        ushort _teleopTime;
        #endregion

        #region constructors

        public TimerBar()
        {
            InitializeComponent();

            // Seconds the event name takes to scroll once across its border.
            _scrollingTime = 20;
            _autoTime = 0;
            _teleopTime = 0;
        }

        #endregion

        //
        // Event handling functions
        //

        private void xaml_loaded(object sender, RoutedEventArgs e)
        {
            // ResetBar uses the stored durations, which are still 0 if no match update has
            // arrived, giving a 12-pixel bar.
            _shouldResetMarquee = ScrollMarquee();

            ResetBar(_autoTime, _teleopTime);
        }


        /// <summary>
        /// matchTime is treated as a countdown within the current period: elapsed time is rebuilt
        /// as autoTime minus matchTime in auto, and as autoTime plus teleopTime minus matchTime in
        /// teleop.
        /// </summary>
        public void AudienceControllerEntryPoint(Common.Base.Enums.MatchStateType matchState, ushort matchTime, ushort autoTime, ushort teleopTime)
        {
            _autoTime = autoTime;
            _teleopTime = teleopTime;

            // This branch resets the marquee and the bar only for WaitingForMatchStart with matchTime 888. Any
            // other WaitingForMatchStart time reaches neither bar update below.
            if (matchState == Common.Base.Enums.MatchStateType.WaitingForMatchStart && matchTime == 888)
            {
                _shouldResetMarquee = ScrollMarquee();
                ResetBar(_autoTime, _teleopTime);
            }
            else
            {
                // A marquee that failed earlier because the layout had no width is retried here,
                // after the bar reset, on the first update that finds the layout present.
                if (_shouldResetMarquee)
                {
                    ResetBar(autoTime, teleopTime);
                    _shouldResetMarquee = ScrollMarquee();
                }

                if (matchState == Common.Base.Enums.MatchStateType.MatchAuto)
                {
                    // Example: autoTime 15, teleopTime 135 and matchTime 10 give SetTimerBar(0,
                    // 150, 5), which on a 1920 screen is 1920 / 150 * 5 + 12 = 76 pixels.
                    SetTimerBar(0, autoTime + teleopTime, (autoTime - matchTime));
                }
                else if (matchState == Common.Base.Enums.MatchStateType.MatchTeleop)
                {
                    // With the same durations and matchTime 100 in teleop, elapsed time is 135 +
                    // 15 - 100 = 50, a width of 652 pixels on a 1920 screen.
                    SetTimerBar(0, autoTime + teleopTime, (teleopTime + autoTime - matchTime));

                    // Reaching zero in teleop starts the red end-of-match flash, which stops on
                    // its own after four cycles.
                    if (matchTime == 0)
                    {
                        FlashBar(3);
                    }
                }
            }
        }

        /// <summary>
        /// Switches to the yellow gradient and the 333 ms flashing of FlashBar mode 2.
        /// </summary>
        public void MatchTimer1Warning()
        {
            FlashBar(2);
        }

        //
        // Public Methods
        //

        /// <summary>
        /// Set wide screen mode
        /// </summary>
        public void beWideScreen(ScreenDisplays screenDisplayParam)
        {
            // This only sets the width used by later calculations; nothing is redrawn until the
            // next bar update.
            switch (screenDisplayParam)
            {
                case ScreenDisplays.SevenTwenty:
                    {
                        _screenWidth = 1280;
                        break;
                    }
                case ScreenDisplays.TenEighty:
                    {
                        _screenWidth = 1920;
                        break;
                    }
                // Any unknown display falls back to the 1280 width.
                default:
                    {
                        _screenWidth = 1280;
                        break;
                    }
            }
        }
        /// <summary>
        /// Update the timer bar, using number of seconds since match state is Ready
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="time"></param>
        public void SetTimerBar(int min, int max, int time)
        {
            // time is elapsed seconds; a max of 0 or less yields the fixed 12-pixel width.
            UpdateProgressBar(min, max, time);
        }

        /// <summary>
        /// Set flashing mode
        /// </summary>
        /// <param name="mode">0=none, 1=slow-flash, 2=warning, 3=end-of-match</param>
        public void FlashBar(int mode)
        {
            // Modes other than 0 to 3 match no case and change nothing; any exception is caught
            // and discarded, so callers never see a failure.
            try
            {
                switch (mode)
                {
                    case 0: // none - turn off animation
                        {
                            timerBar.BeginAnimation(Rectangle.OpacityProperty, null); //turn off animation
                            break;
                        }
                    case 1: // slow flash
                        {
                            // The slow flash changes only opacity and keeps whatever gradient is
                            // currently set.
                            _flash.From = 1.0;
                            _flash.To = 0.5;
                            _flash.RepeatBehavior = RepeatBehavior.Forever;
                            _flash.AutoReverse = true;
                            _flash.Duration = new Duration(new TimeSpan(0, 0, 0, 0, 500));
                            timerBar.BeginAnimation(Rectangle.OpacityProperty, _flash);
                            break;
                        }
                    case 2: // warning - quick flashing
                        {
                            // The gradient stops are replaced rather than added to, so the bar
                            // stays yellow until ResetBar or mode 3 replaces them again.
                            gradientBrush1.GradientStops.Clear();
                            gradientBrush1.GradientStops.Add(new GradientStop(Colors.LightYellow, 0.0));
                            gradientBrush1.GradientStops.Add(new GradientStop(Colors.Beige, 0.101));
                            gradientBrush1.GradientStops.Add(new GradientStop(Colors.Yellow, 0.183));
                            gradientBrush1.GradientStops.Add(new GradientStop(Colors.Gold, 0.986));

                            _flash.From = 1.0;
                            _flash.To = 0.5;
                            _flash.RepeatBehavior = RepeatBehavior.Forever;
                            _flash.AutoReverse = true;
                            _flash.Duration = new Duration(new TimeSpan(0, 0, 0, 0, 333));
                            timerBar.BeginAnimation(Rectangle.OpacityProperty, _flash);
                            break;
                        }
                    case 3: // overtime - extreme flashing
                        {
                            gradientBrush1.GradientStops.Clear();
                            gradientBrush1.GradientStops.Add(new GradientStop(Colors.Pink, 0.0));
                            gradientBrush1.GradientStops.Add(new GradientStop(Colors.HotPink, 0.101));
                            gradientBrush1.GradientStops.Add(new GradientStop(Colors.Red, 0.183));
                            gradientBrush1.GradientStops.Add(new GradientStop(Colors.DarkRed, 0.986));

                            _flash.From = 1.0;
                            _flash.To = 0.5;
                            // A count of 4 with AutoReverse runs four fade-out-and-back cycles of
                            // one second each, and then stops.
                            _flash.RepeatBehavior = new RepeatBehavior(4.0);
                            _flash.AutoReverse = true;
                            _flash.Duration = new Duration(new TimeSpan(0, 0, 0, 0, 500));
                            timerBar.BeginAnimation(Rectangle.OpacityProperty, _flash);
                            break;
                        }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reset (and stop) the timer, leave in black and ready state
        /// </summary>
        public void ResetBar(ushort autoTime, ushort teleopTime)
        {
            try
            {
                // This 0 is overwritten at once by UpdateProgressBar, which sets the 12-pixel
                // minimum for zero elapsed seconds.
                timerBar.Width = 0;
                FlashBar(0);
                UpdateProgressBar(0, autoTime + teleopTime, 0);

                // The end-of-auto marker sits at autoTime's share of the width, e.g. 1920 / 150 *
                // 15 = 192 pixels for 15 of 150 seconds; the match label goes 10 pixels past that
                // point.
                UpdateAutoEndBar(0, autoTime + teleopTime, autoTime);

                UpdateMatchDescriptionPosition(0, autoTime + teleopTime, autoTime);

                gradientBrush1.GradientStops.Clear();
                // Restores the green idle gradient, undoing the yellow or red colours set by
                // FlashBar modes 2 and 3.
                gradientBrush1.GradientStops.Add(new GradientStop(Color.FromArgb(255, 59, 170, 90), 0.0));
                gradientBrush1.GradientStops.Add(new GradientStop(Color.FromArgb(255, 124, 194, 143), 0.101));
                gradientBrush1.GradientStops.Add(new GradientStop(Color.FromArgb(255, 41, 162, 74), 0.183));
                gradientBrush1.GradientStops.Add(new GradientStop(Color.FromArgb(255, 112, 206, 138), 0.986));
            }
            catch (Exception)
            {
            }
        }

        #region Private Methods

        /// <summary>
        /// Maps elapsed seconds to pixels as screen width divided by match length, times
        /// currentTime, plus a 12-pixel base; the math is done in decimal, and Convert.ToInt32
        /// rounds halves to the even integer.
        /// </summary>
        private int CalculateTimerBarWidth(int min, int max, int currentTime)
        {
            int timerBarWidth = 12;

            // With max 0, as before any durations arrive, the division is skipped and the base 12
            // is returned.
            if (max > 0)
            {
                // A negative currentTime is not clamped: auto with matchTime 20 and autoTime 15,
                // on a 1920 screen over 150 seconds, gives -64 + 12 = -52.
                timerBarWidth = Convert.ToInt32((Convert.ToDecimal(_screenWidth) / Convert.ToDecimal(max)) * Convert.ToDecimal(currentTime) + 12);
            }

            return timerBarWidth;
        }
        /// <summary>
        /// If the Event Name is wider than borderForEvent, it will scroll within the border;
        /// otherwise it is centered in the border.
        /// </summary>
        /// <returns>scrolling is started, should be reset?</returns>
        private bool ScrollMarquee()
        {
            // Returning true makes callers keep _shouldResetMarquee set and retry on the next
            // match update.
            if (borderForEvent.ActualWidth == 0) //xaml hasn't been loaded so we can't start
            {
                return true;
            }

            if (borderForEvent.ActualWidth < lblEvent.ActualWidth)
            {
                // The top margin is half the spare height, which centres the label vertically
                // while it scrolls.
                double h = borderForEvent.ActualHeight - lblEvent.ActualHeight;
                lblEvent.Margin = new Thickness(-5, h / 2, 0, 0);

                DoubleAnimation MarqueeAnimation = new DoubleAnimation();
                // Canvas.Right runs from the label's negative width up to the border width, so the
                // text starts fully past one edge and ends fully past the other before repeating.
                MarqueeAnimation.From = -lblEvent.ActualWidth;
                MarqueeAnimation.To = borderForEvent.ActualWidth; //scroll within our border
                MarqueeAnimation.RepeatBehavior = RepeatBehavior.Forever;
                MarqueeAnimation.Duration = new Duration(TimeSpan.FromSeconds(_scrollingTime));
                lblEvent.BeginAnimation(Canvas.RightProperty, MarqueeAnimation);
            }
            else
            {
                // Passing null removes any running scroll, so a name that now fits stops moving.
                lblEvent.BeginAnimation(Canvas.RightProperty, null);
                
                //center to balance out the changes I made the the margins of the timer bar for the 1% border

                lblEvent.Margin = new Thickness((borderForEvent.ActualWidth - lblEvent.ActualWidth) / 2 - 5, 5, 0, 0);
            }


            // false tells callers the marquee is in place and needs no retry.
            return false;
        }
        /// <summary>
        /// Update the timer bar, receives AudienceController field values and sends to the timer bar, timer bar resizes itself
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="currentValue"></param>
        private void UpdateProgressBar(int min, int max, int currentValue)
        {
            try
            {
                int timerbarwidth = CalculateTimerBarWidth(min, max, currentValue);

                // A negative width, such as the -52 case, is skipped and the bar keeps its
                // previous width, since WPF rejects a negative Width.
                if (timerbarwidth < 0)
                {
                    return;
                }

                timerBar.Width = timerbarwidth;
            }
            catch (Exception)
            {
            }

        }

        private void UpdateAutoEndBar(int min, int max, int currentValue)
        {
            try
            {
                // Subtracting the 12-pixel base gives the raw scaled position of the end of auto.
                double timerbarwidth = CalculateTimerBarWidth(min, max, currentValue) - 12;

                autoEndBar.Margin = new Thickness(Convert.ToDouble(timerbarwidth), 0, 0, 0);
            }
            catch (Exception)
            {
            }
        }

        private void UpdateMatchDescriptionPosition(int min, int max, int currentValue)
        {
            try
            {
                double timerbarwidth = CalculateTimerBarWidth(min, max, currentValue) - 12;

                // The 10 extra pixels keep the match label just right of the end-of-auto marker.
                lblMatch.Margin = new Thickness(Convert.ToDouble(timerbarwidth) + 10, 0, 0, 0);
            }
            catch (Exception)
            {
            }
        }
        #endregion

    }

}
