// Stand-in for Syncfusion.Reporting.Web (report service side of the web report viewer): ProcessReport lets the
// controller pick the report definition and attach its data sources, then answers with the report as HTML tables.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;
using Syncfusion.Reporting.StandIn;

namespace Syncfusion.Reporting.Web
{
    public class ReportDataSource
    {
        public ReportDataSource()
        {
        }

        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public object Value { get; set; }
    }

    /// <summary>
    /// A resource (image) a report asks for; the plain definitions used here have none.
    /// </summary>
    public class ReportResource
    {
    }
}

namespace Syncfusion.Reporting.Web.ReportViewer
{
    public interface IReportController
    {
        void OnInitReportOptions(ReportViewerOptions reportOption);

        void OnReportLoaded(ReportViewerOptions reportOption);
    }

    public class ReportModel
    {
        public Stream Stream { get; set; }

        public List<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();
    }

    public class ReportViewerOptions
    {
        public ReportModel ReportModel { get; } = new ReportModel();
    }

    public static class ReportHelper
    {
        /// <summary>
        /// Asks the controller for the definition (OnInitReportOptions) and its data
        /// (OnReportLoaded), and returns the report as an HTML fragment.
        /// </summary>
        public static object ProcessReport(Dictionary<string, object> jsonResult, IReportController controller, IMemoryCache cache)
        {
            var options = new ReportViewerOptions();
            controller.OnInitReportOptions(options);
            controller.OnReportLoaded(options);
            if (options.ReportModel.Stream == null)
            {
                return new NotFoundResult();
            }

            RdlReport report = RdlReport.Load(options.ReportModel.Stream);
            string html = report.ToHtml(name => options.ReportModel.DataSources.FirstOrDefault(d => d.Name == name)?.Value);
            return new ContentResult { Content = html, ContentType = "text/html; charset=utf-8", StatusCode = 200 };
        }

        public static object GetResource(ReportResource resource, IReportController controller, IMemoryCache cache)
        {
            return new NotFoundResult();
        }
    }
}
