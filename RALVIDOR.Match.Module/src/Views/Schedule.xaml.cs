using System.Windows.Controls;

namespace RALVIDOR.Match.Module.Views
{
    /// <summary>
    /// Schedule tab; its DataContext is the ScheduleViewModel set by the view model locator.
    /// </summary>
    public partial class Schedule : UserControl
    {
        public Schedule()
        {
            InitializeComponent();
        }
    }
}
