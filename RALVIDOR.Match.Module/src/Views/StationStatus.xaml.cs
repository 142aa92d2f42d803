using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace RALVIDOR.Match.Module.Views
{
    /// <summary>
    /// StationStatus.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class StationStatus : UserControl
    {
        public StationStatus()
        {
            // Loads and builds the layout from StationStatus.xaml; named elements are null before
            // this runs.
            InitializeComponent();
        }
    }
}
