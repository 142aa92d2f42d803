/*
 * Configures a WinForms local report in place: it selects an embedded report definition by name,
 * adds the given data sources, sets the display name, then refreshes.
 */
using Microsoft.Reporting.WinForms;
using System.Collections.Generic;

namespace RALVIDOR.Reporting
{
    public static class WPFReporting
    {
        /// <summary>
        /// Prepares a local report for the ReportViewer.
        /// </summary>
        public static void PrepareLocalReport(LocalReport reportParam, string reportEmbeddedResourceParam, string displayNameParam, List<ReportDataSource> reportDataSourcesParam)
        {
            // For example, "Sales" selects the resource "RALVIDOR.Reporting.ReportDef.Sales.rdlc".
            reportParam.ReportEmbeddedResource = string.Format("RALVIDOR.Reporting.ReportDef.{0}.rdlc", reportEmbeddedResourceParam);

            // Sources are appended to any already on the report and are not cleared first.
            foreach (ReportDataSource source in reportDataSourcesParam) reportParam.DataSources.Add(source);

            reportParam.DisplayName = displayNameParam;
            // Refresh comes last, after every setting above has been applied.
            reportParam.Refresh();
        }
    }
}
