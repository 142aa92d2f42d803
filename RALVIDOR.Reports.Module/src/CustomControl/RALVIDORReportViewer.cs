/*
 * Extends the Syncfusion report viewer so that, once its template is applied, the current-page
 * text box takes an automatic width instead of a fixed one.
 */
namespace RALVIDOR.Reports.Module.CustomControl;

using Syncfusion.Windows.Reports.Viewer;
using System.Windows.Controls;

internal class RALVIDORReportViewer : ReportViewer
{
    private TextBox textBoxCurrentPage;
    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        this.textBoxCurrentPage = this.GetTemplateChild("PART_textBoxCurrentPage") as TextBox;
        this.textBoxCurrentPage.Width = double.NaN;
    }
}
