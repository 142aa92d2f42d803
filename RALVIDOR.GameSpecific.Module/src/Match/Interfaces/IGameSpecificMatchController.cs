/*
 * Extends the generic match controller with this game's match score and the blue and red alliance
 * scoring view models.
 */
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2022;

namespace RALVIDOR.GameSpecific.Module.Match.Interfaces
{
    public interface IGameSpecificMatchController : IGameGenericMatchController
    {
        MatchScore MatchScoreObject { get; }

        IAllianceScoringViewModel BlueAllianceScoringViewModel { get; set; }

        IAllianceScoringViewModel RedAllianceScoringViewModel { get; set; }
    }
}
