using System.Windows;
using System.Windows.Controls;

namespace RALVIDOR.Infrastructure.Views
{
    /// <summary>
    /// Interaction logic for EventManagerToolBarView.xaml
    /// </summary>
    public partial class EventManagerToolBarView : UserControl, IEventManagerToolBarView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public EventManagerToolBarView() : base()
        {
            this.InitializeComponent();
        }
    }
}
