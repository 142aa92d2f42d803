using RALVIDOR.Match.Module.ViewModels;
using System.Windows.Controls;

namespace RALVIDOR.Match.Module.Views
{
    /// <summary>
    /// Modal log of one team's driver station during a match.
    /// </summary>
    public partial class MatchShowLog : UserControl
    {
        public MatchShowLog(MatchShowLogViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}
