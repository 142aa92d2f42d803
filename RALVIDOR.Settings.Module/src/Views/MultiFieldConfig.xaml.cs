/*
 * Code-behind for the MultiFieldConfig view, whose view model is injected by Autofac through the
 * constructor.
 */
using System.Windows.Controls;
using RALVIDOR.Settings.Module.ViewModels;

namespace RALVIDOR.Settings.Module.Views
{
    /// <summary>
    /// Interaction logic for MultiFieldConfig.xaml
    /// </summary>
    public partial class MultiFieldConfig : UserControl
    {

        public MultiFieldConfig(MultiFieldConfigViewModel vm)
        {
            // The view model becomes the DataContext before the XAML loads, so bindings resolve
            // against it.
            this.DataContext = vm;
            InitializeComponent();
        }

    }
}
