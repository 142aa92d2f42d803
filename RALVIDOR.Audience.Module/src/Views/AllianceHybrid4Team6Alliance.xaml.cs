using System.Windows.Controls;

namespace RALVIDOR.Audience.Module.Views
{
    /// <summary>
    /// Alliance selection board for six alliances of up to four teams (AllianceHybrid4Team6AllianceViewModel).
    /// </summary>
    public partial class AllianceHybrid4Team6Alliance : UserControl
    {
        public AllianceHybrid4Team6Alliance()
        {
            InitializeComponent();
        }
    }
}
