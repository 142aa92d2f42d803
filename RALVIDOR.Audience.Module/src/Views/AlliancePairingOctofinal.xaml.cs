using System.Windows.Controls;

namespace RALVIDOR.Audience.Module.Views
{
    /// <summary>
    /// Final alliance pairings for sixteen alliances (AlliancePairingOctofinalViewModel).
    /// </summary>
    public partial class AlliancePairingOctofinal : UserControl
    {
        public AlliancePairingOctofinal()
        {
            InitializeComponent();
        }
    }
}
