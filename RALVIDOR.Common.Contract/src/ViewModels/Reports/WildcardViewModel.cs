/*
 * Report row for a wildcard slot: series number, the receiving team's number and short name, and
 * the award, event and team number that generated it, with team numbers nullable.
 */
namespace RALVIDOR.Common.Contract.ViewModels.Reports
{
    public class WildcardViewModel
    {
        public int Series { get; set; }
        public int? TeamNumber { get; set; }
        public string TeamNameShort { get; set; }
        public string GeneratingAwardName { get; set; }
        public string GeneratingEventName { get; set; }
        public int? GeneratingTeamNumber { get; set; }
    }
}
