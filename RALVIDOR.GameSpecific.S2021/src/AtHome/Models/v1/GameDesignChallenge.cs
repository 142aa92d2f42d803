/*
 * Game design challenge state, adding the game's name and an original-creation agreement flag to
 * the shared challenge fields.
 */
using RALVIDOR.GameSpecific.S2021.AtHome.Enums;

namespace RALVIDOR.GameSpecific.S2021.AtHome.Models.v1
{
    public class GameDesignChallenge : ChallengeBase
    {
        public string GameName { get; set; }

        public bool OriginalCreationAgree { get; set; }
    }
}
