/*
 * Holds a fixed list of custom audience alliance IDs and an alliance colour enum starting at None.
 */
namespace RALVIDOR.Audience.Module.GameSpecific.ViewModels
{
    public static class AudienceTournamentStyleCustomInfo
    {
        public static readonly string[] CustomAudienceAllianceIDs = ["SELVIBEX", "HOU", "STL"];
        public enum AllianceDesignation
        {
            None = 0,
            Red = 1,
            Blue = 2
        }
    }
}
