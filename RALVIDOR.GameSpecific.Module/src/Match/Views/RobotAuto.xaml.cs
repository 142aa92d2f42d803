using System.Windows.Controls;

namespace RALVIDOR.GameSpecific.Module.Match.Views
{
    /// <summary>
    /// Taxi entry for one robot; its DataContext is the robot's scoring view model.
    /// </summary>
    public partial class RobotAuto : UserControl
    {
        public RobotAuto()
        {
            InitializeComponent();
        }
    }
}
