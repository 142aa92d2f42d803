using RALVIDOR.GameSpecific.Module.Match.ViewModels;
using System.Windows.Controls;

namespace RALVIDOR.GameSpecific.Module.Match.Views
{
    /// <summary>
    /// Interaction logic for MatchReview.xaml
    /// </summary>
    public partial class MatchReview : UserControl
    {
        public MatchReview(MatchReviewViewModel vm)
        {
            // DataContext is assigned before InitializeComponent so bindings created during load
            // find the view model immediately.
            DataContext = vm;
            InitializeComponent();
        }
    }
}
