using System.Windows.Controls;

namespace RALVIDOR.Audience.Module.GameSpecific.Views
{
    /// <summary>
    /// Interaction logic for BracketFinal.xaml
    /// </summary>
    public partial class BracketFinal : UserControl
    {
        /// <summary>
        /// Bracket view for the final; the layout lives in the XAML, so the constructor only loads
        /// it.
        /// </summary>
        public BracketFinal()
        {
            InitializeComponent();
        }
    }
}
