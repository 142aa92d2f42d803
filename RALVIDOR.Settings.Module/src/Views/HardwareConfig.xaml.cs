/*
 * Code-behind for the HardwareConfig view; its view model comes from Autofac through the
 * constructor.
 */
using System.Windows.Controls;
using RALVIDOR.Settings.Module.ViewModels;

namespace RALVIDOR.Settings.Module.Views
{
    /// <summary>
    /// Interaction logic for HardwareConfig.xaml
    /// </summary>
    public partial class HardwareConfig : UserControl
    {

        public HardwareConfig(HardwareConfigViewModel vm)
        {
            // The DataContext is assigned before InitializeComponent, so XAML bindings attach to
            // this view model immediately.
            this.DataContext = vm;
            InitializeComponent();
        }
    }
}
