/*
 * Code-behind that sets the injected view model as the DataContext before the XAML loads.
 */
using RALVIDOR.FieldTest.Module.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace RALVIDOR.FieldTest.Module.Views;

public partial class FieldLightsAndSigns : UserControl
{
    public FieldLightsAndSigns(FieldLightsAndSignsViewModel vm)
    {
        DataContext = vm;
        InitializeComponent();
    }
}
