/*
 * Hosts the main settings view; the view model becomes DataContext before InitializeComponent, so
 * XAML bindings find it while loading.
 */
using System.Windows.Controls;

namespace RALVIDOR.Settings.Module.Views
{
	using RALVIDOR.Settings.Module.ViewModels;


    /// <summary>
	/// Interaction logic for RALVIDORSettings.xaml
	/// </summary>
    public partial class RALVIDORSettings : System.Windows.Controls.UserControl
    {
        public RALVIDORSettings(RALVIDORSettingsViewModel vm)
        {
            this.DataContext = vm;
            InitializeComponent();
        }
    }
}
