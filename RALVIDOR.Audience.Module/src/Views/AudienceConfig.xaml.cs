using System.Windows;

namespace RALVIDOR.Audience.Module.Views
{
    /// <summary>
    /// Configuration window of this audience display, one tab per settings view model; the tabs are
    /// in the order AudienceConfigViewModel.SelectedTab expects (General, Graphics, Video, Sounds,
    /// Shortcuts, then NDI).
    /// </summary>
    public partial class AudienceConfig : Window
    {
        public AudienceConfig()
        {
            InitializeComponent();
        }
    }
}
