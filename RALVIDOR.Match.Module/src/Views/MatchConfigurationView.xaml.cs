/*
 * Binds the view's controls to Settings.Default and forwards the save and restore button clicks to
 * a defaults controller assigned from outside.
 */
using System.Windows;

using RALVIDOR.Contract;
using RALVIDOR.Match.Module.Controllers;

namespace RALVIDOR.Match.Module.Views
{
    /// <summary>
    /// Interaction logic for MatchConfigurationView.xaml
    /// </summary>
    public partial class MatchConfigurationView : IConfigurationView
    {
        private IMatchDefaultsController _controller;

        public MatchConfigurationView()
        {
            InitializeComponent();

            // Set after InitializeComponent, so bindings declared in the markup take their values
            // from the application settings object.
            DataContext = Settings.Default;
        }

        /// <summary>
        /// Both click handlers call through this property without a null check, so it must be
        /// assigned before either button is used.
        /// </summary>
        public IMatchDefaultsController Controller
        {
            get { return _controller; }
            set { _controller = value; }
        }

        #region Eventhandlers

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            Controller.SaveDefaults();
        }

        private void btnRestoreDefaults_Click(object sender, RoutedEventArgs e)
        {
            Controller.RestoreDefaults();
        }

        #endregion
    }
}
