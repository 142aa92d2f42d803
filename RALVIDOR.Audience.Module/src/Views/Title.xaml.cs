/*
 * Code-behind for a user control that only loads its XAML layout in the constructor and has no
 * logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace RALVIDOR.Audience.Module.Views
{
    /// <summary>
    /// Interaction logic for Title.xaml
    /// </summary>
    public partial class Title : UserControl
    {
        #region constructors

        public Title()
        {
            InitializeComponent();

        }
        #endregion
    }
}
