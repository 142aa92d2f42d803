/*
 * Code-behind for the SyncConfig view, built by Autofac with its view model injected.
 */
using System.Windows.Controls;
using RALVIDOR.Settings.Module.ViewModels;

namespace RALVIDOR.Settings.Module.Views
{
    /// <summary>
    /// Interaction logic for SyncConfig.xaml
    /// </summary>
    public partial class SyncConfig : UserControl
    {

        public SyncConfig(SyncConfigViewModel vm)
        {
            // The DataContext is assigned before InitializeComponent, so XAML bindings see this
            // view model from the start.
            this.DataContext = vm;
            InitializeComponent();
        }

    }
}
