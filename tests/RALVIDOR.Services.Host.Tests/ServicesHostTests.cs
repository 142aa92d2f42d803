using Autofac;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging.Abstractions;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Base.Helpers;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Infrastructure.Services;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataRepository;
using RALVIDOR.DataService;
using RALVIDOR.EventWizard.Module.Controllers;
using RALVIDOR.FMSDataService;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.Infrastructure.Services;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;
using Xunit;

namespace RALVIDOR.Services.Host.Tests
{
    /// <summary>One test per job of the services, each bounded (60 s) as a whole.</summary>
    [Collection("field")]
    public class ServicesHostTests
    {
        private readonly Field field;

        public ServicesHostTests(Field fieldParam) { field = fieldParam; }

        private static T Wait<T>(TaskCompletionSource<T> received, string what)
        {
            Assert.True(received.Task.Wait(10000), what + " not received within 10 s");
            return received.Task.Result;
        }

        /// <summary>Red 1 as fieldMonitorHub first shows it with its driver station linked.</summary>
        private TaskCompletionSource<FieldMonitorData> RedOneLinked()
        {
            var monitor = new TaskCompletionSource<FieldMonitorData>();
            field.Hub(u => new FieldMonitorHubClient(u, NullLogger<FieldMonitorHubClient>.Instance)).Hub.On<List<FieldMonitorData>>("FieldMonitorDataChanged", data =>
            {
                FieldMonitorData red1 = data.Single(d => d.Alliance == AllianceType.Red && d.Station == StationType.Station1);
                if (red1.DSLinkActive) monitor.TrySetResult(red1);
            });
            return monitor;
        }

        /// <summary>Each hub passes a message from one of the project's hub clients to another connected client.</summary>
        [Fact(Timeout = 60000)]
        public Task EachHubPassesAMessageToConnectedClients() => Task.Run(() =>
        {
            var infrastructure = new TaskCompletionSource<string>();
            field.Hub(u => new InfrastructureHubClient(u, NullLogger<InfrastructureHubClient>.Instance)).Hub.On<string>("ScheduleAheadBehindChanged", s => infrastructure.TrySetResult(s));
            field.Hub(u => new InfrastructureHubClient(u, NullLogger<InfrastructureHubClient>.Instance)).ScheduleAheadBehindChanged("2 min ahead").Wait(10000);
            Assert.Equal("2 min ahead", Wait(infrastructure, "infrastructureHub ScheduleAheadBehindChanged"));

            var monitor = new TaskCompletionSource<RobotVersionData>();
            field.Hub(u => new FieldMonitorHubClient(u, NullLogger<FieldMonitorHubClient>.Instance)).Hub.On<RobotVersionData>("RobotVersionDataChanged", d => monitor.TrySetResult(d));
            field.Hub(u => new FieldMonitorHubClient(u, NullLogger<FieldMonitorHubClient>.Instance)).RobotVersionDataChanged(new RobotVersionData { Alliance = AllianceType.Blue, Station = StationType.Station2, Versions = new[] { new RobotVersion { VersionTag = TCPDSTags.DSVersion, Version = "22.0" } } }).Wait(10000);
            RobotVersionData versions = Wait(monitor, "fieldMonitorHub RobotVersionDataChanged");
            Assert.Equal(StationType.Station2, versions.Station);
            Assert.Equal("22.0", versions.Versions.Single().Version);

            // The FTA app hub stamps each note change with the server's time and the previous stamp.
            var notes = new BlockingCollection<EventNoteChange>();
            field.Hub(u => new FTAAppHubClient(u, NullLogger<FTAAppHubClient>.Instance)).Hub.On<EventNoteChange>("NoteChanged", n => notes.Add(n));
            var fta = field.Hub(u => new FTAAppHubClient(u, NullLogger<FTAAppHubClient>.Instance));
            Guid noteId = Guid.NewGuid();
            fta.NoteChanged(new EventNoteChange { RALVIDORNoteId = noteId, Type = EventNoteChangeTypes.Create }).Wait(10000);
            fta.NoteChanged(new EventNoteChange { RALVIDORNoteId = noteId, Type = EventNoteChangeTypes.Update }).Wait(10000);
            Assert.True(notes.TryTake(out EventNoteChange first, 10000), "ftaAppHub NoteChanged");
            Assert.True(notes.TryTake(out EventNoteChange second, 10000), "ftaAppHub second NoteChanged");
            Assert.Equal(noteId, second.RALVIDORNoteId);
            Assert.Equal(first.CurrentTimeStamp, second.PreviousTimeStamp);
            Assert.Equal(second.CurrentTimeStamp, fta.GetPreviousTimeStamp().Result);

            var score = new TaskCompletionSource<ScoreChangedData>();
            field.Hub(u => new GameSpecificHubClient(u, NullLogger<GameSpecificHubClient>.Instance)).Hub.On<ScoreChangedData>("RedScoreChanged", d => score.TrySetResult(d));
            field.Hub(u => new GameSpecificHubClient(u, NullLogger<GameSpecificHubClient>.Instance)).RedScoreChanged(new ScoreChangedData { AutoPoints = 14 }).Wait(10000);
            Assert.Equal(14, Wait(score, "gameSpecificHub RedScoreChanged").AutoPoints);
        });

