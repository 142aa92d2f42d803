// Stand-in for obs-websocket-dotnet: OBSWebsocket (Connect with the 4.x authentication handshake, GetVersion,
// ListScenes, SetCurrentScene, Connected/Disconnected), OBSVersion, OBSScene and AuthFailureException.
// Requests are sent one at a time and answered synchronously; event messages from OBS are skipped.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace OBSWebsocketDotNet
{
    public class AuthFailureException : Exception
    {
        public AuthFailureException() : base("Authentication failed.") { }
    }

    public class OBSVersion
    {
        public string OBSStudioVersion { get; set; }
    }

    public class OBSScene
    {
        public string Name { get; set; }
    }

    public class OBSWebsocket
    {
        private readonly object requestLock = new object();
        private ClientWebSocket socket;
        private int messageId;

        public event EventHandler Connected;
        public event EventHandler Disconnected;

        public bool IsConnected => socket != null && socket.State == WebSocketState.Open;

        /// <summary>Opens the connection and authenticates when OBS asks for a password.</summary>
        public void Connect(string url, string password)
        {
            lock (requestLock)
            {
                socket?.Dispose();
                socket = new ClientWebSocket();
                socket.ConnectAsync(new Uri(url), CancellationToken.None).GetAwaiter().GetResult();
            }
            JObject auth = SendRequest("GetAuthRequired");
            if ((bool?)auth["authRequired"] == true)
            {
                string secret = HashBase64((password ?? string.Empty) + (string)auth["salt"]);
                JObject result = SendRequest("Authenticate", new JObject { ["auth"] = HashBase64(secret + (string)auth["challenge"]) }, false);
                if ((string)result["status"] != "ok")
                {
                    Disconnect();
                    throw new AuthFailureException();
                }
            }
            Connected?.Invoke(this, EventArgs.Empty);
        }

        public void Disconnect()
        {
            lock (requestLock)
            {
                if (socket == null) return;
                try
                {
                    if (socket.State == WebSocketState.Open)
                        socket.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).GetAwaiter().GetResult();
                }
                catch (WebSocketException) { }
                socket.Dispose();
                socket = null;
            }
            Disconnected?.Invoke(this, EventArgs.Empty);
        }

        public OBSVersion GetVersion()
        {
            JObject result = SendRequest("GetVersion");
            return new OBSVersion { OBSStudioVersion = (string)result["obs-studio-version"] };
        }

        public List<OBSScene> ListScenes()
        {
            JObject result = SendRequest("GetSceneList");
            return ((JArray)result["scenes"] ?? new JArray()).Select(s => new OBSScene { Name = (string)s["name"] }).ToList();
        }

        public void SetCurrentScene(string sceneName)
        {
            SendRequest("SetCurrentScene", new JObject { ["scene-name"] = sceneName });
        }

        private JObject SendRequest(string requestType, JObject fields = null, bool throwOnError = true)
        {
            JObject response;
            lock (requestLock)
            {
                if (!IsConnected) throw new InvalidOperationException("Not connected to OBS.");
                string id = (++messageId).ToString();
                JObject request = fields ?? new JObject();
                request["request-type"] = requestType;
                request["message-id"] = id;
                try
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(request.ToString(Newtonsoft.Json.Formatting.None));
                    socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None).GetAwaiter().GetResult();
                    do { response = JObject.Parse(ReceiveAsync().GetAwaiter().GetResult()); }
                    while ((string)response["message-id"] != id);
                }
                catch (Exception ex) when (ex is WebSocketException || ex is InvalidOperationException)
                {
                    socket.Dispose();
                    socket = null;
                    ThreadPool.QueueUserWorkItem(_ => Disconnected?.Invoke(this, EventArgs.Empty));
                    throw;
                }
            }
            if (throwOnError && (string)response["status"] == "error")
                throw new InvalidOperationException((string)response["error"]);
            return response;
        }

        private async Task<string> ReceiveAsync()
        {
            var buffer = new ArraySegment<byte>(new byte[8192]);
            var message = new System.IO.MemoryStream();
            WebSocketReceiveResult result;
            do
            {
                result = await socket.ReceiveAsync(buffer, CancellationToken.None).ConfigureAwait(false);
                if (result.MessageType == WebSocketMessageType.Close) throw new WebSocketException("OBS closed the connection.");
                message.Write(buffer.Array, 0, result.Count);
            }
            while (!result.EndOfMessage);
            return Encoding.UTF8.GetString(message.ToArray());
        }

        private static string HashBase64(string input)
        {
            using (var sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(input)));
        }
    }
}
