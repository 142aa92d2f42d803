/*
 * Audience display controller holding a settable match state and an initialize call.
 */
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IGameGenericAudienceController
    {
        MatchStateType MatchState { get; set; }

        void Initialize();
    }
}
