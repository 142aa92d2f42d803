/*
 * WPF user control code-behind; the constructor just builds the visual tree from its XAML.
 */
using System.Windows.Controls;

namespace RALVIDOR.Audience.Module.GameSpecific.Views
{
    /// <summary>
    /// Interaction logic for MatchPreviewQuals.xaml
    /// </summary>
    public partial class MatchPreviewQuals : UserControl
    {
        public MatchPreviewQuals()
        {
            InitializeComponent();
        }
    }
}
