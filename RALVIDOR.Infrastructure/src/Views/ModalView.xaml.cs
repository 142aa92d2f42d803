using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace RALVIDOR.Infrastructure.Views
{
    /// <summary>
    /// Interaction logic for ModalView.xaml
    /// </summary>
    public partial class ModalView : ContentDialog, IModalView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ModalView() : base()
        {
            this.InitializeComponent();
        }
    }
}
