/*
 * Status bar control with a busy indicator that callers show or hide, optionally bound to a
 * presentation model passed at construction.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using RALVIDOR.Infrastructure.Models;

namespace RALVIDOR.Infrastructure.Views
{
    /// <summary>
    /// Interaction logic for StatusView.xaml
    /// </summary>
    public partial class StatusView : UserControl, IStatusView
    {
        /// <summary>
        /// This field stays null when the parameterless constructor is used. Assigning Model later
        /// does not change DataContext, so the bindings keep the model passed to the constructor.
        /// </summary>
        private EventManagerPresentationModel _model = null;

        /// <summary>
        /// Default constructor
        /// </summary>
        public StatusView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public StatusView(EventManagerPresentationModel model) : base()
        {
            this.InitializeComponent();

            _model = model;

            this.DataContext = model;
        }

        public EventManagerPresentationModel Model
        {
            get { return _model; }
            set { _model = value; }
        }

        public void ShowProgressBar(bool visible)
        {
            if (visible)
            {
                this.busyBar.Visibility = Visibility.Visible;
            }
            else
            {
                // Hidden, unlike Collapsed, keeps the bar's layout space, so surrounding elements
                // do not shift when it toggles.
                this.busyBar.Visibility = Visibility.Hidden;
            }
        }
    }
}
