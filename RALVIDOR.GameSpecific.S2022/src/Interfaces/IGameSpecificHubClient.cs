using RALVIDOR.Common.Contract.Interfaces;
using System.Threading.Tasks;

namespace RALVIDOR.GameSpecific.S2022.Interfaces
{
    /// <summary>
    /// Client of the gameSpecificHub. Each method sends its payload to the hub method of the same
    /// name, which passes it on to every client listening for that name.
    /// </summary>
    public interface IGameSpecificHubClient : IHubClient
    {
        #region Game-Specific PLC
        Task PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate();
        Task HardwareErrors_RequestUpdate();
        #endregion

        #region Field Test
        Task FieldTestElements_RequestUpdate();
        #endregion

        #region Scoring
        Task ManualScoreChanged(ManualScoreChanged dataParam);

        Task BlueScoringElementsChanged(ScoringElementChangedData changedParam);

        Task BlueScoringElementsRequestUpdate();

        Task RedScoringElementsChanged(ScoringElementChangedData changedParam);

        Task RedScoringElementsRequestUpdate();

        /// <summary>
        /// Score and review changes use the same payload type; only the method tells them apart.
        /// </summary>
        Task RedScoreChanged(ScoreChangedData dataParam);

        Task RedScoreReviewChanged(ScoreChangedData dataParam);

        Task BlueScoreChanged(ScoreChangedData dataParam);

        Task BlueScoreReviewChanged(ScoreChangedData dataParam);
        #endregion
    }
}
