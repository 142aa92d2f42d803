using System.Windows;
using System.Windows.Controls;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Match.Module.ViewModels;

namespace RALVIDOR.Match.Module.Views
{
    /// <summary>
    /// Interaction logic for MatchConfiguration.xaml
    /// </summary>
    public partial class MatchConfiguration : UserControl
    {
        /// <summary>
        /// No view model is injected here; the view model locator sets the DataContext.
        /// </summary>
        public MatchConfiguration()
        {
            InitializeComponent();
        }
    }
}
