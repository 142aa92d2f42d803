/*
 * Innovation challenge state, adding the solution's name to the shared challenge fields.
 */
using RALVIDOR.GameSpecific.S2021.AtHome.Enums;

namespace RALVIDOR.GameSpecific.S2021.AtHome.Models.v1
{
    public class InnovationChallenge: ChallengeBase
    {
        public string NameOfSolution { get; set; }
    }
}
