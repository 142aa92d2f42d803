/*
 * Judging challenge state that adds nothing beyond the shared challenge fields.
 */
using RALVIDOR.GameSpecific.S2021.AtHome.Enums;

namespace RALVIDOR.GameSpecific.S2021.AtHome.Models.v1
{
    public class InfiniteRechargeHomeJudging : ChallengeBase
    {

    }
}
