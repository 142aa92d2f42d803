using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging.Abstractions;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Base.Helpers;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Infrastructure.Services;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.Infrastructure.Services;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace RALVIDOR.Services.Host.Tests
{
    [Collection("field")]
    public class ServicesHostTests
    {
        private readonly Field field;

        public ServicesHostTests(Field fieldParam) { field = fieldParam; }

        private static T Wait<T>(TaskCompletionSource<T> received, string what)
        {
            Assert.True(received.Task.Wait(10000), what + " not received within 10 s");
            Field.D("L31");
            return received.Task.Result;
        }

        /// <summary>Each hub passes a message from one of the project's hub clients to another connected client.</summary>
        [Fact]
        public void EachHubPassesAMessageToConnectedClients()
        {
            var infrastructure = new TaskCompletionSource<string>();
            Field.D("L39");
            field.Hub(u => new InfrastructureHubClient(u, NullLogger<InfrastructureHubClient>.Instance)).Hub.On<string>("ScheduleAheadBehindChanged", s => infrastructure.TrySetResult(s));
            Field.D("L40");
            field.Hub(u => new InfrastructureHubClient(u, NullLogger<InfrastructureHubClient>.Instance)).ScheduleAheadBehindChanged("2 min ahead").Wait(10000);
            Field.D("L41");
            Assert.Equal("2 min ahead", Wait(infrastructure, "infrastructureHub ScheduleAheadBehindChanged"));
            Field.D("L42");

            var monitor = new TaskCompletionSource<RobotVersionData>();
            Field.D("L44");
            field.Hub(u => new FieldMonitorHubClient(u, NullLogger<FieldMonitorHubClient>.Instance)).Hub.On<RobotVersionData>("RobotVersionDataChanged", d => monitor.TrySetResult(d));
            Field.D("L45");
            field.Hub(u => new FieldMonitorHubClient(u, NullLogger<FieldMonitorHubClient>.Instance)).RobotVersionDataChanged(new RobotVersionData { Alliance = AllianceType.Blue, Station = StationType.Station2, Versions = new[] { new RobotVersion { VersionTag = TCPDSTags.DSVersion, Version = "22.0" } } }).Wait(10000);
            Field.D("L46");
            RobotVersionData versions = Wait(monitor, "fieldMonitorHub RobotVersionDataChanged");
            Field.D("L47");
            Assert.Equal(StationType.Station2, versions.Station);
            Field.D("L48");
            Assert.Equal("22.0", versions.Versions.Single().Version);
            Field.D("L49");

            // The FTA app hub stamps each note change with the server's time and the previous stamp.
            var notes = new BlockingCollection<EventNoteChange>();
            Field.D("L52");
            field.Hub(u => new FTAAppHubClient(u, NullLogger<FTAAppHubClient>.Instance)).Hub.On<EventNoteChange>("NoteChanged", n => notes.Add(n));
            Field.D("L53");
            var fta = field.Hub(u => new FTAAppHubClient(u, NullLogger<FTAAppHubClient>.Instance));
            Field.D("L54");
            Guid noteId = Guid.NewGuid();
            Field.D("L55");
            fta.NoteChanged(new EventNoteChange { RALVIDORNoteId = noteId, Type = EventNoteChangeTypes.Create }).Wait(10000);
            Field.D("L56");
            fta.NoteChanged(new EventNoteChange { RALVIDORNoteId = noteId, Type = EventNoteChangeTypes.Update }).Wait(10000);
            Field.D("L57");
            Assert.True(notes.TryTake(out EventNoteChange first, 10000), "ftaAppHub NoteChanged");
            Field.D("L58");
            Assert.True(notes.TryTake(out EventNoteChange second, 10000), "ftaAppHub second NoteChanged");
            Field.D("L59");
            Assert.Equal(noteId, second.RALVIDORNoteId);
            Field.D("L60");
            Assert.Equal(first.CurrentTimeStamp, second.PreviousTimeStamp);
            Field.D("L61");
            Assert.Equal(second.CurrentTimeStamp, fta.GetPreviousTimeStamp().Result);
            Field.D("L62");

            var score = new TaskCompletionSource<ScoreChangedData>();
            Field.D("L64");
            field.Hub(u => new GameSpecificHubClient(u, NullLogger<GameSpecificHubClient>.Instance)).Hub.On<ScoreChangedData>("RedScoreChanged", d => score.TrySetResult(d));
            Field.D("L65");
            field.Hub(u => new GameSpecificHubClient(u, NullLogger<GameSpecificHubClient>.Instance)).RedScoreChanged(new ScoreChangedData { AutoPoints = 14 }).Wait(10000);
            Field.D("L66");
            Assert.Equal(14, Wait(score, "gameSpecificHub RedScoreChanged").AutoPoints);
            Field.D("L67");
        }

        /// <summary>
        /// The match timer initialized and started over WCF counts down each second to 0 on
        /// infrastructureHub and sends each warning once when its second is reached.
        /// </summary>
        [Fact]
        public void MatchTimerCountsDownOnInfrastructureHub()
        {
            var events = new BlockingCollection<string>();
            Field.D("L77");
            var client = field.Hub(u => new InfrastructureHubClient(u, NullLogger<InfrastructureHubClient>.Instance));
            Field.D("L78");
            client.Hub.On<ushort>("MatchTimerChanged", t => events.Add(t.ToString()));
            Field.D("L79");
            foreach (string warning in new[] { "TimeOutWarning1", "MatchTimerWarning1", "MatchTimerWarning2" }) client.Hub.On(warning, () => events.Add(warning));
            Field.D("L80");

            var timer = field.Wcf<IMatchTimerService>(field.TimerPort, "MatchTimerService");
            Field.D("L82");
            timer.Initialize(3, 2, 1, 3);
            Field.D("L83");
            timer.Start();
            Field.D("L84");
            var received = new List<string>();
            Field.D("L85");
            while (!received.Contains("0") && events.TryTake(out string item, 6000)) received.Add(item);
            Field.D("L86");
            Assert.Equal(new[] { "3", "TimeOutWarning1", "MatchTimerWarning1", "2", "MatchTimerWarning2", "1", "0" }, received);
            Field.D("L87");
            Assert.Equal(0, timer.TimeLeft);
            Field.D("L88");
        }

        /// <summary>
        /// A driver station that gives its team number is told its station and the event, gets
        /// control packets with the match state (enabled autonomous of the test match), and its
        /// status is kept and published on fieldMonitorHub.
        /// </summary>
        [Fact]
        public void DriverStationIsToldStationAndMatchStateAndItsStatusIsKept()
        {
            var service = field.Wcf<IDriverStationService>(field.StationPort, "DriverStationService");
            Field.D("L99");
            field.Host.SetDriverStations();
            Field.D("L100");
            var monitor = new TaskCompletionSource<FieldMonitorData>();
            Field.D("L101");
            field.Hub(u => new FieldMonitorHubClient(u, NullLogger<FieldMonitorHubClient>.Instance)).Hub.On<List<FieldMonitorData>>("FieldMonitorDataChanged", data =>
            {
                FieldMonitorData red1 = data.Single(d => d.Alliance == AllianceType.Red && d.Station == StationType.Station1);

                if (red1.DSLinkActive) monitor.TrySetResult(red1);

            });
            Field.D("L106");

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
        }

        /// <summary>
        /// SaveMatchData over WCF writes each station's logs of the match to the event database:
        /// Red 1 with the status samples and the DS log record its driver station sent.
        /// </summary>
        [Fact]
        public void SaveMatchDataWritesStationLogsToEventDatabase()
        {
            var service = field.Wcf<IDriverStationService>(field.StationPort, "DriverStationService");
            Field.D("L139");
            field.Host.SetDriverStations();
            Field.D("L140");
            using (var station = new DriverStation(field))
            {
                station.Send(TCPDSTags.TeamNumber, 0, 0);

                station.ReadUntil(TCPDSTags.EventCode);

                // Log data: trip time 40/2, lost packets 1, 12.5 V, CPU 30/2, status, CAN 10/2, signal 80/2, bandwidth 2.0.
                station.Send(TCPDSTags.LogData, 40, 1, 0x0C, 0x80, 30, 0xFF, 10, 80, 0x02, 0x00);

                station.StartStatus();

                Thread.Sleep(1000);

                service.SaveMatchData(field.MatchId);

            }

            List<RALVIDOR.DataModel.TablesV1.MatchStationLog> logs = null;
            Field.D("L152");
            for (int i = 0; i < 50 && (logs == null || logs.Count < 6); i++)
            {
                Thread.Sleep(200);

                using (var evt = Field.NewEvent()) logs = evt.MatchStationLogs.Where(l => l.RALVIDORMatchId == field.MatchId).ToList();

            }
            Assert.Equal(6, logs.Count);
            Field.D("L158");
            var red1 = logs.Single(l => l.Alliance == AllianceType.Red && l.Station == StationType.Station1);
            Field.D("L159");
            RALVIDORLog[] samples = SerializationHelper.FromByteArray<RALVIDORLog[]>(red1.RALVIDORLogData);
            Field.D("L160");
            Assert.NotEmpty(samples);
            Field.D("L161");
            Assert.All(samples, s => Assert.True(s.Battery == 12.5m && s.LinkActive));
            Field.D("L162");
            DSLog log = Assert.Single(SerializationHelper.FromByteArray<DSLog[]>(red1.DSLogData));
            Field.D("L163");
            Assert.Equal(20, log.TripTime);
            Field.D("L164");
            Assert.Equal(12.5m, log.Voltage);
            Field.D("L165");
            Assert.Equal(2.0m, log.Bandwidth);
            Field.D("L166");
            Assert.Empty(SerializationHelper.FromByteArray<RALVIDORLog[]>(logs.Single(l => l.Alliance == AllianceType.Blue && l.Station == StationType.Station3).RALVIDORLogData));
            Field.D("L167");
        }
    }
}
