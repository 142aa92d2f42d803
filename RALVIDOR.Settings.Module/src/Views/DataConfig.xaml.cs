/*
 * Code-behind for the DataConfig view; Autofac supplies its view model through the constructor.
 */
using System.Windows.Controls;
using RALVIDOR.Settings.Module.ViewModels;

namespace RALVIDOR.Settings.Module.Views
{
    /// <summary>
    /// Interaction logic for DataConfig.xaml
    /// </summary>
    public partial class DataConfig : UserControl
    {

        public DataConfig(DataConfigViewModel vm)
        {
            // The view model is assigned before the XAML loads, so bindings resolve against it
            // from the start.
            this.DataContext = vm;
            InitializeComponent();
        }

    }
}
