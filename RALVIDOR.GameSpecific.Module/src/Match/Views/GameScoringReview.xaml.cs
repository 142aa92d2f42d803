/*
 * Code-behind for the scoring review view. It binds the view model, runs LoadedCommand on every
 * Loaded event, and stops bring-into-view requests from the alliance review element.
 */
using RALVIDOR.GameSpecific.Module.Match.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace RALVIDOR.GameSpecific.Module.Match.Views
{
    public partial class GameScoringReview : UserControl
    {
        public GameScoringReview(GameScoringReviewViewModel vm)
        {
            this.DataContext = vm;
            InitializeComponent();
            Loaded += (s, e) => vm.LoadedCommand.Execute(null);
        }

        private void AllianceScoringReview_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // Marking the request handled stops it from bubbling, so a containing scroll viewer
            // does not scroll when a child asks to be shown.
            e.Handled = true;
        }
    }
}
