/*
 * Code-behind for the DisplaysConfig view, built by Autofac with its view model passed to the
 * constructor.
 */
using System.Windows.Controls;
using RALVIDOR.Settings.Module.ViewModels;

namespace RALVIDOR.Settings.Module.Views
{
    /// <summary>
    /// Interaction logic for DisplaysConfig.xaml
    /// </summary>
    public partial class DisplaysConfig : UserControl
    {

        public DisplaysConfig(DisplaysConfigViewModel vm)
        {
            // Setting the DataContext first lets the bindings created by InitializeComponent find
            // this view model.
            this.DataContext = vm;
            InitializeComponent();
        }
    }
}
