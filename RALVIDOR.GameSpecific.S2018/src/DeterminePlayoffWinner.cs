/*
 * Decides a playoff match winner from the red and blue AllianceScore records, applying a fixed
 * chain of tiebreakers when total points are equal. The first overload discards the reason text
 * and the second returns it through an out parameter. Either returns Red, Blue, or null for a tie.
 * The reason stays empty when totals decide the match or when a non-overtime final is tied.
 */
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.GameSpecific.S2018
{
    public class DeterminePlayoffWinner
    {
        /// <summary>
        /// This overload is for callers that don't need the tiebreak text; it forwards to the
        /// out-parameter overload and drops the reason.
        /// </summary>
        public static AllianceType? DeterminePlayoffMatchWinnerIncludingTiebreakers(
            bool isNonOTFinals,
            AllianceScore matchScoreRedParam,
            AllianceScore matchScoreBlueParam)
        {
            string tieBreakReasonNotNeeded;
            return DeterminePlayoffMatchWinnerIncludingTiebreakers(out tieBreakReasonNotNeeded, isNonOTFinals, matchScoreRedParam, matchScoreBlueParam);
        }

        /// <summary>
        /// Both scores must be non-null, because the first comparison reads TotalPoints from each
        /// one.
        /// </summary>
        public static AllianceType? DeterminePlayoffMatchWinnerIncludingTiebreakers(
            out string tieBreakReason,
            bool isNonOTFinals,
            AllianceScore matchScoreRedParam,
            AllianceScore matchScoreBlueParam)
        {
            // Null means no winner; it stays null for a tied non-overtime final and for the final
            // true tie branch.
            AllianceType? matchWinnerAlliance = null;
            // The out parameter is set before any branch so it is assigned on every return path,
            // as C# requires; it stays empty when the totals differ.
            tieBreakReason = string.Empty;

            // Example: red 250 against blue 240 returns Red with an empty reason, and no tiebreak
            // level is checked.
            if (matchScoreRedParam.TotalPoints > matchScoreBlueParam.TotalPoints)
            {
                matchWinnerAlliance = AllianceType.Red;
            }
            else if (matchScoreBlueParam.TotalPoints > matchScoreRedParam.TotalPoints)
            {
                matchWinnerAlliance = AllianceType.Blue;
            }
            else
            {
                // if its a non overtime final match, we don't need to check tiebreaker levels, since they tied, its true tie.
                if (isNonOTFinals)
                {
                    // Returns early with null and an empty reason, so no tiebreak level is tried.
                    return matchWinnerAlliance;
                }
                else if (matchScoreRedParam.FoulPoints > matchScoreBlueParam.FoulPoints)
                {
                    tieBreakReason = "Red Alliance, Cleaner Match (Level 1)";
                    matchWinnerAlliance = AllianceType.Red;
                }
                else if (matchScoreBlueParam.FoulPoints > matchScoreRedParam.FoulPoints)
                {
                    tieBreakReason = "Blue Alliance, Cleaner Match (Level 1)";
                    matchWinnerAlliance = AllianceType.Blue;
                }
                else if (matchScoreRedParam.EndgamePoints > matchScoreBlueParam.EndgamePoints)
                {
                    tieBreakReason = "Red Alliance Higher Endgame Score (Parking plus Climbing, Level 2)";
                    matchWinnerAlliance = AllianceType.Red;
                }
                else if (matchScoreBlueParam.EndgamePoints > matchScoreRedParam.EndgamePoints)
                {
                    tieBreakReason = "Blue Alliance Higher Endgame Score (Parking plus Climbing, level 2)";
                    matchWinnerAlliance = AllianceType.Blue;
                }
                else if (matchScoreRedParam.AutoPoints > matchScoreBlueParam.AutoPoints)
                {
                    tieBreakReason = "Red Alliance Higher Auto Score (Level 3)";
                    matchWinnerAlliance = AllianceType.Red;
                }
                else if (matchScoreBlueParam.AutoPoints > matchScoreRedParam.AutoPoints)
                {
                    tieBreakReason = "Blue Alliance Higher Auto Score (Level 3)";
                    matchWinnerAlliance = AllianceType.Blue;
                }
                else if ((matchScoreRedParam.AutoOwnershipPoints + matchScoreRedParam.TeleopOwnershipPoints) > (matchScoreBlueParam.AutoOwnershipPoints + matchScoreBlueParam.TeleopOwnershipPoints))
                {
                    tieBreakReason = "Red Alliance Higher Auto + Teleop, Switch + Scale Ownership Points (Level 4)";
                    matchWinnerAlliance = AllianceType.Red;
                }
                else if ((matchScoreBlueParam.AutoOwnershipPoints + matchScoreBlueParam.TeleopOwnershipPoints) > (matchScoreRedParam.AutoOwnershipPoints + matchScoreRedParam.TeleopOwnershipPoints))
                {
                    tieBreakReason = "Blue Alliance Higher Auto + Teleop, Switch + Scale Ownership Points (Level 4)";
                    matchWinnerAlliance = AllianceType.Blue;
                }
                else if (matchScoreRedParam.TeleopVaultPoints > matchScoreBlueParam.TeleopVaultPoints)
                {
                    tieBreakReason = "Red Alliance Higher Vault Points (Level 5)";
                    matchWinnerAlliance = AllianceType.Red;
                }
                else if (matchScoreBlueParam.TeleopVaultPoints > matchScoreRedParam.TeleopVaultPoints)
                {
                    tieBreakReason = "Blue Alliance Higher Vault Points (Level 5)";
                    matchWinnerAlliance = AllianceType.Blue;
                }
                else
                {
                    // All five levels are equal: the winner stays null but a reason is set, unlike
                    // a tied non-overtime final.
                    tieBreakReason = "True Tie!";
                }
            }
            return matchWinnerAlliance;
        }
    }
}
