/*
 * Wraps a SignalR HubConnection for a hub whose name each subclass supplies: Initialize builds a
 * WebSockets-only connection at EndPoint plus HubName, applies the timeouts, hooks
 * ConnectionClosed and connects with up to five attempts. A shared CancellationTokenSource decides
 * what a close means: while it is live, ConnectionClosed reconnects; once it has been cancelled by
 * an EndPoint change or by Dispose, the client only stops. Changing EndPoint after Initialize
 * tears the old connection down and calls Initialize again. IsConnected and the
 * HubConnectionStateChanged event are both updated on each successful connect and each close.
 */
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Contract.Interfaces;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.Http.Connections.Client;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RALVIDOR.Common.Contract.Services
{
    /// <summary>
    /// Base class for Client side SignalR calls to the SignalR server
    /// </summary>
    public abstract class HubClient : IHubClient
    {
        protected readonly ILogger logger;
        /// <summary>
        /// Null until Initialize runs and again after Dispose; the EndPoint setter and
        /// ConnectionClosed test it to tell a running client from one that is not started or is
        /// shut down.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource = null;
        /// <summary>
        /// Seconds; ServerTimeout is how long the server may stay silent, HandshakeTimeout how long
        /// the handshake may take. The keep-alive interval is the client's default.
        /// </summary>
        public int ServerTimeout { get; set; } = 30;
        /// <summary>
        /// Both timeouts are read only inside Initialize, so a change takes effect on the next
        /// connection built, not on the current one.
        /// </summary>
        public int HandshakeTimeout { get; set; } = 15;
        private bool endPointChanged = false;
        private Uri endPoint;
        /// <summary>
        /// Resolved against EndPoint as a relative URI in Initialize.
        /// </summary>
        protected abstract string HubName { get; }

        public event HubConnectionStateChangedHandler HubConnectionStateChanged;

        /// <summary>
        /// Raises HubConnectionStateChanged with this client as sender and the new connected flag;
        /// with no subscribers nothing happens.
        /// </summary>
        protected virtual void OnHubConnectionStateChanged(bool connectionParam)
        {
            if (HubConnectionStateChanged != null)
            {
                HubConnectionStateChanged(this, connectionParam);
            }
        }

        /// <summary>
        /// Constructor for Client with no EndPoint value.  Set EndPoint and call Initialize to connect the client
        /// </summary>
        /// <param name="loggerParam"></param>
        public HubClient(ILogger<HubClient> loggerParam)
        {
            logger = loggerParam;
        }

        /// <summary>
        /// Constructor for Client with an EndPoint value.  Call Initialize to connect the client
        /// </summary>
        /// <param name="clientUriParam"></param>
        /// <param name="loggerParam"></param>
        public HubClient(Uri clientUriParam, ILogger<HubClient> loggerParam)
        {
            logger = loggerParam;
            EndPoint = clientUriParam;
        }

        public HubConnection Hub { get; private set; }
        public Uri EndPoint
        {
            get
            {
                return endPoint;
            }
            // Before Initialize this only records the address. After Initialize it cancels the
            // token source so a close in progress will not reconnect, detaches ConnectionClosed,
            // disposes the old connection while waiting at most 5000 ms, and then calls Initialize
            // to connect to the new address.
            set
            {
                endPoint = value;

                if (cancellationTokenSource != null)
                {
                    cancellationTokenSource.Cancel();

                    if (Hub != null)
                    {
                        HubConnection conn = Hub;
                        // Hub is cleared before disposal so that a ConnectionClosed still running
                        // finds no connection to stop.
                        Hub = null;

                        try
                        {
                            conn.Closed -= ConnectionClosed;
                        }
                        catch (Exception e)
                        {
                            logger.LogError("Exception HubClient", e);
                        }
                        finally
                        {
                            if (!conn.DisposeAsync().Wait(5000))
                            {
                                logger.LogError("HubClient DisposeAsync timeout");
                            }
                        }
                    }

                    Initialize();
                }
            }
        }

        public bool IsConnected { get; set; }

        /// <summary>
        /// EndPoint must be set first. Each call builds a fresh connection and token source, which
        /// is why the EndPoint setter disposes the old connection before calling it.
        /// </summary>
        public void Initialize()
        {
            logger.LogInformation(HubName + " Initialize");
            cancellationTokenSource = new CancellationTokenSource();

            Hub = new HubConnectionBuilder()
                .ConfigureLogging(logging =>
               {
                   // Only Critical messages from the SignalR client's own logging pass; this class
                   // reports through its own logger.
                   logging.SetMinimumLevel(LogLevel.Critical);
               })
                .WithUrl(new Uri(EndPoint, HubName), (opts) =>
                {
                    // WebSockets only, so no fallback transport is tried.
                    opts.Transports = HttpTransportType.WebSockets;
                })
                .Build();

            Hub.ServerTimeout = TimeSpan.FromSeconds(ServerTimeout);
            Hub.HandshakeTimeout = TimeSpan.FromSeconds(HandshakeTimeout);
            Hub.Closed += ConnectionClosed;

            // Runs ConnectAsync through AsyncUtility.RunSync from this synchronous method.
            AsyncUtility.RunSync(ConnectAsync);
        }

        /// <summary>
        /// Tries StartAsync up to five times. Cancellation or a disposed connection ends the loop
        /// at once; any other failure waits 5000 ms and retries. If the endpoint never answers,
        /// that is five failures and five delays, about 25 seconds plus the attempts themselves,
        /// and IsConnected keeps its previous value.
        /// </summary>
        protected async Task ConnectAsync()
        {
            logger.LogDebug("ConnectAsync - Start");

            for (int i = 0; i < 5; i++)
            {
                try
                {
                    // Checked before each attempt so a client shut down during a retry delay stops
                    // instead of starting again.
                    if (cancellationTokenSource.IsCancellationRequested)
                    {
                        logger.LogDebug("ConnectAsync - CancellationRequested");
                        break;
                    }

                    // The token lets Dispose or an EndPoint change abort a start in progress; that
                    // abort surfaces as OperationCanceledException and ends the loop.
                    await Hub.StartAsync(cancellationTokenSource.Token);
                    IsConnected = true;
                    OnHubConnectionStateChanged(IsConnected);

                    logger.LogDebug("ConnectAsync - Connected");
                    break;
                }
                catch (OperationCanceledException e)
                {
                    logger.LogError(e, "OperationCancelledException");
                    break;
                }
                catch (ObjectDisposedException e)
                {
                    logger.LogError(e, "ObjectDisposedException");
                    break;
                }
                catch (Exception e)
                {
                    logger.LogError(e, $"Exception Failed to connect to {HubName} at {EndPoint}, retrying in 5000ms");
                    await Task.Delay(5000);
                    continue;
                }
            }
        }

        /// <summary>
        /// Subscribed to Hub.Closed. It reports disconnection first, then reconnects through
        /// ConnectAsync only while the token source exists and is not cancelled; otherwise it stops
        /// the connection if one is still set. Errors here are logged, not rethrown.
        /// </summary>
        protected virtual async Task ConnectionClosed(Exception arg)
        {
            try
            {
                logger.LogDebug("Connection Closed");
                IsConnected = false;
                OnHubConnectionStateChanged(IsConnected);

                if (cancellationTokenSource == null || cancellationTokenSource.IsCancellationRequested)
                {
                    if (Hub != null) await Hub.StopAsync();
                }
                else
                {
                    await ConnectAsync();
                }
            }
            catch (Exception e)
            {
                logger.LogError(e, $"Unable to reestablish connection to {HubName} at {EndPoint}");
            }
        }

        /// <summary>
        /// Invokes the server hub method of the same name; it needs a connection, since Hub is null
        /// before Initialize and after Dispose.
        /// </summary>
        public async Task<DateTime> GetServerDateTime()
        {
            logger.LogDebug("GetServerDateTime");
            return await Hub.InvokeAsync<DateTime>(nameof(GetServerDateTime));
        }

        public void Dispose()
        {
            logger.LogDebug("Dispose");
            Dispose(true);

            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose(false) releases nothing in this class; the connection is torn down only through
        /// Dispose().
        /// </summary>
        ~HubClient()
        {
            logger.LogDebug("Destructor");
            Dispose(false);
        }

        /// <summary>
        /// Tears down the same way as the EndPoint setter, then disposes and clears the token
        /// source, so a later EndPoint change does not reinitialize and a second Dispose does
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                logger.LogDebug("Disposing");

                if (cancellationTokenSource != null)
                {
                    cancellationTokenSource.Cancel();

                    if (Hub != null)
                    {
                        HubConnection conn = Hub;
                        Hub = null;

                        try
                        {
                            conn.Closed -= ConnectionClosed;
                        }
                        catch (Exception e)
                        {
                            logger.LogError("Exception HubClient", e);
                        }
                        finally
                        {
                            if (!conn.DisposeAsync().Wait(5000))
                            {
                                logger.LogError("HubClient DisposeAsync timeout");
                            }
                        }
                    }

                    cancellationTokenSource.Dispose();
                    cancellationTokenSource = null;
                }
            }
        }
    }
}