        /// <summary>
        /// The match timer initialized and started over WCF counts down each second to 0 on
        /// infrastructureHub and sends each warning once when its second is reached.
        /// </summary>
        [Fact(Timeout = 60000)]
        public Task MatchTimerCountsDownOnInfrastructureHub() => Task.Run(() =>
        {
            var events = new BlockingCollection<string>();
            var client = field.Hub(u => new InfrastructureHubClient(u, NullLogger<InfrastructureHubClient>.Instance));
            client.Hub.On<ushort>("MatchTimerChanged", t => events.Add(t.ToString()));
            foreach (string warning in new[] { "TimeOutWarning1", "MatchTimerWarning1", "MatchTimerWarning2" }) client.Hub.On(warning, () => events.Add(warning));

            var timer = field.Wcf<IMatchTimerService>(field.TimerPort, "MatchTimerService");
            timer.Initialize(3, 2, 1, 3);
            timer.Start();
            var received = new List<string>();
            while (!received.Contains("0") && events.TryTake(out string item, 6000)) received.Add(item);
            // A late tick skips a second, as the service allows: the times it sends still fall to 0, and each
            // warning comes once, after the last time above its second and before the first tick's time at or under it.
            List<int> times = received.Where(e => char.IsDigit(e[0])).Select(int.Parse).ToList();
            Assert.Equal(times.OrderByDescending(t => t).Distinct(), times);
            Assert.Equal((3, 0), (times.First(), times.Last()));
            foreach (var (warning, second) in new[] { ("TimeOutWarning1", 3), ("MatchTimerWarning1", 2), ("MatchTimerWarning2", 1) })
            {
                int at = received.IndexOf(warning);
                Assert.True(received.Count(e => e == warning) == 1
                    && at > received.FindLastIndex(e => char.IsDigit(e[0]) && int.Parse(e) > second)
                    && at < received.FindIndex(1, e => char.IsDigit(e[0]) && int.Parse(e) <= second), warning + " in " + string.Join(", ", received));
            }
            Assert.Equal(0, timer.TimeLeft);
        });

        /// <summary>
        /// A driver station that gives its team number is told its station and the event, gets
        /// control packets with the match state (enabled autonomous of the test match), and its
        /// status is kept and published on fieldMonitorHub.
        /// </summary>
        [Fact(Timeout = 60000)]
        public Task DriverStationIsToldStationAndMatchStateAndItsStatusIsKept() => Task.Run(() =>
        {
            var service = field.Wcf<IDriverStationService>(field.StationPort, "DriverStationService");
            service.DriverStations = Field.Stations();
            TaskCompletionSource<FieldMonitorData> monitor = RedOneLinked();

            using (var station = new DriverStation(field))
            {
                station.Send(TCPDSTags.TeamNumber, 0, 0);
                List<byte[]> told = station.ReadUntil(TCPDSTags.EventCode);
                Assert.Equal(DriverStation.Tag(TCPDSTags.StationInfo, ("Alliance", AllianceType.Red), ("Station", StationType.Station1), ("StationStatus", DSStationStatus.Good)), told[0]);
                Assert.Equal(DriverStation.Tag(TCPDSTags.EventCode, ("EventCode", Field.Code)), told.Last());

                station.StartStatus();
                service.MatchSegmentStart(true);
                // Control byte: enabled and autonomous, not e-stopped; station Red 1; the test match (level None, its number, play 1).
                byte[] packet = station.Control(p => (p[3] & 0x86) == 0x06);
                Assert.Equal(0, packet[5]);
                Assert.Equal((byte)TournamentLevel.None, packet[6]);
                Assert.Equal(RALVIDORStaticValues.GetTestMatchNumber(FieldTypes.Primary), packet[7] << 8 | packet[8]);
                Assert.Equal(1, packet[9]);

                FieldMonitorData status = Wait(monitor, "Red 1 status on fieldMonitorHub");
                Assert.Equal(0, status.TeamNumber);
                Assert.Equal(12.5m, status.Battery);
                Assert.True(status.LinkActive && status.RadioLink && status.RIOLink);
                service.MatchSegmentStop();
            }
        });

