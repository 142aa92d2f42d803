/*
 * Report row for a connection test sign: one team number and its pit location.
 */
namespace RALVIDOR.Common.Contract.ViewModels.Reports
{
    public class ConnectionTestSignViewModel
    {
        public string PitLocation { get; set; }
        public int TeamNumber { get; set; }
    }
}
