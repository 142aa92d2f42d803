/*
 * Code-behind for a WPF user control; all its content comes from the paired XAML file.
 */
using System.Windows.Controls;

namespace RALVIDOR.Audience.Module.GameSpecific.Views
{
    /// <summary>
    /// Interaction logic for BracketQuarterfinal.xaml
    /// </summary>
    public partial class BracketQuarterfinal : UserControl
    {
        public BracketQuarterfinal()
        {
            InitializeComponent();
        }
    }
}
