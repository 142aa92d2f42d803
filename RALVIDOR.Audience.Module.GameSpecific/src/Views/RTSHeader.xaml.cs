/*
 * Code-behind for a header control that, once loaded, either scrolls the event label across its
 * border in an endless marquee when the label is too wide, or centers the label when it fits. The
 * choice is made once, in the Loaded handler.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.Logging;

namespace RALVIDOR.Audience.Module.GameSpecific.Views
{
    /// <summary>
    /// Interaction logic for RTSHeader.xaml
    /// </summary>
    public partial class RTSHeader : UserControl
    {
        private int _scrollingTime;
        private bool _shouldResetMarquee;

        public RTSHeader()
        {
            InitializeComponent();
            // Seconds for one full pass of the marquee.
            _scrollingTime = 20;
        }

        private void xaml_loaded(object sender, RoutedEventArgs e)
        {
            _shouldResetMarquee = ScrollMarquee();
        }

        private bool ScrollMarquee()
        {
            if (borderForEvent.ActualWidth == 0)
            {
                // The border has not been measured yet, so nothing is laid out and true is
                // returned.
                return true;
            }

            if (borderForEvent.ActualWidth < lblEvent.ActualWidth)
            {
                // Centers the label vertically: a border height of 40 and a label height of 30
                // give a top margin of 5.
                var difference = borderForEvent.ActualHeight - lblEvent.ActualHeight;
                lblEvent.Margin = new Thickness(-5, difference / 2, 0, 0);

                var animation = new System.Windows.Media.Animation.DoubleAnimation();
                // Canvas.Right grows from minus the label width to the border width, so the label
                // moves leftward across the border.
                animation.From = -lblEvent.ActualWidth;
                animation.To = borderForEvent.ActualWidth;
                animation.RepeatBehavior = System.Windows.Media.Animation.RepeatBehavior.Forever;
                animation.Duration = new System.Windows.Duration(System.TimeSpan.FromSeconds(_scrollingTime));
                lblEvent.BeginAnimation(System.Windows.Controls.Canvas.RightProperty, animation);
            }
            else
            {
                // Passing null removes any running marquee animation from Canvas.Right.
                lblEvent.BeginAnimation(System.Windows.Controls.Canvas.RightProperty, null);
                // Centers the label horizontally, shifted 5 left: a border of 300 and a label of
                // 200 give a left margin of 45.
                lblEvent.Margin = new Thickness((borderForEvent.ActualWidth - lblEvent.ActualWidth) / 2 - 5, 5, 0, 0);
            }

            return false;
        }
    }
}
