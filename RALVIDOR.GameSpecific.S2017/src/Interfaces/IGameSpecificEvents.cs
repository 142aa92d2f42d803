/*
 * Two SignalR-facing contracts for 2017 game messages. IGameSpecificEvents receives per-alliance
 * scoring-element and score updates as awaitable Tasks, and PLC I/O and gear-sensor updates as
 * plain calls. IGameSpecificHubClient sends the same messages as void calls, holds a settable
 * IHubProxy and exposes Initialize, which takes an endpoint string. Each Changed message carries a
 * data object, and each RequestUpdate carries none.
 */
using System;
using System.Threading.Tasks;

namespace RALVIDOR.GameSpecific.S2017.Interfaces
{
    public interface IGameSpecificEvents
    {
        Task BlueScoringElementsChanged(ScoringElementChangedData param);
        Task BlueScoringElementsRequestUpdate();
        Task BlueScoreChanged(ScoreChangedData param);
        /// <summary>
        /// Review and live score changes share the ScoreChangedData payload and differ only in the
        /// method called.
        /// </summary>
        Task BlueScoreReviewChanged(ScoreChangedData param);

        Task RedScoringElementsChanged(ScoringElementChangedData param);
        Task RedScoringElementsRequestUpdate();
        Task RedScoreChanged(ScoreChangedData param);
        Task RedScoreReviewChanged(ScoreChangedData param);

        /// <summary>
        /// These four return void, unlike the Task-returning scoring methods above, so callers
        /// cannot await them.
        /// </summary>
        void PLC_IO_STATUS_GAMESPECIFIC_Changed(PLCIOStatusChangedData_GameSpecific param);
        void PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate();
        void FIELDTEST_GEARSENSORS_Changed(FieldTestGearSensorsChangedData param);
        void FIELDTEST_GEARSENSORS_RequestUpdate();
    }

    // ReSharper disable once InconsistentNaming
    public interface IGameSpecificHubClient : IDisposable
    {
        System.Threading.Tasks.Task Initialize(string endPointParam);

        Microsoft.AspNet.SignalR.Client.IHubProxy Hub { get; set; }

        void PLC_IO_STATUS_GAMESPECIFIC_Changed(PLCIOStatusChangedData_GameSpecific param);
        void PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate();
        void FIELDTEST_GEARSENSORS_Changed(FieldTestGearSensorsChangedData param);
        void FIELDTEST_GEARSENSORS_RequestUpdate();
        void BlueScoringElementsChanged(ScoringElementChangedData param);
        void BlueScoringElementsRequestUpdate();
        void RedScoringElementsChanged(ScoringElementChangedData param);
        void RedScoringElementsRequestUpdate();
        void RedScoreChanged(ScoreChangedData dataParam);
        void RedScoreReviewChanged(ScoreChangedData dataParam);
        void BlueScoreChanged(ScoreChangedData dataParam);
        void BlueScoreReviewChanged(ScoreChangedData dataParam);
    }
}
