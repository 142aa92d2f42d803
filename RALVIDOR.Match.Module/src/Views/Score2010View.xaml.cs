/*
 * Code-behind for a WPF score-entry control that takes an EventManagerPresentationModel as its
 * data context and a MatchController supplied from outside through the Controller property. Each
 * button click handler forwards to a single controller method that raises or lowers a goal,
 * penalty, bonus or adjustment count for the blue or red side. When a text box loses focus, the
 * handler recalculates the current match's winner directly on the model, without going through the
 * controller.
 */
using System.Windows;
using System.Windows.Controls;
using RALVIDOR.Contract;
using RALVIDOR.Match.Module.Controllers;
using RALVIDOR.Infrastructure.Models;

namespace RALVIDOR.Match.Module.Views
{
    /// <summary>
    /// Interaction logic for Score2010View.xaml
    /// </summary>
    public partial class Score2010View : UserControl, IScoreView
    {
        /// <summary>
        /// Set only by the model constructor and also used as the DataContext, so the XAML bindings
        /// and TextBox_LostFocus read the same instance.
        /// </summary>
        private EventManagerPresentationModel _model;
        /// <summary>
        /// Assigned only through Controller; every click handler calls it, so it must be set before
        /// any button is used.
        /// </summary>
        private MatchController _controller;

        #region constructor

        /// <summary>
        /// This constructor leaves _model and DataContext unset, so TextBox_LostFocus needs the
        /// model constructor to have been used.
        /// </summary>
        public Score2010View()
        {
            InitializeComponent();
        }

        public Score2010View(EventManagerPresentationModel model)
        {
            this.InitializeComponent();
            this._model = model;
            // Assigned after InitializeComponent so the bindings declared in the XAML resolve
            // against this model.
            this.DataContext = this._model;
        }

        #endregion

        #region Properties

        public MatchController Controller
        {
            get { return this._controller; }
            set { this._controller = value; }
        }

        #endregion

        /// <summary>
        /// Runs after a typed edit leaves a text box, so the winner is recalculated from the values
        /// the bindings have just written.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // The score may not yet point back to its match; the link is filled in before
            // CalculateWinner is called.
            if (_model.CurrentMatch.Score.Match == null)
            {
                _model.CurrentMatch.Score.Match = _model.CurrentMatch;
            }

            _model.CurrentMatch.Score.CalculateWinner();
        }

        private void btnBlueGoalCountUp_Click(object sender, RoutedEventArgs e)
        {
            _controller.BlueGoalCountUp();
        }

        private void btnBlueGoalCountDown_Click(object sender, RoutedEventArgs e)
        {
            _controller.BlueGoalCountDown();
        }

        private void btnBluePenaltyCountUp_Click(object sender, RoutedEventArgs e)
        {
            _controller.BluePenaltyCountUp();
        }

        private void btnBluePenaltyCountDown_Click(object sender, RoutedEventArgs e)
        {
            _controller.BluePenaltyCountDown();
        }

        private void btnRedGoalCountUp_Click(object sender, RoutedEventArgs e)
        {
            _controller.RedGoalCountUp();
        }

        private void btnRedGoalCountDown_Click(object sender, RoutedEventArgs e)
        {
            _controller.RedGoalCountDown();
        }

        private void btnRedPenaltyCountUp_Click(object sender, RoutedEventArgs e)
        {
            _controller.RedPenaltyCountUp();
        }

        private void btnRedPenaltyCountDown_Click(object sender, RoutedEventArgs e)
        {
            _controller.RedPenaltyCountDown();
        }

        /// <summary>
        /// Handler names say ScoreAdj or PenaltyAdj while the controller methods say AdjScore or
        /// AdjPenalty; each still maps one button to one argument-free call.
        /// </summary>
        private void btnBlueScoreAdjUp_Click(object sender, RoutedEventArgs e)
        {
            _controller.BlueAdjScoreUp();
        }

        private void btnBlueScoreAdjDown_Click(object sender, RoutedEventArgs e)
        {
            _controller.BlueAdjScoreDown();
        }

        private void btnRedPenaltyAdjUp_Click(object sender, RoutedEventArgs e)
        {
            _controller.RedAdjPenaltyUp();
        }

        private void btnRedPenaltyAdjDown_Click(object sender, RoutedEventArgs e)
        {
            _controller.RedAdjPenaltyDown();
        }

        private void btnRedBonusUp_Click(object sender, RoutedEventArgs e)
        {
            _controller.RedBonusUp();
        }

        private void btnRedBonusDown_Click(object sender, RoutedEventArgs e)
        {
            _controller.RedBonusDown();
        }

        private void btnRedScoreAdjUp_Click(object sender, RoutedEventArgs e)
        {
            _controller.RedAdjScoreUp();
        }

        private void btnRedScoreAdjDown_Click(object sender, RoutedEventArgs e)
        {
            _controller.RedAdjScoreDown();
        }

        private void btnBluePenaltyAdjUp_Click(object sender, RoutedEventArgs e)
        {
            _controller.BlueAdjPenaltyUp();
        }

        private void btnBluePenaltyAdjDown_Click(object sender, RoutedEventArgs e)
        {
            _controller.BlueAdjPenaltyDown();
        }

        /// <summary>
        /// The bonus buttons for blue mirror the red ones above and change only the blue side.
        /// </summary>
        private void btnBlueBonusUp_Click(object sender, RoutedEventArgs e)
        {
            _controller.BlueBonusUp();
        }

        private void btnBlueBonusDown_Click(object sender, RoutedEventArgs e)
        {
            _controller.BlueBonusDown();
        }
    }
}
