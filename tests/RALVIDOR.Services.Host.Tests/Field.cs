using Autofac;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using RALVIDOR.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Services;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.DataRepository;
using RALVIDOR.Infrastructure.Services;
using RALVIDOR.WindowsServices.Base;
using RALVIDOR.WindowsServices.SignalR;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.ExceptionServices;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RALVIDOR.Services.Host.Tests
{
    /// <summary>
    /// A field on loopback, on free ports: the SignalR service (its SignalRStartup on Kestrel) and the
    /// services host (RALVIDOR.WindowsServices.Base's BaseBootstrapper, as RALVIDOR.WindowsServices.Host64
    /// starts it) in an AppDomain of its own whose config file is the services host's App.config with
    /// these ports and the PostgreSQL database ralvidor_hosttest. Before the host starts, one active
    /// event (made through RALVIDOR.DataRepository's event wizard repository) and the driver-station
    /// ports in the settings; a test match prestarted through RALVIDOR.DataRepository's match
    /// repository.
    /// </summary>
    public sealed class Field : IDisposable
    {
        public const string Code = "HOST1";
        private static readonly XDocument Config = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RALVIDOR.WindowsServices.Host64.exe.config"));
        private static readonly Dictionary<string, XElement> Db = Config.Descendants("connectionStrings").Elements("add").ToDictionary(a => (string)a.Attribute("name"));
        public readonly Uri SignalR;
        public readonly int TimerPort = FreeTcp(), StationPort = FreeTcp(), DsTcpPort = FreeTcp(), DsStatusPort = FreeUdp(), DsControlPort = FreeUdp();
        public readonly Guid MatchId;
        private readonly IWebHost signalR;
        private readonly IContainer container;
        private readonly AppDomain domain;
        private readonly string configFile = Path.GetTempFileName();
        private readonly List<IDisposable> owned = new List<IDisposable>();
        public readonly HostAgent Host;

        static Field()
        {
            // The programs' databases as schemas of a PostgreSQL database of these tests' own.
            foreach (XElement db in Db.Values) db.SetAttributeValue("connectionString", (string)db.Attribute("connectionString") + ";PostgreSQL Database=ralvidor_hosttest");
        }

        public Field()
        {
            SignalR = new Uri($"http://127.0.0.1:{FreeTcp()}/");
            string root = AppDomain.CurrentDomain.BaseDirectory;
            signalR = new WebHostBuilder().UseKestrel().UseContentRoot(root).UseStartup<SignalRStartup>().UseUrls(SignalR.ToString()).Build();
            signalR.Start();

            var b = new ContainerBuilder();
            b.Register(c => NewSystem()).As<IFRCDbSystemContext>().ExternallyOwned();
            b.Register(c => NewEvent()).As<IFRCDbEventContext>().ExternallyOwned();
            b.Register(c => Hub(u => new InfrastructureHubClient(u, NullLogger<InfrastructureHubClient>.Instance))).As<IInfrastructureHubClient>().SingleInstance();
            b.RegisterType<RALVIDOR.Contract.Services.WifiPasswordService>().As<IWifiPasswordService>();
            b.RegisterGeneric(typeof(NullLogger<>)).As(typeof(ILogger<>));
            b.RegisterType<SystemBaseRepository>().As<ISystemBaseRepository>();
            b.RegisterType<EventWizardRepository>();
            b.RegisterType<MatchRepository>();
            b.RegisterType<SettingsRepository>();
            container = b.Build();

            // A fresh system database (created and its tables made as the services host's Program does) with the 2022 season.
            Guid seasonId = Guid.NewGuid(), eventId = Guid.NewGuid();
            using (var system = NewSystem())
            {
                system.Database.EnsureDeleted();
                system.CreateDb();
                system.CreateDbTables();
                system.Seasons.Add(new Season { RALVIDORSeasonId = seasonId, Program = ProgramType.ProgramSELVIBEX, SeasonName = "2022", Year = 2022, IsActive = true });
                system.SaveChanges();
            }
            var wizard = container.Resolve<EventWizardRepository>();
            wizard.AddNewEvent(new EventDetailEventWizard { RALVIDOREventId = eventId, RALVIDORSeasonId = seasonId, EventCode = Code, EventName = "Event " + Code, City = "Town", State = "ST", Country = "Land", StartDate = DateTime.UtcNow.Date, EndDate = DateTime.UtcNow.Date.AddDays(2), AllianceCount = PlayoffSizeTypes.EightAlliance, TournamentType = TournamentType.Regional });
            using (var system = NewSystem())
            {
                system.FIRSTEvents.Single(e => e.RALVIDOREventId == eventId).IsActive = true;
                system.SaveChanges();
            }
            using (var evt = NewEvent()) evt.Database.EnsureDeleted();
            wizard.CurrentlyActiveEventDbCreate();

            // The settings the driver-station link reads (the settings module's values).
            var settings = container.Resolve<SettingsRepository>();
            settings.DSTCPListenPort = DsTcpPort;
            settings.DSUDPReceivePort = DsStatusPort;
            settings.DSUDPSendPort = DsControlPort;
            settings.InititalDSReceiveWatchdogCount = 8;
            settings.MissedDSReceivePacketAlertCount = 3;
            // Prestart of a test match with test robots, as the match screens do it.
            MatchId = container.Resolve<MatchRepository>().InsertOrUpdateMatch(FieldTypes.Primary, Stations(), null, null, true).Item1;

            // The services host's App.config with these ports and this database, on the binding redirects of this assembly.
            Config.Descendants("appSettings").Elements().Single(a => (string)a.Attribute("key") == "SignalREndpoint").SetAttributeValue("value", SignalR);
            foreach (XElement endpoint in Config.Descendants("endpoint"))
            {
                string contract = (string)endpoint.Attribute("contract");
                int port = contract.EndsWith(".IMatchTimerService") ? TimerPort : contract.EndsWith(".IDriverStationService") ? StationPort : FreeTcp();
                endpoint.SetAttributeValue("address", new UriBuilder((string)endpoint.Attribute("address")) { Host = "127.0.0.1", Port = port }.Uri);
            }
            Config.Root.Element("runtime")?.Remove();
            Config.Root.Add(XDocument.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Root.Element("runtime"));
            Config.Save(configFile);
            domain = AppDomain.CreateDomain("Host64", null, new AppDomainSetup { ApplicationBase = root, ConfigurationFile = configFile });
            Host = (HostAgent)domain.CreateInstanceAndUnwrap(typeof(HostAgent).Assembly.FullName, typeof(HostAgent).FullName);
            Assert.True(OnThread(Host.Start, 60000), "services host start");
        }

        /// <summary>The six stations of the test match: test robots, Red 1 the driver station at 127.0.0.1 (team 0 by its address).</summary>
        public static IDriverStationConfig[] Stations()
            => Enumerable.Range(0, 6).Select(i => new DriverStationConfig { Alliance = i < 3 ? AllianceType.Red : AllianceType.Blue, Station = (StationType)(i % 3 + 1), TeamNumber = i == 0 ? 0 : 9000 + i, IsTestRobot = true }).ToArray<IDriverStationConfig>();

        private static DbContextOptions Options(string name, params object[] args)
            => new DbContextOptionsBuilder().UseSqlServer(string.Format((string)Db[name].Attribute("connectionString"), args)).Options;
        public static SELVIBEXDbSystemContextV1 NewSystem() => new SELVIBEXDbSystemContextV1(Options("SELVIBEXDbSystemContext"));
        public static SELVIBEXDbEventContextV1 NewEvent() => new SELVIBEXDbEventContextV1(Options("SELVIBEXDbEventContext", Code));

        /// <summary>One of the project's hub clients, connected to the SignalR service.</summary>
        public T Hub<T>(Func<Uri, T> make) where T : HubClient
        {
            T client = make(SignalR);
            client.Initialize();
            Assert.True(client.IsConnected, typeof(T).Name + " connected");
            lock (owned) owned.Add(client);
            return client;
        }

        /// <summary>
        /// A WCF client of a host service, as the Event Manager makes them (netTcpBinding, the
        /// contract's known types for its serializers), opened at once: under Mono a connected
        /// channel that has not sent its preamble holds up the host's listener, so no channel is
        /// left unopened.
        /// </summary>
        public T Wcf<T>(int port, string name)
        {
            var factory = new ChannelFactory<T>(new NetTcpBinding { SendTimeout = TimeSpan.FromSeconds(15), OpenTimeout = TimeSpan.FromSeconds(15) }, $"net.tcp://127.0.0.1:{port}/{name}/");
            KnownTypesSerializerOperationBehavior.Apply(factory.Endpoint.Contract);
            lock (owned) owned.Add(factory);
            T channel = factory.CreateChannel();
            Assert.True(OnThread(((ICommunicationObject)channel).Open, 15000), name + " channel open");
            return channel;
        }

        /// <summary>
        /// Runs on a thread of its own, up to the given time. WCF hosts and channels open this way:
        /// Mono's transaction channel listener and factory leave an ambient transaction on the thread
        /// that opens them (the services host opens on its main thread), which a pool thread would
        /// carry into later work, where EF Core refuses to begin a transaction (e.g. SaveMatchData's
        /// write).
        /// </summary>
        private static bool OnThread(Action action, int milliseconds)
        {
            Exception error = null;
            var thread = new Thread(() => { try { action(); } catch (Exception e) { error = e; } }) { IsBackground = true };
            thread.Start();
            if (!thread.Join(milliseconds)) return false;
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
            return true;
        }

        public static int FreeTcp()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static int FreeUdp()
        {
            using (var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0))) return ((IPEndPoint)udp.Client.LocalEndPoint).Port;
        }

        public void Dispose()
        {
            // Each step bounded: a host that does not stop in time is left to the end of the process.
            Task.Run(() => Host.Stop()).Wait(30000);
            Task.Run(() => AppDomain.Unload(domain)).Wait(15000);
            foreach (var item in owned) Task.Run(() => item.Dispose()).Wait(10000);
            container.Dispose();
            signalR.StopAsync().Wait(10000);
            signalR.Dispose();
            File.Delete(configFile);
        }
    }

    /// <summary>The services host in its AppDomain: RALVIDOR.WindowsServices.Base's BaseBootstrapper started as the host's Program starts it.</summary>
    public sealed class HostAgent : MarshalByRefObject
    {
        private BaseBootstrapper bootstrapper;

        public void Start()
        {
            bootstrapper = new BaseBootstrapper();
            bootstrapper.Start();
        }

        public void Stop() => bootstrapper?.Dispose();

        public override object InitializeLifetimeService() => null;
    }

    [CollectionDefinition("field")]
    public class FieldCollection : ICollectionFixture<Field> { }
}
