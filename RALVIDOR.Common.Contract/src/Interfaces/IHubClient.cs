using Microsoft.AspNetCore.SignalR.Client;
using System;
using System.Threading.Tasks;

using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Common.Contract.Interfaces
{
    /// <summary>
    /// Delegate type that informs caller of hub connection state event
    /// </summary>
    /// <param name="sender">Reference to instance that initiated the event</param>
    /// <param name="connectedParam">Informs caller whether to enable or disable some type of control due to connection result</param>
    public delegate void HubConnectionStateChangedHandler(object sender, bool connectedParam);

    /// <summary>
    /// Base contract for a SignalR hub client. It exposes the connection, its endpoint and
    /// connection-state notification, and it is disposable so the connection can be released.
    /// </summary>
    public interface IHubClient : IDisposable
    {
        /// <summary>
        /// HubConnectionStateChanged is used to inform the caller of changes to the connection state with the main hub.
        /// Specifically, it provides an unintrusive way to enable/disable controls that result from a change in the
        /// connectivity status.
        /// </summary>
        event HubConnectionStateChangedHandler HubConnectionStateChanged;

        /// <summary>
        /// Gets/Sets the end point (Uri) that is used with instantiation to create the hub connection
        /// </summary>
        Uri EndPoint { get; set; }

        /// <summary>
        /// Gets reference to the hub associated with the client to provide access to low level client to server hub api
        /// </summary>
        HubConnection Hub { get; }

        /// <summary>
        /// Get or sets whether or not the client is connected to the hub (calling the property does not perform a connect)
        /// </summary>
        bool IsConnected { get; set; }

        /// <summary>
        /// Sends a request to the hub that returns the server's date/time
        /// </summary>
        /// <returns>Date/Time from the server</returns>
        Task<DateTime> GetServerDateTime();

    }
}
