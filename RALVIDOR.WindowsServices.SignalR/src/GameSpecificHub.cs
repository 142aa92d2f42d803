using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using RALVIDOR.GameSpecific.S2022;
using System;
using System.Threading.Tasks;

namespace RALVIDOR.WindowsServices.SignalR
{
    /// <summary>
    /// The 2022 season's hub. Each method rebroadcasts its payload under its own name to every
    /// connected client, the caller included, and stores nothing; the S2022 GameSpecificHubClient
    /// invokes these names.
    /// </summary>
    public class GameSpecificHub : Hub
    {
        private readonly ILogger logger;
        public static string HubName { get { return "gameSpecificHub"; } }

        public GameSpecificHub(ILogger<GameSpecificHub> loggerParam)
        {
            logger = loggerParam;
        }

        public async Task<DateTime> GetServerDateTime()
        {
            return await Task.Run(() => DateTime.UtcNow);
        }

        private async Task Broadcast(string methodParam, params object[] argsParam)
        {
            logger.LogTrace("GameSpecificHub:" + methodParam);
            await Clients.All.SendCoreAsync(methodParam, argsParam);
        }

        public Task PLC_IO_STATUS_GAMESPECIFIC_Changed(PLCIOStatusChangedData_GameSpecific param) => Broadcast(nameof(PLC_IO_STATUS_GAMESPECIFIC_Changed), param);
        public Task PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate() => Broadcast(nameof(PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate));
        public Task FieldTestElements_Changed(FieldTestElementChangedData param) => Broadcast(nameof(FieldTestElements_Changed), param);
        public Task FieldTestElements_RequestUpdate() => Broadcast(nameof(FieldTestElements_RequestUpdate));
        public Task HardwareErrors_Changed(HardwareErrorsChangedData param) => Broadcast(nameof(HardwareErrors_Changed), param);
        public Task HardwareErrors_RequestUpdate() => Broadcast(nameof(HardwareErrors_RequestUpdate));
        public Task GameDetailsChanged(GameDetailsChangedData param) => Broadcast(nameof(GameDetailsChanged), param);
        public Task ManualScoreChanged(ManualScoreChanged param) => Broadcast(nameof(ManualScoreChanged), param);

        public Task BlueScoringElementsChanged(ScoringElementChangedData param) => Broadcast(nameof(BlueScoringElementsChanged), param);
        public Task BlueScoringElementsRequestUpdate() => Broadcast(nameof(BlueScoringElementsRequestUpdate));
        public Task BlueScoreChanged(ScoreChangedData param) => Broadcast(nameof(BlueScoreChanged), param);
        public Task BlueScoreReviewChanged(ScoreChangedData param) => Broadcast(nameof(BlueScoreReviewChanged), param);
        public Task RedScoringElementsChanged(ScoringElementChangedData param) => Broadcast(nameof(RedScoringElementsChanged), param);
        public Task RedScoringElementsRequestUpdate() => Broadcast(nameof(RedScoringElementsRequestUpdate));
        public Task RedScoreChanged(ScoreChangedData param) => Broadcast(nameof(RedScoreChanged), param);
        public Task RedScoreReviewChanged(ScoreChangedData param) => Broadcast(nameof(RedScoreReviewChanged), param);
    }
}
