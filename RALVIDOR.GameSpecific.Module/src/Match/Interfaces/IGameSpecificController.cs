/*
 * Extends the generic match controller with a MatchScore object and a separate scoring view model
 * for each of the blue and red alliances.
 */
namespace RALVIDOR.GameSpecific.Module.Match.Interfaces
{
    using Contract.Interfaces;
    using S2018;

    public interface IGameSpecificController : IGameGenericController
    {
        MatchScore MatchScoreObject { get; }

        IAllianceScoringViewModel BlueAllianceScoringViewModel { get; set; }

        IAllianceScoringViewModel RedAllianceScoringViewModel { get; set; }
    }
}
