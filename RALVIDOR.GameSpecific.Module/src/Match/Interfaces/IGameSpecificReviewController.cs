/*
 * Review counterpart of the match controller contract, exposing the same match score and settable
 * blue and red alliance scoring view models.
 */
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2022;

namespace RALVIDOR.GameSpecific.Module.Match.Interfaces
{
    public interface IGameSpecificReviewController : IGameGenericReviewController
    {
        MatchScore MatchScoreObject { get; }

        IAllianceScoringViewModel BlueAllianceScoringViewModel { get; set; }

        IAllianceScoringViewModel RedAllianceScoringViewModel { get; set; }
    }
}
