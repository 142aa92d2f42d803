/*
 * Hosts the report menu, receiving its view model through the constructor and setting it as the
 * data context before the XAML is loaded so bindings see it at once.
 */
namespace RALVIDOR.Reports.Module.Views;

using ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;

public partial class ReportMenu : UserControl
{
    public ReportMenu(ReportMenuViewModel vm)
    {
        this.DataContext = vm;
        InitializeComponent();
    }

    protected override void OnInitialized(EventArgs e)
    {
        base.OnInitialized(e);
    }
}
