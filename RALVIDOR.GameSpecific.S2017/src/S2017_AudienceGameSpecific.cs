/*
 * A per-alliance result bundle built mostly from nullable fields, where null means unset rather
 * than zero or false. Alliance and Won are value types, so they always hold a value, and Won
 * defaults to false. Each driver station has both a card field and a separate Effective card
 * field. The class only carries values and computes none of them.
 */
using RALVIDOR.Base;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.GameSpecific.S2017
{
    public class S2017_AudienceGameSpecific
    {
        public AllianceType Alliance { get; set; }
        public CardStatusType? Station1Card { get; set; } = null;
        public CardStatusType? Station2Card { get; set; } = null;
        public CardStatusType? Station3Card { get; set; } = null;
        public CardStatusType? Station1CardEffective { get; set; } = null;
        public CardStatusType? Station2CardEffective { get; set; } = null;
        public CardStatusType? Station3CardEffective { get; set; } = null;
        /// <summary>
        /// Even a false or zero here is a deliberate value, distinct from the null default.
        /// </summary>
        public bool? KpaRankingPointAchieved { get; set; } = null;
        public int? KpaBonusPoints { get; set; } = null;
        public bool? RotorRankingPointAchieved { get; set; } = null;
        public int? RotorBonusPoints { get; set; } = null;
        public int? MobilityPoints { get; set; } = null;
        public int? PressurePoints { get; set; } = null;
        public int? RotorPoints { get; set; } = null;
        public int? TakeoffPoints { get; set; } = null;
        public int? PenaltyPoints { get; set; } = null;
        public int? TotalPoints { get; set; } = null;
        public bool? HighScore { get; set; } = null;
        public bool Won { get; set; } = false;
    }
}
