/*
 * WPF control that takes its view model through the constructor and binds to it as data context.
 */
using RALVIDOR.Common.Base;
using RALVIDOR.GameSpecific.Module.FieldTest.ViewModels;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using System.Windows;
using System.Windows.Controls;

namespace RALVIDOR.GameSpecific.Module.FieldTest.Views;
/// <summary>
/// Interaction logic for FieldTestGameSpecific.xaml
/// </summary>
public partial class FieldTestGameSpecific : UserControl
{
	public FieldTestGameSpecific(FieldTestGameSpecificViewModel vm)
	{
		// Set before InitializeComponent so XAML bindings find the view model as the markup loads.
		DataContext = vm;
		InitializeComponent();
	}
}
