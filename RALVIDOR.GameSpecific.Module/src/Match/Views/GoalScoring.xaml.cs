using System.Windows;
using System.Windows.Controls;

namespace RALVIDOR.GameSpecific.Module.Match.Views
{
    /// <summary>
    /// Cargo entry for one period; its DataContext is the period's goal scoring view model.
    /// </summary>
    public partial class GoalScoring : UserControl
    {
        public GoalScoring()
        {
            InitializeComponent();
        }

        private void OnLostFocus(object sender, RoutedEventArgs e) => (DataContext as ViewModels.GoalScoringViewModel)?.LostFocusCommand.Execute(null);
    }
}