        /// <summary>
        /// A driver station of a five-digit team, at the address the team number gives (31234:
        /// x.112.134.x), is told its station.
        /// </summary>
        [Fact(Timeout = 60000)]
        public Task FiveDigitTeamDriverStationIsToldItsStation() => Task.Run(() =>
        {
            var service = field.Wcf<IDriverStationService>(field.StationPort, "DriverStationService");
            IDriverStationConfig[] stations = Field.Stations();
            ((DriverStationConfig)stations[0]).TeamNumber = 31234;
            service.DriverStations = stations;

            using (var station = new DriverStation(field, System.Net.IPAddress.Parse("127.112.134.5")))
            {
                station.Send(TCPDSTags.TeamNumber, 31234 >> 8, 31234 & 0xFF);
                // Read through the event code, all the field sends, so that closing the station leaves nothing unread.
                Assert.Equal(DriverStation.Tag(TCPDSTags.StationInfo, ("Alliance", AllianceType.Red), ("Station", StationType.Station1), ("StationStatus", DSStationStatus.Good)), station.ReadUntil(TCPDSTags.EventCode)[0]);
            }
        });

        /// <summary>
        /// A version tag that reaches the field in two TCP receives is read whole: the DS version its
        /// driver station reports goes out on fieldMonitorHub.
        /// </summary>
        [Fact(Timeout = 60000)]
        public Task VersionTagInTwoReceivesIsReadWhole() => Task.Run(() =>
        {
            var service = field.Wcf<IDriverStationService>(field.StationPort, "DriverStationService");
            service.DriverStations = Field.Stations();
            var versions = new TaskCompletionSource<RobotVersionData>();
            field.Hub(u => new FieldMonitorHubClient(u, NullLogger<FieldMonitorHubClient>.Instance)).Hub.On<RobotVersionData>("RobotVersionDataChanged", d =>
            {
                if (d.Alliance == AllianceType.Red && d.Station == StationType.Station1) versions.TrySetResult(d);
            });

            using (var station = new DriverStation(field))
            {
                station.Send(TCPDSTags.TeamNumber, 0, 0);
                station.ReadUntil(TCPDSTags.EventCode);
                // The header and three bytes of the version text first.
                station.SendInTwo(TCPDSTags.DSVersion, 6, System.Text.Encoding.ASCII.GetBytes("<good>22.0.1"));
                RobotVersion version = Wait(versions, "Red 1 DS version on fieldMonitorHub").Versions.Single();
                Assert.Equal(TCPDSTags.DSVersion, version.VersionTag);
                Assert.Equal("22.0.1", version.Version);
                Assert.Equal(RALVIDOR.Common.Base.Enums.VersionStatus.good, version.Status);
            }
        });

        /// <summary>
        /// SaveMatchData over WCF writes each station's logs of the match to the event database:
        /// Red 1 with the status samples and the DS log record its driver station sent.
        /// </summary>
        [Fact(Timeout = 60000)]
        public Task SaveMatchDataWritesStationLogsToEventDatabase() => Task.Run(() =>
        {
            var service = field.Wcf<IDriverStationService>(field.StationPort, "DriverStationService");
            service.DriverStations = Field.Stations();
            using (var station = new DriverStation(field))
            {
                station.Send(TCPDSTags.TeamNumber, 0, 0);
                station.ReadUntil(TCPDSTags.EventCode);
                TaskCompletionSource<FieldMonitorData> linked = RedOneLinked();
                // Log data: trip time 40/2, lost packets 1, 12.5 V, CPU 30/2, status, CAN 10/2, signal 80/2, bandwidth 2.0.
                station.Send(TCPDSTags.LogData, 40, 1, 0x0C, 0x80, 30, 0xFF, 10, 80, 0x02, 0x00);
                station.StartStatus();
                // Its status has been taken once the field monitor shows the link.
                Wait(linked, "Red 1 status on fieldMonitorHub");
                service.SaveMatchData(field.MatchId);
            }

            List<RALVIDOR.DataModel.TablesV1.MatchStationLog> logs = null;
            for (int i = 0; i < 50 && (logs == null || logs.Count < 6); i++)
            {
                Thread.Sleep(200);
                // The WCF calls left an ambient serializable transaction on this thread; inside it every read would see
                // the rows as they were at the first one.
                using (new TransactionScope(TransactionScopeOption.Suppress))
                using (var evt = Field.NewEvent()) logs = evt.MatchStationLogs.Where(l => l.RALVIDORMatchId == field.MatchId).ToList();
            }
            Assert.Equal(6, logs.Count);
            var red1 = logs.Single(l => l.Alliance == AllianceType.Red && l.Station == StationType.Station1);
            RALVIDORLog[] samples = SerializationHelper.FromByteArray<RALVIDORLog[]>(red1.RALVIDORLogData);
            Assert.NotEmpty(samples);
            Assert.All(samples, s => Assert.True(s.Battery == 12.5m && s.LinkActive));
            DSLog log = Assert.Single(SerializationHelper.FromByteArray<DSLog[]>(red1.DSLogData));
            Assert.Equal(20, log.TripTime);
            Assert.Equal(12.5m, log.Voltage);
            Assert.Equal(2.0m, log.Bandwidth);
            Assert.Empty(SerializationHelper.FromByteArray<RALVIDORLog[]>(logs.Single(l => l.Alliance == AllianceType.Blue && l.Station == StationType.Station3).RALVIDORLogData));
        });

