using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2022.Enums;

namespace RALVIDOR.GameSpecific.S2022
{
    /// <summary>
    /// Picks a playoff match winner from two alliance scores, applying the 2022 tiebreakers in
    /// order when totals are equal: 1 cleaner match (more foul points received), 2 hangar points,
    /// 3 auto taxi plus cargo points.
    /// </summary>
    public class DeterminePlayoffWinner
    {
        /// <summary>
        /// Overload for callers that need neither the tiebreak reason nor its level.
        /// </summary>
        public static AllianceType? DeterminePlayoffMatchWinnerIncludingTiebreakers(
            bool isNonOTFinals,
            AllianceScore matchScoreRedParam,
            AllianceScore matchScoreBlueParam)
        {
            string tieBreakReasonNotNeeded = string.Empty;
            PlayoffTiebreakType tieBreakTypeNotNeeded = PlayoffTiebreakType.AllIdenticalInAllCategories;
            return DeterminePlayoffMatchWinnerIncludingTiebreakers(ref tieBreakReasonNotNeeded, ref tieBreakTypeNotNeeded, isNonOTFinals, matchScoreRedParam, matchScoreBlueParam);
        }

        /// <summary>
        /// Returns null for a tie, and both scores must be non-null. Each level runs only when all
        /// earlier ones tied. The reason stays empty when the totals differ or when a non-overtime
        /// final ties; the level is set only once a tiebreak level decides, and to
        /// AllIdenticalInAllCategories for a true tie.
        /// </summary>
        public static AllianceType? DeterminePlayoffMatchWinnerIncludingTiebreakers(
            ref string tieBreakReason,
            ref PlayoffTiebreakType tieBreakType,
            bool isNonOTFinals,
            AllianceScore matchScoreRedParam,
            AllianceScore matchScoreBlueParam)
        {
            AllianceType? matchWinnerAlliance = null;
            tieBreakReason = string.Empty;

            if (matchScoreRedParam.TotalPoints > matchScoreBlueParam.TotalPoints)
            {
                matchWinnerAlliance = AllianceType.Red;
            }
            else if (matchScoreBlueParam.TotalPoints > matchScoreRedParam.TotalPoints)
            {
                matchWinnerAlliance = AllianceType.Blue;
            }
            else if (isNonOTFinals)
            {
                // A tied non-overtime final is a true tie; no tiebreak level is applied.
                return matchWinnerAlliance;
            }
            else if (matchScoreRedParam.FoulPoints != matchScoreBlueParam.FoulPoints)
            {
                // Foul points are received for the other alliance's fouls, so more of them means
                // the cleaner match.
                matchWinnerAlliance = matchScoreRedParam.FoulPoints > matchScoreBlueParam.FoulPoints ? AllianceType.Red : AllianceType.Blue;
                tieBreakReason = $"{matchWinnerAlliance} Alliance, Cleaner Match (Level 1)";
                tieBreakType = PlayoffTiebreakType.FoulPoints;
            }
            else if (matchScoreRedParam.EndgamePoints != matchScoreBlueParam.EndgamePoints)
            {
                matchWinnerAlliance = matchScoreRedParam.EndgamePoints > matchScoreBlueParam.EndgamePoints ? AllianceType.Red : AllianceType.Blue;
                tieBreakReason = $"{matchWinnerAlliance} Alliance Higher Hangar Score (Level 2)";
                tieBreakType = PlayoffTiebreakType.HangarPoints;
            }
            else if ((matchScoreRedParam.AutoTaxiPoints + matchScoreRedParam.AutoCargoPoints) != (matchScoreBlueParam.AutoTaxiPoints + matchScoreBlueParam.AutoCargoPoints))
            {
                matchWinnerAlliance = (matchScoreRedParam.AutoTaxiPoints + matchScoreRedParam.AutoCargoPoints) > (matchScoreBlueParam.AutoTaxiPoints + matchScoreBlueParam.AutoCargoPoints) ? AllianceType.Red : AllianceType.Blue;
                tieBreakReason = $"{matchWinnerAlliance} Alliance Higher Auto Taxi + Cargo Score (Level 3)";
                tieBreakType = PlayoffTiebreakType.AutoTaxiAndCargoPoints;
            }
            else
            {
                // Every level was equal: the result stays null and only this reason marks the tie.
                tieBreakReason = "True Tie!";
                tieBreakType = PlayoffTiebreakType.AllIdenticalInAllCategories;
            }
            return matchWinnerAlliance;
        }
    }
}
