using System.Windows.Controls;
using RALVIDOR.EventWizard.Module.ViewModels;

namespace RALVIDOR.EventWizard.Module.Views
{
    /// <summary>
    /// Build schedule step (days, breaks, cycle time changes); the view model is set before
    /// InitializeComponent so the bindings find it.
    /// </summary>
    public partial class Schedule : UserControl
    {
        public Schedule(ScheduleViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}
