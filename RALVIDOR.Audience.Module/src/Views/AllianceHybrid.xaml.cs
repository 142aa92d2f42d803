using System.Windows.Controls;

namespace RALVIDOR.Audience.Module.Views
{
    /// <summary>
    /// Alliance selection board beside the ranked teams still available (AllianceHybridViewModel).
    /// </summary>
    public partial class AllianceHybrid : UserControl
    {
        public AllianceHybrid()
        {
            InitializeComponent();
        }
    }
}
