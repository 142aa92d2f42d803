namespace RALVIDOR.Base.Enums
{
    public class AudienceTournamentStyleCustomInfo
    {
        // these are the districts that the audience style custom will apply to; otherwise it will default to "us"
        public static readonly string[] CustomAudienceAllianceIDs = { "SELVIBEX", "HOU", "STL" };

        /// <summary>
        /// None is the first member, so it is the enum's default value.
        /// </summary>
        public enum AllianceDesignation
        {
            None,
            Red,
            Blue
        }
    }
}
