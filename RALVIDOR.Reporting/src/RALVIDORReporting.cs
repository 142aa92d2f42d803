/*
 * Builds the lookup name for report definitions embedded in this assembly and the file names for
 * generated reports. The two methods are independent, and neither keeps any state.
 */
using RALVIDOR.Common.Base.Enums;
using System.IO;
using System.Reflection;

namespace RALVIDOR.Reporting
{
    public static class RALVIDORReporting
    {
        public static Stream GetReportEmbeddedResource(string reportEmbeddedResourceParam)
        {
            var assem = Assembly.GetExecutingAssembly();
            // The name must match the embedded path exactly, so "Rankings" looks up
            // "RALVIDOR.Reporting.ReportDef.Rankings.rdlc". An unknown name returns null rather
            // than throwing, and the caller owns the returned stream.
            return assem.GetManifestResourceStream("RALVIDOR.Reporting.ReportDef." + reportEmbeddedResourceParam + ".rdlc");
        }

        public static string MakeReportName(string reportName, RALVIDOR.Common.Base.Enums.TournamentLevel tourneyLevel = TournamentLevel.None, bool isSeasonReport = false, string eventCode = "", int season = 0)
        {
            string reportFileName = "";
            if (isSeasonReport == true)
            {
                // Season reports ignore eventCode and use a fixed "SELVIBEX" prefix.
                reportFileName = "SELVIBEX" + season + "_" + reportName + "Report";
            }
            else
            {
                // The season is written even when left at its default of 0, so "Rankings" with
                // eventCode "ABC" gives "ABC0_RankingsReport".
                reportFileName = eventCode + season + "_" + reportName + "Report";
            }

            // A level adds an underscore and a suffix, so Qualification turns
            // "ABC5_RankingsReport" into "ABC5_RankingsReport_Quals".
            if (tourneyLevel != TournamentLevel.None)
            {
                reportFileName += "_";
                switch (tourneyLevel)
                {
                    case TournamentLevel.Practice:
                        reportFileName += "Practice";
                        break;
                    case TournamentLevel.Qualification:
                        reportFileName += "Quals";
                        break;
                    case TournamentLevel.Playoff:
                        reportFileName += "Playoffs";
                        break;
                }
            }
            return reportFileName;
        }
    }
}
