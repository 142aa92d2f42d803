/*
 * WPF user control whose constructor only loads the layout defined in its XAML.
 */
using System.Windows.Controls;

namespace RALVIDOR.Audience.Module.GameSpecific.Views
{
    /// <summary>
    /// Interaction logic for BracketSemiFinal.xaml
    /// </summary>
    public partial class BracketSemiFinal : UserControl
    {
        public BracketSemiFinal()
        {
            InitializeComponent();
        }
    }
}
