using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.GameSpecific.S2019
{
    /// <summary>
    /// Audience view of one alliance's result. Nullable members stay unset (shown blank) until the match result
    /// is known; Won defaults to false.
    /// </summary>
    public class AudienceGameSpecific
    {
        public AllianceType Alliance { get; set; }
        public CardStatusType? Station1Card { get; set; }
        public CardStatusType? Station2Card { get; set; }
        public CardStatusType? Station3Card { get; set; }
        public int? PenaltyPoints { get; set; }
        public int? TotalPoints { get; set; }
        public bool? HighScore { get; set; }
        public bool Won { get; set; }
    }
}
