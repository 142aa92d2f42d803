using System.Windows.Controls;

namespace RALVIDOR.Audience.Module.Views
{
    /// <summary>
    /// Award, sponsor and winners over the chroma background (AwardAssignmentChromaViewModel).
    /// </summary>
    public partial class AwardAssignmentChroma : UserControl
    {
        public AwardAssignmentChroma()
        {
            InitializeComponent();
        }
    }
}
