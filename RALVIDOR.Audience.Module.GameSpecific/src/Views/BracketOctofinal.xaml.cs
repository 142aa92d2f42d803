/*
 * WPF user control code-behind with no behaviour beyond loading its markup.
 */
using System.Windows.Controls;

namespace RALVIDOR.Audience.Module.GameSpecific.Views
{
    /// <summary>
    /// Interaction logic for BracketOctofinal.xaml
    /// </summary>
    public partial class BracketOctofinal : UserControl
    {
        public BracketOctofinal()
        {
            // Must run before any named XAML element is used.
            InitializeComponent();
        }
    }
}
