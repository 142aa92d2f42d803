using System.Windows.Controls;

namespace RALVIDOR.Infrastructure.Views
{
    /// <summary>
    /// Interaction logic for Status.xaml. The Event Manager shows it in StatusRegion; its DataContext
    /// is a StatusViewModel (ViewModelLocator).
    /// </summary>
    public partial class Status : UserControl
    {
        public Status()
        {
            InitializeComponent();
        }
    }
}
