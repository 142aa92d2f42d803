using System.Windows.Controls;

namespace RALVIDOR.Audience.Module.Views
{
    /// <summary>
    /// Hosts the match score and timer bar regions (AltMatchScoreContainerViewModel).
    /// </summary>
    public partial class AltMatchScoreContainer : UserControl
    {
        public AltMatchScoreContainer()
        {
            InitializeComponent();
        }
    }
}
