using RALVIDOR.GameSpecific.Module.Match.ViewModels;
using System.Windows.Controls;

namespace RALVIDOR.GameSpecific.Module.Match.Views
{
    /// <summary>
    /// Score tab of match play: hosts the blue and red alliance scoring regions.
    /// </summary>
    public partial class GameScoring : UserControl
    {
        public GameScoring(GameScoringViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
            Loaded += (s, e) => vm.LoadedCommand.Execute(null);
        }
    }
}
