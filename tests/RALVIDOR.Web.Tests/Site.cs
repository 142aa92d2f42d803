using Autofac.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.TestHost;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using NLog.Web;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Base.Helpers;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataRepository.ViewItems;
using RALVIDOR.FieldServer.Web;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.WindowsServices.SignalR;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RALVIDOR.Web.Tests
{
    /// <summary>
    /// The site through its own Startup on a TestServer, its hub clients joined to the SignalR
    /// service on loopback, its databases on PostgreSQL (App.config: database ralvidor_webtest).
    /// One active 2022 event of six teams and two qualification matches is set up through the
    /// web's own event wizard data service; match 1 is played through the match API when first needed.
    /// </summary>
    public sealed class Site : IDisposable
    {
        public const string Code = "WEB1", Pin = "4321", FtaUser = "fta", Year = "2022";
        public static readonly Guid FtaToken = Guid.NewGuid();
        public static readonly JsonSerializerSettings Json = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects };
        public readonly Guid EventId = Guid.NewGuid();
        public readonly Dictionary<int, Guid> Teams = Enumerable.Range(1001, 6).ToDictionary(n => n, n => Guid.NewGuid());
        public readonly Guid[] Schedule;
        private readonly IWebHost signalR;
        private readonly TestServer server;
        private readonly HttpClient client;
        private readonly Lazy<Guid> match1;

        public Site()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string root = Path.GetDirectoryName(new Uri(typeof(Site).Assembly.CodeBase).LocalPath);
            signalR = new WebHostBuilder().UseKestrel().UseContentRoot(root).UseStartup<SignalRStartup>().UseUrls($"http://127.0.0.1:{port}/").Build();
            signalR.Start();
            Environment.SetEnvironmentVariable("AppSettings__SignalREndPoint", $"http://127.0.0.1:{port}/");

            // As the Field Server Web's ServiceBootstrapper builds its host, on a TestServer instead of http.sys.
            server = new TestServer(new WebHostBuilder().ConfigureServices(s => s.AddAutofac()).UseNLog().UseContentRoot(root).UseStartup<FieldServerWebStartup>());
            client = server.CreateClient();

            using (var scope = server.Host.Services.CreateScope())
            {
                T Get<T>() => scope.ServiceProvider.GetRequiredService<T>();
                // A fresh system database, created as Program does when it is missing, with the active season.
                using (var system = Get<IFRCDbSystemContext>())
                {
                    ((DbContext)system).Database.EnsureDeleted();
                    if (!system.DbExists) { system.CreateDb(); system.CreateDbTables(forceCreate: false); }
                }
                Guid seasonId = Guid.NewGuid();
                using (var system = Get<IFRCDbSystemContext>())
                {
                    system.Seasons.Add(new Season { RALVIDORSeasonId = seasonId, Program = ProgramType.ProgramSELVIBEX, SeasonName = Year, Year = 2022, IsActive = true });
                    system.FieldApiAuths.Add(new FieldApiAuth { UserName = FtaUser, AuthorizationKey = FtaToken, AppType = AppTypes.FTA.ToString(), IsActive = true, CreatedOn = DateTime.UtcNow, ModifiedOn = DateTime.UtcNow });
                    system.SaveChanges();
                }

                // The event wizard's steps: event added and made active, its database, teams, WPA keys, schedule.
                var wizard = Get<IEventWizardDataService>();
                wizard.AddNewEvent(new EventDetailEventWizard { RALVIDOREventId = EventId, RALVIDORSeasonId = seasonId, EventCode = Code, EventName = "Event " + Code, City = "Town", State = "ST", Country = "Land", StartDate = DateTime.UtcNow.Date, EndDate = DateTime.UtcNow.Date.AddDays(2), AllianceCount = PlayoffSizeTypes.EightAlliance, TournamentType = TournamentType.Regional });
                using (var system = Get<IFRCDbSystemContext>())
                {
                    // The event PIN comes with the events downloaded from the cloud; wizard-made events have none.
                    system.FIRSTEvents.Single(e => e.RALVIDOREventId == EventId).PinCode = Pin;
                    system.SaveChanges();
                }
                Get<ISystemBaseDataService>().CurrentlyActiveRALVIDOREventId = EventId;
                using (var evt = Get<IFRCDbEventContext>()) ((DbContext)evt).Database.EnsureDeleted();
                wizard.CurrentlyActiveEventDbCreate();
                foreach (var team in Teams)
                {
                    wizard.AddNewTeam(new TeamDetailEventWizard { RALVIDORTeamId = team.Value, TeamNumber = team.Key, TeamName = "T" + team.Key, TeamNameLong = "Team " + team.Key, City = "Town", State = "ST", Country = "Land", RookieYear = 2010 });
                    wizard.UpdateEventParticipant(team.Value, true);
                }
                wizard.GenerateMissingWPAKeys();

                int[][] matches = { new[] { 1001, 1002, 1003, 1004, 1005, 1006 }, new[] { 1001, 1004, 1005, 1002, 1003, 1006 } };
                var details = matches.Select((m, i) => new ScheduleDetail { RALVIDORScheduleDetailId = Guid.NewGuid(), RALVIDOREventId = EventId, TournamentLevel = TournamentLevel.Qualification, MatchNumber = i + 1, FieldType = FieldTypes.Primary, Description = "Qualification " + (i + 1), StartTime = DateTime.UtcNow.AddMinutes(i), CreatedOn = DateTime.UtcNow, ModifiedOn = DateTime.UtcNow }).ToList();
                var stations = details.SelectMany((d, i) => matches[i].Select((team, s) => new ScheduleStation { RALVIDORScheduleDetailId = d.RALVIDORScheduleDetailId, RALVIDOREventId = EventId, Alliance = s < 3 ? AllianceType.Red : AllianceType.Blue, Station = (StationType)(s % 3 + 1), RALVIDORTeamId = Teams[team], CreatedOn = DateTime.UtcNow, ModifiedOn = DateTime.UtcNow })).ToList();
                wizard.InsertNewSchedule(details, stations);
                Get<ISystemBaseDataService>().CurrentlyActiveTournamentLevel = TournamentLevel.Qualification;
                Schedule = details.Select(d => d.RALVIDORScheduleDetailId).ToArray();
            }
            match1 = new Lazy<Guid>(() =>
            {
                Guid matchId = Play(Schedule[0], 60, 40);
                // After the commit the match screens feed the 2022 ranking data through the game-specific match route.
                Send<object>(HttpMethod.Put, "gamespecific/api/v1.0/match_gs/put/UpdateQualificationRankings/" + Schedule[0]);
                return matchId;
            });
        }

        /// <summary>Match 1 (1001-1003 red 60, 1004-1006 blue 40), played through the match API, its ranking data updated.</summary>
        public Guid Match1 => match1.Value;

        /// <summary>
        /// A scheduled match as the match play screens run it through the match API (their remote
        /// data service's routes): prestart with its teams, auto start, teleop end, post match,
        /// then the scorekeeper's score.
        /// </summary>
        public Guid Play(Guid scheduleDetailId, int red, int blue)
        {
            var stations = new[] { AllianceType.Red, AllianceType.Blue }.SelectMany(a => new[] { StationType.Station1, StationType.Station2, StationType.Station3 }.Select(s => new DriverStationConfig { Alliance = a, Station = s })).ToArray();
            var schedule = Get<MatchModuleScheduleViewItem[]>("api/v1.0/match/get/GetCurrentSchedule").Single(s => s.ScheduleDetailId == scheduleDetailId);
            int?[] numbers = { schedule.TeamNumberRed1, schedule.TeamNumberRed2, schedule.TeamNumberRed3, schedule.TeamNumberBlue1, schedule.TeamNumberBlue2, schedule.TeamNumberBlue3 };
            for (int i = 0; i < 6; i++) stations[i].TeamNumber = numbers[i].Value;
            var match = Send<Tuple<Guid, int>>(HttpMethod.Put, $"api/v1.0/match/put/InsertOrUpdateMatch/{scheduleDetailId}/Primary/True", new InsertOrUpdateMatchWebAPIData { DSConfig = stations });
            foreach (string step in new[] { "UpdateMatchAutoStart", "UpdateMatchTeleopEnd", "UpdateMatchPostMatch" })
            {
                Send<object>(HttpMethod.Put, $"api/v1.0/match/put/{step}/{match.Item1}", DateTime.UtcNow);
            }
            var score = new MatchScore { RedAllianceScore = new AllianceScore { TotalPoints = red }, BlueAllianceScore = new AllianceScore { TotalPoints = blue } };
            var item = new MatchModuleMatchViewItem { MatchId = match.Item1, RedScore = red, BlueScore = blue, ScoreDetails = SerializationHelper.ToByteArray(new[] { new RALVIDOR.Common.Contract.ScoreRecordGeneric<MatchScore> { ScoreDetail = score, Timestamp = DateTime.UtcNow } }) };
            Send<object>(HttpMethod.Put, "api/v1.0/match/put/UpdateMatch", item);
            return match.Item1;
        }

        public T Get<T>(string url) => Send<T>(HttpMethod.Get, url);

        /// <summary>A request with a JSON body written as the remote data services write it; a success answer read back as T.</summary>
        public T Send<T>(HttpMethod method, string url, object body = null)
        {
            HttpResponseMessage response = Request(method, url, body);
            string text = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.IsSuccessStatusCode, $"{method} {url}: {(int)response.StatusCode} {text}");
            if (typeof(T) == typeof(string)) return (T)(object)text;
            return string.IsNullOrEmpty(text) ? default(T) : JsonConvert.DeserializeObject<T>(text, Json);
        }

        public HttpResponseMessage Request(HttpMethod method, string url, object body = null, bool fta = false, params KeyValuePair<string, string>[] headers)
        {
            var request = new HttpRequestMessage(method, url);
            if (body != null) request.Content = new StringContent(body as string ?? JsonConvert.SerializeObject(body, Json), Encoding.UTF8, "application/json");
            if (fta) request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(FtaUser + ":" + FtaToken)));
            foreach (var header in headers) request.Headers.Add(header.Key, header.Value);
            return client.SendAsync(request).Result;
        }

        public string Page(string url)
        {
            HttpResponseMessage response = client.GetAsync(url).Result;
            string text = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.StatusCode == HttpStatusCode.OK, $"GET {url}: {(int)response.StatusCode} {text}");
            Assert.Equal("text/html", response.Content.Headers.ContentType.MediaType);
            return text;
        }

        public void Dispose()
        {
            client.Dispose();
            server.Dispose();
            signalR.Dispose();
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site> { }
}
