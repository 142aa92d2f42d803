/*
 * Code-behind for a WPF user control that takes its view model through the constructor and
 * forwards the Loaded event to the view model's LoadedCommand.
 */
using RALVIDOR.GameSpecific.Module.Match.ViewModels;
using System.Windows.Controls;

namespace RALVIDOR.GameSpecific.Module.Match.Views
{
    /// <summary>
    /// Interaction logic for AllianceSpecificDetails.xaml
    /// </summary>
    public partial class AllianceSpecificDetails : UserControl
    {
        public AllianceSpecificDetails(AllianceSpecificDetailsViewModel vm)
        {
            // Set before InitializeComponent so that bindings resolve against this view model from
            // the start.
            this.DataContext = vm;
            InitializeComponent();
        }

        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e) => ((AllianceSpecificDetailsViewModel)DataContext).LoadedCommand.Execute(null);
    }
}
