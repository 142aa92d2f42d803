/*
 * Hosts the network settings view; the view model becomes DataContext before InitializeComponent,
 * so XAML bindings find it while loading.
 */
using System.Windows.Controls;

namespace RALVIDOR.Settings.Module.Views
{
	using RALVIDOR.Settings.Module.ViewModels;

	/// <summary>
	/// Interaction logic for NetworkConfig.xaml
	/// </summary>
    public partial class NetworkConfig : System.Windows.Controls.UserControl
    {
        public NetworkConfig(NetworkConfigViewModel vm)
        {
            this.DataContext = vm;
            InitializeComponent();
        }
    }
}
