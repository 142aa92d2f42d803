/*
 * Hosts the team sign settings view; the view model becomes DataContext before
 * InitializeComponent, so XAML bindings find it while loading.
 */
using System.Windows.Controls;

namespace RALVIDOR.Settings.Module.Views
{

    using RALVIDOR.Settings.Module.ViewModels;


    /// <summary>
    /// Interaction logic for TeamSignConfig.xaml
    /// </summary>
    public partial class TeamSignConfig : System.Windows.Controls.UserControl
    {
        public TeamSignConfig(TeamSignConfigViewModel vm)
        {
            this.DataContext = vm;
            InitializeComponent();
        }
    }
}
