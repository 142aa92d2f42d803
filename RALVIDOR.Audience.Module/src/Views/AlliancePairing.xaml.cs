using System.Windows.Controls;

namespace RALVIDOR.Audience.Module.Views
{
    /// <summary>
    /// Final alliance pairings, alliances 1 to 8 (AlliancePairingViewModel).
    /// </summary>
    public partial class AlliancePairing : UserControl
    {
        public AlliancePairing()
        {
            InitializeComponent();
        }
    }
}
