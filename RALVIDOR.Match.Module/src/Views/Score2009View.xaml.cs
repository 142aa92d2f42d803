/*
 * A WPF user control that shows a score panel with paired up and down buttons for six numbered
 * items. Its one-argument constructor binds the control to an event-manager presentation model. A
 * match controller is attached afterwards through the Controller property that the view interface
 * requires. Neither constructor sets the controller, so it stays null until a caller assigns it.
 */
using System.Windows;
using System.Windows.Controls;
using RALVIDOR.Match.Module.Controllers;
using RALVIDOR.Infrastructure.Models;
using RALVIDOR.Contract;


namespace RALVIDOR.Match.Module.Views
{
    /// <summary>
    /// Interaction logic for Score2009View.xaml
    /// </summary>
    public partial class Score2009View : UserControl, IScore2009View
    {

        /// <summary>
        /// Set only by the one-argument constructor; it stays null when the control is built with
        /// the parameterless constructor.
        /// </summary>
        private EventManagerPresentationModel _model;
        /// <summary>
        /// Written and read only through the Controller property; no other member in this class
        /// touches it.
        /// </summary>
        private MatchController _controller;
        /// <summary>
        /// Loads the XAML but assigns no DataContext, so bindings in the markup resolve against
        /// whatever DataContext the control inherits from its parent element.
        /// </summary>
        public Score2009View()
        {
            this.InitializeComponent();
        }
        public Score2009View(EventManagerPresentationModel model)
        {
           
            this.InitializeComponent();
            _model = model;
            // Assigning DataContext after InitializeComponent means the supplied model replaces
            // any DataContext the markup may have set on the root element, and every binding in
            // the control resolves against it.
            this.DataContext = _model;
        }
        private void btnB1CellUp_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnB1CellDown_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnB2CellUp_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnB2CellDown_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnB3CellUp_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnB3CellDown_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnB1RockUp_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnB1RockDown_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnB2RockUp_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnB2RockDown_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnB3RockUp_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnB3RockDown_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnR1CellUp_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnR1CellDown_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnR2CellUp_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnR2CellDown_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnR3CellUp_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnR3CellDown_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnR1RockUp_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnR1RockDown_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnR2RockUp_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnR2RockDown_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnR3RockUp_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnR3RockDown_Click(object sender, RoutedEventArgs e)
        {
        }
        #region IScoreView Members

        /// <summary>
        /// A plain pass-through with no null check. Any value, including null, is stored as given
        /// and returned unchanged.
        /// </summary>
        public MatchController Controller
        {
            get { return _controller; }
            set { _controller = value; }
        }
        #endregion
       
    }
}
