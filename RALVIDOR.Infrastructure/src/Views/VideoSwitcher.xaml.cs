using System.Windows.Controls;

namespace RALVIDOR.Infrastructure.Views
{
    /// <summary>
    /// Interaction logic for VideoSwitcher.xaml: picks what the audience display shows. Its
    /// DataContext is a VideoSwitcherViewModel (ViewModelLocator).
    /// </summary>
    public partial class VideoSwitcher : UserControl
    {
        public VideoSwitcher()
        {
            InitializeComponent();
        }
    }
}
