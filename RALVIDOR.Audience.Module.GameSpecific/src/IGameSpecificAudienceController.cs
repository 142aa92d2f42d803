/*
 * Extends the generic audience controller contract so game-specific controllers also expose score
 * data.
 */
using RALVIDOR.Audience.Module.GameSpecific.Controllers;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.Audience.Module.GameSpecific
{
    public interface IGameSpecificAudienceController : IGameGenericAudienceController
    {
        iScoreData ScoreData { get; }
    }
}
