using System.Windows;
using System.Windows.Controls;
using RALVIDOR.EventWizard.Module.ViewModels;

namespace RALVIDOR.EventWizard.Module.Views
{
    /// <summary>
    /// Alliance selection and alternate substitution step; hosts the AllianceVideoSwitcherRegion.
    /// The view model is set before InitializeComponent so the bindings find it.
    /// </summary>
    public partial class AllianceSelection : UserControl
    {
        public AllianceSelection(AllianceSelectionViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }

        private AllianceSelectionViewModel ViewModel => (AllianceSelectionViewModel)DataContext;

        /// <summary>
        /// Each edit of a team number box hands its alliance row to the view model.
        /// </summary>
        private void OnTeamNumberTextChanged(object sender, TextChangedEventArgs e)
        {
            if (IsLoaded)
            {
                ViewModel.OnTeamNumberChanged.Execute(((FrameworkElement)sender).DataContext);
            }
        }

        /// <summary>
        /// Leaving a team number box stores the alliance row's changes.
        /// </summary>
        private void OnTeamNumberLostFocus(object sender, RoutedEventArgs e)
        {
            ViewModel.OnTeamNumberLostFocus.Execute(((FrameworkElement)sender).DataContext);
        }
    }
}
