using Autofac;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Base.Helpers;
using RALVIDOR.Common.Contract;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataRepository;
using RALVIDOR.DataService;
using RALVIDOR.DataService.GameSpecific;
using RALVIDOR.EventWizard.Module.Controllers;
using RALVIDOR.EventWizard.Module.Interfaces;
using RALVIDOR.EventWizard.Module.Services;
using RALVIDOR.GameSpecific.S2022;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RALVIDOR.Services.Tests
{
    /// <summary>
    /// The data services, the event wizard's controllers and the web's reports controller in an
    /// Autofac container registered as the Field Server Web's Startup and the event wizard's module
    /// do, on PostgreSQL (as the data tests: a system database made afresh once per run, each event
    /// in its own schema).
    /// </summary>
    public sealed class Env : IDisposable
    {
        private const string Server = "Data Source=127.0.0.1;User ID=ralvidor;Password=ralvidor;PostgreSQL Database=ralvidor_services;";
        private static readonly object gate = new object();
        private static bool ready;
        public static readonly Guid SeasonId = Guid.NewGuid();
        private readonly IContainer container;
        public readonly string Code;
        public Guid EventId;
        public Dictionary<int, Guid> Teams = new Dictionary<int, Guid>();

        private static DbContextOptions Options(string catalog) => new DbContextOptionsBuilder().UseSqlServer(Server + "Initial Catalog=" + catalog).Options;

        public Env(string code)
        {
            Code = code;
            lock (gate)
            {
                if (!ready)
                {
                    using (var context = new SELVIBEXDbSystemContextV1(Options("SELVIBEX_Prod_2022_V1_System")))
                    {
                        context.Database.EnsureDeleted();
                        context.CreateDb();
                        context.CreateDbTables();
                        context.Seasons.Add(new Season { RALVIDORSeasonId = SeasonId, Program = ProgramType.ProgramSELVIBEX, SeasonName = "2022", Year = 2022, IsActive = true });
                        context.SaveChanges();
                    }
                    ready = true;
                }
            }
            using (var evt = new SELVIBEXDbEventContextV1(Options("SELVIBEX_Evt_" + code)))
            {
                evt.Database.EnsureDeleted();
            }

            var b = new ContainerBuilder();
            b.Register(c => new SELVIBEXDbSystemContextV1(Options("SELVIBEX_Prod_2022_V1_System"))).As<IFRCDbSystemContext>().ExternallyOwned();
            b.Register(c => new SELVIBEXDbEventContextV1(Options("SELVIBEX_Evt_" + code))).As<IFRCDbEventContext>().ExternallyOwned();
            b.RegisterGeneric(typeof(NullLogger<>)).As(typeof(ILogger<>));
            b.RegisterInstance((IInfrastructureHubClient)Stub.Create(typeof(IInfrastructureHubClient)));
            b.RegisterType<RALVIDOR.Contract.Services.WifiPasswordService>().As<IWifiPasswordService>();
            b.RegisterType<RALVIDOR.Common.Infrastructure.Services.AwardEligibilityService>().As<RALVIDOR.Common.Contract.Interfaces.IAwardEligibilityService>();
            b.RegisterInstance<IMemoryCache>(new MemoryCache(new MemoryCacheOptions()));

            // Field Server Web Startup: repositories, view items and local data services.
            b.RegisterType<SettingsRepository>().As<ISettingsRepository>();
            b.RegisterType<SystemBaseRepository>().As<ISystemBaseRepository>();
            b.RegisterType<EventBaseRepository>().As<IEventBaseRepository>();
            b.RegisterType<EventWizardRepository>().As<IEventWizardRepository>();
            b.RegisterType<RankingsRepository>().As<IRankingsRepository>();
            b.RegisterType<MatchRepository>().As<IMatchRepository>();
            b.RegisterType<ReportsRepository>().As<IReportsRepository>();
            b.RegisterAssemblyTypes(typeof(MatchRepository).Assembly).Where(t => t.Name.EndsWith("ViewItem")).AsImplementedInterfaces();
            b.RegisterType<SettingsLocalDataService>().As<ISettingsDataService>();
            b.RegisterType<SettingsWithNotifyLocalDataService>().As<ISettingsWithNotifyDataService>();
            b.RegisterType<SystemBaseLocalDataService>().As<ISystemBaseDataService>();
            b.RegisterType<EventWizardDataService>().As<IEventWizardDataService>();
            b.RegisterType<ReportsDataService>().As<IReportsDataService>();
            b.RegisterType<MatchGameSpecificLocalDataService>();
            b.RegisterType<EventBaseLocalDataService>().Keyed<IEventBaseDataService>(FieldTypes.Primary);
            b.RegisterType<MatchLocalDataService>().Keyed<IMatchDataService>(FieldTypes.Primary);
            b.RegisterType<RankingsLocalDataService>().Keyed<IRankingsDataService>(FieldTypes.Primary);
            b.RegisterType<RankingsRemoteDataService>().Keyed<IRankingsDataService>(FieldTypes.Secondary);
            Factory<ISystemBaseDataService>(b, false, true);
            Factory<IEventBaseDataService>(b, true, false);
            Factory<IMatchDataService>(b, true, false);
            Factory<IRankingsDataService>(b, true, true);

            // The event wizard's EventWizardModule (the wizard controller is made by its test), and the web's reports controller.
            b.RegisterType<EventWizardGameGenericController>().As<IEventWizardGameGenericController>().SingleInstance();
            b.RegisterType<MatchMakerService>().As<IMatchMakerService>().SingleInstance();
            b.RegisterType<RALVIDOR.FieldServer.Web.Controllers.ReportsController>();
            container = b.Build();
        }

        /// <summary>
        /// The Func&lt;FieldTypes, Uri, HttpRequest, T&gt; factories the Field Server Web registers,
        /// and the Func&lt;FieldTypes, Uri, T&gt; ones the wizard and reports controllers take.
        /// </summary>
        private static void Factory<T>(ContainerBuilder b, bool keyed, bool withoutRequest) where T : class
        {
            // Other fields' services are the remote ones, made for the primary field's address.
            Func<IComponentContext, FieldTypes, Uri, T> make = (cc, t, u) => !keyed ? cc.Resolve<T>() : t == FieldTypes.Primary ? cc.ResolveKeyed<T>(t) : cc.ResolveKeyed<T>(t, new TypedParameter(typeof(Uri), u));
            if (withoutRequest) b.Register<Func<FieldTypes, Uri, T>>(c => { var cc = c.Resolve<IComponentContext>(); return (t, u) => make(cc, t, u); });
            b.Register<Func<FieldTypes, Uri, HttpRequest, T>>(c => { var cc = c.Resolve<IComponentContext>(); return (t, u, r) => make(cc, t, u); });
        }

        public T Get<T>() => container.Resolve<T>();

        public IFRCDbSystemContext System() => Get<IFRCDbSystemContext>();

        public T Primary<T>() => container.ResolveKeyed<T>(FieldTypes.Primary);

        /// <summary>
        /// The event wizard's first steps through its data services: the event added and made
        /// active, its database created, its teams added and selected as competing.
        /// </summary>
        public Env Event(PlayoffSizeTypes alliances, TournamentType type, params int[] teamNumbers)
        {
            var wizard = Get<IEventWizardDataService>();
            EventId = Guid.NewGuid();
            wizard.AddNewEvent(new EventDetailEventWizard { RALVIDOREventId = EventId, RALVIDORSeasonId = SeasonId, EventCode = Code, EventName = "Event " + Code, City = "Town", State = "ST", Country = "Land", StartDate = DateTime.UtcNow.Date, EndDate = DateTime.UtcNow.Date.AddDays(2), AllianceCount = alliances, TournamentType = type });
            Get<ISystemBaseDataService>().CurrentlyActiveRALVIDOREventId = EventId;
            wizard.CurrentlyActiveEventDbCreate();
            foreach (int n in teamNumbers)
            {
                Teams[n] = Guid.NewGuid();
                wizard.AddNewTeam(new TeamDetailEventWizard { RALVIDORTeamId = Teams[n], TeamNumber = n, TeamName = "T" + n, TeamNameLong = "Team " + n, City = "Town", State = "ST", Country = "Land", RookieYear = 2010 });
                wizard.UpdateEventParticipant(Teams[n], true);
            }
            return this;
        }

        /// <summary>Schedule entries with their teams (Red1-3, Blue1-3 per match), as the schedule steps insert them.</summary>
        public Guid[] Schedule(TournamentLevel level, params int[][] matches)
        {
            var details = new List<ScheduleDetail>();
            var stations = new List<ScheduleStation>();
            DateTime now = DateTime.UtcNow;
            for (int m = 0; m < matches.Length; m++)
            {
                var sd = new ScheduleDetail { RALVIDORScheduleDetailId = Guid.NewGuid(), RALVIDOREventId = EventId, TournamentLevel = level, MatchNumber = m + 1, FieldType = FieldTypes.Primary, Description = level + " " + (m + 1), StartTime = now.AddMinutes(m), CreatedOn = now, ModifiedOn = now };
                details.Add(sd);
                for (int s = 0; s < 6; s++)
                {
                    int team = matches[m][s];
                    stations.Add(new ScheduleStation { RALVIDORScheduleDetailId = sd.RALVIDORScheduleDetailId, RALVIDOREventId = EventId, Alliance = s < 3 ? AllianceType.Red : AllianceType.Blue, Station = (StationType)(s % 3 + 1), RALVIDORTeamId = team == 0 ? (Guid?)null : Teams[team], CreatedOn = now, ModifiedOn = now });
                }
            }
            var wizard = Get<IEventWizardDataService>();
            wizard.GetOrMakeRALVIDORScheduleParameterId(level);
            wizard.InsertNewSchedule(details, stations);
            return details.Select(d => d.RALVIDORScheduleDetailId).ToArray();
        }

        /// <summary>
        /// Alliance selection of 12 teams, alliance a being captain t[3a-3], first pick t[3a-2] and
        /// second pick t[3a-1], and the four-alliance playoff schedule: semifinals 1 v 4 (matches 1,
        /// 3, 5) and 2 v 3 (2, 4, 6), finals 7-9 without teams yet.
        /// </summary>
        public Guid[] Playoffs(int[] t)
        {
            var wizard = Get<IEventWizardDataService>();
            wizard.GetAllAlliances();
            for (int i = 0; i < 12; i++)
            {
                wizard.UpdateAllianceAssignment(Teams[t[i]], i / 3 + 1, (AllianceParticipantType)(i % 3 + 1));
            }
            alliances = t;
            return Schedule(TournamentLevel.Playoff, Enumerable.Range(0, 9).Select(m => m >= 6 ? new int[6] : m % 2 == 0 ? Alliance(1).Concat(Alliance(4)).ToArray() : Alliance(2).Concat(Alliance(3)).ToArray()).ToArray());
        }

        private int[] alliances;

        /// <summary>An alliance's teams as they stand at stations 1-3: first pick, captain, second pick.</summary>
        public int[] Alliance(int a) => new[] { alliances[3 * a - 2], alliances[3 * a - 3], alliances[3 * a - 1] };

        /// <summary>
        /// Plays a scheduled match through the match data service as the match play screens do:
        /// prestart with the scheduled teams, teleop end, then the scorekeeper's commit of the score.
        /// </summary>
        public Guid Play(Guid scheduleDetailId, int red, int blue, Action<AllianceScore, AllianceScore> edit = null, params int[] disqualified)
        {
            var service = Primary<IMatchDataService>();
            ScheduleDetail sd = Get<IMatchRepository>().GetScheduleDetailAndStations(scheduleDetailId);
            var numbers = Teams.ToDictionary(x => x.Value, x => x.Key);
            IDriverStationConfig[] stations = sd.Stations.Where(s => s.RALVIDORTeamId != null).Select(s => new DriverStationConfig { Alliance = s.Alliance, Station = s.Station, TeamNumber = numbers[s.RALVIDORTeamId.Value], IsDisqualified = disqualified.Contains(numbers[s.RALVIDORTeamId.Value]) }).ToArray();
            Guid matchId = service.InsertOrUpdateMatch(scheduleDetailId, FieldTypes.Primary, stations, null, true).Item1;
            service.UpdateMatchAutoStart(matchId, DateTime.UtcNow);
            service.UpdateMatchCycleTime(matchId, sd.TournamentLevel);
            service.UpdateMatchTeleopEnd(matchId, DateTime.UtcNow);
            service.UpdateMatchPostMatch(matchId, DateTime.UtcNow);

            var score = new MatchScore { RedAllianceScore = new AllianceScore { TotalPoints = red }, BlueAllianceScore = new AllianceScore { TotalPoints = blue } };
            edit?.Invoke(score.RedAllianceScore, score.BlueAllianceScore);
            var item = service.GetEmptyMatchModuleMatchViewItem();
            item.Value.MatchId = matchId;
            item.Value.RedScore = red;
            item.Value.BlueScore = blue;
            item.Value.ScoreDetails = SerializationHelper.ToByteArray(new[] { new ScoreRecordGeneric<MatchScore> { ScoreDetail = score, Timestamp = DateTime.UtcNow } });
            service.UpdateMatch(item);
            return matchId;
        }

        public void Dispose() => container.Dispose();
    }

    /// <summary>
    /// An interface whose members do nothing and return defaults (a hub client's Hub is a
    /// connection that is never started, a Task one that is done).
    /// </summary>
    public class Stub : RealProxy
    {
        private static readonly HubConnection hub = new HubConnectionBuilder().WithUrl("http://127.0.0.1:9/infrastructureHub").Build();

        private Stub(Type t) : base(t) { }

        public static object Create(Type t) => new Stub(t).GetTransparentProxy();

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            Type type = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
            object result = type == typeof(HubConnection) ? hub
                : type == typeof(System.Threading.Tasks.Task) ? System.Threading.Tasks.Task.CompletedTask
                : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
