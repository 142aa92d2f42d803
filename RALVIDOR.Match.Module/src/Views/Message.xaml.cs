using System.Windows.Controls;

namespace RALVIDOR.Match.Module.Views
{
    /// <summary>
    /// Message tab; its DataContext is the MessageViewModel set by the view model locator.
    /// </summary>
    public partial class Message : UserControl
    {
        public Message()
        {
            InitializeComponent();
        }
    }
}
