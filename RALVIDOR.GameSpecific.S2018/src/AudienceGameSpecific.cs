/*
 * Carries one alliance's game-specific values for audience display: card status per station,
 * ranking point flags, points by category and win state. Every field except Alliance and Won is
 * nullable, so a value can be left unset instead of shown as zero or false.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2018.Enums;

namespace RALVIDOR.GameSpecific.S2018
{
    public class AudienceGameSpecific
    {
        public AllianceType Alliance { get; set; }

        public CardStatusType? Station1Card { get; set; }

        public CardStatusType? Station2Card { get; set; }

        public CardStatusType? Station3Card { get; set; }

        /// <summary>
        /// The Effective cards are separate properties from the Station cards above, so the two
        /// sets can hold different values.
        /// </summary>
        public CardStatusType? Station1CardEffective { get; set; }

        public CardStatusType? Station2CardEffective { get; set; }

        public CardStatusType? Station3CardEffective { get; set; }

        public bool? FaceTheBossRankingPoint { get; set; }

        public bool? AutoQuestRankingPoint { get; set; }

        public int? AutoRunPoints { get; set; }

        public int? OwnershipPoints { get; set; }

        public int? VaultPoints { get; set; }

        public int? EndgamePoints { get; set; }

        public int? PenaltyPoints { get; set; }

        public int? TotalPoints { get; set; }

        public bool? HighScore { get; set; }

        public bool Won { get; set; }
    }
}
