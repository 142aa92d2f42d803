/*
 * Code-behind that sets the injected view model as the DataContext before the XAML loads.
 */
using RALVIDOR.FieldTest.Module.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace RALVIDOR.FieldTest.Module.Views;

public partial class NetworkCommunication : UserControl
{
    public NetworkCommunication(NetworkCommunicationViewModel vm)
    {
        DataContext = vm;
        InitializeComponent();
    }
}
