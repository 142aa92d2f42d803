/*
 * Runs the field side of driver station communication. It keeps a DriverStationContext for each
 * alliance station, exchanges UDP status and control packets through DSReceive and DSSend, and
 * serves a TCP listener that gives each driver station connection its own session task.
 * Initialize, which the constructor calls, builds the contexts and starts three timers: one
 * resends control data, one ticks the watchdogs and one pushes a snapshot to the field monitor
 * hub. The DriverStations setter assigns teams and restarts the TCP tasks, and a TeamNumber tag
 * then binds a socket and IP to its context. SignalR handlers feed in e-stop, PLC link, network,
 * match time and event changes, and lockObject guards the state they share.
 */
using Autofac;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Base.Helpers;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using RALVIDOR.WindowsServices.Base.DriverStation.Tags;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;

namespace RALVIDOR.WindowsServices.Base.DriverStation
{
    /// <summary>
    /// WCF uses one service instance for every call, so the maps, timers and TCP tasks below are
    /// shared by all callers and by the background threads, which touch them under lockObject.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class DriverStationService : IDriverStationService, IDisposable
    {
        static readonly int TCP_RECEIVE_TIMEOUT = 10;
        /// <summary>
        /// Periods in milliseconds for the three timers that start at the end of Initialize: a
        /// field monitor snapshot every second, a control resend every half second and a watchdog
        /// tick every quarter second.
        /// </summary>
        static readonly int FIELDMONITOR_TIMEOUT = 1000;
        static readonly int REFRESH_TIMEOUT = 500;
        static readonly int WATCHDOG_TIMEOUT = 250;
        static readonly int STREAM_READ_BUFFER_SIZE = 8192;
        /// <summary>
        /// Size of a TCP tag header, two length bytes followed by one tag byte; the frame parser
        /// reads a header only when at least this many unread bytes are buffered.
        /// </summary>
        static readonly int TCPTAG_MINBYTES = 3;
        /// <summary>
        /// Caps on the per-station queues. When a queue grows past its cap the oldest entries are
        /// dequeued, so at most 320 status samples, 5000 DS log records and 5000 event records are
        /// kept for each station.
        /// </summary>
        static readonly int MAX_FMSLOG_SAMPLES = 320;
        static readonly int MAX_DSLOG_RECORDS = 5000;
        static readonly int MAX_DSLOG_EVENTS = 5000;

        static readonly Tuple<AllianceType, StationType> BlueDS1 = new Tuple<AllianceType, StationType>(AllianceType.Blue, StationType.Station1);
        static readonly Tuple<AllianceType, StationType> BlueDS2 = new Tuple<AllianceType, StationType>(AllianceType.Blue, StationType.Station2);
        static readonly Tuple<AllianceType, StationType> BlueDS3 = new Tuple<AllianceType, StationType>(AllianceType.Blue, StationType.Station3);

        static readonly Tuple<AllianceType, StationType> RedDS1 = new Tuple<AllianceType, StationType>(AllianceType.Red, StationType.Station1);
        static readonly Tuple<AllianceType, StationType> RedDS2 = new Tuple<AllianceType, StationType>(AllianceType.Red, StationType.Station2);
        static readonly Tuple<AllianceType, StationType> RedDS3 = new Tuple<AllianceType, StationType>(AllianceType.Red, StationType.Station3);

        /// <summary>
        /// Session tasks keyed by Task.Id. AcceptTCPClientsAsync adds to it and
        /// CleanupTCPClientsAsync removes from it without taking lockObject, which is why a
        /// concurrent dictionary is used.
        /// </summary>
        private ConcurrentDictionary<int, Task> tcpTaskDictionary = new ConcurrentDictionary<int, Task>();
        private Timer dsRefreshTimer = null;
        private Timer watchDogTimer = null;
        private Timer fieldMonitorTimer = null;
        /// <summary>
        /// Created by the DriverStations setter. Cancelling it stops the listener, the cleanup loop
        /// and every TCP session that was started with its token.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource = null;
        private Task tcpListenerTask = null;
        private Task tcpDSConnectionCleanup = null;

        private ILogger logger = null;

        /// <summary>
        /// Filled by Initialize with a context for each alliance/station pair. Later code looks
        /// stations up here and replaces fields on the contexts, but it does not add or remove
        /// entries.
        /// </summary>
        private Dictionary<Tuple<AllianceType, StationType>, DriverStationContext> driverStationsByAllianceStation = new Dictionary<Tuple<AllianceType, StationType>, DriverStationContext>();
        /// <summary>
        /// Maps team numbers to contexts. Initialize fills it with placeholder numbers and the
        /// DriverStations setter rebuilds it from the configs. UDP status and TCP TeamNumber tags
        /// are accepted only for numbers found here.
        /// </summary>
        private Dictionary<int, DriverStationContext> driverStationsByTeamNumber = new Dictionary<int, DriverStationContext>();
        /// <summary>
        /// Maps remote IPs to contexts and is filled only when a TCP TeamNumber tag matches. The
        /// version, usage, log and challenge tags find their station through this map, so tags that
        /// arrive before a matching TeamNumber tag are ignored.
        /// </summary>
        private Dictionary<IPAddress, DriverStationContext> driverStationsByIPAddress = new Dictionary<IPAddress, DriverStationContext>();
        DSReceive dsReceive = null;

        /// <summary>
        /// Guards the three maps and the context fields against the timers, hub callbacks, UDP
        /// events and TCP session tasks, which all run on different threads.
        /// </summary>
        object lockObject = new object();

        /// <summary>
        /// Factories that take a field type and the primary field URI. Each data access below calls
        /// them again with the values current at that moment, so a field type change applies to the
        /// next call.
        /// </summary>
        readonly Func<FieldTypes, Uri, ISystemBaseDataService> systemService;
        readonly Func<FieldTypes, Uri, IDriverStationServiceDataService> dataService;
        readonly ISettingsDataService settingsService;
        readonly ILifetimeScope lifetimeScope;

        /// <summary>
        /// Replaced when the hub reports a FieldType config change, and reloaded from settings on
        /// each Initialize.
        /// </summary>
        private FieldTypes currentFieldType = default(FieldTypes);
        private Uri primaryFieldUri = null;

        /// <summary>
        /// Subscriptions returned by the hub's On registrations. Disposing one removes that
        /// handler, which Dispose does through InfrastructureHubClientDisposeHandlers.
        /// </summary>
        private IDisposable systemConfigValueChangedHandler = null;
        private IDisposable currentlyActiveEventChangedHandler = null;
        private IDisposable fieldNetworkStatusHandler = null;
        private IDisposable matchTimerChangedHandler = null;
        private IDisposable plcConnectionStatusHandler = null;
        private IDisposable plcESTOPStatusHandler = null;

        public DriverStationService(ILifetimeScope lifetimeScopeParam,
            Func<FieldTypes, Uri, ISystemBaseDataService> systemServiceParam,
            Func<FieldTypes, Uri, IDriverStationServiceDataService> dataServiceParam,
            ISettingsWithNotifyDataService settingsServiceParam,
            IInfrastructureHubClient infrastructureClientParam,
            IGameSpecificHubClient gameSpecificClientParam,
            IFieldMonitorHubClient fieldMonitorClientParam,
            ILogger<DriverStationService> loggerParam)
        {
            this.lifetimeScope = lifetimeScopeParam;
            this.systemService = systemServiceParam;
            this.dataService = dataServiceParam;
            this.settingsService = settingsServiceParam;
            // The hub clients are static fields on DriverStationContext, so every context shares
            // the same three clients; a second service instance would replace them for all
            // contexts.
            DriverStationContext.InfrastructureHubClient = infrastructureClientParam;
            DriverStationContext.GameSpecificHubClient = gameSpecificClientParam;
            DriverStationContext.FieldMonitorHubClient = fieldMonitorClientParam;
            this.logger = loggerParam;

            // A timer built with only a callback does not fire until Change gives it a due time,
            // and Initialize does that after the station contexts exist.
            this.dsRefreshTimer = new Timer(_dsRefreshTimer_Elapsed);
            this.watchDogTimer = new Timer(_watchDogTimer_Elapsed);
            this.fieldMonitorTimer = new Timer(this.fieldMonitorTimerCallback);

            // Handlers are registered before Initialize runs, so a hub callback can arrive while
            // Initialize is still building contexts; the handlers that touch the maps take
            // lockObject, as Initialize does.
            InfrastructureHubClientRegisterHandlers();
            this.GameSpecificHubClientRegisterHandlers();
            this.FieldMonitorHubClientRegisterHandlers();

            this.Initialize();
        }

        private void FieldMonitorHubClientDisposeHandlers()
        {
        }
        private void FieldMonitorHubClientRegisterHandlers()
        {
        }
        private void InfrastructureHubClientDisposeHandlers()
        {
            // Each subscription is disposed and then set to null, so a second call finds null
            // fields and does nothing.
            if (this.systemConfigValueChangedHandler != null)
            {
                this.systemConfigValueChangedHandler.Dispose();
                this.systemConfigValueChangedHandler = null;
            }
            if(this.currentlyActiveEventChangedHandler != null)
            {
                this.currentlyActiveEventChangedHandler.Dispose();
                this.currentlyActiveEventChangedHandler = null;
            }
            if(this.fieldNetworkStatusHandler != null)
            {
                this.fieldNetworkStatusHandler.Dispose();
                this.fieldNetworkStatusHandler = null;
            }
            if(this.matchTimerChangedHandler != null)
            {
                this.matchTimerChangedHandler.Dispose();
                this.matchTimerChangedHandler = null;
            }
            if(this.plcConnectionStatusHandler != null)
            {
                this.plcConnectionStatusHandler.Dispose();
                this.plcConnectionStatusHandler = null;
            }
            if(this.plcESTOPStatusHandler != null)
            {
                this.plcESTOPStatusHandler.Dispose();
                this.plcESTOPStatusHandler = null;
            }
        }
        private void GameSpecificHubClientDisposeHandlers()
        {
        }
        private void InfrastructureHubClientRegisterHandlers()
        {
            // Each On call binds a hub method name to a typed handler. A handler runs only when
            // the hub sends a message with exactly that name, and the payload must deserialize to
            // the given type.
            this.systemConfigValueChangedHandler = DriverStationContext.InfrastructureHubClient.Hub.On<SystemConfigKey>("SystemConfigValueChanged", (data) =>
            {
                this.SystemConfigValueChangedEvent(data);
            });
            this.currentlyActiveEventChangedHandler = DriverStationContext.InfrastructureHubClient.Hub.On<Guid>("CurrentlyActiveEventChanged", (data) =>
            {
                this.OnCurrentlyActiveEventChanged(data);
            });
            this.fieldNetworkStatusHandler = DriverStationContext.InfrastructureHubClient.Hub.On<List<FieldNetworkStatusInfo>>("FieldNetworkStatus", (data) =>
            {
                this.updateFieldNetworkStatus(data);
            });
            // The match timer arrives as a ushort and is widened to the uint parameter of
            // updateMatchTimerChanged.
            this.matchTimerChangedHandler = DriverStationContext.InfrastructureHubClient.Hub.On<ushort>("MatchTimerChanged", (data) =>
            {
                this.updateMatchTimerChanged(data);
            });
            this.plcConnectionStatusHandler = DriverStationContext.InfrastructureHubClient.Hub.On<PLCConnectionStatusChangedData>("PLC_CONNECTION_STATUS_Changed", (data) =>
            {
                this.updatePLCConnectionStatusChanged(data);
            });
            this.plcESTOPStatusHandler = DriverStationContext.InfrastructureHubClient.Hub.On<PLCEStopStatusChangedData>("PLC_ESTOP_STATUS_Changed", (data) =>
            {
                this.updatePLCEStopStatusChanged(data);
            });
        }
        private void GameSpecificHubClientRegisterHandlers()
        {
        }
        #region SignalRCallbackHandlers
        /// <summary>
        /// Falls back to the match test level (None) and an empty event when no event is active or the lookup fails.
        /// Runs without lockObject.
        /// </summary>
        private void OnCurrentlyActiveEventChanged(Guid eventIdParam)
        {
            try
            {
                // Asks the system service to switch its active event to the given id before the
                // properties below are read; each read goes through the factory again with the
                // current field type and URI.
                this.systemService(this.currentFieldType, primaryFieldUri).ResetCurrentlyActiveEvent(eventIdParam);

                if (this.systemService(this.currentFieldType, primaryFieldUri).CurrentlyActiveEvent == true)
                {
                    DriverStationContext.RALVIDOREventId = this.systemService(this.currentFieldType, primaryFieldUri).CurrentlyActiveRALVIDOREventId;
                    DriverStationContext.EventCode = this.systemService(this.currentFieldType, primaryFieldUri).CurrentlyActiveEventCode;
                    // TournamentLevel is static on DSControlRequest, so the change reaches every
                    // station's control request at once.
                    DSControlRequest.TournamentLevel = this.systemService(this.currentFieldType, primaryFieldUri).CurrentlyActiveTournamentLevel;
                }
                else
                {
                    DriverStationContext.RALVIDOREventId = Guid.Empty;
                    DriverStationContext.EventCode = String.Empty;
                    DSControlRequest.TournamentLevel = TournamentLevel.None;
                }

            }
            catch (Exception err)
            {
                // Failures are only logged. Any assignment that ran before the exception stays in
                // place, and the rest keep their earlier values.
                this.logger.LogError("Error processing OnCurrentlyActiveEventChanged", err);
            }
        }
        private void SystemConfigValueChangedEvent(SystemConfigKey data)
        {
            // Only a FieldType change is acted on and other keys are ignored. The primary field
            // URI is built only in Initialize.
            if (data == SystemConfigKey.FieldType)
            {
                this.currentFieldType = this.settingsService.FieldType;
            }
        }
        private void updatePLCEStopStatusChanged(PLCEStopStatusChangedData data)
        {
            // Each bit of EStopStatusChanged selects a station to update, and the same bit of
            // EStopStatusValue gives its new state: 1, 2 and 4 are Blue stations 1 to 3, and 8, 16
            // and 32 are Red stations 1 to 3. For example, Changed = 9 with Value = 8 marks Red
            // Station1 pressed and Blue Station1 released, and the other four stations are left as
            // they were.
            lock (this.lockObject)
            {
                if (((int)data.EStopStatusChanged & 8) > 0)
                {
                    this.UpdateEStop(AllianceType.Red, StationType.Station1, ((int)data.EStopStatusValue & 8) > 0);
                }
                if (((int)data.EStopStatusChanged & 16) > 0)
                {
                    this.UpdateEStop(AllianceType.Red, StationType.Station2, ((int)data.EStopStatusValue & 16) > 0);
                }
                if (((int)data.EStopStatusChanged & 32) > 0)
                {
                    this.UpdateEStop(AllianceType.Red, StationType.Station3, ((int)data.EStopStatusValue & 32) > 0);
                }
                if (((int)data.EStopStatusChanged & 1) > 0)
                {
                    this.UpdateEStop(AllianceType.Blue, StationType.Station1, ((int)data.EStopStatusValue & 1) > 0);
                }
                if (((int)data.EStopStatusChanged & 2) > 0)
                {
                    this.UpdateEStop(AllianceType.Blue, StationType.Station2, ((int)data.EStopStatusValue & 2) > 0);
                }
                if (((int)data.EStopStatusChanged & 4) > 0)
                {
                    this.UpdateEStop(AllianceType.Blue, StationType.Station3, ((int)data.EStopStatusValue & 4) > 0);
                }
            }
        }
        private void UpdateEStop(AllianceType allianceParam, StationType stationParam, bool currentValue)
        {
            // A location that has no context is skipped without logging. Only the flag changes
            // here and nothing is sent.
            if (this.driverStationsByAllianceStation.ContainsKey(new Tuple<AllianceType, StationType>(allianceParam, stationParam)) == true)
            {
                this.driverStationsByAllianceStation[new Tuple<AllianceType, StationType>(allianceParam, stationParam)].IsEStopPressed = currentValue;
            }
        }

        private void updatePLCConnectionStatusChanged(PLCConnectionStatusChangedData data)
        {
            // Uses the same bit layout as the e-stop handler. ConnectionStatusChanged picks the
            // stations (1, 2, 4 for Blue and 8, 16, 32 for Red) and ConnectionStatusValue gives
            // each one's new link state. For example, Changed = 2 with Value = 0 drops only Blue
            // Station2 to Unknown.
            lock (this.lockObject)
            {
                if (((int)data.ConnectionStatusChanged & 8) > 0)
                {
                    this.UpdateConnection(AllianceType.Red, StationType.Station1, ((int)data.ConnectionStatusValue & 8) > 0);
                }
                if (((int)data.ConnectionStatusChanged & 16) > 0)
                {
                    this.UpdateConnection(AllianceType.Red, StationType.Station2, ((int)data.ConnectionStatusValue & 16) > 0);
                }
                if (((int)data.ConnectionStatusChanged & 32) > 0)
                {
                    this.UpdateConnection(AllianceType.Red, StationType.Station3, ((int)data.ConnectionStatusValue & 32) > 0);
                }
                if (((int)data.ConnectionStatusChanged & 1) > 0)
                {
                    this.UpdateConnection(AllianceType.Blue, StationType.Station1, ((int)data.ConnectionStatusValue & 1) > 0);
                }
                if (((int)data.ConnectionStatusChanged & 2) > 0)
                {
                    this.UpdateConnection(AllianceType.Blue, StationType.Station2, ((int)data.ConnectionStatusValue & 2) > 0);
                }
                if (((int)data.ConnectionStatusChanged & 4) > 0)
                {
                    this.UpdateConnection(AllianceType.Blue, StationType.Station3, ((int)data.ConnectionStatusValue & 4) > 0);
                }
            }
        }
        private void UpdateConnection(AllianceType allianceParam, StationType stationParam, bool currentValue)
        {
            // Locations with no context are ignored. A link reported as down resets the status to
            // Unknown whatever it was before.
            if (this.driverStationsByAllianceStation.ContainsKey(new Tuple<AllianceType, StationType>(allianceParam, stationParam)) == true)
            {
                DriverStationContext station = this.driverStationsByAllianceStation[new Tuple<AllianceType, StationType>(allianceParam, stationParam)];

                station.Connection = currentValue;
                if (currentValue == false)
                {
                    this.logger.LogTrace("Connection is false - Setting StationStatus to Unknown");
                    station.StationStatus = DSStationStatus.Unknown;
                }
                else
                {
                    // With a PLC link up, the station is Good only if the team number derived
                    // from the TCP peer address equals its assigned team, and Bad otherwise.
                    // Without a TCP client it falls back to Unknown.
                    if (station.Client != null)
                    {
                        // IPHelper.TeamNumberFromIP turns the TCP peer address into a team number,
                        // so the check compares the team assigned to this station with the team
                        // that address belongs to.
                        IPAddress remoteIP = ((IPEndPoint)station.Client.Client.RemoteEndPoint).Address;
                        int newRemoteTeamNumber = 0;
                        newRemoteTeamNumber = IPHelper.TeamNumberFromIP(remoteIP);
                        // If the station's assigned team is not in the team map, the status is
                        // left as it was.
                        if (this.driverStationsByTeamNumber.ContainsKey(station.TeamNumber) == true)
                        {
                            if (station.TeamNumber == newRemoteTeamNumber)
                            {
                                station.StationStatus = DSStationStatus.Good;

                                this.logger.LogDebug("Robot is in correct station {0} {1} {2} {3}", remoteIP, station.Alliance, station.Station, station.StationStatus);
                            }
                            else
                            {
                                station.StationStatus = DSStationStatus.Bad;

                                this.logger.LogDebug("Robot is in wrong station {0} {1} {2} {3}", remoteIP, station.Alliance, station.Station, station.StationStatus);
                            }
                        }
                    }
                    else
                    {
                        station.StationStatus = DSStationStatus.Unknown;
                    }
                }
                // Logged for every update, including ignored cases, so the trace shows the status
                // each PLC change left behind.
                this.logger.LogDebug("UpdateConncetion {0} {1} {2} {3} {4}", station.IP, station.TeamNumber, station.Alliance, station.Station, station.StationStatus);
            }
        }

        /// <summary>
        /// Builds the snapshot under lockObject and sends it after the lock is released, so the hub
        /// call does not hold up UDP, TCP and timer work that is waiting for the lock.
        /// </summary>
        private void fieldMonitorTimerCallback(object sender)
        {
            List<FieldMonitorData> fieldMonitorInfo = new List<FieldMonitorData>();
            lock (this.lockObject)
            {
                foreach (DriverStationContext context in this.driverStationsByAllianceStation.Values)
                {
                    FieldMonitorData item = new FieldMonitorData();
                    item.Alliance = context.Alliance;
                    item.Station = context.Station;
                    item.TeamNumber = context.TeamNumber;
                    item.WPAKeyStatus = context.WPAKeyStatus;
                    item.IsEStopPressed = context.IsEStopPressed;
                    item.EStopSource = "D";
                    item.IsBypassed = context.IsBypassed;
                    item.StationStatus = context.StationStatus;
                    item.DriverStationIsOfficial = context.DriverStationIsOfficial;
                    // Radio statistics are copied only after a FieldNetworkStatus message has
                    // arrived for that station; until then those fields keep their defaults.
                    if (context.FieldNetworkStatus != null)
                    {
                        item.Signal = context.FieldNetworkStatus.Signal;
                        item.Noise = context.FieldNetworkStatus.Noise;
                        item.SNR = context.FieldNetworkStatus.SNR;
                        item.MACAddress = context.FieldNetworkStatus.MACAddress;
                        item.RxMCS = context.FieldNetworkStatus.RxMCS;
                        item.RxMCSBandWidth = context.FieldNetworkStatus.RxMCSBandWidth;
                        item.RxPackets = context.FieldNetworkStatus.RxPackets;
                        item.RxRate = context.FieldNetworkStatus.RxRate;
                        item.TxMCS = context.FieldNetworkStatus.TxMCS;
                        item.TxMCSBandWidth = context.FieldNetworkStatus.TxMCSBandWidth;
                        item.TxPackets = context.FieldNetworkStatus.TxPackets;
                        item.TxRate = context.FieldNetworkStatus.TxRate;
                        item.DataRateTotal = context.FieldNetworkStatus.DataRateTotal;
                        item.DataRateFromRobot = context.FieldNetworkStatus.DataRateFromRobot;
                        item.DataRateToRobot = context.FieldNetworkStatus.DataRateToRobot;
                        item.BWUtilization = context.FieldNetworkStatus.BWUtilization;
                    }
                    // With no UDP status stored, the link and connection report false and the
                    // robot fields keep their defaults. Once a status has been accepted, the last
                    // one stored is reported.
                    if (context.StatusResponse == null)
                    {
                        item.DSLinkActive = false;
                        item.Connection = false;
                    }
                    else
                    {
                        item.IsAuto = context.StatusResponse.IsAuto;
                        item.IsEnabled = context.StatusResponse.IsEnabled;
                        item.IsEStopped = context.StatusResponse.IsEStopped;
                        item.DSLinkActive = true;
                        item.Connection = true;
                        item.Brownout = context.StatusResponse.Brownout;
                        item.Battery = context.StatusResponse.RobotBattery;
                        item.RIOLink = context.StatusResponse.RIOPing;
                        item.LinkActive = context.StatusResponse.RobotCommsActive;
                        item.RadioLink = context.StatusResponse.RadioPing;
                        item.MonitorStatus = context.StatusResponse.MonitorStatus;
                        item.AverageTripTime = context.StatusResponse.AverageTripTime;
                        item.LostPackets = context.StatusResponse.LostPackets;
                    }

                    fieldMonitorInfo.Add(item);
                }
            }
            // The send is waited on for at most 100 ms. If it takes longer, the callback returns
            // while the send goes on, and the next tick a second later sends a fresh snapshot.
            DriverStationContext.FieldMonitorHubClient.FieldMonitorDataChanged(fieldMonitorInfo).Wait(100);
        }

        /// <summary>
        /// Ticks every context's watchdog under the lock every 250 ms. _dsReceive_OnDSStatus sets
        /// WatchDogCount back to InititalDSReceiveWatchdogCount each time a valid status arrives.
        /// </summary>
        private void _watchDogTimer_Elapsed(object sender)
        {
            lock (this.lockObject)
            {
                foreach (DriverStationContext context in this.driverStationsByAllianceStation.Values)
                {
                    context.WatchdogTimerElapsed();
                }
            }
        }

        /// <summary>
        /// Entries for locations without a context are dropped. Each matching context keeps the
        /// latest item, which the field monitor snapshot and the per-packet log samples read.
        /// </summary>
        private void updateFieldNetworkStatus(List<FieldNetworkStatusInfo> statusParam)
        {
            lock (this.lockObject)
            {
                foreach (FieldNetworkStatusInfo item in statusParam)
                {
                    if (this.driverStationsByAllianceStation.ContainsKey(new Tuple<AllianceType, StationType>(item.Alliance, item.Station)) == true)
                    {
                        this.driverStationsByAllianceStation[new Tuple<AllianceType, StationType>(item.Alliance, item.Station)].FieldNetworkStatus = item;
                    }
                }
            }
        }
        /// <summary>
        /// RemainingTime is static and shared by all control requests, so one update reaches every
        /// station on its next send.
        /// </summary>
        private void updateMatchTimerChanged(uint timeParam)
        {
            lock (this.lockObject)
            {
                DSControlRequest.RemainingTime = (ushort)timeParam;
            }
            // When the time reaches zero the segment ends through MatchSegmentStop, which takes
            // lockObject itself and sends a final round of control data.
            if (timeParam == 0)
            {
                MatchSegmentStop();
            }
        }
        #endregion

        /// <summary>
        /// Reads settings and looks up the active event and current match. Under lockObject it then
        /// rebuilds the station contexts and the UDP sender and receiver, and after the lock it
        /// starts the three timers. The constructor calls it, and it can be called again to rebuild
        /// from the current settings.
        /// </summary>
        public void Initialize()
        {
            lock (this.lockObject)
            {
                DriverStationContext.InititalDSReceiveWatchdogCount = this.settingsService.InititalDSReceiveWatchdogCount;
                DriverStationContext.MissedDSReceivePacketAlertCount = this.settingsService.MissedDSReceivePacketAlertCount;
                this.currentFieldType = this.settingsService.FieldType;
                // The URI is built here and reused by every later factory call, so a change to the
                // connection string takes effect only on the next Initialize.
                this.primaryFieldUri = new Uri("http://" + this.settingsService.PrimaryFieldConnectionString);

                // If the active-event lookup throws, the catch below falls back to no event,
                // TournamentLevel None, match 0 and play 0, just as when no event is active.
                try
                {
                    if (this.systemService(this.currentFieldType, primaryFieldUri).CurrentlyActiveEvent == true)
                    {
                        DriverStationContext.RALVIDOREventId = this.systemService(this.currentFieldType, primaryFieldUri).CurrentlyActiveRALVIDOREventId;
                        DriverStationContext.EventCode = this.systemService(this.currentFieldType, primaryFieldUri).CurrentlyActiveEventCode;

                        Tuple<TournamentLevel, int, int> playInfo = null;
                        // A failed match lookup is logged and treated like a null result, so an
                        // active event still gets its id and code while match and play fall back
                        // to 0.
                        try
                        {
                            playInfo = this.dataService(this.currentFieldType, primaryFieldUri).GetCurrentMatchAndPlayNumber(this.currentFieldType);
                        }
                        catch (Exception err)
                        {
                            this.logger.LogError("Unable to get current match and play number", err);
                        }
                        if (playInfo == null)
                        {
                            DSControlRequest.TournamentLevel = TournamentLevel.None;
                            DSControlRequest.MatchNumber = 0;
                            DSControlRequest.PlayNumber = 0;
                        }
                        else
                        {
                            DSControlRequest.TournamentLevel = playInfo.Item1;
                            DSControlRequest.MatchNumber = playInfo.Item2;
                            DSControlRequest.PlayNumber = playInfo.Item3;
                        }
                    }
                    else
                    {
                        DriverStationContext.RALVIDOREventId = Guid.Empty;
                        DriverStationContext.EventCode = String.Empty;
                        DSControlRequest.TournamentLevel = TournamentLevel.None;
                        DSControlRequest.MatchNumber = 0;
                        DSControlRequest.PlayNumber = 0;
                    }
                }
                catch (Exception err)
                {
                    this.logger.LogError("DriverStation Initialize: ", err);

                    DriverStationContext.RALVIDOREventId = Guid.Empty;
                    DriverStationContext.EventCode = String.Empty;
                    DSControlRequest.TournamentLevel = TournamentLevel.None;
                    DSControlRequest.MatchNumber = 0;
                    DSControlRequest.PlayNumber = 0;
                }


                // Initialize driverStation structures
                this.driverStationsByAllianceStation.Clear();
                this.driverStationsByTeamNumber.Clear();
                int teamNumberBegin = 1;
                // The outer loop counts the alliance enum down from Blue to Red and the inner loop
                // counts from Station1 up to Station3, building one context per pair. Placeholder
                // team numbers start at 1 and rise in creation order, so Blue Station1 gets 1 and
                // Blue Station2 gets 2. The DriverStations setter replaces them with real teams.
                for (AllianceType alliance = AllianceType.Blue; alliance >= AllianceType.Red; alliance--)
                {
                    for (StationType station = StationType.Station1; station <= StationType.Station3; station++)
                    {
                        // Each context is resolved from the Autofac lifetime scope, so its
                        // dependencies come from the container rather than from this class.
                        DriverStationContext context = this.lifetimeScope.Resolve<DriverStationContext>();
                        context.Alliance = alliance;
                        context.Station = station;
                        context.TeamNumber = teamNumberBegin;
                        context.StationStatus = DSStationStatus.Unknown;
                        // Each placeholder starts as a test robot with a full watchdog count and
                        // no missed packets. WPA key status changes skip test robots, so none
                        // happen before real configs arrive.
                        context.IsTestRobot = true;
                        context.MissedPacketCount = 0;
                        context.WatchDogCount = DriverStationContext.InititalDSReceiveWatchdogCount;

                        this.driverStationsByAllianceStation.Add(new Tuple<AllianceType, StationType>(context.Alliance, context.Station), context);
                        this.driverStationsByTeamNumber.Add(context.TeamNumber, context);

                        // Each context gets its own control request carrying its alliance and
                        // station. Tournament level, match, play, remaining time and field time
                        // are static on DSControlRequest and shared by all of them.
                        DSControlRequest controlRequest = new DSControlRequest();
                        controlRequest.Alliance = alliance;
                        controlRequest.Station = station;

                        context.ControlRequest = controlRequest;
                        teamNumberBegin++;
                    }
                }

                // The previous sender is disposed and the field cleared before a new one is
                // created on the configured UDP send port, so a rerun releases the old sender
                // first.
                if (DriverStationContext.DSSend != null)
                {
                    DriverStationContext.DSSend.Dispose();
                    DriverStationContext.DSSend = null;
                }
                DriverStationContext.DSSend = new DSSend(this.logger, this.settingsService.DSUDPSendPort);

                // The old receiver is unsubscribed and disposed before a new one is created. The
                // new receiver is subscribed before Open, so the handler is attached before it is
                // opened.
                if (this.dsReceive != null)
                {
                    this.dsReceive.OnDSStatus -= _dsReceive_OnDSStatus;
                    this.dsReceive.Dispose();
                    this.dsReceive = null;
                }
                this.dsReceive = new DSReceive(this.logger, this.settingsService.DSUDPReceivePort);
                this.dsReceive.OnDSStatus += _dsReceive_OnDSStatus;
                this.dsReceive.Open();
            }

            // The timers start outside the lock. Their callbacks take lockObject, and because the
            // contexts already exist the first tick sees them.
            this.dsRefreshTimer.Change(REFRESH_TIMEOUT, REFRESH_TIMEOUT);
            this.watchDogTimer.Change(WATCHDOG_TIMEOUT, WATCHDOG_TIMEOUT);
            this.fieldMonitorTimer.Change(FIELDMONITOR_TIMEOUT, FIELDMONITOR_TIMEOUT);
        }

        /// <summary>
        /// Write-only property that applies a new station assignment. It stops the current TCP
        /// listener, cleanup loop and sessions, clears the team and IP maps, initializes each
        /// configured context, then starts a fresh listener and cleanup loop and reloads the match
        /// info. An exception anywhere is logged and skips the rest of the setter.
        /// </summary>
        public IDriverStationConfig[] DriverStations
        {
            set
            {
                this.logger.LogInformation("Set DriverStations property:Begin");
                lock (this.lockObject)
                {
                    try
                    {
                        // The old token is cancelled, and the listener and cleanup tasks are
                        // awaited while lockObject is held. The cleanup task completes only after
                        // it has waited on every session, so the setter returns only after all old
                        // connections have closed.
                        if (this.cancellationTokenSource != null)
                        {
                            this.logger.LogTrace("TokenSource Cancel");
                            this.cancellationTokenSource.Cancel();

                            this.logger.LogTrace("Wait for listener stop");
                            // Tasks that are not in the Running state, such as ones already
                            // finished or still waiting to be scheduled, are not waited on.
                            if(this.tcpListenerTask != null && this.tcpListenerTask.Status == TaskStatus.Running)
                            {
                                this.tcpListenerTask.Wait();
                            }
                            this.logger.LogTrace("Wait for connection cleanup");
                            if(this.tcpDSConnectionCleanup != null && this.tcpDSConnectionCleanup.Status == TaskStatus.Running)
                            {
                                this.tcpDSConnectionCleanup.Wait();
                            }

                            this.logger.LogTrace("TokenSource Dispose");
                            this.cancellationTokenSource.Dispose();
                            this.cancellationTokenSource = null;
                        }

                        this.driverStationsByTeamNumber.Clear();
                        this.driverStationsByIPAddress.Clear();
                        // The shared segment flags are reset to auto and disabled, and they stay
                        // that way until MatchSegmentStart sets them.
                        DriverStationContext.MatchSegmentIsAuto = true;
                        DriverStationContext.MatchSegmentEnabled = false;

                        IDriverStationConfig[] driverStationConfig = value;
                        foreach (IDriverStationConfig item in driverStationConfig)
                        {
                            Tuple<AllianceType, StationType> driverStationLocation = new Tuple<AllianceType, StationType>(item.Alliance, item.Station);

                            // Configs whose location has no context are skipped. Dictionary.Add
                            // throws if a team number is given twice; the outer catch logs it, and
                            // the remaining configs, the new listener and the match lookup are
                            // skipped.
                            if (this.driverStationsByAllianceStation.ContainsKey(driverStationLocation) == true)
                            {
                                DriverStationContext context = this.driverStationsByAllianceStation[driverStationLocation];

                                context.Initialize(item.TeamNumber, item.IsTestRobot);
                                context.WPAKeyStatus = item.WPAKeyStatus;

                                this.driverStationsByTeamNumber.Add(item.TeamNumber, context);

                                // The old TCP binding is cleared. The station is bound to a client
                                // again only when its driver station sends a TeamNumber tag on a
                                // new session.
                                context.IP = null;
                                context.Client = null;
                                context.TcpTaskId = null;
                            }
                        }

                        this.logger.LogTrace("Create CancellationTokenSource");
                        // A fresh token source backs the new listener and cleanup loop. The
                        // listener also passes its token to every session it starts.
                        this.cancellationTokenSource = new CancellationTokenSource();

                        this.logger.LogTrace("Create AcceptTCPClients");
                        this.tcpListenerTask = this.AcceptTCPClientsAsync(this.cancellationTokenSource.Token);

                        this.logger.LogTrace("Create CleanupTCPClients");
                        this.tcpDSConnectionCleanup = this.CleanupTCPClientsAsync(this.cancellationTokenSource.Token);

                        // Tournament level, match and play fall back to None (match test), 0 and 0 when the
                        // lookup fails or returns null.
                        Tuple<TournamentLevel, int, int> playInfo = null;
                        try
                        {
                            playInfo = this.dataService(this.currentFieldType, primaryFieldUri).GetCurrentMatchAndPlayNumber(this.currentFieldType);
                        }
                        catch (Exception err)
                        {
                            this.logger.LogError("Unable to get current match and play number", err);
                        }
                        if (playInfo == null)
                        {
                            DSControlRequest.TournamentLevel = TournamentLevel.None;
                            DSControlRequest.MatchNumber = 0;
                            DSControlRequest.PlayNumber = 0;
                        }
                        else
                        {
                            DSControlRequest.TournamentLevel = playInfo.Item1;
                            DSControlRequest.MatchNumber = playInfo.Item2;
                            DSControlRequest.PlayNumber = playInfo.Item3;
                        }
                    }
                    catch (Exception err)
                    {
                        this.logger.LogError("Exception in set DriverStations property", err);
                    }
                }
                this.logger.LogInformation("Set DriverStations property:End");
            }
        }

        /// <summary>
        /// Builds one game-data tag holding an empty string and writes it to every station that has
        /// a TCP client. Stations without a client are logged and skipped.
        /// </summary>
        public void SendClearedGameSpecificData()
        {
            try
            {
                TCPTagGameSpecificData data = (TCPTagGameSpecificData)TCPTagBase.CreateTCPTagObject(TCPDSTags.GameSpecificData);
                data.GameSpecificData = String.Empty;
                lock (this.lockObject)
                {
                    SendGameSpecificDataImp(this.driverStationsByAllianceStation, data);
                }
            }
            catch (Exception err)
            {
                this.logger.LogError("Exception during SendClearedGameSpecificData", err);
            }
        }
        private void SendGameSpecificDataImp(IEnumerable<KeyValuePair<Tuple<AllianceType, StationType>, DriverStationContext>> driverStationsByAllianceStation, TCPTagGameSpecificData dataParam)
        {
            // Each station is written on its own, so a failed write is logged and the loop moves
            // on to the next station. A null collection throws, and SendClearedGameSpecificData
            // catches and logs that.
            if (driverStationsByAllianceStation != null)
            {
                foreach (var itemClient in driverStationsByAllianceStation)
                {
                    try
                    {
                        if (itemClient.Value?.Client != null)
                        {
                            // The write runs on the caller's thread while the caller holds
                            // lockObject, so TCP sessions waiting for the lock wait for the write
                            // as well.
                            itemClient.Value.Client?.GetStream().Write(dataParam.TagData, 0, dataParam.TagData.Length);
                        }
                        else
                        {
                            this.logger.LogInformation("Unable to send GameData for {0} Station {1}", itemClient.Value?.Alliance, itemClient.Value?.Station);
                        }
                    }
                    catch (Exception err)
                    {
                        this.logger.LogInformation(err, "Exception in UpdateGameSpecificDataImp {0}", ((IPEndPoint)itemClient.Value.Client.Client.RemoteEndPoint).Address);
                    }
                }
            }
            else
            {
                throw new Exception("Cannot write to DS data");
            }
        }

        /// <summary>
        /// Sets the shared segment flags and sends control data to every station at once, rather
        /// than at the next 500 ms refresh tick.
        /// </summary>
        public void MatchSegmentStart(bool autoParam)
        {
            lock (this.lockObject)
            {
                DriverStationContext.MatchSegmentIsAuto = autoParam;
                DriverStationContext.MatchSegmentEnabled = true;

                this.SendData();
            }
        }
        public void MatchSegmentStop()
        {
            lock (this.lockObject)
            {
                DriverStationContext.MatchSegmentEnabled = false;

                // Only the end of a non-auto segment promotes keys from UsedInConnectionTest to UsedInMatch. It
                // does so only for non-test robots whose last status shows robot comms active.
                if (!DriverStationContext.MatchSegmentIsAuto)
                {
                    foreach (KeyValuePair<Tuple<AllianceType, StationType>, DriverStationContext> context in this.driverStationsByAllianceStation)
                    {
                        if (context.Value.IsTestRobot == false &&
                            context.Value.WPAKeyStatus == WPAKeyStatusType.UsedInConnectionTest &&
                            context.Value.StatusResponse != null &&
                            context.Value.StatusResponse.RobotCommsActive == true)
                        {
                            context.Value.WPAKeyStatus = WPAKeyStatusType.UsedInMatch;
                            try
                            {
                                // If the database update fails, only the in-memory UsedInMatch
                                // status remains; the error is logged and the loop goes on to the
                                // next station.
                                this.dataService(this.currentFieldType, primaryFieldUri).UpdateWPAKeyStatus(context.Value.TeamNumber, context.Value.WPAKeyStatus);
                            }
                            catch (Exception err)
                            {
                                this.logger.LogError("Unable to update WPA key status", err);
                            }
                        }
                    }
                }

                // Sends control data to every station right away with the segment disabled.
                this.SendData();
            }
        }
        /// <summary>
        /// Collects each station's version, usage and log data into one record per station under
        /// the lock. The upload then runs on a thread-pool task, so the caller returns without
        /// waiting for the data service, and an upload failure is only logged.
        /// </summary>
        public void SaveMatchData(Guid matchIdParam)
        {
            List<IMatchStationLogData> logRecords = new List<IMatchStationLogData>();
            lock (this.lockObject)
            {
                foreach (var context in this.driverStationsByAllianceStation)
                {
                    IMatchStationLogData item = new MatchStationLogData()
                    {
                        Alliance = context.Value.Alliance,
                        Station = context.Value.Station,
                        RobotVersionData = context.Value.RobotVersionData,
                        RobotUsageData = context.Value.RobotUsageData,
                        DSLogData = context.Value.DSLogData,
                        DSTimeStampedLogData = context.Value.DSTimeStampedLogData,
                        RALVIDORLogData = context.Value.RALVIDORLogData
                    };
                    logRecords.Add(item);
                }
            }
            Task.Run(() =>
            {
                try
                {
                    this.dataService(this.currentFieldType, primaryFieldUri).UpdateMatchStationLogs(matchIdParam, logRecords.ToArray());
                }
                catch (Exception err)
                {
                    this.logger.LogError("Unable to update match station logs", err);
                }
            });
        }
        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for a location with no context, and
        /// that exception reaches the caller.
        /// </summary>
        public void SetIsBypassed(AllianceType allianceParam, StationType stationParam, Boolean valueParam)
        {
            lock (this.lockObject)
            {
                this.driverStationsByAllianceStation[new Tuple<AllianceType, StationType>(allianceParam, stationParam)].IsBypassed = valueParam;
            }
        }
        /// <summary>
        /// Only ever sets the flag to true. The PLC e-stop handler can set it either way, and the
        /// indexer throws KeyNotFoundException for a location with no context.
        /// </summary>
        public void SetEStopHasBeenPressed(AllianceType allianceParam, StationType stationParam)
        {
            lock (this.lockObject)
            {
                this.driverStationsByAllianceStation[new Tuple<AllianceType, StationType>(allianceParam, stationParam)].IsEStopPressed = true;
            }
        }

        /// <summary>
        /// Callers hold lockObject. FieldTime is static and is stamped once per round, so every
        /// station's request in the round carries the same time.
        /// </summary>
        private void SendData()
        {
            DSControlRequest.FieldTime = DateTime.UtcNow;
            foreach (DriverStationContext context in this.driverStationsByAllianceStation.Values)
            {
                context.SendData();
            }
        }

        /// <summary>
        /// A UDP status is accepted only when its team number is configured and equals teamIP from
        /// the receiver; anything else is dropped without logging. An accepted status is stored, a
        /// log sample is appended, and the watchdog and missed-packet counters are reset.
        /// </summary>
        private void _dsReceive_OnDSStatus(object sender, DSStatusResponse response, int teamIP)
        {
            lock (this.lockObject)
            {
                if (this.driverStationsByTeamNumber.ContainsKey((int)response.TeamNumber) == true)
                {
                    if (response.TeamNumber == teamIP)
                    {
                        DriverStationContext context = this.driverStationsByTeamNumber[(int)response.TeamNumber];
                        // The WPA key moves from NotTested to UsedInConnectionTest on the first status from a
                        // non-test robot, or when its robot-comms flag changes. A failed database
                        // update is only logged, and the in-memory status stays UsedInConnectionTest.
                        if (context.StatusResponse == null || context.StatusResponse.RobotCommsActive != response.RobotCommsActive)
                        {
                            if (context.IsTestRobot == false &&
                                context.WPAKeyStatus == WPAKeyStatusType.NotTested)
                            {
                                context.WPAKeyStatus = WPAKeyStatusType.UsedInConnectionTest;
                                try
                                {
                                    this.dataService(this.currentFieldType, primaryFieldUri).UpdateWPAKeyStatus(context.TeamNumber, context.WPAKeyStatus);
                                }
                                catch (Exception err)
                                {
                                    this.logger.LogInformation("Unable to update WPA key status", err);
                                }
                            }
                        }
                        context.StatusResponse = response;

                        // Each sample combines the new status with the static remaining match time
                        // and the station's current PLC connection and bypass flags.
                        RALVIDORLog ralvidorLog = new RALVIDORLog()
                        {
                            TimeStamp = DateTime.UtcNow,
                            MatchTime = (int)DSControlRequest.RemainingTime,
                            Connection = context.Connection,
                            IsBypassed = context.IsBypassed,
                            LinkActive = context.StatusResponse.RobotCommsActive,
                            RadioLink = context.StatusResponse.RadioPing,
                            RIOLink = context.StatusResponse.RIOPing,
                            IsEnabled = context.StatusResponse.IsEnabled,
                            IsAuto = context.StatusResponse.IsAuto,
                            IsEstopped = context.StatusResponse.IsEStopped,
                            Brownout = context.StatusResponse.Brownout,
                            Battery = context.StatusResponse.RobotBattery,
                            AverageTripTime = context.StatusResponse.AverageTripTime,
                            LostPackets = context.StatusResponse.LostPackets,
                            SentPackets = context.StatusResponse.SentPackets,
                            LaptopCPUPercent = context.StatusResponse.LaptopCPUPercent,
                            LaptopBatteryPercent = context.StatusResponse.LaptopBatteryPercent
                        };

                        // Radio fields are filled only once a network status message has arrived
                        // for the station; otherwise the sample keeps their defaults.
                        if (context.FieldNetworkStatus != null)
                        {
                            ralvidorLog.DataRateFromRobot = context.FieldNetworkStatus.DataRateFromRobot;
                            ralvidorLog.DataRateToRobot = context.FieldNetworkStatus.DataRateToRobot;
                            ralvidorLog.DataRateTotal = context.FieldNetworkStatus.DataRateTotal;
                            ralvidorLog.Signal = context.FieldNetworkStatus.Signal;
                            ralvidorLog.Noise = context.FieldNetworkStatus.Noise;
                            ralvidorLog.SNR = context.FieldNetworkStatus.SNR;
                            ralvidorLog.RxMCS = context.FieldNetworkStatus.RxMCS;
                            ralvidorLog.RxMCSBandWidth = context.FieldNetworkStatus.RxMCSBandWidth;
                            ralvidorLog.RxPackets = context.FieldNetworkStatus.RxPackets;
                            ralvidorLog.RxRate = context.FieldNetworkStatus.RxRate;
                            ralvidorLog.TxMCS = context.FieldNetworkStatus.TxMCS;
                            ralvidorLog.TxMCSBandWidth = context.FieldNetworkStatus.TxMCSBandWidth;
                            ralvidorLog.TxPackets = context.FieldNetworkStatus.TxPackets;
                            ralvidorLog.TxRate = context.FieldNetworkStatus.TxRate;
                        }

                        // The queue is trimmed from the front, so once 320 samples are held each
                        // new sample drops the oldest.
                        context.RALVIDORLogRecords.Enqueue(ralvidorLog);
                        while (context.RALVIDORLogRecords.Count > MAX_FMSLOG_SAMPLES)
                        {
                            context.RALVIDORLogRecords.Dequeue();
                        }

                        // Resets the counters that the watchdog tick works from, and this happens
                        // on each accepted packet.
                        context.WatchDogCount = DriverStationContext.InititalDSReceiveWatchdogCount;
                        context.MissedPacketCount = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Resends control data to every station every 500 ms under lockObject, with the field time
        /// restamped each round.
        /// </summary>
        private void _dsRefreshTimer_Elapsed(object sender)
        {
            lock (this.lockObject)
            {
                this.SendData();
            }
        }
        /// <summary>
        /// Runs the listener on a thread-pool task until the token is cancelled. Each accepted
        /// socket gets its own session task, which is stored by Id so the cleanup loop can find it
        /// and release it.
        /// </summary>
        private Task AcceptTCPClientsAsync(CancellationToken tokenParam)
        {
            return Task.Run(() =>
            {
                // Listens on every local address at the configured TCP port. The listener is
                // created inside the task, so a failure to open the port faults this task and does
                // not reach the setter.
                TcpListener listener = new TcpListener(new IPEndPoint(IPAddress.Any, this.settingsService.DSTCPListenPort));
                this.logger.LogTrace("Start TCP Listener");
                listener.Start();
                try
                {
                    while (tokenParam.IsCancellationRequested == false)
                    {
                        Task<TcpClient> tcpClientTask = listener.AcceptTcpClientAsync();

                        // Wait(token) throws OperationCanceledException once the token is
                        // cancelled, even while no client is connecting, and the catch below ends
                        // the loop that way.
                        tcpClientTask.Wait(tokenParam);
                        if(tcpClientTask.IsCompleted)
                        {
                            IPAddress remoteIP = ((IPEndPoint)tcpClientTask.Result.Client.RemoteEndPoint).Address;

                            this.logger.LogInformation("TCP Connection open from: " + remoteIP.ToString());
                            // Task.Run returns the task that runs the delegate, so Task.CurrentId
                            // inside the session equals newTask.Id. ProcessTagTeamNumber stores
                            // that id, and the cleanup loop uses it to match contexts to finished
                            // sessions.
                            Task newTask = DriverStationTCPClient(tcpClientTask.Result, tokenParam);

                            this.logger.LogTrace("Add TCP Client to dictionary ID= {0}", newTask.Id);
                            // TryAdd fails only if the id is already present. In that case the
                            // session still runs, but the cleanup loop cannot see it.
                            if (this.tcpTaskDictionary.TryAdd(newTask.Id, newTask) == false)
                            {
                                this.logger.LogDebug("Unable to add DriverStationTCPTask to collection");
                            }
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    this.logger.LogInformation("TCP Listener cancellation requested");
                }
                finally
                {
                    this.logger.LogTrace("Stop TCP Listener");
                    listener.Stop();
                }
            }, tokenParam);
        }
        /// <summary>
        /// Polls for finished sessions. Each round it waits up to one second for any session task,
        /// removes the first finished one, clears the client fields of any context bound to it and
        /// disposes it, then sleeps one second. After cancellation it waits for every remaining
        /// session and disposes them.
        /// </summary>
        private Task CleanupTCPClientsAsync(CancellationToken tokenParam)
        {
            return Task.Run(() =>
            {
                while (tokenParam.IsCancellationRequested == false)
                {
                    if (this.tcpTaskDictionary.Count > 0)
                    {
                        Task[] taskArray = this.tcpTaskDictionary.Values.ToArray();
                        // WaitAny returns -1 on timeout, so a round with nothing finished goes
                        // straight to the sleep. When several tasks have finished, only one is
                        // removed per round.
                        int index = Task.WaitAny(taskArray, 1000);
                        if (index >= 0)
                        {
                            this.logger.LogTrace("Remove TCP Client from dictionary ID= {0}", taskArray[index].Id);
                            Task removedTask;
                            if (this.tcpTaskDictionary.TryRemove(taskArray[index].Id, out removedTask) == false)
                            {
                                this.logger.LogDebug("Unable to remove DriverStationTCPTask from collection");
                            }

                            // The lock is tried in one-second slices and the attempt stops on
                            // cancellation, because the DriverStations setter holds lockObject
                            // while it waits for this task to finish.
                            bool entered = false;
                            while (entered == false && tokenParam.IsCancellationRequested == false)
                            {
                                if (Monitor.TryEnter(this.lockObject, 1000) == true)
                                {
                                    try
                                    {
                                        foreach (var context in this.driverStationsByAllianceStation)
                                        {
                                            if(context.Value.Client != null)
                                            {
                                                // Only a context still bound to this task is
                                                // cleared. A station that has since bound a newer
                                                // session keeps that session.
                                                if(context.Value.TcpTaskId == removedTask.Id)
                                                {
                                                    context.Value.IP = null;
                                                    context.Value.Client = null;
                                                    context.Value.TcpTaskId = null;
                                                }
                                            }
                                        }
                                        entered = true;
                                    }
                                    finally
                                    {
                                        Monitor.Exit(this.lockObject);
                                    }
                                }
                            }
                            removedTask.Dispose();
                        }
                    }
                    Thread.Sleep(1000);
                }
                this.logger.LogDebug("Begin tcp client final cleanup");
                // Runs after cancellation. The sessions see the same token and leave their loops,
                // so WaitAll returns once each has finished its current poll or sleep.
                if (this.tcpTaskDictionary.Count > 0)
                {
                    foreach(Task task in this.tcpTaskDictionary.Values)
                    {
                        this.logger.LogDebug("Tcp final cleanup required for Id = {0}", task.Id);
                    }
                    Task.WaitAll(this.tcpTaskDictionary.Values.ToArray());
                    foreach(Task task in this.tcpTaskDictionary.Values)
                    {
                        task.Dispose();
                    }
                }
                this.logger.LogDebug("End tcp client final cleanup");
            });
        }
        /// <summary>
        /// One task per TCP connection. It polls the socket, appends received bytes to a buffer
        /// stream, parses the complete tag frames from it and dispatches them, keeping any partial
        /// frame for the next read. The loop ends on cancellation or after more than 100 idle
        /// rounds since the last DSPing, and then the socket is closed.
        /// </summary>
        private Task DriverStationTCPClient(TcpClient clientParam, CancellationToken tokenParam)
        {
            return Task.Run(() =>
            {
                // Counts idle rounds without received data, and only a DSPing tag resets it. Each
                // idle round sleeps 100 ms, so about ten seconds of idle rounds with no ping in
                // between end the session.
                ulong idleCount = 0;
                MemoryStream mStreamSection = new MemoryStream();
                while (tokenParam.IsCancellationRequested == false)
                {
                    try
                    {
                        // Poll waits up to 1000 microseconds. A readable socket with zero bytes
                        // available is treated as idle; that is also what Poll reports for a
                        // connection the peer has closed.
                        if (clientParam.Client.Poll(1000, SelectMode.SelectRead) == true)
                        {
                            int available = clientParam.Client.Available;
                            if (available > 0)
                            {
                                // The buffer is sized to exactly the bytes reported available, so
                                // one Receive drains what has arrived so far.
                                byte[] buffer = new byte[available];
                                clientParam.Client.Receive(buffer);

                                // New bytes are appended after any leftover partial frame, and
                                // parsing then restarts from the start of the buffer.
                                mStreamSection.Write(buffer, 0, buffer.Length);
                                mStreamSection.Seek(0, SeekOrigin.Begin);
                                while (mStreamSection.Length - mStreamSection.Position >= TCPTAG_MINBYTES)
                                {
                                    #region Get tag section
                                    // A frame header is a 16-bit big-endian length followed by the
                                    // tag byte; reversing the first two bytes lets BitConverter
                                    // read the length on a little-endian host. The length counts
                                    // the tag byte plus the payload, so the payload is
                                    // sectionLength - 1 bytes. For example, header 00 05 followed
                                    // by four bytes gives sectionLength 5 and a four-byte payload.
                                    byte[] byteSectionLength = new byte[3];
                                    mStreamSection.Read(byteSectionLength, 0, 3);
                                    Array.Reverse(byteSectionLength, 0, 2);
                                    Int32 sectionLength = BitConverter.ToUInt16(byteSectionLength, 0);
                                    // If the payload is not fully buffered yet, the position moves
                                    // back over the header and parsing stops, so the whole frame
                                    // is parsed again once more bytes arrive.
                                    if (mStreamSection.Length - mStreamSection.Position < sectionLength - 1)
                                    {
                                        mStreamSection.Seek(-TCPTAG_MINBYTES, SeekOrigin.Current);
                                        break;
                                    }
                                    byte[] sectionData = null;
                                    // A length of 0 or 1 carries no payload, and SectionData stays
                                    // null.
                                    if (sectionLength - 1 > 0)
                                    {
                                        sectionData = new byte[sectionLength - 1];
                                        mStreamSection.Read(sectionData, 0, sectionData.Length);
                                    }
                                    #endregion

                                    // Unknown tag bytes are logged and skipped. Their payload has
                                    // already been consumed, so parsing continues with the next
                                    // frame.
                                    if (Enum.IsDefined(typeof(TCPDSTags), byteSectionLength[2]) == true)
                                    {
                                        TCPTagBase tag = TCPTagBase.CreateTCPTagObject((TCPDSTags)byteSectionLength[2]);
                                        tag.SectionData = sectionData;

                                        switch (tag.TagType)
                                        {
                                            case TCPDSTags.WPILibVersion:
                                            case TCPDSTags.RIOVersion:
                                            case TCPDSTags.DSVersion:
                                            case TCPDSTags.PDPVersion:
                                            case TCPDSTags.PCMVersion:
                                            case TCPDSTags.CANJagVersion:
                                            case TCPDSTags.CANTalonVersion:
                                            case TCPDSTags.ThirdPartyDeviceVersion:
                                                ProcessTagVersion((TCPTagVersion)tag, clientParam);
                                                break;
                                            case TCPDSTags.UsageData:
                                                ProcessTagUsageData((TCPTagUsageData)tag, clientParam);
                                                break;
                                            case TCPDSTags.LogData:
                                                ProcessTagLogData((TCPTagLogData)tag, clientParam);
                                                break;
                                            case TCPDSTags.ErrorAndEventData:
                                                ProcessTagErrorAndEventData((TCPTagErrorAndEventData)tag, clientParam);
                                                break;
                                            case TCPDSTags.DSPing:
                                                // DSPing only keeps the session alive and sends no
                                                // reply.
                                                idleCount = 0;
                                                break;
                                            case TCPDSTags.TeamNumber:
                                                {
                                                    // The lock is taken with a timeout and gives up on cancellation,
                                                    // because the DriverStations setter holds lockObject while it
                                                    // waits for the sessions to end.
                                                    bool teamEntered = false;
                                                    while (teamEntered == false && tokenParam.IsCancellationRequested == false)
                                                    {
                                                        if (Monitor.TryEnter(this.lockObject, 100) == true)
                                                        {
                                                            teamEntered = true;
                                                            try
                                                            {
                                                                ProcessTagTeamNumber((TCPTagTeamNumber)tag, clientParam);
                                                            }
                                                            finally
                                                            {
                                                                Monitor.Exit(this.lockObject);
                                                            }
                                                        }
                                                    }
                                                }
                                                break;
                                            case TCPDSTags.ChallengeResponse:
                                                ProcessTagChallengeResponse((TCPTagChallengeResponse)tag, clientParam);
                                                break;
                                            default:
                                                // Reaching this line means the tag is defined in the
                                                // enum but has no case above; the outer handler
                                                // catches the exception and logs it.
                                                throw new RALVIDORException("Valid TCPDSTag not handled");
                                        }
                                    }
                                    else
                                    {
                                        this.logger.LogInformation(String.Format("Process Unknown Tag: {0}", byteSectionLength[2]));
                                    }
                                }

                                // CopyTo copies from the current position, so the bytes already
                                // parsed are dropped and only an incomplete trailing frame carries
                                // over into the new buffer.
                                MemoryStream msTmp = new MemoryStream();
                                mStreamSection.CopyTo(msTmp);
                                mStreamSection.Dispose();
                                mStreamSection = msTmp;
                            }
                            else
                            {
                                this.logger.LogDebug("Poll True but no data available");
                                idleCount++;
                                if (idleCount > 100)
                                {
                                    break;
                                }
                                Thread.Sleep(100);
                            }
                        }
                        else
                        {
                            this.logger.LogTrace("Sleep for awhile Idle Count {0}", idleCount);
                            idleCount++;
                            if (idleCount > 100)
                            {
                                break;
                            }
                            Thread.Sleep(100);
                        }
                    }
                    catch (Exception err)
                    {
                        // The exception is logged and the loop keeps polling the same socket.
                        this.logger.LogInformation("Exception processing tag data {0}", err);
                    }
                }
                // After the loop, the station status is reset only if the IP map still points at a
                // context holding this same socket, so a newer session from the same address keeps
                // its status.
                IPAddress remoteIP = ((IPEndPoint)clientParam.Client.RemoteEndPoint).Address;

                this.logger.LogInformation("TCP Connection closed from: " + remoteIP.ToString());

                DriverStationContext context;
                if (this.driverStationsByIPAddress.TryGetValue(remoteIP, out context) == true &&
                    context.Client != null &&
                    context.Client.Client.Handle == clientParam.Client.Handle)
                {
                    context.StationStatus = DSStationStatus.Unknown;
                }

                // The stream is closed only while the client is still connected; then the client
                // and the buffer stream are released.
                if (clientParam.Connected == true)
                {
                    clientParam.GetStream().Close();
                }
                clientParam.Close();
                mStreamSection.Dispose();

            }, tokenParam);
        }

        /// <summary>
        /// Answers a TeamNumber tag with a StationInfo tag. A station matches only when the team is
        /// configured and the team derived from the peer address equals the team claimed; then the
        /// IP map and the context are rebound to this socket. The session calls this while holding
        /// lockObject.
        /// </summary>
        private void ProcessTagTeamNumber(TCPTagTeamNumber tagParam, TcpClient clientParam)
        {
            TCPTagStationInfo returnTag = (TCPTagStationInfo)TCPTagBase.CreateTCPTagObject(TCPDSTags.StationInfo);

            IPAddress remoteIP = ((IPEndPoint)clientParam.Client.RemoteEndPoint).Address;

            this.logger.LogDebug("Processing TeamNumber Tag# {0} IP {1}", tagParam.TeamNumber, remoteIP);

            if (this.driverStationsByTeamNumber.ContainsKey(tagParam.TeamNumber) == true &&
                IPHelper.TeamNumberFromIP(remoteIP) == tagParam.TeamNumber)
            {
                DriverStationContext context = this.driverStationsByTeamNumber[tagParam.TeamNumber];
                returnTag.Alliance = context.Alliance;
                returnTag.Station = context.Station;
                returnTag.StationStatus = DSStationStatus.Good;
                context.StationStatus = DSStationStatus.Good;

                // The context's old IP entry and any other station mapped to this IP are removed
                // before the add. The map therefore keeps one IP per context and one context per
                // IP, and Add does not meet an existing key.
                KeyValuePair<IPAddress, DriverStationContext> itemByContext = this.driverStationsByIPAddress.FirstOrDefault(kvp => kvp.Value == context);
                if (itemByContext.Key != null)
                {
                    this.logger.LogDebug("Remove by key {0}", itemByContext.Key);
                    this.driverStationsByIPAddress.Remove(itemByContext.Key);
                }

                if (this.driverStationsByIPAddress.ContainsKey(remoteIP) == true)
                {
                    this.logger.LogDebug("Remove by IP {0}", remoteIP);
                    this.driverStationsByIPAddress.Remove(remoteIP);
                }
                this.logger.LogDebug("Add {0} {1} {2} {3} {4}", remoteIP, context.Alliance, context.Station, context.TeamNumber, context.StationStatus);
                this.driverStationsByIPAddress.Add(remoteIP, context);

                context.IP = remoteIP;
                context.Client = clientParam;
                // Task.CurrentId is the session task's id. CleanupTCPClientsAsync later matches it
                // to clear this binding when the session ends.
                context.TcpTaskId = Task.CurrentId;
            }
            else
            {
                returnTag.Alliance = AllianceType.None;
                returnTag.Station = StationType.None;
                // An unmatched station gets alliance and station None with status Waiting, and
                // nothing in any context changes.
                returnTag.StationStatus = DSStationStatus.Waiting;
            }

            // Station info is always written first. Challenge questions, the event code and the
            // version lists follow only for a Good match.
            byte[] tagData = returnTag.TagData;
            clientParam.GetStream().Write(tagData, 0, tagData.Length);

            if(returnTag.StationStatus == DSStationStatus.Good)
            {
                // Each challenge question stored on DriverStationContext is written in turn; the
                // answer comes back later as a ChallengeResponse tag.
                foreach(TCPTagChallengeQuestion challengeTag in DriverStationContext.ChallengeQuestions)
                {
                    byte[] cTagData = challengeTag.TagData;
                    clientParam.GetStream().Write(cTagData, 0, cTagData.Length);
                }

                // The event code is the static value set by Initialize or by the active-event
                // handler, and it is empty when no event is active.
                TCPTagEventCode eventCodeTag = (TCPTagEventCode)TCPTagBase.CreateTCPTagObject(TCPDSTags.EventCode);
                eventCodeTag.EventCode = DriverStationContext.EventCode;
                byte[] eTagData = eventCodeTag.TagData;
                clientParam.GetStream().Write(eTagData, 0, eTagData.Length);

                // Allowed versions come from the system service as pipe-separated strings, and
                // each non-empty string becomes one version tag whose ValidVersions holds the
                // split values, so "a|b" gives two entries. A null result sends no version tags.
                // An exception here reaches the session loop, which logs it after station info,
                // questions and event code were already written.
                Common.Contract.RobotSoftwareVersions robotVersions = systemService(this.currentFieldType, primaryFieldUri).GetRobotSoftwareVersions();
                if(robotVersions != null)
                {
                    List<TCPTagVersion> robotVersionTags = new List<TCPTagVersion>();
                    if (String.IsNullOrEmpty(robotVersions.DSVersions) == false)
                    {
                        string[] versions = robotVersions.DSVersions.Split('|');
                        TCPTagVersion dsVersion = (TCPTagVersion)TCPTagBase.CreateTCPTagObject(TCPDSTags.DSVersion);
                        foreach (var version in versions)
                        {
                            dsVersion.ValidVersions.Add(version);
                        }
                        robotVersionTags.Add(dsVersion);
                    }
                    if (String.IsNullOrEmpty(robotVersions.RIOVersions) == false)
                    {
                        string[] versions = robotVersions.RIOVersions.Split('|');
                        TCPTagVersion rioVersion = (TCPTagVersion)TCPTagBase.CreateTCPTagObject(TCPDSTags.RIOVersion);
                        foreach (var version in versions)
                        {
                            rioVersion.ValidVersions.Add(version);
                        }
                        robotVersionTags.Add(rioVersion);
                    }
                    if (String.IsNullOrEmpty(robotVersions.WPILibVersions) == false)
                    {
                        string[] versions = robotVersions.WPILibVersions.Split('|');
                        TCPTagVersion wpilibVersion = (TCPTagVersion)TCPTagBase.CreateTCPTagObject(TCPDSTags.WPILibVersion);
                        foreach (var version in versions)
                        {
                            wpilibVersion.ValidVersions.Add(version);
                        }
                        robotVersionTags.Add(wpilibVersion);
                    }
                    if (String.IsNullOrEmpty(robotVersions.PDPVersions) == false)
                    {
                        string[] versions = robotVersions.PDPVersions.Split('|');
                        TCPTagVersion pdpVersion = (TCPTagVersion)TCPTagBase.CreateTCPTagObject(TCPDSTags.PDPVersion);
                        foreach (var version in versions)
                        {
                            pdpVersion.ValidVersions.Add(version);
                        }
                        robotVersionTags.Add(pdpVersion);
                    }
                    if (String.IsNullOrEmpty(robotVersions.PCMVersions) == false)
                    {
                        string[] versions = robotVersions.PCMVersions.Split('|');
                        TCPTagVersion pcmVersion = (TCPTagVersion)TCPTagBase.CreateTCPTagObject(TCPDSTags.PCMVersion);
                        foreach (var version in versions)
                        {
                            pcmVersion.ValidVersions.Add(version);
                        }
                        robotVersionTags.Add(pcmVersion);
                    }
                    if (String.IsNullOrEmpty(robotVersions.CANJagVersions) == false)
                    {
                        string[] versions = robotVersions.CANJagVersions.Split('|');
                        TCPTagVersion cjVersion = (TCPTagVersion)TCPTagBase.CreateTCPTagObject(TCPDSTags.CANJagVersion);
                        foreach (var version in versions)
                        {
                            cjVersion.ValidVersions.Add(version);
                        }
                        robotVersionTags.Add(cjVersion);
                    }
                    if (String.IsNullOrEmpty(robotVersions.CANTalonVersions) == false)
                    {
                        string[] versions = robotVersions.CANTalonVersions.Split('|');
                        TCPTagVersion ctVersion = (TCPTagVersion)TCPTagBase.CreateTCPTagObject(TCPDSTags.CANTalonVersion);
                        foreach (var version in versions)
                        {
                            ctVersion.ValidVersions.Add(version);
                        }
                        robotVersionTags.Add(ctVersion);
                    }
                    if (String.IsNullOrEmpty(robotVersions.ThirdPartyVersions) == false)
                    {
                        string[] versions = robotVersions.ThirdPartyVersions.Split('|');
                        TCPTagVersion tpVersion = (TCPTagVersion)TCPTagBase.CreateTCPTagObject(TCPDSTags.ThirdPartyDeviceVersion);
                        foreach (var version in versions)
                        {
                            tpVersion.ValidVersions.Add(version);
                        }
                        robotVersionTags.Add(tpVersion);
                    }

                    // Version tags are written in the order they were built: DS, RIO, WPILib, PDP,
                    // PCM, CAN Jag, CAN Talon, then third party.
                    foreach (var tag in robotVersionTags)
                    {
                        byte[] tData = tag.TagData;
                        clientParam.GetStream().Write(tData, 0, tData.Length);
                    }
                }
            }
        }
        /// <summary>
        /// Marks a station official when the response maps, through the first table in
        /// ChallengeResponses, to the value computed from its team number times RandomValue modulo
        /// 23. Responses from an IP not bound by a TeamNumber tag, or missing from the table, leave
        /// the flag unchanged. For example, team 100 with RandomValue 3 gives 300 % 23 = 1, so the
        /// mapped value must be 1.
        /// </summary>
        private void ProcessTagChallengeResponse(TCPTagChallengeResponse tagParam, TcpClient clientParam)
        {
            IPAddress remoteIP = ((IPEndPoint)clientParam.Client.RemoteEndPoint).Address;
            if (this.driverStationsByIPAddress.ContainsKey(remoteIP) == true)
            {
	            if (DriverStationContext.ChallengeResponses[0].ContainsKey(tagParam.Response) == true)
	            {
	                int challengeResponse = DriverStationContext.ChallengeResponses[0][tagParam.Response];
                    DriverStationContext context = this.driverStationsByIPAddress[remoteIP];
                    int teamResponse = (context.TeamNumber * DriverStationContext.RandomValue) % 23;
                    context.DriverStationIsOfficial = (challengeResponse == teamResponse ? true : false);
                    this.logger.LogDebug("IP Address: {0} DriverStationIsOfficial: {1}", remoteIP, context.DriverStationIsOfficial);
	            }
            }
        }
        /// <summary>
        /// Stores the reported version and status on the context and keeps one record per version
        /// tag, the newest replacing the older. Every tag then pushes the station's full set of
        /// records to the field monitor hub. Tags from an unbound IP are ignored.
        /// </summary>
        private void ProcessTagVersion(TCPTagVersion tagParam, TcpClient clientParam)
        {
            IPAddress remoteIP = ((IPEndPoint)clientParam.Client.RemoteEndPoint).Address;
            if (this.driverStationsByIPAddress.ContainsKey(remoteIP) == true)
            {
                DriverStationContext context = this.driverStationsByIPAddress[remoteIP];

                switch (tagParam.TagType)
                {
                    case TCPDSTags.CANJagVersion:
                        context.CANJagVersion = tagParam.CurrentVersion;
                        context.CANJagVersionStatus = tagParam.CurrentStatus;
                        break;
                    case TCPDSTags.CANTalonVersion:
                        context.CANTalonVersion = tagParam.CurrentVersion;
                        context.CANTalonVersionStatus = tagParam.CurrentStatus;
                        break;
                    case TCPDSTags.DSVersion:
                        context.DSVersion = tagParam.CurrentVersion;
                        context.DSVersionStatus = tagParam.CurrentStatus;
                        break;
                    case TCPDSTags.PCMVersion:
                        context.PCMVersion = tagParam.CurrentVersion;
                        context.PCMVersionStatus = tagParam.CurrentStatus;
                        break;
                    case TCPDSTags.PDPVersion:
                        context.PDPVersion = tagParam.CurrentVersion;
                        context.PDPVersionStatus = tagParam.CurrentStatus;
                        break;
                    case TCPDSTags.RIOVersion:
                        context.RIOVersion = tagParam.CurrentVersion;
                        context.RIOVersionStatus = tagParam.CurrentStatus;
                        break;
                    case TCPDSTags.WPILibVersion:
                        context.WPILibVersion = tagParam.CurrentVersion;
                        context.WPILibVersionStatus = tagParam.CurrentStatus;
                        break;
                    case TCPDSTags.ThirdPartyDeviceVersion:
                        context.ThirdPartyDeviceVersion = tagParam.CurrentVersion;
                        context.ThirdPartyDeviceVersionStatus = tagParam.CurrentStatus;
                        break;
                }

                RobotVersion newVersion = new RobotVersion()
                {
                    VersionTag = tagParam.TagType,
                    Version = tagParam.CurrentVersion,
                    Status = tagParam.CurrentStatus
                };
                // The record dictionary is keyed by tag type, so a station sending the same
                // version tag again replaces its entry rather than adding a second one.
                if (context.RobotVersionRecords.ContainsKey(newVersion.VersionTag) == true)
                {
                    context.RobotVersionRecords[newVersion.VersionTag] = newVersion;
                }
                else
                {
                    context.RobotVersionRecords.Add(newVersion.VersionTag, newVersion);
                }

                RobotVersionData item = new RobotVersionData()
                {
                    Alliance = context.Alliance,
                    Station = context.Station,
                    Versions = context.RobotVersionRecords.Values.ToArray()
                };
                DriverStationContext.FieldMonitorHubClient.RobotVersionDataChanged(item);

                this.logger.LogDebug("Robot Version Data: {0}", item);
            }
        }
        /// <summary>
        /// Usage data from a bound IP is appended to the context's usage records. Data from an IP
        /// with no TeamNumber binding is dropped.
        /// </summary>
        private void ProcessTagUsageData(TCPTagUsageData tagParam, TcpClient clientParam)
        {
            IPAddress remoteIP = ((IPEndPoint)clientParam.Client.RemoteEndPoint).Address;
            if (this.driverStationsByIPAddress.ContainsKey(remoteIP) == true)
            {
                DriverStationContext context = this.driverStationsByIPAddress[remoteIP];
                this.logger.LogTrace("Received robot usage data {0} {1} {2}", context.Alliance, context.Station, tagParam.UsageData);
                context.RobotUsageRecords.Add(tagParam.UsageData);
            }
        }
        /// <summary>
        /// Each log tag becomes one DSLog record. The queue keeps at most 5000 and drops the oldest
        /// first.
        /// </summary>
        private void ProcessTagLogData(TCPTagLogData tagParam, TcpClient clientParam)
        {
            IPAddress remoteIP = ((IPEndPoint)clientParam.Client.RemoteEndPoint).Address;
            if (this.driverStationsByIPAddress.ContainsKey(remoteIP) == true)
            {
                DriverStationContext context = this.driverStationsByIPAddress[remoteIP];
                DSLog newRecord = new Contract.DSLog()
                {
                    TripTime = tagParam.TripTime,
                    LostPackets = tagParam.LostPackets,
                    Voltage = tagParam.Voltage,
                    RobotStatus = tagParam.RobotStatus,
                    CPU = tagParam.CPU,
                    CAN = tagParam.CAN,
                    SignalDb = tagParam.SignalDb,
                    Bandwidth = tagParam.Bandwidth
                };
                context.DSLogRecords.Enqueue(newRecord);
                while (context.DSLogRecords.Count > MAX_DSLOG_RECORDS)
                {
                    context.DSLogRecords.Dequeue();
                }
            }
        }
        /// <summary>
        /// One tag can carry several event records. All of them are enqueued first and the queue is
        /// then trimmed to 5000 from the front, so a large batch can push out older events and even
        /// its own earliest ones.
        /// </summary>
        private void ProcessTagErrorAndEventData(TCPTagErrorAndEventData tagParam, TcpClient clientParam)
        {
            IPAddress remoteIP = ((IPEndPoint)clientParam.Client.RemoteEndPoint).Address;
            if (this.driverStationsByIPAddress.ContainsKey(remoteIP) == true)
            {
                DriverStationContext context = this.driverStationsByIPAddress[remoteIP];
                foreach (DSTimeStampedLog newRecord in tagParam.LogRecords)
                {
                    context.DSTimeStampedLogRecords.Enqueue(newRecord);
                }
                while (context.DSTimeStampedLogRecords.Count > MAX_DSLOG_EVENTS)
                {
                    context.DSTimeStampedLogRecords.Dequeue();
                }
            }
        }


        /// <summary>
        /// Follows the standard dispose pattern. Dispose(false) from the finalizer does nothing, so
        /// only an explicit Dispose releases the timers, sockets and tasks.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        ~DriverStationService()
        {
            this.Dispose(false);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Hub handlers go first, so no new hub callbacks arrive. Each timer is then stopped,
            // and Dispose(WaitHandle) blocks until any callback already running has finished, so
            // no tick runs after DSSend and the receiver are torn down. The UDP objects follow,
            // and the TCP tasks come last.
            if (disposing == true)
            {
                this.logger.LogTrace("Disposing");

                InfrastructureHubClientDisposeHandlers();
                GameSpecificHubClientDisposeHandlers();
                FieldMonitorHubClientDisposeHandlers();

                if (this.fieldMonitorTimer != null)
                {
                    this.logger.LogTrace("Stop FieldMonitorTimer");
                    // Change(-1, -1) stops further ticks, and the wait handle is signalled once
                    // the callbacks already running have completed.
                    this.fieldMonitorTimer.Change(-1, -1);

                    AutoResetEvent waitHandle = new AutoResetEvent(false);
                    this.fieldMonitorTimer.Dispose(waitHandle);
                    waitHandle.WaitOne();
                    this.fieldMonitorTimer = null;
                }
                if (this.dsRefreshTimer != null)
                {
                    this.logger.LogTrace("Stop DSRefreshTimer");
                    this.dsRefreshTimer.Change(-1, -1);

                    AutoResetEvent waitHandle = new AutoResetEvent(false);
                    this.dsRefreshTimer.Dispose(waitHandle);
                    waitHandle.WaitOne();
                    this.dsRefreshTimer = null;
                }
                if (this.watchDogTimer != null)
                {
                    this.logger.LogTrace("Stop WatchdogTimer");
                    this.watchDogTimer.Change(-1, -1);

                    AutoResetEvent waitHandle = new AutoResetEvent(false);
                    this.watchDogTimer.Dispose(waitHandle);
                    waitHandle.WaitOne();
                    this.watchDogTimer = null;
                }

                // Clears the static sender shared by all contexts, so any later send attempt finds
                // it null.
                if (DriverStationContext.DSSend != null)
                {
                    this.logger.LogTrace("Disposing DSSend");
                    DriverStationContext.DSSend.Dispose();
                    DriverStationContext.DSSend = null;
                }
                if (this.dsReceive != null)
                {
                    this.logger.LogTrace("Disposing DSReceive");
                    this.dsReceive.OnDSStatus -= _dsReceive_OnDSStatus;
                    this.dsReceive.Dispose();
                    this.dsReceive = null;
                }

                if (this.cancellationTokenSource != null)
                {
                    this.logger.LogTrace("TokenSource Cancel");
                    this.cancellationTokenSource.Cancel();

                    this.logger.LogTrace("Wait for listener stop");
                    // Waits for the listener and the cleanup loop. The cleanup loop itself waits
                    // for every session task, so this returns only after all TCP connections have
                    // closed.
                    this.tcpListenerTask.Wait();
                    this.logger.LogTrace("Wait for connection cleanup");
                    this.tcpDSConnectionCleanup.Wait();

                    this.logger.LogTrace("TokenSource Dispose");
                    this.cancellationTokenSource.Dispose();
                    this.cancellationTokenSource = null;
                }
            }
        }
    }
}
