/*
 * Code-behind for the BackupConfig view, which Autofac builds with its view model passed to the
 * constructor.
 */
using System.Windows.Controls;
using RALVIDOR.Settings.Module.ViewModels;

namespace RALVIDOR.Settings.Module.Views
{
    /// <summary>
    /// Interaction logic for BackupConfig.xaml
    /// </summary>
    public partial class BackupConfig : UserControl
    {

        public BackupConfig(BackupConfigViewModel vm)
        {
            // The DataContext is set before InitializeComponent, so XAML bindings find the view
            // model when created.
            this.DataContext = vm;
            InitializeComponent();
        }

    }
}
