using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.GameSpecific.S2022
{
    /// <summary>
    /// Audience view of one alliance's result. Nullable members stay unset (shown blank) until
    /// the match result is known; Won defaults to false.
    /// </summary>
    public class AudienceGameSpecific
    {
        public AllianceType Alliance { get; set; }

        public CardStatusType? Station1Card { get; set; }
        public CardStatusType? Station2Card { get; set; }
        public CardStatusType? Station3Card { get; set; }
        public CardStatusType? Station1CardEffective { get; set; }
        public CardStatusType? Station2CardEffective { get; set; }
        public CardStatusType? Station3CardEffective { get; set; }

        public bool? CargoBonusRankingPointAchieved { get; set; }
        public bool? HangarBonusRankingPointAchieved { get; set; }

        public int? AutoTaxiPoints { get; set; }
        public int? AutoCargoPoints { get; set; }
        public int? TeleopCargoPoints { get; set; }
        public int? EndgamePoints { get; set; }

        public int? PenaltyPoints { get; set; }
        public int? TotalPoints { get; set; }
        public bool? HighScore { get; set; }
        public bool Won { get; set; }
    }
}
