#region Using Directives

using System.Windows;
using System.Windows.Controls;

using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;

using RALVIDOR.Contract;
using RALVIDOR.Infrastructure;
using RALVIDOR.Infrastructure.Models;
using RALVIDOR.Match.Module.Controllers;

#endregion

namespace RALVIDOR.Match.Module.Views
{
    /// <summary>
    /// The Tab that will hold the controls for turning on the tests
    /// </summary>
    public partial class ReadinessView : UserControl, IReadinessView
    {
        /// <summary>
        /// Only set by the model-taking constructor; it stays null when the parameterless one is
        /// used.
        /// </summary>
        private EventManagerPresentationModel _eventManagerModel;
        private IReadinessController _controller;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadinessView"/> class.
        /// </summary>
        public ReadinessView()
        {
            // Leaves DataContext unset, so any bindings in this view resolve against no model.
            InitializeComponent();
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="ReadinessView"/> class.
        /// </summary>
        public ReadinessView(EventManagerPresentationModel model)
        {
            InitializeComponent();

            _eventManagerModel = model;

            // Set after InitializeComponent so the bindings declared in the markup pick up the
            // event manager model as their source.
            this.DataContext = _eventManagerModel;
        }



        /// <summary>
        /// Gets or sets the controller.
        /// </summary>
        /// <value>The controller.</value>
        public IReadinessController Controller
        {
            get { return _controller; }
            set { _controller = value; }
        }

        #region
        /// <summary>
        /// Handles the Click event of the btnTeamSignTest control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnTeamSignTest_Click(object sender, RoutedEventArgs e)
        {
            // Each click handler only forwards to the controller; running the test and reporting
            // its result happen there, not in this view.
            Controller.TestTeamSigns();
        }

        /// <summary>
        /// Handles the Click event of the btnTeamLightsTest control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnTeamLightsTest_Click(object sender, RoutedEventArgs e)
        {
            Controller.TestTeamLights();
        }

        /// <summary>
        /// Handles the Click event of the btnInternetTest control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnInternetTest_Click(object sender, RoutedEventArgs e)
        {
            Controller.InternetConnectivityTest();
        }

        private void btnNetworkSecurityTest_Click(object sender, RoutedEventArgs e)
        {
            Controller.NetworkSecurityTest();
        }

        private void btnFtpConnectivityTest_Click(object sender, RoutedEventArgs e)
        {
            Controller.FTPConnectivityTest();
        }

        /// <summary>
        /// Handles the Click event of the btnScoreControllersTest control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnScoreControllersTest_Click(object sender, RoutedEventArgs e)
        {
            Controller.ControllersTest();
        }

        private void btnAudience_Click(object sender, RoutedEventArgs e)
        {
            Controller.AudienceConnectivityTest();
        }

        private void btnPit_Click(object sender, RoutedEventArgs e)
        {
            Controller.PitConnectivityTest();
        }

        /// <summary>
        /// Starts the PLC scoring test through the controller, like the other readiness buttons.
        /// </summary>
        private void btnEnablePLCScoringTest_Click(object sender, RoutedEventArgs e)
        {
            Controller.PLCScoringTest();
        }
        #endregion
    }
}
