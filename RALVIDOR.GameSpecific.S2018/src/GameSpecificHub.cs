/*
 * A SignalR hub that relays game-specific field and scoring events. Each public method logs at
 * trace level and rebroadcasts its argument, unchanged, to every connected client through the
 * typed IGameSpecificEvents proxy. Events come in pairs: a Changed method carries new data, and a
 * RequestUpdate method sends a parameterless call of the same name. The hub keeps no per-call
 * state, and the caller receives its own broadcast because Clients.All targets every connection.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using RALVIDOR.GameSpecific.S2018.Interfaces;
using Microsoft.Extensions.Logging;

namespace RALVIDOR.GameSpecific.S2018
{
	/// <summary>
	/// Clients connect by this attribute value, so it must match the HubName property below and the
	/// hub name in GameSpecificHubClient.
	/// </summary>
	[HubName("gameSpecificHub")]
	public class GameSpecificHub : Hub<IGameSpecificEvents>
	{
		/// <summary>
		/// Returns the same string as the attribute, so other code can name the hub without reading
		/// the attribute.
		/// </summary>
		public static string HubName
		{
			get { return "gameSpecificHub"; }
		}

        #region Constructor

        /// <summary>
        /// Injected through the constructor; every relay method writes a trace entry here before it
        /// broadcasts.
        /// </summary>
        private readonly ILogger logger;

        public GameSpecificHub(ILogger<GameSpecificHub> loggerParam)
        {
            logger = loggerParam;
        }

        /// <summary>
        /// Returns the server's UTC clock so clients can compare it with their own; Task.Run only
        /// wraps the read in a task.
        /// </summary>
        public async Task<DateTime> GetServerDateTime()
        {
            return await Task.Run(() => DateTime.UtcNow);
        }

        #endregion

        #region Public Task Functions

        /// <summary>
        /// Forwards the PLC I/O status object to all clients as is, with no validation or copying.
        /// </summary>
        public async Task PLC_IO_STATUS_GAMESPECIFIC_Changed(PLCIOStatusChangedData_GameSpecific param)
        {
            logger.LogTrace("PLC_IO_STATUS_GAMESPECIFIC_Changed");

            await Clients.All.PLC_IO_STATUS_GAMESPECIFIC_Changed(param);
        }

        /// <summary>
        /// Takes no data; every connected client receives the parameterless call of the same name.
        /// </summary>
        public async Task PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate()
        {
            logger.LogTrace("PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate");

            await Clients.All.PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate();
        }

        public async Task FieldTestElements_Changed(FieldTestElementChangedData param)
        {
            logger.LogTrace("FieldTestElements_Changed");

            await Clients.All.FieldTestElements_Changed(param);
        }

        public async Task FieldTestElements_RequestUpdate()
        {
            logger.LogTrace("FieldTestElements_RequestUpdate");

            await Clients.All.FieldTestElements_RequestUpdate();
        }

        public async Task ScaleSwitchElements_Changed(ScaleSwitchElementChanged_GameSpecific param)
        {
            logger.LogTrace("ScaleSwitchElements_Changed");

            await Clients.All.ScaleSwitchElements_Changed(param);
        }

        public async Task ScaleSwitchElements_RequestUpdate()
        {
            logger.LogTrace("ScaleSwitchElements_RequestUpdate");

            await Clients.All.ScaleSwitchElements_RequestUpdate();
        }

        /// <summary>
        /// Scoring trace messages pass the parameter to a {0} placeholder, which the logger fills
        /// with the parameter's string form.
        /// </summary>
        public async Task BlueScoringElementsChanged(ScoringElementChangedData param)
        {
            logger.LogTrace("GameSpecificHub:BlueScoringElementsChanged {0}", param);

            await Clients.All.BlueScoringElementsChanged(param);
        }

        public async Task BlueScoringElementsRequestUpdate()
        {
            logger.LogTrace("GameSpecificHub:BlueScoringElementsRequestUpdate");

            await Clients.All.BlueScoringElementsRequestUpdate();
        }

        public async Task BlueScoreChanged(ScoreChangedData param)
        {
            logger.LogTrace("GameSpecificHub:BlueScoreChanged {0}", param);

            await Clients.All.BlueScoreChanged(param);
        }

        /// <summary>
        /// Score changes and review changes share ScoreChangedData but use separate events, so
        /// listeners tell them apart by the event name alone.
        /// </summary>
        public async Task BlueScoreReviewChanged(ScoreChangedData param)
        {
            logger.LogTrace("GameSpecificHub:BlueScoreReviewChanged {0}", param);

            await Clients.All.BlueScoreReviewChanged(param);
        }

        public async Task RedScoringElementsChanged(ScoringElementChangedData param)
        {
            logger.LogTrace("GameSpecificHub:RedScoringElementsChanged {0}", param);

            await Clients.All.RedScoringElementsChanged(param);
        }

        public async Task RedScoringElementsRequestUpdate()
        {
            logger.LogTrace("GameSpecificHub:RedScoringElementsRequestUpdate");

            await Clients.All.RedScoringElementsRequestUpdate();
        }

        public async Task RedScoreChanged(ScoreChangedData param)
        {
            logger.LogTrace("GameSpecificHub:RedScoreChanged {0}", param);

            await Clients.All.RedScoreChanged(param);
        }

        public async Task RedScoreReviewChanged(ScoreChangedData param)
        {
            logger.LogTrace("GameSpecificHub:RedScoreReviewChanged {0}", param);

            await Clients.All.RedScoreReviewChanged(param);
        }

        /// <summary>
        /// Relays a played power-up; the alliance, vault type and teleop time come from the caller
        /// unchanged.
        /// </summary>
        public async Task PowerupPlayed(PowerupPlayed param)
        {
            logger.LogTrace("GameSpecificHub:PowerupPlayed {0}", param);

            await Clients.All.PowerupPlayed(param);
        }

        #endregion

        #region Private Variables

        private static readonly object _scoreGoalsLock = new object();
        private static readonly object _lastPlayStatusLock = new object();

        #endregion
    }
}
