/*
 * Score editing view bound to the shared presentation model that forwards edits to a match
 * controller: each time a handled text box loses focus, the controller is told the score changed.
 */
using System.Windows;
using System.Windows.Controls;
using RALVIDOR.Infrastructure.Models;
using RALVIDOR.Contract;
using RALVIDOR.Match.Module.Controllers;

namespace RALVIDOR.Match.Module.Views
{
    public partial class Score2009EditView : UserControl, IScore2009View
    {
        private EventManagerPresentationModel _model;
        /// <summary>
        /// Assigned through Controller; it must be set before any LostFocus fires, since the
        /// handler calls it without a null check.
        /// </summary>
        private MatchController _controller;

        public Score2009EditView()
        {
            InitializeComponent();
        }

        public Score2009EditView(EventManagerPresentationModel model)
        {
            InitializeComponent();

            _model = model;

            this.DataContext = _model;

        }


        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
        }

        #region IScore2009View Members

        public RALVIDOR.Match.Module.Controllers.MatchController Controller
        {
            get
            {
                return _controller;
            }
            set
            {
                _controller = value;
            }
        }

        #endregion

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            Controller.ScoreChanged();
        }
    }
}
