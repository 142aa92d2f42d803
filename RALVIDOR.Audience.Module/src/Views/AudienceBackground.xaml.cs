using System.Windows.Controls;

namespace RALVIDOR.Audience.Module.Views
{
    /// <summary>
    /// Background screen: event name, logo or a text message (AudienceBackgroundViewModel).
    /// </summary>
    public partial class AudienceBackground : UserControl
    {
        public AudienceBackground()
        {
            InitializeComponent();
        }
    }
}
