using RALVIDOR.Common.Contract.Services;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace RALVIDOR.GameSpecific.S2022
{
    /// <summary>
    /// Client proxy for the gameSpecificHub. Each string passed to InvokeAsync must match a hub
    /// method name exactly. Callers set the timeouts and then call Initialize to connect.
    /// </summary>
    public class GameSpecificHubClient : HubClient, IGameSpecificHubClient
    {
        public GameSpecificHubClient(Uri clientUriParam, ILogger<GameSpecificHubClient> loggerParam)
            : base(clientUriParam, loggerParam)
        {
        }

        protected override string HubName
        {
            get { return "gameSpecificHub"; }
        }

        /// <summary>
        /// Sends one hub call; a failure (e.g. no connection yet) is logged, not thrown.
        /// </summary>
        private async Task Send(string methodParam, params object[] argsParam)
        {
            try
            {
                await Hub.InvokeCoreAsync(methodParam, argsParam);
            }
            catch (Exception e)
            {
                logger.LogError(e, methodParam);
            }
        }

        public Task PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate() => Send(nameof(PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate));

        public Task HardwareErrors_RequestUpdate() => Send(nameof(HardwareErrors_RequestUpdate));

        public Task FieldTestElements_RequestUpdate() => Send(nameof(FieldTestElements_RequestUpdate));

        public Task ManualScoreChanged(ManualScoreChanged dataParam) => Send(nameof(ManualScoreChanged), dataParam);

        public Task BlueScoringElementsChanged(ScoringElementChangedData changedParam) => Send(nameof(BlueScoringElementsChanged), changedParam);

        public Task BlueScoringElementsRequestUpdate() => Send(nameof(BlueScoringElementsRequestUpdate));

        public Task RedScoringElementsChanged(ScoringElementChangedData changedParam) => Send(nameof(RedScoringElementsChanged), changedParam);

        public Task RedScoringElementsRequestUpdate() => Send(nameof(RedScoringElementsRequestUpdate));

        public Task RedScoreChanged(ScoreChangedData dataParam) => Send(nameof(RedScoreChanged), dataParam);

        public Task RedScoreReviewChanged(ScoreChangedData dataParam) => Send(nameof(RedScoreReviewChanged), dataParam);

        public Task BlueScoreChanged(ScoreChangedData dataParam) => Send(nameof(BlueScoreChanged), dataParam);

        public Task BlueScoreReviewChanged(ScoreChangedData dataParam) => Send(nameof(BlueScoreReviewChanged), dataParam);
    }
}
