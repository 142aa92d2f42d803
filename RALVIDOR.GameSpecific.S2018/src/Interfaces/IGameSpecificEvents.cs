/*
 * Asynchronous event calls for 2018 game data, in which each Changed call carries a data object
 * and each RequestUpdate call takes none. Red and blue have separate scoring-element and score
 * calls, and score review changes are kept apart from score changes. IGameSpecificHubClient
 * declares the same set of calls.
 */
using System.Threading.Tasks;

namespace RALVIDOR.GameSpecific.S2018.Interfaces
{
    public interface IGameSpecificEvents
    {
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
        Task FieldTestElements_Changed(FieldTestElementChangedData param);
        Task FieldTestElements_RequestUpdate();
        Task ScaleSwitchElements_Changed(ScaleSwitchElementChanged_GameSpecific param);
        Task ScaleSwitchElements_RequestUpdate();
        Task PowerupPlayed(PowerupPlayed dataParam);
    }
}
