/*
 * Holds the requested report type as a string.
 */
namespace RALVIDOR.Common.Contract.ViewModels
{
    public class ReportsViewModel
    {
        public string ReportType { get; set; }
    }
}
