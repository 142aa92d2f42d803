using Autofac;
using Autofac.Integration.Wcf;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Prism.Regions;
using RALVIDOR.Base;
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
    /// The Event Manager's match side in one Autofac container, registered as the Event Manager's
    /// bootstrapper, RALVIDOR.Match.Module's and RALVIDOR.GameSpecific.Module's module
    /// configurations do (without their views: no WPF under Mono), on PostgreSQL (a database of
    /// these tests' own; system database made afresh once per run, each event in its own schema).
    /// Hub clients join the SignalR service's hubs on loopback; RALVIDOR.WindowsServices.Base's
    /// match timer and driver-station services are hosted over WCF net.tcp on loopback and reached
    /// as the Event Manager does.
    /// </summary>
    public sealed class Env : IDisposable
    {
        private const string Server = "Data Source=127.0.0.1;User ID=ralvidor;Password=ralvidor;PostgreSQL Database=ralvidor_matchtest;";
        private static readonly object gate = new object();
        private static readonly Guid seasonId = Guid.NewGuid();
        private static Uri hubs;
        private readonly IContainer container;
        private readonly List<ServiceHost> hosts = new List<ServiceHost>();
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
                    // The SignalR service's hubs, as its ServiceBootstrapper hosts them, on a free loopback port.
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

            // The Event Manager and RALVIDOR.Match.Module: settings, the data services of this
            // machine's field, the hub clients.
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

            // RALVIDOR.Match.Module and RALVIDOR.GameSpecific.Module: the controllers and the score
            // calculators (per dependency, as RALVIDOR.GameSpecific.Module has it).
            // No message box: IMessageBoxService names MessageBoxButton (PresentationFramework), so
            // under Mono nothing can implement it.
            var noMessageBox = new TypedParameter(typeof(IMessageBoxService), null);
            b.RegisterType<MatchController>().As<IMatchController>().WithParameter(noMessageBox).SingleInstance();
            b.RegisterType<MatchReviewController>().As<IMatchReviewController>().WithParameter(noMessageBox).SingleInstance();
            b.RegisterType<GameSpecificMatchController>().As<IGameGenericMatchController>().WithParameter(noMessageBox).SingleInstance();
            b.RegisterType<GameSpecificReviewController>().As<IGameGenericReviewController>().WithParameter(noMessageBox).SingleInstance();
            b.RegisterType<GameScoringService>().As<IGameScoreCalculator>();
            b.RegisterType<AllianceScoringService>().As<IAllianceScoreCalculator>();

            // RALVIDOR.WindowsServices.Base services behind the Event Manager's WCF channels.
            b.RegisterType<MatchTimerService>().AsSelf().SingleInstance();
            b.RegisterType<DriverStationService>().AsSelf().SingleInstance();
            b.RegisterType(typeof(DriverStationService).Assembly.GetType(typeof(DriverStationService).Namespace + ".DriverStationContext"));
            int timerPort = FreePort(), stationPort = FreePort();
            b.Register(c => new ChannelFactory<IMatchTimerService>(new NetTcpBinding(), new EndpointAddress($"net.tcp://127.0.0.1:{timerPort}/MatchTimerService/"))).SingleInstance();
            b.Register(c => OwnThread(c.Resolve<ChannelFactory<IMatchTimerService>>().CreateChannel)).As<IMatchTimerService>().UseWcfSafeRelease();
            b.Register(c => new ChannelFactory<IDriverStationService>(new NetTcpBinding(), new EndpointAddress($"net.tcp://127.0.0.1:{stationPort}/DriverStationService/"))).OnActivating(e => KnownTypesSerializerOperationBehavior.Apply(e.Instance.Endpoint.Contract)).SingleInstance();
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
            b.RegisterType<T>().As<TService>().WithParameter("clientUriParam", hubs).SingleInstance().OnActivating(args => args.Instance.Initialize());
        }

        private void Host<TContract>(object service, int port, string name)
        {
            var host = new ServiceHost(service);
            KnownTypesSerializerOperationBehavior.Apply(host.AddServiceEndpoint(typeof(TContract), new NetTcpBinding(), $"net.tcp://127.0.0.1:{port}/{name}/").Contract);
            OwnThread(() => { host.Open(); return host; });
            hosts.Add(host);
        }

        // Mono's WCF leaves an ambient transaction on the thread that opens a host or creates a
        // channel, which Npgsql then refuses to work under: they run on a thread of their own.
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

        public T Primary<T>() => Get<Func<FieldTypes, Uri, T>>()(FieldTypes.Primary, null);

        /// <summary>
        /// The event wizard's first steps through its data service: the event added and made
        /// active at the level given, its database created, its teams added as competing and, for
        /// six teams, one match scheduled (Red1-3, Blue1-3), whose id is returned.
        /// </summary>
        public Guid Event(TournamentLevel level, params int[] teams)
        {
            var wizard = Get<IEventWizardDataService>();
            Guid eventId = Guid.NewGuid();
            wizard.AddNewEvent(new EventDetailEventWizard { RALVIDOREventId = eventId, RALVIDORSeasonId = seasonId, EventCode = code, EventName = "Event", City = "Town", State = "ST", Country = "Land", StartDate = DateTime.UtcNow.Date, EndDate = DateTime.UtcNow.Date.AddDays(2), AllianceCount = PlayoffSizeTypes.EightAlliance, TournamentType = TournamentType.Regional });
            var system = Primary<ISystemBaseDataService>();
            system.CurrentlyActiveRALVIDOREventId = eventId;
            wizard.CurrentlyActiveEventDbCreate();
            foreach (int n in teams)
            {
                Teams[n] = Guid.NewGuid();
                wizard.AddNewTeam(new TeamDetailEventWizard { RALVIDORTeamId = Teams[n], TeamNumber = n, TeamName = "T" + n, TeamNameLong = "Team " + n, City = "Town", State = "ST", Country = "Land", RookieYear = 2010 });
                wizard.UpdateEventParticipant(Teams[n], true);
            }
            system.CurrentlyActiveTournamentLevel = level;
            if (teams.Length != 6) return Guid.Empty;
            var sd = new ScheduleDetail { RALVIDORScheduleDetailId = Guid.NewGuid(), RALVIDOREventId = eventId, TournamentLevel = level, MatchNumber = 1, FieldType = FieldTypes.Primary, Description = level + " 1", StartTime = DateTime.UtcNow, CreatedOn = DateTime.UtcNow, ModifiedOn = DateTime.UtcNow };
            wizard.InsertNewSchedule(new List<ScheduleDetail> { sd }, teams.Select((n, s) => new ScheduleStation { RALVIDORScheduleDetailId = sd.RALVIDORScheduleDetailId, RALVIDOREventId = eventId, Alliance = s < 3 ? AllianceType.Red : AllianceType.Blue, Station = (StationType)(s % 3 + 1), RALVIDORTeamId = Teams[n], CreatedOn = DateTime.UtcNow, ModifiedOn = DateTime.UtcNow }).ToList());
            return sd.RALVIDORScheduleDetailId;
        }

        /// <summary>Driver-station configurations as the match play screen gives them (Red1-3, Blue1-3).</summary>
        public static IDriverStationConfig[] Stations(params int[] teams) => teams.Select((n, i) => (IDriverStationConfig)new DriverStationConfig { TeamNumber = n, Alliance = i < 3 ? AllianceType.Red : AllianceType.Blue, Station = (StationType)(i % 3 + 1) }).ToArray();

        public void Dispose()
        {
            foreach (var host in hosts) OwnThread(() => { host.Abort(); return host; });
            container.Dispose();
        }
    }

    /// <summary>
    /// A stand-in for an interface whose part the tests play (a screen's view model): properties
    /// keep what is set (or what the test put in Values), other calls are noted in Calls, and the
    /// thread each was made on in Threads.
    /// </summary>
    public class Fake : RealProxy
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public readonly List<string> Calls = new List<string>();
        public readonly List<int> Threads = new List<int>();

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
                else { Calls.Add(call.ArgCount == 0 ? name : name + ":" + call.Args[0]); Threads.Add(Environment.CurrentManagedThreadId); }
            }
            if (result == null && type.IsValueType && type != typeof(void)) result = Activator.CreateInstance(type);
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
