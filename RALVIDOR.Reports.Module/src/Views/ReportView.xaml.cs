/*
 * Shows one report in the customised Syncfusion viewer, driven by the view model it receives. On
 * load it clears the viewer, switches to local processing, loads the report definition from the
 * embedded resource the view model names, attaches the view model's data sources and renders;
 * exports are named after the view model's display name.
 */
namespace RALVIDOR.Reports.Module.Views;

using RALVIDOR.Reports.Module.CustomControl;
using RALVIDOR.Reports.Module.ViewModels;
using Reporting;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Windows.Reports;

public partial class ReportView : UserControl
{
    public ReportView(ReportViewViewModel vm)
    {
        this.DataContext = vm;

        InitializeComponent();

        this.reportViewer.ReportError += ReportViewerOnReportError;
        this.reportViewer.ReportExport += ReportViewerOnReportExport;
    }

    private void ReportViewerOnReportExport(object sender, ReportExportEventArgs e)
    {
        // Requires the data context to still be a ReportViewViewModel; the cast throws otherwise.
        e.FileName = ((ReportViewViewModel)this.DataContext).DisplayName;
    }

    private void ReportViewerOnReportError(object sender, ReportErrorEventArgs e)
    {

    }

    private void OnReportViewLoaded(object sender, RoutedEventArgs e)
    {
        ReportViewViewModel vm = (ReportViewViewModel) this.DataContext;

        this.reportViewer.Reset();
        this.reportViewer.ProcessingMode = Syncfusion.Windows.Reports.Viewer.ProcessingMode.Local;
        var s = RALVIDORReporting.GetReportEmbeddedResource(vm.ReportEmbeddedResource);
        this.reportViewer.LoadReport(s);
        // Data sources are added after the report definition is loaded and before RefreshReport,
        // which renders the report with them.
        this.reportViewer.DataSources.AddRange(vm.DataSources);
        this.reportViewer.RefreshReport();
    }
}
