/*
 * Shows the timeout menu, taking its view model from the container and setting it as DataContext
 * before the XAML loads.
 */
using System.Windows;
using System.Windows.Controls;
using RALVIDOR.Match.Module.ViewModels;

namespace RALVIDOR.Match.Module.Views
{
    /// <summary>
    /// Interaction logic for TimeoutMenu.xaml
    /// </summary>
    public partial class TimeoutMenu : UserControl
    {
        public TimeoutMenu(TimeoutMenuViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}
