/*
 * Abstract base holding the challenge and group pair for award-assignment models that derive from
 * it.
 */
using RALVIDOR.GameSpecific.S2021.AtHome.Enums;

namespace RALVIDOR.GameSpecific.S2021.AtHome.Models.AwardAssignment
{
    public abstract class AtHomeAwardAssignmentsBase
    {
        public ChallengesTypes Challenge { get; set; }

        public GroupTypes Group { get; set; }
    }
}
