/*
 * Picks a playoff match winner from the red and blue alliance scores. Higher TotalPoints wins
 * outright. On equal totals, a fixed chain of comparisons runs, and the first comparison with
 * unequal values decides the winner. A null result means the alliances could not be separated, and
 * the caller must handle that case.
 */
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.GameSpecific.S2017
{
    public class DeterminePlayoffWinner
    {
        /// <summary>
        /// Both score arguments are dereferenced without null checks. The result is Red, Blue, or
        /// null for a tie that no tiebreaker resolves.
        /// </summary>
        public static AllianceType? S2017_DeterminePlayoffMatchWinnerIncludingTiebreakers(bool isNonOTFinals, AllianceScore matchScoreRedParam, AllianceScore matchScoreBlueParam)
        {
            AllianceType? ret = null;

            if (matchScoreRedParam.TotalPoints > matchScoreBlueParam.TotalPoints)
            {
                ret = AllianceType.Red;
            }
            else if (matchScoreBlueParam.TotalPoints > matchScoreRedParam.TotalPoints)
            {
                ret = AllianceType.Blue;
            }
            else // continue with the official tiebreaker rules.
            {
                // When isNonOTFinals is true, equal totals return null immediately and no
                // tiebreaker is applied.
                if(isNonOTFinals)
                {
                    return ret;
                }
                
                // The tiebreak order is foul points, auto points, combined auto and teleop rotor
                // points, takeoff points, then kPa. Each step is reached only when every earlier
                // step is equal. For example, with both totals at 200, equal foul points, red auto
                // 60 and blue auto 45, the result is Red.
                if (matchScoreRedParam.FoulPoints > matchScoreBlueParam.FoulPoints)
                {
                    ret = AllianceType.Red;
                }
                else if (matchScoreBlueParam.FoulPoints > matchScoreRedParam.FoulPoints)
                {
                    ret = AllianceType.Blue;
                }
                else if (matchScoreRedParam.AutoPoints > matchScoreBlueParam.AutoPoints)
                {
                    ret = AllianceType.Red;
                }
                else if (matchScoreBlueParam.AutoPoints > matchScoreRedParam.AutoPoints)
                {
                    ret = AllianceType.Blue;
                }
                else if ((matchScoreRedParam.AutoRotorPoints + matchScoreRedParam.TeleopRotorPoints) > (matchScoreBlueParam.AutoRotorPoints + matchScoreBlueParam.TeleopRotorPoints))
                {
                    ret = AllianceType.Red;
                }
                else if ((matchScoreBlueParam.AutoRotorPoints + matchScoreBlueParam.TeleopRotorPoints) > (matchScoreRedParam.AutoRotorPoints + matchScoreRedParam.TeleopRotorPoints))
                {
                    ret = AllianceType.Blue;
                }
                else if (matchScoreRedParam.TeleopTakeoffPoints > matchScoreBlueParam.TeleopTakeoffPoints)
                {
                    ret = AllianceType.Red;
                }
                else if (matchScoreBlueParam.TeleopTakeoffPoints > matchScoreRedParam.TeleopTakeoffPoints)
                {
                    ret = AllianceType.Blue;
                }
                else if (matchScoreRedParam.Total_kPa > matchScoreBlueParam.Total_kPa)
                {
                    ret = AllianceType.Red;
                }
                else if (matchScoreBlueParam.Total_kPa > matchScoreRedParam.Total_kPa)
                {
                    ret = AllianceType.Blue;
                }
            }

            // This point is reached with null when all six comparisons are equal.
            return ret;
        }
    }
}
