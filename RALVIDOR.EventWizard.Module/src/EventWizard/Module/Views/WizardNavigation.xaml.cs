using System.Windows.Controls;
using RALVIDOR.EventWizard.Module.ViewModels;

namespace RALVIDOR.EventWizard.Module.Views
{
    /// <summary>
    /// The wizard frame: the step list with Previous/Next, the current step's instructions, and
    /// the WizardWorkspace region that shows the step. The view model is set before
    /// InitializeComponent so the bindings find it.
    /// </summary>
    public partial class WizardNavigation : UserControl
    {
        public WizardNavigation(WizardNavigationViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }

        /// <summary>
        /// Brings step number `step` (one-based, of `count` steps) into view in the step list.
        /// </summary>
        public void ScrollToStep(int step, int count)
        {
            if (step >= 1 && step <= count && step <= stepList.Items.Count)
            {
                stepList.ScrollIntoView(stepList.Items[step - 1]);
            }
        }

        /// <summary>
        /// Steps chosen once the wizard is shown go to the view model's navigation command; the
        /// selection made while the view is built is left to the controller, which opens the
        /// saved step itself.
        /// </summary>
        private void OnStepSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoaded && e.AddedItems.Count > 0)
            {
                ((WizardNavigationViewModel)DataContext).NavigationSelectionChangeCommand.Execute(e);
            }
        }
    }
}
