/*
 * Shows the team play screen, taking its view model from the container and setting it as
 * DataContext before the XAML loads.
 */
using RALVIDOR.Match.Module.ViewModels;
using System.Windows.Controls;

namespace RALVIDOR.Match.Module.Views
{
    /// <summary>
    /// Interaction logic for MatchPlayTeamsDo.xaml
    /// </summary>
    public partial class MatchPlayTeamsDo : UserControl
    {
        public MatchPlayTeamsDo(MatchPlayTeamsDoViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}
