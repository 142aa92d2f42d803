/*
 * Code-behind for a WPF user control that adds no code beyond the generated XAML loader.
 */
using System.Windows.Controls;

namespace RALVIDOR.Audience.Module.GameSpecific.Views
{
    /// <summary>
    /// Interaction logic for MatchPreviewPlayoffs.xaml
    /// </summary>
    public partial class MatchPreviewPlayoffs : UserControl
    {
        public MatchPreviewPlayoffs()
        {
            InitializeComponent();
        }
    }
}
