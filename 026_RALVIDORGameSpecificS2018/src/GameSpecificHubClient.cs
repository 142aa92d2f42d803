using System;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Client;
using RALVIDOR.Common.Contract.Services;
using RALVIDOR.GameSpecific.S2018.Interfaces;
using Microsoft.Extensions.Logging;

namespace RALVIDOR.GameSpecific.S2018
{
	/// <summary>
	/// Client proxy for GameSpecificHub. Each string passed to Invoke must match a hub method name
	/// exactly, or the call never reaches it.
	/// </summary>
	public class GameSpecificHubClient : HubClient, IGameSpecificHubClient
	{
		public GameSpecificHubClient(Uri clientUriParam, ILogger<GameSpecificHubClient> loggerParam, ILoggerFactory loggerFactoryParam)
			: base(loggerParam, loggerFactoryParam)
		{
			// Connects synchronously while constructing. Any failure is only logged, so
			// construction succeeds even when the hub cannot be reached.
			try
			{
				EndPoint = clientUriParam;
				ConnectAsync().Wait();
			}
            catch (Exception ex)
			{
                logger.LogError("Error init signalr", ex);
			}
		}

		/// <summary>
		/// Must equal the name in GameSpecificHub's HubName attribute.
		/// </summary>
		protected override string HubName
		{
			get { return "gameSpecificHub"; }
		}

        #region Public  Methods

		public async Task PLC_IO_STATUS_GAMESPECIFIC_Changed(PLCIOStatusChangedData_GameSpecific statusChangedParam)
        {
            await Hub.Invoke("PLC_IO_STATUS_GAMESPECIFIC_Changed", statusChangedParam);
        }

		public async Task PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate()
		{
			await Hub.Invoke("PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate");
        }

        public async Task FieldTestElements_Changed(FieldTestElementChangedData fieldStatusChangedParam)
        {
            await Hub.Invoke("FieldTestElements_Changed", fieldStatusChangedParam);
        }

        public async Task FieldTestElements_RequestUpdate()
        {
            await Hub.Invoke("FieldTestElements_RequestUpdate");
        }

        public async Task ScaleSwitchElements_Changed(ScaleSwitchElementChanged_GameSpecific param)
        {
            await Hub.Invoke("ScaleSwitchElements_Changed", param);
        }

        public async Task ScaleSwitchElements_RequestUpdate()
        {
            await Hub.Invoke("ScaleSwitchElements_RequestUpdate");
        }

        public async Task BlueScoringElementsChanged(ScoringElementChangedData changedParam)
        {
            await Hub.Invoke("BlueScoringElementsChanged", changedParam);
        }

        public async Task BlueScoringElementsRequestUpdate()
        {
            await Hub.Invoke("BlueScoringElementsRequestUpdate");
        }

        public async Task RedScoringElementsChanged(ScoringElementChangedData changedParam)
        {
            await Hub.Invoke("RedScoringElementsChanged", changedParam);
        }

        public async Task RedScoringElementsRequestUpdate()
        {
            await Hub.Invoke("RedScoringElementsRequestUpdate");
        }

        public async Task BlueScoreChanged(ScoreChangedData dataParam)
        {
            await Hub.Invoke("BlueScoreChanged", dataParam);
        }

        public async Task BlueScoreReviewChanged(ScoreChangedData dataParam)
        {
            await Hub.Invoke("BlueScoreReviewChanged", dataParam);
        }

        public async Task RedScoreChanged(ScoreChangedData dataParam)
        {
            await Hub.Invoke("RedScoreChanged", dataParam);
        }

        public async Task RedScoreReviewChanged(ScoreChangedData dataParam)
        {
            await Hub.Invoke("RedScoreReviewChanged", dataParam);
        }

        /// <summary>
        /// The parameter type is the PowerupPlayed data class, sent under the hub method of the
        /// same name.
        /// </summary>
        public async Task PowerupPlayed(PowerupPlayed dataParam)
        {
            await Hub.Invoke("PowerupPlayed", dataParam);
        }

        #endregion
    }
}
