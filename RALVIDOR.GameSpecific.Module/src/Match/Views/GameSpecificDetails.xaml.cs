using RALVIDOR.GameSpecific.Module.Match.ViewModels;
using System.Windows.Controls;

namespace RALVIDOR.GameSpecific.Module.Match.Views
{
    /// <summary>
    /// Game specific details tab of match play: the season's match settings and hub counts.
    /// </summary>
    public partial class GameSpecificDetails : UserControl
    {
        public GameSpecificDetails(GameSpecificDetailsViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}
