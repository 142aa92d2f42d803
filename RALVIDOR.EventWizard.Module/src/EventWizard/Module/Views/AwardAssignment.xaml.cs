using System.Windows.Controls;
using RALVIDOR.EventWizard.Module.ViewModels;

namespace RALVIDOR.EventWizard.Module.Views
{
    /// <summary>
    /// Award assignments step; the view model is set before InitializeComponent so the bindings
    /// find it.
    /// </summary>
    public partial class AwardAssignment : UserControl
    {
        public AwardAssignment(AwardAssignmentViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }

        /// <summary>
        /// A change of entry mode made by the user asks for permission through the view model.
        /// </summary>
        private void OnEntryModeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoaded)
            {
                ((AwardAssignmentViewModel)DataContext).OnEntryModeChanged.Execute(null);
            }
        }
    }
}
