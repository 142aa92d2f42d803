using System.Windows.Controls;
using RALVIDOR.EventWizard.Module.ViewModels;

namespace RALVIDOR.EventWizard.Module.Views
{
    /// <summary>
    /// Event wizard view; the view model is set before InitializeComponent so the bindings find it.
    /// </summary>
    public partial class DataDownload : UserControl
    {
        public DataDownload(DataDownloadViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}
