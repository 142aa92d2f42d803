/*
 * A WPF control for editing a match's score. When built with a presentation model, that model
 * becomes its data context. Save, cancel and six penalty-card buttons hand their work to the
 * controller. Leaving a text box or check box recomputes the winner on the model's EditMatch
 * score. Controller must be assigned before any button is clicked.
 */
using System.Windows;
using System.Windows.Controls;
using RALVIDOR.Contract;
using RALVIDOR.Infrastructure.Models;
using Microsoft.Practices.Composite.Events;
using RALVIDOR.Match.Module.Controllers;

namespace RALVIDOR.Match.Module.Views
{
    /// <summary>
    /// Interaction logic for Score2010MatchEditView.xaml
    /// </summary>
    public partial class Score2010MatchEditView : UserControl, IMatchEditView
    {
        /// <summary>
        /// Assigned only through the Controller property; every button handler dereferences it.
        /// </summary>
        private IMatchReviewController _controller;
        private EventManagerPresentationModel _model;
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Leaves _model and DataContext unset. The LostFocus handlers read _model, so they depend
        /// on the model constructor having been used.
        /// </summary>
        public Score2010MatchEditView()
        {
            InitializeComponent();
        }

        public Score2010MatchEditView(EventManagerPresentationModel model)
        {
            InitializeComponent();
            _model = model;
            // XAML bindings resolve against the model, so edits land directly in EditMatch.
            this.DataContext = _model;
        }

        private void btnSaveMatch_Click(object sender, RoutedEventArgs e)
        {
            Controller.Save();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Controller.CancelEditMatch();
        }

        public IMatchReviewController Controller
        {
            get { return _controller; }
            set { _controller = value; }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Links the score back to its match if that link is missing, before CalculateWinner
            // runs.
            if (_model.EditMatch.Score.Match == null)
                _model.EditMatch.Score.Match = _model.EditMatch;
            _model.EditMatch.Score.CalculateWinner();
        }

        private void CheckBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Same steps as the text-box handler, so changing a check box also refreshes the
            // winner.
            if (_model.EditMatch.Score.Match == null)
                _model.EditMatch.Score.Match = _model.EditMatch;
            _model.EditMatch.Score.CalculateWinner();
        }

        private void btnRedAllianceStation1Card_Click(object sender, RoutedEventArgs e)
        {
            // Each card button passes its own alliance and station pair to SetCard. Here it is
            // Red, Station1.
            Controller.SetCard(AllianceType.Red, StationType.Station1);
        }

        private void btnRedAllianceStation2Card_Click(object sender, RoutedEventArgs e)
        {
            Controller.SetCard(AllianceType.Red, StationType.Station2);
        }

        private void btnRedAllianceStation3Card_Click(object sender, RoutedEventArgs e)
        {
            Controller.SetCard(AllianceType.Red, StationType.Station3);
        }

        private void btnBlueAllianceStation1Card_Click(object sender, RoutedEventArgs e)
        {
            Controller.SetCard(AllianceType.Blue, StationType.Station1);
        }

        private void btnBlueAllianceStation2Card_Click(object sender, RoutedEventArgs e)
        {
            Controller.SetCard(AllianceType.Blue, StationType.Station2);
        }

        private void btnBlueAllianceStation3Card_Click(object sender, RoutedEventArgs e)
        {
            Controller.SetCard(AllianceType.Blue, StationType.Station3);
        }
    }
}