        /// <summary>The event backup the upload step makes first (RALVIDOR.Infrastructure's BackupService opens WPF windows).</summary>
        private sealed class Backup : IBackupService
        {
            public string IncrementalBackupEventLocal() => null;
            public string FullBackupEventLocal() => null;
            public string FullBackupSystemLocal() => null;
            public string BrowseUSBBackupLocation(string currentLocation = "") => null;
        }

        /// <summary>
        /// The event wizard's upload step (RALVIDOR.EventWizard.Module's controller) backs up the
        /// event, then sends each upload to the cloud data service, which accepts it; each step's
        /// progress goes out on infrastructureHub. The Event Manager reaches the service over WCF
        /// (net.tcp 8527, here the services host's stand-in); under Mono, WCF never completes the Task
        /// an operation returns and the host replies an empty result, so the stand-in is called in
        /// process.
        /// </summary>
        [Fact(Timeout = 60000)]
        public Task WizardUploadStepSendsEachUploadToTheCloudDataService() => Task.Run(() =>
        {
            var progress = new BlockingCollection<BackupStateChanged>();
            field.Hub(u => new InfrastructureHubClient(u, NullLogger<InfrastructureHubClient>.Instance)).Hub.On<BackupStateChanged>("BackupProgress", s => progress.Add(s));
            var hub = field.Hub(u => new InfrastructureHubClient(u, NullLogger<InfrastructureHubClient>.Instance));
            var system = new SystemBaseLocalDataService(new SystemBaseRepository(Field.NewSystem, hub, NullLogger<SystemBaseRepository>.Instance), NullLogger<SystemBaseLocalDataService>.Instance);
            var b = new ContainerBuilder();
            b.RegisterInstance<IFMSDataService>(new FMSDataServiceStandIn(NullLogger<FMSDataServiceStandIn>.Instance));
            using (IContainer scope = b.Build())
            {
                var controller = new EventWizardController(system, null, null, null, new EventWizardGameGenericController(system, null, null), null, new Backup(), hub,
                    null, null, null, null, null, NullLogger<EventWizardController>.Instance, scope);
                Assert.True(controller.ArchiveAndUpload(false).Result);
            }

            var expected = new[] { BackupStateChanged.ArchiveUploadProgress_BackupStarted, BackupStateChanged.BackupPerformed_Full, BackupStateChanged.ArchiveUploadStarted,
                BackupStateChanged.ArchiveUploadProgress_UploadStarted, BackupStateChanged.ArchiveUploadProgress_ScheduleSync, BackupStateChanged.ArchiveUploadProgress_AlliancesSync,
                BackupStateChanged.ArchiveUploadProgress_MatchResultsSync, BackupStateChanged.ArchiveUploadProgress_TeamRankingsSync, BackupStateChanged.ArchiveUploadProgress_AwardsSync,
                BackupStateChanged.ArchiveUploadProgress_EventNoteSync, BackupStateChanged.ArchiveUploadProgress_RALVIDORLogsSync, BackupStateChanged.ArchiveUploadSuccess };
            var received = new List<BackupStateChanged>();
            while (received.Count < expected.Length && progress.TryTake(out BackupStateChanged state, 10000)) received.Add(state);
            Assert.Equal(expected, received.ToArray());
        });
    }
}
