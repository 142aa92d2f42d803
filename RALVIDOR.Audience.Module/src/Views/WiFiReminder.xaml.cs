using System.Windows.Controls;

namespace RALVIDOR.Audience.Module.Views
{
    /// <summary>
    /// Interaction logic for WiFiReminder.xaml
    /// </summary>
    public partial class WiFiReminder : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; there is no logic here.
        /// </summary>
        public WiFiReminder()
        {
            InitializeComponent();
        }
    }
}
