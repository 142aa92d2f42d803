/*
 * User control implementing IFMSOpeningView; its code-behind only loads the XAML layout.
 */
using System.Windows.Controls;

namespace RALVIDOR.Infrastructure.Views
{
    /// <summary>
    /// Interaction logic for RALVIDOROpeningView.xaml
    /// </summary>
    public partial class RALVIDOROpeningView : UserControl, IFMSOpeningView
    {
        public RALVIDOROpeningView()
        {
            InitializeComponent();
        }
    }
}
