// Stand-in for the report viewer and designer enums of Syncfusion's ASP.NET Core reporting package: the members
// Syncfusion.Reporting's settings name.
namespace Syncfusion.Reporting.ReportViewerEnums
{
    public enum Orientation { Portrait }

    public enum PaperSize { A3 }

    public enum ToolbarItems { All }

    public enum ExportOptions { All }

    public enum ExcelFormats { Excel97to2003 }

    public enum WordFormats { Doc }

    public enum RenderMode { Default }

    public enum PrintOptions { Default }

    public enum ProcessingMode { Remote }
}

namespace Syncfusion.Reporting.ReportDesignerEnums
{
    public enum ToolbarItems { All }

    public enum Permission { All }

    public enum ConfigurePaneItems { All }

    public enum ReportType { RDL }
}
