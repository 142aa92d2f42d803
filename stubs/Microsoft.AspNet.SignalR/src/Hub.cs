// Stand-in for Microsoft.AspNet.SignalR.Hub<T> and Microsoft.AspNet.SignalR.Hubs (ASP.NET SignalR 2 server): the
// typed hub base with its connection events, the caller context whose All proxy reaches every client, and the
// attribute that names a hub. The SignalR 2 host that sets Clients is not rebuilt.
using System;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Hubs;

namespace Microsoft.AspNet.SignalR.Hubs
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class HubNameAttribute : Attribute
    {
        public HubNameAttribute(string hubName)
        {
            HubName = hubName;
        }

        public string HubName { get; private set; }
    }

    public interface IHubCallerConnectionContext<T>
    {
        /// <summary>Calls every connected client.</summary>
        T All { get; }
    }
}

namespace Microsoft.AspNet.SignalR
{
    public abstract class Hub<T> where T : class
    {
        /// <summary>Set by the host for each call.</summary>
        public IHubCallerConnectionContext<T> Clients { get; set; }

        public virtual Task OnConnected()
        {
            return Task.FromResult(true);
        }

        public virtual Task OnDisconnected(bool stopCalled)
        {
            return Task.FromResult(true);
        }

        public virtual Task OnReconnected()
        {
            return Task.FromResult(true);
        }
    }
}
