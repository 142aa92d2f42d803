using System.Windows.Controls;

namespace RALVIDOR.Audience.Module.Views
{
    /// <summary>
    /// Ranked teams not yet picked for an alliance (AvailableTeamsViewModel).
    /// </summary>
    public partial class AvailableTeams : UserControl
    {
        public AvailableTeams()
        {
            InitializeComponent();
        }
    }
}
