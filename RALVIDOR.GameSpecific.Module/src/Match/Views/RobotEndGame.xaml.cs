/*
 * Code-behind for the robot end game control. It only loads its XAML and sets no DataContext, so
 * it uses the data context inherited from its parent element.
 */
using System.Windows.Controls;
using System.Windows;
using Syncfusion.Windows.Tools.Controls;
using RALVIDOR.GameSpecific.S2022.Enums;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;

namespace RALVIDOR.GameSpecific.Module.Match.Views
{
    /// <summary>
    /// Interaction logic for RobotEndGame.xaml
    /// </summary>
    public partial class RobotEndGame : UserControl
    {
        public RobotEndGame()
        {
            InitializeComponent();
        }
    }
}
