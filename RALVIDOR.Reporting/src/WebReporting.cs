using RALVIDOR.Common.Base;
using Microsoft.Reporting.WebForms;
using System.Collections.Generic;

namespace RALVIDOR.Reporting
{
    public static class WebReporting
    {
        /// <summary>
        /// Generates a PDF version.
        /// </summary>
        public static byte[] GeneratePDFReport(string reportTitleParam, string reportNameParam, List<ReportDataSource> reportDataSourcesParam)
        {
            LocalReport report = new LocalReport()
            {
                ReportEmbeddedResource = string.Format("RALVIDOR.Reporting.ReportDef.{0}.rdlc", reportNameParam),
                DisplayName = reportTitleParam
            };

            // Sources are added as given; a null list throws here before any rendering.
            foreach (ReportDataSource source in reportDataSourcesParam) report.DataSources.Add(source);

            return report.Render("PDF");
        }

        /// <summary>
        /// Provides a more structured naming convention for reports so they can be easier to find on the file system.
        /// </summary>
        public static string MakeReportName(string reportName, Enums.TournamentLevel tourneyLevel = Enums.TournamentLevel.UNDEFINED, bool isSeasonReport = false, string eventCode = "", int season = 0)
        {
            string fileName = "";

            if (isSeasonReport)
            {
                // Season reports use this fixed prefix instead of an event code, so season 2024
                // gives "SELVIBEX2024".
                fileName = "SELVIBEX" + season;
            }
            else
            {
                // With the default empty event code and season 0 this yields "0", e.g.
                // "0_ScheduleReport".
                fileName = eventCode + season;
            }

            fileName += "_" + reportName + "Report";

            // UNDEFINED adds no stage suffix; any other level not matched below still appends a
            // trailing underscore.
            if (tourneyLevel != Enums.TournamentLevel.UNDEFINED)
            {
                fileName += "_";

                switch (tourneyLevel)
                {
                    case Enums.TournamentLevel.PRACTICE:
                        fileName += "Practice";
                        break;
                    case Enums.TournamentLevel.QUALIFICATION:
                        fileName += "Quals";
                        break;
                    case Enums.TournamentLevel.PLAYOFF:
                        fileName += "Playoffs";
                        break;
                }
            }

            return fileName;
        }
    }
}
