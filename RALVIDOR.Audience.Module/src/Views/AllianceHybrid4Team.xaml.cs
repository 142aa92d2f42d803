using System.Windows.Controls;

namespace RALVIDOR.Audience.Module.Views
{
    /// <summary>
    /// Alliance selection board for alliances of up to four teams (AllianceHybrid4TeamViewModel).
    /// </summary>
    public partial class AllianceHybrid4Team : UserControl
    {
        public AllianceHybrid4Team()
        {
            InitializeComponent();
        }
    }
}
