/*
 * Asynchronous handlers for game-specific notifications, each returning a Task. Scoring elements,
 * the game-specific PLC IO status and the field test elements each pair a Changed call that
 * carries new data with an argument-free RequestUpdate call. Score and score-review changes have
 * only Changed calls, one pair for blue and one for red.
 */
using System.Threading.Tasks;

namespace RALVIDOR.GameSpecific.S2019.Interfaces
{
    /// <summary>
    /// Events interface containing specialized functions that are not defined in the RALVIDORCommon solution.
    /// </summary>
    public interface IGameSpecificEvents
    {
        #region Game-Specific PLC (INT32 Array)

        Task BlueScoringElementsChanged(ScoringElementChangedData param);
        Task BlueScoringElementsRequestUpdate();

        Task BlueScoreChanged(ScoreChangedData param);
        Task BlueScoreReviewChanged(ScoreChangedData param);

        Task RedScoringElementsChanged(ScoringElementChangedData param);
        Task RedScoringElementsRequestUpdate();

        Task RedScoreChanged(ScoreChangedData param);
        Task RedScoreReviewChanged(ScoreChangedData param);

        Task PLC_IO_STATUS_GAMESPECIFIC_Changed(PLCIOStatusChangedData_GameSpecific param);
        Task PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate();
        #endregion

        #region Field Test
        Task FieldTestElements_Changed(FieldTestElementChangedData param);
        Task FieldTestElements_RequestUpdate();
        #endregion
    }
}
