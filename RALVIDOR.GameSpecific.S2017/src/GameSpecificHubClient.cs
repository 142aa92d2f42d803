/*
 * The client side of the 2017 game hub. Each method forwards its argument to the server hub method
 * of the corresponding name through the Hub proxy that the HubClient base supplies, and the server
 * then rebroadcasts it to every client. The PLC and field-test sends call Invoke without awaiting
 * it, so their catch blocks only see exceptions thrown while starting the call, not later failures
 * of the returned task. The scoring sends are async void. Their callers cannot await them, and
 * exceptions from the awaited Invoke are logged at Info level instead of propagating. The score
 * sends also drop a null payload silently.
 */
using Autofac.Extras.NLog;
using RALVIDOR.GameSpecific.S2017.Interfaces;
using Microsoft.AspNet.SignalR.Client;
using System;
using RALVIDOR.Contract.Services;
using RALVIDOR.GameSpecific.S2017.Enums;

namespace RALVIDOR.GameSpecific.S2017
{
    public class GameSpecificHubClient : HubClient, IGameSpecificHubClient
    {
        /// <summary>
        /// The logger goes to the base class, which supplies the logger field used in every catch
        /// block below.
        /// </summary>
        public GameSpecificHubClient(ILogger loggerParam) : base(loggerParam)
        { 

        }

        /// <summary>
        /// This name must equal the server's HubName attribute, or invocations will not reach
        /// GameSpecificHub.
        /// </summary>
        protected override string HubName => "gameSpecificHub2017";

        public void PLC_IO_STATUS_GAMESPECIFIC_Changed(PLCIOStatusChangedData_GameSpecific statusChangedParam)
        {
            try
            {
                // The Task returned by Invoke is discarded, so this call returns at once, and an
                // asynchronous failure is never logged here.
                this.Hub.Invoke("PLC_IO_STATUS_GAMESPECIFIC_Changed", statusChangedParam);
            }
            catch (Exception ex)
            {
                logger.Info("PLC_IO_STATUS_GAMESPECIFIC_Changed invoke exception {0}", ex);
            }
        }
        public void PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate()
        {
            try
            {
                this.Hub.Invoke("PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate");
            }
            catch (Exception ex)
            {
                logger.Info("PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate invoke exception {0}", ex);
            }
        }

        public void FIELDTEST_GEARSENSORS_Changed(FieldTestGearSensorsChangedData param)
        {
            try
            {
                Hub.Invoke("FIELDTEST_GEARSENSORS_Changed", param);
            }
            catch (Exception ex)
            {
                logger.Info("FIELDTEST_GEARSENSORS_Changed invoke exception {0}", ex);
            }
        }
        public void FIELDTEST_GEARSENSORS_RequestUpdate()
        {
            try
            {
                Hub.Invoke("FIELDTEST_GEARSENSORS_RequestUpdate");
            }
            catch (Exception ex)
            {
                logger.Info("FIELDTEST_GEARSENSORS_RequestUpdate invoke exception {0}", ex);
            }
        }

        /// <summary>
        /// As async void, the method returns to its caller at the first await, and the try block
        /// catches a failed invocation only after the await resumes.
        /// </summary>
        public async void BlueScoringElementsChanged(ScoringElementChangedData changedParam)
        {
            try
            {
                // This method name is written in lower camel case while the server method is
                // BlueScoringElementsChanged, so it depends on the server matching names without
                // regard to case.
                await Hub.Invoke("blueScoringElementsChanged", changedParam);
            }
            catch (Exception ex)
            {
                logger.Info("BlueScoringElementsChanged invoke exception {0}", ex);
            }
        }
        public async void BlueScoringElementsRequestUpdate()
        {
            try
            {
                await Hub.Invoke("blueScoringElementsRequestUpdate");
            }
            catch (Exception ex)
            {
                logger.Info("BlueScoringElementsRequestUpdate invoke exception {0}", ex);
            }
        }
        public async void RedScoringElementsChanged(ScoringElementChangedData changedParam)
        {
            try
            {
                await Hub.Invoke("redScoringElementsChanged", changedParam);
            }
            catch (Exception ex)
            {
                logger.Info("RedScoringElementsChanged invoke exception {0}", ex);
            }
        }

        public async void RedScoringElementsRequestUpdate()
        {
            try
            {
                await Hub.Invoke("redScoringElementsRequestUpdate");
            }
            catch (Exception ex)
            {
                logger.Info("RedScoringElementsRequestUpdate invoke exception {0}", ex);
            }
        }




        public async void BlueScoreChanged(ScoreChangedData dataParam)
        {
            // A null payload causes no invoke and no log entry.
            if (dataParam != null)
            {
                try
                {
                    await Hub.Invoke("blueScoreChanged", dataParam);
                }
                catch (Exception ex)
                {
                    logger.Info("BlueScoreChanged invoke exception {0}", ex);
                }
            }
        }
        public async void BlueScoreReviewChanged(ScoreChangedData dataParam)
        {
            if (dataParam != null)
            {
                try
                {
                    await Hub.Invoke("blueScoreReviewChanged", dataParam);
                }
                catch (Exception ex)
                {
                    logger.Info("BlueScoreReviewChanged invoke exception {0}", ex);
                }
            }
        }
        public async void RedScoreChanged(ScoreChangedData dataParam)
        {
            if (dataParam != null)
            {
                try
                {
                    await Hub.Invoke("redScoreChanged", dataParam);
                }
                catch (Exception ex)
                {
                    logger.Info("RedScoreChanged invoke exception {0}", ex);
                }
            }
        }
        /// <summary>
        /// This method follows the same pattern as the other three score sends: a null check, an
        /// awaited invoke, and an Info log on failure.
        /// </summary>
        public async void RedScoreReviewChanged(ScoreChangedData dataParam)
        {
            if (dataParam != null)
            {
                try
                {
                    await Hub.Invoke("redScoreReviewChanged", dataParam);
                }
                catch (Exception ex)
                {
                    logger.Info("RedScoreReviewChanged invoke exception {0}", ex);
                }
            }
        }
    }
}
