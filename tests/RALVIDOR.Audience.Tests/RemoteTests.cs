using Microsoft.AspNetCore.Mvc.Formatters;
using Microsoft.Extensions.Logging.Abstractions;
using Newtonsoft.Json;
using RALVIDOR.Base.Enums;
using RALVIDOR.DataService;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace RALVIDOR.Audience.Tests
{
    /// <summary>
    /// The Audience Display's REST services (RALVIDOR.DataService, as RALVIDOR.Audience.Module
    /// registers them against RestAPIEndpoint) against a loopback listener that answers as the
    /// Field Server Web's API controllers do: the routes they declare, JSON written with MVC's
    /// serializer settings plus TypeNameHandling.Objects (so with "$type" names), a string result
    /// as text/plain, a void action as an empty 200.
    /// </summary>
    public class RemoteTests
    {
        private sealed class Api : IDisposable
        {
            private static readonly JsonSerializerSettings mvc = Mvc();
            private readonly HttpListener http = new HttpListener();
            private readonly Task server;
            public readonly Uri Root = new Uri($"http://127.0.0.1:{ScoreTests.FreePort()}/");
            public readonly List<string> Requests = new List<string>();

            private static JsonSerializerSettings Mvc()
            {
                var settings = JsonSerializerSettingsProvider.CreateSerializerSettings();
                settings.TypeNameHandling = TypeNameHandling.Objects;
                return settings;
            }

            public Api(Dictionary<string, object> answers)
            {
                http.Prefixes.Add(Root.ToString());
                http.Start();
                server = Task.Run(() =>
                {
                    while (http.IsListening)
                    {
                        HttpListenerContext context;
                        try { context = http.GetContext(); } catch (HttpListenerException) { return; }
                        string route = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath;
                        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                        lock (Requests) Requests.Add(body.Length == 0 ? route : route + " " + body);
                        if (!answers.TryGetValue(route, out object answer))
                            context.Response.StatusCode = 404;
                        else if (answer != null)
                        {
                            context.Response.ContentType = answer is string ? "text/plain; charset=utf-8" : "application/json; charset=utf-8";
                            byte[] bytes = Encoding.UTF8.GetBytes(answer as string ?? JsonConvert.SerializeObject(answer, mvc));
                            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        }
                        context.Response.Close();
                    }
                });
            }

            public void Dispose()
            {
                http.Stop();
                server.Wait(5000);
            }
        }

        /// <summary>
        /// The settings the Audience Display reads and saves through RALVIDOR.DataService's
        /// SettingsRemoteDataService: the hub timeout at start, the background message (a text
        /// answer), a configuration value of this machine read and saved, and a 2022 threshold the
        /// server serves under its older stage name.
        /// </summary>
        [Fact]
        public void AudienceSettingsGoThroughThePrimaryFieldsSettingsApi()
        {
            const string prefix = "/api/v1.0/settings/";
            using (var api = new Api(new Dictionary<string, object>
            {
                ["GET " + prefix + "get/get_SignalRServerTimeout"] = 45,
                ["GET " + prefix + "get/get_BackgroundVideoMessage"] = "Welcome",
                ["GET " + prefix + "get/GetScreenDisplay/AUD-1"] = ScreenDisplays.TenEighty,
                ["PUT " + prefix + "put/SetScreenDisplay/AUD-1"] = null,
                ["GET " + prefix + "get/get_OverrideThresholdStage1"] = 7
            }))
            {
                var service = new SettingsRemoteDataService(api.Root, NullLogger<SettingsRemoteDataService>.Instance);

                Assert.Equal(45, service.SignalRServerTimeout);
                Assert.Equal("Welcome", service.BackgroundVideoMessage);
                Assert.Equal(ScreenDisplays.TenEighty, service.GetScreenDisplay("AUD-1"));
                service.SetScreenDisplay("AUD-1", ScreenDisplays.SevenTwenty);
                Assert.Equal(7, service.OverrideThresholdCargoBonusLong);
                Assert.Equal(new[] { "GET " + prefix + "get/get_SignalRServerTimeout", "GET " + prefix + "get/get_BackgroundVideoMessage", "GET " + prefix + "get/GetScreenDisplay/AUD-1", "PUT " + prefix + "put/SetScreenDisplay/AUD-1 0", "GET " + prefix + "get/get_OverrideThresholdStage1" }, api.Requests);
            }
        }
    }
}
