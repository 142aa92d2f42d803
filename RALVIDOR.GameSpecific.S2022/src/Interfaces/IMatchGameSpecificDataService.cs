using RALVIDOR.Common.Contract.Interfaces;

namespace RALVIDOR.GameSpecific.S2022.Interfaces
{
    /// <summary>
    /// The 2022 ranking service; all its calls are those of the season-independent contract.
    /// </summary>
    public interface IMatchGameSpecificDataService : IMatchGameGenericDataService
    {
    }
}
