using System.Windows.Controls;

namespace RALVIDOR.Infrastructure.Views
{
    /// <summary>
    /// Interaction logic for EventManagerToolBar.xaml
    /// </summary>
    public partial class EventManagerToolBar : UserControl
    {
        /// <summary>
        /// This class only loads its XAML and adds no code of its own.
        /// </summary>
        public EventManagerToolBar()
        {
            InitializeComponent();
        }
    }
}
