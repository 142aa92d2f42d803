/*
 * Lays out a label inside its border when the control loads. A label wider than the border scrolls
 * forever as a marquee, and a label that fits is centred and kept still. If the border has no
 * width yet, the control records that the marquee still needs setting up.
 */
namespace RALVIDOR.Audience.Module.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    /// <summary>
    /// AwardAssignmentWeb.xaml 的交互逻辑
    /// </summary>
    public partial class AwardAssignmentWeb : UserControl
    {
        /// <summary>
        /// Seconds for one full pass of the marquee.
        /// </summary>
        private int _scrollingTime;
        private bool _shouldResetMarquee;

        public AwardAssignmentWeb()
        {
            InitializeComponent();
            _scrollingTime = 20;
        }

        private void xaml_loaded(object sender, RoutedEventArgs e)
        {
            _shouldResetMarquee = this.ScrollMarquee();
        }
        private bool ScrollMarquee()
        {
            // A zero width means layout has not measured the border yet.
            if (this.borderForEvent.ActualWidth == 0)
            {
                return true;
            }
            if (this.borderForEvent.ActualWidth < this.lblEvent.ActualWidth)
            {
                var topSpace = this.borderForEvent.ActualHeight - this.lblEvent.ActualHeight;
                this.lblEvent.Margin = new Thickness(-5, topSpace / 2, 0, 0);
                // Animating Canvas.Right from minus the label width to the border width carries
                // the label fully across; a 300-wide label in a 200-wide border runs from -300 to
                // 200.
                var framesAnimation = new DoubleAnimation
                {
                    From = -this.lblEvent.ActualWidth,
                    To = this.borderForEvent.ActualWidth,
                    RepeatBehavior = RepeatBehavior.Forever,
                    Duration = new Duration(System.TimeSpan.FromSeconds(_scrollingTime))
                };
                this.lblEvent.BeginAnimation(Canvas.RightProperty, framesAnimation);
            }
            else
            {
                // Passing null stops any running marquee.
                this.lblEvent.BeginAnimation(Canvas.RightProperty, null);
                this.lblEvent.Margin = new Thickness((this.borderForEvent.ActualWidth - this.lblEvent.ActualWidth) / 2 - 5, 5, 0, 0);
            }
            return false;
        }
    }
}
