/*
 * Code-behind for a stream view that, once loaded, either scrolls its event label in an endless
 * marquee when the label is wider than its border, or centers the label when it fits. The decision
 * is made once, when the control loads.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.Logging;

namespace RALVIDOR.Audience.Module.GameSpecific.Views
{
    /// <summary>
    /// Interaction logic for RTSWebStream.xaml
    /// </summary>
    public partial class RTSWebStream : UserControl
    {
        private int _scrollingTime;
        private bool _shouldResetMarquee;

        public RTSWebStream()
        {
            InitializeComponent();
            // Length in seconds of one marquee cycle.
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
                // A zero width means layout has not sized the border yet; true is returned and no
                // label position is set.
                return true;
            }

            if (borderForEvent.ActualWidth < lblEvent.ActualWidth)
            {
                // Half the spare height becomes the top margin: border 40 and label 30 give 5.
                var difference = borderForEvent.ActualHeight - lblEvent.ActualHeight;
                lblEvent.Margin = new Thickness(-5, difference / 2, 0, 0);

                var animation = new System.Windows.Media.Animation.DoubleAnimation();
                // The animation starts with the label fully past the right side and ends at
                // Canvas.Right equal to the border width, then repeats.
                animation.From = -lblEvent.ActualWidth;
                animation.To = borderForEvent.ActualWidth;
                animation.RepeatBehavior = System.Windows.Media.Animation.RepeatBehavior.Forever;
                animation.Duration = new System.Windows.Duration(System.TimeSpan.FromSeconds(_scrollingTime));
                lblEvent.BeginAnimation(System.Windows.Controls.Canvas.RightProperty, animation);
            }
            else
            {
                // Clears any marquee left on Canvas.Right before the label is placed statically.
                lblEvent.BeginAnimation(System.Windows.Controls.Canvas.RightProperty, null);
                // Border 300 and label 200 give (300 - 200) / 2 - 5 = 45 as the left margin.
                lblEvent.Margin = new Thickness((borderForEvent.ActualWidth - lblEvent.ActualWidth) / 2 - 5, 5, 0, 0);
            }

            return false;
        }
    }
}
