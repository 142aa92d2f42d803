namespace RALVIDOR.Infrastructure.Views
{
    /// <summary>
    /// Interaction logic for MessageDialog.xaml
    /// </summary>
    public partial class MessageDialog : ContentDialog
    {
        /// <summary>
        /// Adds nothing to ContentDialog beyond loading its XAML in InitializeComponent.
        /// </summary>
        public MessageDialog()
        {
            InitializeComponent();
        }
    }
}
