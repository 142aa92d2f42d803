using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace RALVIDOR.Services.Tests
{
    /// <summary>
    /// A secondary field's rankings service (RALVIDOR.DataService's RankingsRemoteDataService,
    /// through the factory the Field Server Web registers) against a loopback listener that answers
    /// as the Field Server Web's RankingsApiController (route api/v1.0/rankings, JSON written with
    /// TypeNameHandling.Objects).
    /// </summary>
    public class RemoteTests
    {
        [Fact]
        public void RemoteRankingsCallThePrimaryFieldsRoutes()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var http = new HttpListener();
            http.Prefixes.Add($"http://127.0.0.1:{port}/");
            http.Start();
            var requests = new List<string>();
            var team = Guid.NewGuid();
            var server = new Thread(() =>
            {
                while (http.IsListening)
                {
                    HttpListenerContext context;
                    try { context = http.GetContext(); } catch (HttpListenerException) { return; }
                    string route = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath;
                    lock (requests) requests.Add(route);
                    string body = null;
                    if (route == "GET /api/v1.0/rankings/get/GetTeamRankings")
                        body = JsonConvert.SerializeObject(new List<TeamRanking> { new TeamRanking { RALVIDORTeamId = team, Ranking = 1, SortOrder1 = 2.5m } }, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects });
                    else if (route == "GET /api/v1.0/rankings/get/CheckPlayoffAdvancement/Final/1")
                        body = "true";
                    else if (route != "PUT /api/v1.0/rankings/put/UpdateQualificationRanks")
                        context.Response.StatusCode = 404;
                    if (body != null)
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(body);
                        context.Response.ContentType = "application/json; charset=utf-8";
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    }
                    context.Response.Close();
                }
            });
            server.Start();

            try
            {
                using (var env = new Env("RM1"))
                {
                    IRankingsDataService remote = env.Get<Func<FieldTypes, Uri, HttpRequest, IRankingsDataService>>()(FieldTypes.Secondary, new Uri($"http://127.0.0.1:{port}"), null);

                    TeamRanking ranking = remote.GetTeamRankings().Single();
                    Assert.Equal(team, ranking.RALVIDORTeamId);
                    Assert.Equal(2.5m, ranking.SortOrder1);
                    Assert.True(remote.CheckPlayoffAdvancement(PlayoffSublevel.Final, 1));
                    remote.UpdateQualificationRanks();
                    var error = Assert.Throws<RALVIDORApiException>(() => remote.GetRALVIDORTeamIdsWithRankingRecord());
                    Assert.Equal(ResponseCodesType.BadEvent, error.ResponseCode);
                    Assert.Equal(new[] { "GET /api/v1.0/rankings/get/GetTeamRankings", "GET /api/v1.0/rankings/get/CheckPlayoffAdvancement/Final/1", "PUT /api/v1.0/rankings/put/UpdateQualificationRanks", "GET /api/v1.0/rankings/get/GetRALVIDORTeamIdsWithRankingRecord" }, requests);
                }
            }
            finally
            {
                http.Stop();
                server.Join(5000);
            }
        }
    }
}
