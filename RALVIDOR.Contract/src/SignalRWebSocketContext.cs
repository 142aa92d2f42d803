/*
 * Adapts an already opened WebSocket to the WebSocketContext type so it can be handed to code that
 * expects a context. The socket passed to the constructor is kept for the object's lifetime and is
 * what the WebSocket property returns.
 */
using System;
using System.Collections.Generic;
using System.Net.WebSockets;
using System.Security.Principal;
using System.Collections.Specialized;
using System.Net;

namespace RALVIDOR.Contract
{
    public class SignalRWebSocketContext : WebSocketContext
    {
        private readonly WebSocket webSocket;

        public override Uri RequestUri => throw new NotImplementedException();

        public override NameValueCollection Headers => throw new NotImplementedException();

        public override string Origin => throw new NotImplementedException();

        public override IEnumerable<string> SecWebSocketProtocols => throw new NotImplementedException();

        public override string SecWebSocketVersion => throw new NotImplementedException();

        public override string SecWebSocketKey => throw new NotImplementedException();

        public override CookieCollection CookieCollection => throw new NotImplementedException();

        public override IPrincipal User => throw new NotImplementedException();

        public override bool IsAuthenticated => throw new NotImplementedException();

        public override bool IsLocal => throw new NotImplementedException();

        public override bool IsSecureConnection => throw new NotImplementedException();

        public override WebSocket WebSocket => webSocket;

        public SignalRWebSocketContext(WebSocket webSocket) 
        {
            // The socket is stored as given, with no null check; a null socket surfaces only when
            // WebSocket is read and used.
            this.webSocket = webSocket;
        }
    }
}
