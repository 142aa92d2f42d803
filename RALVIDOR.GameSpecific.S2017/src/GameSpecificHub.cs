/*
 * A SignalR server hub that relays game-specific messages. Each method, when called by a client,
 * rebroadcasts the same payload to every connected client through the typed IGameSpecificEvents
 * proxy and writes a trace log. Changed methods forward data, and RequestUpdate methods forward an
 * argumentless event. The PLC and field-test relays are synchronous and do not await the
 * broadcast. The score relays await it and log any exception instead of returning it to the
 * caller. GameSpecificHubClient calls these methods by string name, so renaming a method here
 * silently breaks those calls.
 */
using Autofac.Extras.NLog;
using RALVIDOR.GameSpecific.S2017.Interfaces;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using System;
using System.Threading.Tasks;


namespace RALVIDOR.GameSpecific.S2017
{
    /// <summary>
    /// Clients connect by this name, so it must match HubName in GameSpecificHubClient.
    /// </summary>
    [HubName("gameSpecificHub2017")]
    public class GameSpecificHub : Hub<IGameSpecificEvents>
    {
        private readonly ILogger logger;

        /// <summary>
        /// The logger is injected through the constructor and used for every relay's trace and
        /// error output.
        /// </summary>
        public GameSpecificHub(ILogger loggerParam)
        {
            this.logger = loggerParam;
        }

        /// <summary>
        /// The connection lifecycle overrides only defer to the base hub, so any per-connection
        /// handling would be added here.
        /// </summary>
        public override Task OnConnected()
        {
            return base.OnConnected();
        }

        public override Task OnDisconnected(bool stopCalledParam)
        {
            return base.OnDisconnected(stopCalledParam);
        }

        public override Task OnReconnected()
        {
            return base.OnReconnected();
        }



        public void PLC_IO_STATUS_GAMESPECIFIC_Changed(PLCIOStatusChangedData_GameSpecific param)
        {
            logger.Trace("PLC_IO_STATUS_GAMESPECIFIC_Changed");
            // Clients.All includes the caller, so the sender also receives its own message back.
            Clients.All.PLC_IO_STATUS_GAMESPECIFIC_Changed(param);
        }
        public void PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate()
        {
            logger.Trace("PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate");
            // No data is carried, only the event itself, which every client receives.
            Clients.All.PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate();
        }

        public void FIELDTEST_GEARSENSORS_Changed(FieldTestGearSensorsChangedData param)
        {
            logger.Trace("FIELDTEST_GEARSENSORS_Changed");
            Clients.All.FIELDTEST_GEARSENSORS_Changed(param);
        }
        public void FIELDTEST_GEARSENSORS_RequestUpdate()
        {
            logger.Trace("FIELDTEST_GEARSENSORS_RequestUpdate");
            Clients.All.FIELDTEST_GEARSENSORS_RequestUpdate();
        }
        



        private static readonly object _scoreGoalsLock = new object();
        private static readonly object _lastPlayStatusLock = new object();

        /// <summary>
        /// Awaiting the broadcast lets a send failure reach the catch block. Such a failure is
        /// logged as an error and the task completes normally for the calling client.
        /// </summary>
        public async Task BlueScoringElementsChanged(ScoringElementChangedData param)
        {
            try
            {
                logger.Trace("GameSpecificHub:BlueScoringElementsChanged {0}", param);
                await Clients.All.BlueScoringElementsChanged(param);
            }
            catch (Exception ex)
            {
                logger.Error("SignalR server error BlueScoringElementsChanged", ex);
            }
        }
        public async Task BlueScoringElementsRequestUpdate()
        {
            try
            {
                logger.Trace("GameSpecificHub:BlueScoringElementsRequestUpdate");
                await Clients.All.BlueScoringElementsRequestUpdate();
            }
            catch (Exception ex)
            {
                logger.Error("SignalR server error BlueScoringElementsRequestUpdate", ex);
            }
        }

        public async Task BlueScoreChanged(ScoreChangedData param)
        {
            try
            {
                logger.Trace("GameSpecificHub:BlueScoreChanged {0}", param);
                await Clients.All.BlueScoreChanged(param);
            }
            catch (Exception ex)
            {
                logger.Error("SignalR server error BlueScoreChanged", ex);
            }
        }
        /// <summary>
        /// The review variant takes the same payload type as BlueScoreChanged but raises a separate
        /// client event, so listeners can tell the two apart.
        /// </summary>
        public async Task BlueScoreReviewChanged(ScoreChangedData param)
        {
            try
            {
                logger.Trace("GameSpecificHub:BlueScoreReviewChanged {0}", param);
                await Clients.All.BlueScoreReviewChanged(param);
            }
            catch (Exception ex)
            {
                logger.Error("SignalR server error BlueScoreReviewChanged", ex);
            }
        }

        /// <summary>
        /// The red methods mirror the blue ones exactly, including the trace and error text, apart
        /// from the names.
        /// </summary>
        public async Task RedScoringElementsChanged(ScoringElementChangedData param)
        {
            try
            {
                logger.Trace("GameSpecificHub:RedScoringElementsChanged {0}", param);
                await Clients.All.RedScoringElementsChanged(param);
            }
            catch (Exception ex)
            {
                logger.Error("SignalR server error RedScoringElementsChanged", ex);
            }
        }
        public async Task RedScoringElementsRequestUpdate()
        {
            try
            {
                logger.Trace("GameSpecificHub:RedScoringElementsRequestUpdate");
                await Clients.All.RedScoringElementsRequestUpdate();
            }
            catch (Exception ex)
            {
                logger.Error("SignalR server error RedScoringElementsRequestUpdate", ex);
            }
        }

        public async Task RedScoreChanged(ScoreChangedData param)
        {
            try
            {
                logger.Trace("GameSpecificHub:RedScoreChanged {0}", param);
                await Clients.All.RedScoreChanged(param);
            }
            catch (Exception ex)
            {
                logger.Error("SignalR server error RedScoreChanged", ex);
            }
        }
        public async Task RedScoreReviewChanged(ScoreChangedData param)
        {
            try
            {
                logger.Trace("GameSpecificHub:RedScoreReviewChanged {0}", param);
                await Clients.All.RedScoreReviewChanged(param);
            }
            catch (Exception ex)
            {
                logger.Error("SignalR server error RedScoreReviewChanged", ex);
            }
        }
    }


}
