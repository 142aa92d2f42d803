/*
 * Client side of the game-specific hub, extending IHubClient and IDisposable. Its twelve methods
 * have the same names and parameter types as those of IGameSpecificEvents, grouped here as PLC IO
 * status, field test and scoring. Each returns a Task. As an IDisposable, its owner should dispose
 * it when finished.
 */
using System;
using System.Threading.Tasks;
using RALVIDOR.Common.Contract.Interfaces;

namespace RALVIDOR.GameSpecific.S2019.Interfaces
{
    public interface IGameSpecificHubClient : IHubClient, IDisposable
    {
        #region Game-Specific PLC (INT32 Array)
        Task PLC_IO_STATUS_GAMESPECIFIC_Changed(PLCIOStatusChangedData_GameSpecific param);
        Task PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate();
        #endregion

        #region Field Test
        Task FieldTestElements_Changed(FieldTestElementChangedData param);
        Task FieldTestElements_RequestUpdate();
        #endregion

        #region Scoring
        Task BlueScoringElementsChanged(ScoringElementChangedData param);

        Task BlueScoringElementsRequestUpdate();

        Task RedScoringElementsChanged(ScoringElementChangedData param);

        Task RedScoringElementsRequestUpdate();

        Task RedScoreChanged(ScoreChangedData dataParam);

        Task RedScoreReviewChanged(ScoreChangedData dataParam);

        Task BlueScoreChanged(ScoreChangedData dataParam);

        Task BlueScoreReviewChanged(ScoreChangedData dataParam);
        #endregion
    }
}
