using Autofac;
using Autofac.Integration.Wcf;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Prism.Regions;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Common.Infrastructure.Services;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataRepository;
using RALVIDOR.DataService;
using RALVIDOR.DataService.GameSpecific;
using RALVIDOR.GameSpecific.Module.Match.Controllers;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using RALVIDOR.GameSpecific.Module.Match.Services;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using RALVIDOR.Infrastructure.Services;
using RALVIDOR.Match.Module.Controllers;
using RALVIDOR.WindowsServices.Base.DriverStation;
using RALVIDOR.WindowsServices.Base.MatchTimer;
using RALVIDOR.WindowsServices.SignalR;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RALVIDOR.Match.Tests
{
    /// <summary>
    /// The Event Manager's match side in one Autofac container, registered as 022's bootstrapper,
    /// 036's MatchModuleConfiguration and 017's GameSpecificModuleConfiguration do (their views
    /// left out: WPF does not load under Mono), on PostgreSQL (a database of these tests' own, the
    /// system database made afresh once per run, each event in its own schema). The hub clients
    /// join 003's hubs on loopback; the match timer and driver-station services (018) are hosted
    /// over WCF net.tcp on loopback as 033 hosts them, and reached through channels as 022 does.
    /// </summary>
    public sealed class Env : IDisposable
    {
        private const string Server = "Data Source=127.0.0.1;User ID=ralvidor;Password=ralvidor;PostgreSQL Database=ralvidor_matchtest;";
        private static readonly object gate = new object();
        private static readonly Guid seasonId = Guid.NewGuid();
        private static Uri hubs;
        private readonly IContainer container;
        private readonly List<ServiceHost> hosts = new List<ServiceHost>();
        public Guid EventId;
        private readonly string code;
        public readonly Dictionary<int, Guid> Teams = new Dictionary<int, Guid>();

        private static DbContextOptions Options(string catalog) => new DbContextOptionsBuilder().UseSqlServer(Server + "Initial Catalog=" + catalog).Options;

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public Env(string code, Action<ISettingsDataService> settings = null)
        {
            this.code = code;
            lock (gate)
            {
                if (hubs == null)
                {
                    using (var context = new SELVIBEXDbSystemContextV1(Options("SELVIBEX_Prod_2022_V1_System")))
                    {
                        context.Database.EnsureDeleted();
                        context.CreateDb();
                        context.CreateDbTables();
                        context.Seasons.Add(new Season { RALVIDORSeasonId = seasonId, Program = ProgramType.ProgramSELVIBEX, SeasonName = "2022", Year = 2022, IsActive = true });
                        context.SaveChanges();
                    }
                    // 003's hubs, as its ServiceBootstrapper hosts them, on a free loopback port.
                    string root = Path.GetDirectoryName(new Uri(typeof(Env).Assembly.CodeBase).LocalPath);
                    hubs = new Uri($"http://127.0.0.1:{FreePort()}/");
                    new WebHostBuilder().UseKestrel().UseContentRoot(root).UseStartup<SignalRStartup>().UseUrls(hubs.ToString()).Build().Start();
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
            b.RegisterType<RALVIDOR.Contract.Services.WifiPasswordService>().As<IWifiPasswordService>();
            b.RegisterAssemblyTypes(typeof(MatchRepository).Assembly).Where(t => t.Name.EndsWith("Repository")).AsImplementedInterfaces();
            b.RegisterAssemblyTypes(typeof(MatchRepository).Assembly).Where(t => t.Name.EndsWith("ViewItem")).AsImplementedInterfaces();

            // 022 and 036: settings, the data services of this machine's field, the hub clients.
            b.RegisterType<SettingsLocalDataService>().As<ISettingsDataService>().SingleInstance();
            b.RegisterType<SettingsWithNotifyLocalDataService>().As<ISettingsWithNotifyDataService>().SingleInstance();
            b.RegisterType<EventWizardDataService>().As<IEventWizardDataService>();
            Primary<ISystemBaseDataService, SystemBaseLocalDataService>(b);
            Primary<IMatchDataService, MatchLocalDataService>(b);
            Primary<IRankingsDataService, RankingsLocalDataService>(b);
            Primary<IMatchGameSpecificDataService, MatchGameSpecificLocalDataService>(b);
            Primary<IDriverStationServiceDataService, DriverStationServiceLocalDataService>(b);
            Hub<InfrastructureHubClient, IInfrastructureHubClient>(b);
            Hub<FTAAppHubClient, IFTAAppHubClient>(b);
            Hub<FieldMonitorHubClient, IFieldMonitorHubClient>(b);
            Hub<GameSpecificHubClient, IGameSpecificHubClient>(b);
            b.RegisterInstance((IBackupService)new Fake(typeof(IBackupService)).Proxy);
            b.RegisterInstance((IRegionManager)new Fake(typeof(IRegionManager)).Proxy);

            // 036 and 017: the controllers and the score calculators (per dependency, as 017 has it).
            // No message box: IMessageBoxService names PresentationFramework's MessageBoxButton and
            // MessageBoxResult, so under Mono nothing can implement it (null, as no dialog is reached).
            var noMessageBox = new TypedParameter(typeof(IMessageBoxService), null);
            b.RegisterType<MatchController>().As<IMatchController>().WithParameter(noMessageBox).SingleInstance();
            b.RegisterType<MatchReviewController>().As<IMatchReviewController>().WithParameter(noMessageBox).SingleInstance();
            b.RegisterType<GameSpecificMatchController>().As<IGameGenericMatchController>().WithParameter(noMessageBox).SingleInstance();
            b.RegisterType<GameSpecificReviewController>().As<IGameGenericReviewController>().WithParameter(noMessageBox).SingleInstance();
            b.RegisterType<GameScoringService>().As<IGameScoreCalculator>();
            b.RegisterType<AllianceScoringService>().As<IAllianceScoreCalculator>();

            // 018 services behind 022's WCF channels.
            b.RegisterType<MatchTimerService>().AsSelf().SingleInstance();
            b.RegisterType<DriverStationService>().AsSelf().SingleInstance();
            b.RegisterType(typeof(DriverStationService).Assembly.GetType(typeof(DriverStationService).Namespace + ".DriverStationContext"));
            int timerPort = FreePort(), stationPort = FreePort();
            b.Register(c => new ChannelFactory<IMatchTimerService>(new NetTcpBinding(), new EndpointAddress($"net.tcp://127.0.0.1:{timerPort}/MatchTimerService/"))).SingleInstance();
            b.Register(c => OwnThread(c.Resolve<ChannelFactory<IMatchTimerService>>().CreateChannel)).As<IMatchTimerService>().UseWcfSafeRelease();
            b.Register(c => new ChannelFactory<IDriverStationService>(new NetTcpBinding(), new EndpointAddress($"net.tcp://127.0.0.1:{stationPort}/DriverStationService/"))).SingleInstance();
            b.Register(c => OwnThread(c.Resolve<ChannelFactory<IDriverStationService>>().CreateChannel)).As<IDriverStationService>().UseWcfSafeRelease();
            container = b.Build();

            var settingsService = Get<ISettingsDataService>();
            settingsService.FieldType = FieldTypes.Primary;
            settingsService.DSTCPListenPort = FreePort();
            settingsService.DSUDPReceivePort = FreePort();
            settingsService.DSUDPSendPort = FreePort();
            settings?.Invoke(settingsService);
            Host<IMatchTimerService>(Get<MatchTimerService>(), timerPort, "MatchTimerService");
            Host<IDriverStationService>(Get<DriverStationService>(), stationPort, "DriverStationService");
        }

        public static Uri Hubs => hubs;

        private static void Primary<T, TLocal>(ContainerBuilder b)
        {
            b.RegisterType<TLocal>().Keyed<T>(FieldTypes.Primary).InstancePerLifetimeScope();
            b.Register<Func<FieldTypes, Uri, T>>(c => { var cc = c.Resolve<IComponentContext>(); return (t, u) => cc.ResolveKeyed<T>(t); });
        }

        private static void Hub<T, TService>(ContainerBuilder b) where T : RALVIDOR.Common.Contract.Services.HubClient
        {
            b.RegisterType<T>().As<TService>().WithParameter("clientUriParam", hubs).SingleInstance().OnActivating(args =>
            {
                args.Instance.ServerTimeout = 30;
                args.Instance.HandshakeTimeout = 15;
                args.Instance.Initialize();
            });
        }

        private void Host<TContract>(object service, int port, string name)
        {
            var host = new ServiceHost(service);
            host.AddServiceEndpoint(typeof(TContract), new NetTcpBinding(), $"net.tcp://127.0.0.1:{port}/{name}/");
            OwnThread(() => { host.Open(); return host; });
            hosts.Add(host);
        }

        /// <summary>
        /// Mono's WCF leaves an ambient transaction on the thread that opens a service host or
        /// creates a channel, which Npgsql then refuses to work under: they run on a thread of their own.
        /// </summary>
        private static T OwnThread<T>(Func<T> action)
        {
            T result = default(T);
            Exception error = null;
            var thread = new System.Threading.Thread(() => { try { result = action(); } catch (Exception e) { error = e; } });
            thread.Start();
            thread.Join();
            if (error != null) throw error;
            return result;
        }

        public T Get<T>() => container.Resolve<T>();

        public SELVIBEXDbEventContextV1 EventDb() => new SELVIBEXDbEventContextV1(Options("SELVIBEX_Evt_" + code));

        /// <summary>This machine's field's data service, through the factory the controllers take.</summary>
        public T Primary<T>() => Get<Func<FieldTypes, Uri, T>>()(FieldTypes.Primary, null);

        /// <summary>
        /// The event wizard's first steps through its data service: the event added and made
        /// active at the level given, its database created, its teams added as competing, and a
        /// schedule (Red1-3, Blue1-3 per match) inserted as the schedule steps do.
        /// </summary>
        public Guid[] Event(TournamentLevel level, params int[][] matches)
        {
            var wizard = Get<IEventWizardDataService>();
            EventId = Guid.NewGuid();
            wizard.AddNewEvent(new EventDetailEventWizard { RALVIDOREventId = EventId, RALVIDORSeasonId = seasonId, EventCode = code, EventName = "Event", City = "Town", State = "ST", Country = "Land", StartDate = DateTime.UtcNow.Date, EndDate = DateTime.UtcNow.Date.AddDays(2), AllianceCount = PlayoffSizeTypes.EightAlliance, TournamentType = TournamentType.Regional });
            var system = Primary<ISystemBaseDataService>();
            system.CurrentlyActiveRALVIDOREventId = EventId;
            wizard.CurrentlyActiveEventDbCreate();
            foreach (int n in matches.SelectMany(m => m).Distinct())
            {
                Teams[n] = Guid.NewGuid();
                wizard.AddNewTeam(new TeamDetailEventWizard { RALVIDORTeamId = Teams[n], TeamNumber = n, TeamName = "T" + n, TeamNameLong = "Team " + n, City = "Town", State = "ST", Country = "Land", RookieYear = 2010 });
                wizard.UpdateEventParticipant(Teams[n], true);
            }
            var details = new List<ScheduleDetail>();
            var stations = new List<ScheduleStation>();
            for (int m = 0; m < matches.Length; m++)
            {
                var sd = new ScheduleDetail { RALVIDORScheduleDetailId = Guid.NewGuid(), RALVIDOREventId = EventId, TournamentLevel = level, MatchNumber = m + 1, FieldType = FieldTypes.Primary, Description = level + " " + (m + 1), StartTime = DateTime.UtcNow.AddMinutes(m), CreatedOn = DateTime.UtcNow, ModifiedOn = DateTime.UtcNow };
                details.Add(sd);
                for (int s = 0; s < 6; s++)
                    stations.Add(new ScheduleStation { RALVIDORScheduleDetailId = sd.RALVIDORScheduleDetailId, RALVIDOREventId = EventId, Alliance = s < 3 ? AllianceType.Red : AllianceType.Blue, Station = (StationType)(s % 3 + 1), RALVIDORTeamId = Teams[matches[m][s]], CreatedOn = DateTime.UtcNow, ModifiedOn = DateTime.UtcNow });
            }
            if (details.Count > 0) wizard.InsertNewSchedule(details, stations);
            system.CurrentlyActiveTournamentLevel = level;
            return details.Select(d => d.RALVIDORScheduleDetailId).ToArray();
        }

        public void Dispose()
        {
            foreach (var host in hosts) OwnThread(() => { host.Abort(); return host; });
            container.Dispose();
        }
    }

    /// <summary>
    /// A stand-in for an interface the tests play the part of (a screen's view model, the message
    /// boxes): properties keep what is set (or what the test put in Values), methods are noted in
    /// Calls and return Answers[name] or a default.
    /// </summary>
    public class Fake : RealProxy
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public readonly Dictionary<string, object> Answers = new Dictionary<string, object>();
        public readonly List<string> Calls = new List<string>();

        public Fake(Type t) : base(t) { }

        public object Proxy => GetTransparentProxy();

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            string name = call.MethodName;
            Type type = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
            object result = null;
            lock (Calls)
            {
                if (name.StartsWith("set_")) Values[name.Substring(4)] = call.Args[0];
                else if (name.StartsWith("get_") && Values.TryGetValue(name.Substring(4), out result)) { }
                else if (!Answers.TryGetValue(name, out result)) Calls.Add(call.ArgCount == 0 ? name : name + ":" + call.Args[0]);
            }
            if (result == null && type.IsValueType && type != typeof(void)) result = Activator.CreateInstance(type);
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
