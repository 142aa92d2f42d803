using System.Windows;
using System.Windows.Controls;
using RALVIDOR.EventWizard.Module.ViewModels;

namespace RALVIDOR.EventWizard.Module.Views
{
    /// <summary>
    /// Team selection step; the view model is set before InitializeComponent so the bindings find
    /// it.
    /// </summary>
    public partial class TeamSelection : UserControl
    {
        public TeamSelection(TeamSelectionViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }

        private TeamSelectionViewModel ViewModel => (TeamSelectionViewModel)DataContext;

        private void OnShowTeamsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoaded)
            {
                ViewModel.OnShowTeamsChanged.Execute(null);
            }
        }

        /// <summary>
        /// A click on a team's Competing box hands the row to the checked or unchecked command.
        /// </summary>
        private void OnIsActiveClick(object sender, RoutedEventArgs e)
        {
            var box = (CheckBox)sender;
            var command = box.IsChecked == true ? ViewModel.IsActiveChecked : ViewModel.IsActiveUnchecked;
            if (command.CanExecute(box.DataContext))
            {
                command.Execute(box.DataContext);
            }
        }
    }
}
