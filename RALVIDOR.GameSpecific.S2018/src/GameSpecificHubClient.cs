/*
 * Client-side counterpart of the game-specific hub. Each method invokes the server hub method of
 * the same name, passing its argument through, so the server can rebroadcast it to all clients.
 * The connection itself comes from the HubClient base: the constructor sets EndPoint before
 * calling Initialize, so Initialize sees the target address. HubName must equal the server's hub
 * name.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;
using RALVIDOR.Common.Contract.Services;
using RALVIDOR.GameSpecific.S2018.Interfaces;
using Microsoft.Extensions.Logging;

namespace RALVIDOR.GameSpecific.S2018
{
	public class GameSpecificHubClient : HubClient, IGameSpecificHubClient
	{
		/// <summary>
		/// Errors during setup are caught and logged rather than thrown, so construction completes
		/// even if Initialize fails.
		/// </summary>
		public GameSpecificHubClient(Uri clientUriParam, ILogger<GameSpecificHubClient> loggerParam, ILoggerFactory loggerFactoryParam)
			: base(loggerParam)
		{
			try
			{
				// This must be assigned before Initialize runs, since Initialize is called right
				// after and relies on the base class endpoint.
				EndPoint = clientUriParam;
				Initialize();
			}
            catch (Exception ex)
			{
                logger.LogError("Error init signalr", ex);
			}
		}

		/// <summary>
		/// This must equal the server's [HubName] value, or the client will not reach the hub's
		/// methods.
		/// </summary>
		protected override string HubName
		{
			get { return "gameSpecificHub"; }
		}

        #region Public  Methods

		/// <summary>
		/// Each call awaits the server's completion of the invocation. The method name strings must
		/// match the hub methods exactly, because InvokeAsync finds them by name at run time and
		/// the compiler does not check them.
		/// </summary>
		public async Task PLC_IO_STATUS_GAMESPECIFIC_Changed(PLCIOStatusChangedData_GameSpecific statusChangedParam)
        {
            await Hub.InvokeAsync("PLC_IO_STATUS_GAMESPECIFIC_Changed", statusChangedParam);
        }

		/// <summary>
		/// The parameterless request variants send only the method name; the server then broadcasts
		/// the same call to all clients.
		/// </summary>
		public async Task PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate()
		{
			await Hub.InvokeAsync("PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate");
        }

        public async Task FieldTestElements_Changed(FieldTestElementChangedData fieldStatusChangedParam)
        {
            await Hub.InvokeAsync("FieldTestElements_Changed", fieldStatusChangedParam);
        }

        public async Task FieldTestElements_RequestUpdate()
        {
            await Hub.InvokeAsync("FieldTestElements_RequestUpdate");
        }

        public async Task ScaleSwitchElements_Changed(ScaleSwitchElementChanged_GameSpecific param)
        {
            await Hub.InvokeAsync("ScaleSwitchElements_Changed", param);
        }

        public async Task ScaleSwitchElements_RequestUpdate()
        {
            await Hub.InvokeAsync("ScaleSwitchElements_RequestUpdate");
        }

        /// <summary>
        /// The blue and red methods differ only in the hub method name they invoke; the data type
        /// is the same for both alliances.
        /// </summary>
        public async Task BlueScoringElementsChanged(ScoringElementChangedData changedParam)
        {
            await Hub.InvokeAsync("BlueScoringElementsChanged", changedParam);
        }

        public async Task BlueScoringElementsRequestUpdate()
        {
            await Hub.InvokeAsync("BlueScoringElementsRequestUpdate");
        }

        public async Task RedScoringElementsChanged(ScoringElementChangedData changedParam)
        {
            await Hub.InvokeAsync("RedScoringElementsChanged", changedParam);
        }

        public async Task RedScoringElementsRequestUpdate()
        {
            await Hub.InvokeAsync("RedScoringElementsRequestUpdate");
        }

        /// <summary>
        /// Score and review updates go to separate hub methods even though both carry
        /// ScoreChangedData.
        /// </summary>
        public async Task BlueScoreChanged(ScoreChangedData dataParam)
        {
            await Hub.InvokeAsync("BlueScoreChanged", dataParam);
        }

        public async Task BlueScoreReviewChanged(ScoreChangedData dataParam)
        {
            await Hub.InvokeAsync("BlueScoreReviewChanged", dataParam);
        }

        public async Task RedScoreChanged(ScoreChangedData dataParam)
        {
            await Hub.InvokeAsync("RedScoreChanged", dataParam);
        }

        public async Task RedScoreReviewChanged(ScoreChangedData dataParam)
        {
            await Hub.InvokeAsync("RedScoreReviewChanged", dataParam);
        }

        /// <summary>
        /// Sends the power-up message to the server, which relays it to all clients through its
        /// PowerupPlayed method.
        /// </summary>
        public async Task PowerupPlayed(PowerupPlayed dataParam)
        {
            await Hub.InvokeAsync("PowerupPlayed", dataParam);
        }

        #endregion
    }
}
