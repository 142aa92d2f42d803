/*
 * Code-behind for the NetworkStatus view; Autofac passes its view model to the constructor for
 * binding.
 */
using System.Windows.Controls;
using RALVIDOR.Settings.Module.ViewModels;

namespace RALVIDOR.Settings.Module.Views
{
    /// <summary>
    /// Interaction logic for NetworkStatus.xaml
    /// </summary>
    public partial class NetworkStatus : UserControl
    {

        public NetworkStatus(NetworkStatusViewModel vm)
        {
            // The DataContext is set first, so bindings created by InitializeComponent attach to
            // this view model.
            this.DataContext = vm;
            InitializeComponent();
        }

    }
}
