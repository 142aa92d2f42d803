/*
 * Client-side hub contract for 2018 game data that adds to IHubClient one task-returning method
 * for each game-specific event, the same set that IGameSpecificEvents declares. It also extends
 * IDisposable, so an instance should be disposed after use.
 */
using System;
using System.Threading.Tasks;
using RALVIDOR.Common.Contract.Interfaces;

namespace RALVIDOR.GameSpecific.S2018.Interfaces
{
    public interface IGameSpecificHubClient : IHubClient, IDisposable
    {
        #region Events that come from UI
        Task PLC_IO_STATUS_GAMESPECIFIC_Changed(PLCIOStatusChangedData_GameSpecific param);
        Task PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate();
        Task ScaleSwitchElements_Changed(ScaleSwitchElementChanged_GameSpecific param);
        Task ScaleSwitchElements_RequestUpdate();
        Task FieldTestElements_Changed(FieldTestElementChangedData param);
        Task FieldTestElements_RequestUpdate();
        Task BlueScoringElementsChanged(ScoringElementChangedData param);
        Task BlueScoringElementsRequestUpdate();
        Task RedScoringElementsChanged(ScoringElementChangedData param);
        Task RedScoringElementsRequestUpdate();
        /// <summary>
        /// The score calls name their argument dataParam where IGameSpecificEvents uses param; the
        /// types are the same.
        /// </summary>
        Task RedScoreChanged(ScoreChangedData dataParam);
        Task RedScoreReviewChanged(ScoreChangedData dataParam);
        Task BlueScoreChanged(ScoreChangedData dataParam);
        Task BlueScoreReviewChanged(ScoreChangedData dataParam);
        Task PowerupPlayed(PowerupPlayed dataParam);
        #endregion
    }
}
