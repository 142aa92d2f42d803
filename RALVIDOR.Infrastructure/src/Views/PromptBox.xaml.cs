using System.Net;
using System.Security;
using System.Windows;
using System.Windows.Media;

namespace RALVIDOR.Infrastructure.Views
{
    /// <summary>
    /// Interaction logic for PromptBox.xaml: asks for an access code and accepts it when it equals
    /// CorrectPassword or CorrectPasswordAlternate.
    /// </summary>
    public partial class PromptBox : ContentDialog
    {
        public PromptBox()
        {
            InitializeComponent();
        }

        public string PromptTitle { get; set; }

        public string Instructions { get; set; }

        public Brush FillColor { get; set; }

        public Brush BorderColor { get; set; }

        public SecureString CorrectPassword { get; set; }

        /// <summary>
        /// A second accepted code; null when there is none.
        /// </summary>
        public SecureString CorrectPasswordAlternate { get; set; }

        /// <summary>
        /// True only when an accepted code was entered; Cancel or closing gives false.
        /// </summary>
        public new bool ShowDialog()
        {
            DataContext = this;

            return base.ShowDialog() == true;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            if (IsMatch(CorrectPassword) || IsMatch(CorrectPasswordAlternate))
            {
                DialogResult = true;
            }
            else
            {
                // A wrong code keeps the prompt open for another try.
                errorText.Visibility = Visibility.Visible;
                passwordBox.Clear();
                passwordBox.Focus();
            }
        }

        private bool IsMatch(SecureString correct)
        {
            return correct != null && new NetworkCredential(string.Empty, correct).Password == passwordBox.Password;
        }
    }
}
