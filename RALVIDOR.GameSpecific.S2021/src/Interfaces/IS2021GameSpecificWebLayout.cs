/*
 * Marks the shared web layout contract as the S2021 game's own type.
 */
using RALVIDOR.Common.Contract.Interfaces;

namespace RALVIDOR.GameSpecific.S2021.Interfaces
{
    public interface IS2021GameSpecificWebLayout : IGameSpecificWebLayout
    {
    }
}
