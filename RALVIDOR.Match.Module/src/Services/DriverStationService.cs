/*
 * Keeps the six driver stations of a match, three per alliance, supplied with control packets, and
 * turns their status replies into published status changes. Initialize opens one receiver for
 * incoming status and one sender per station, then starts two timers. The 500 ms refresh timer
 * resends each station's current control request. The 250 ms watchdog counts down per station and,
 * once too many ticks pass without a fresh status, publishes a link-down status for that station.
 * The phase methods (InitializeAuto, InitializeTeleop, MatchStart, MatchStop) rewrite the shared
 * per-station control info, send it at once, and leave the refresh timer to keep repeating it.
 * Incoming and watchdog statuses both go through SendNewStatus, which publishes only what
 * StatusHasChanged reports as different from the last status stored for that station.
 */
using Microsoft.Practices.Unity;
using RALVIDOR.Infrastructure.Services;
using Microsoft.Practices.Composite.Logging;
using System.Threading;
using RALVIDOR.Match.Module.Views;
using RALVIDOR.Infrastructure.Models;
using RALVIDOR.Contract;
using System.Timers;
using Microsoft.Practices.Composite.Events;
using RALVIDOR.Contract.Service;
namespace RALVIDOR.Match.Module.Services
{
    /// <summary>
    /// All per-station state lives in six parallel sets of fields, red1 to red3 and blue1 to blue3,
    /// and most methods repeat the same steps once per set, so a change to one station's handling
    /// has to be made for the other five as well. Initialize must run with a current match before
    /// the phase methods or Close, because those use the senders and the receiver without null
    /// checks.
    /// </summary>
    public class DriverStationService : IDriverStationService
    {
        #region Public Methods
        /// <summary>
        /// Only stores the dependencies and wires the two timer handlers. Neither timer runs and no
        /// receiver or sender exists until Initialize, so constructing the service sends nothing.
        /// </summary>
        public DriverStationService(ILoggerFacade logger, IFMSPublishService publishService,IEventAggregator eventAggregator, EventManagerPresentationModel model)
        {
            _logger = logger;
            _publishService = publishService;
            _model = model;
            _eventAggregator = eventAggregator;

            // The refresh timer is turned off explicitly here. The watchdog timer is also left
            // off, so both timers stay idle until Initialize enables them after the senders and
            // receiver exist.
            _dsRefreshTimer.Enabled = false;
            _dsRefreshTimer.Elapsed += new ElapsedEventHandler(_dsRefreshTimer_Elapsed);
            _watchDogTimer.Elapsed += new ElapsedEventHandler(_watchDogTimer_Elapsed);
        }

        /// <summary>
        /// Runs every 250 ms and keeps two counters per station. A non-zero watchdog count is
        /// decremented. Once it reaches zero, each later tick adds one to the missed count, and
        /// reaching MissedDSReceivePacketAlert publishes a link-down status. Worked example with
        /// illustrative settings of 4 and 2: ticks 1 to 4 take the count from 4 to 0 (one second),
        /// tick 5 makes missed 1, and tick 6 makes missed 2, which triggers ResetStatus about 1.5 s
        /// after the last accepted status. SendNewStatus refills the count and zeroes missed only
        /// when a received status is accepted as changed.
        /// </summary>
        void _watchDogTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (_red1WatchdogCount == 0)
            {
                _red1MissedPacketCount++;
                // The missed count is not cleared here, so once the threshold is reached
                // ResetStatus is called again on every later tick until an accepted status
                // arrives. The repeats are not republished, because each repeated link-down status
                // equals the one already stored and StatusHasChanged returns false.
                if (_red1MissedPacketCount >= RALVIDOR.Contract.Settings.Default.MissedDSReceivePacketAlert)
                {
                    ResetStatus(AllianceType.Red, StationType.One);
                }
            }
            else
            {
                _red1WatchdogCount--;
            }

            if (_red2WatchdogCount == 0)
            {
                _red2MissedPacketCount++;
                if (_red2MissedPacketCount >= RALVIDOR.Contract.Settings.Default.MissedDSReceivePacketAlert)
                {
                    ResetStatus(AllianceType.Red, StationType.Two);
                }
            }
            else
            {
                _red2WatchdogCount--;
            }

            if (_red3WatchdogCount == 0)
            {
                _red3MissedPacketCount++;
                if (_red3MissedPacketCount >= RALVIDOR.Contract.Settings.Default.MissedDSReceivePacketAlert)
                {
                    ResetStatus(AllianceType.Red, StationType.Three);
                }
            }
            else
            {
                _red3WatchdogCount--;
            }

            if (_blue1WatchdogCount == 0)
            {
                _blue1MissedPacketCount++;
                if (_blue1MissedPacketCount >= RALVIDOR.Contract.Settings.Default.MissedDSReceivePacketAlert)
                {
                    ResetStatus(AllianceType.Blue, StationType.One);
                }
            }
            else
            {
                _blue1WatchdogCount--;
            }

            if (_blue2WatchdogCount == 0)
            {
                _blue2MissedPacketCount++;
                if (_blue2MissedPacketCount >= RALVIDOR.Contract.Settings.Default.MissedDSReceivePacketAlert)
                {
                    ResetStatus(AllianceType.Blue, StationType.Two);
                }
            }
            else
            {
                _blue2WatchdogCount--;
            }

            if (_blue3WatchdogCount == 0)
            {
                _blue3MissedPacketCount++;
                if (_blue3MissedPacketCount >= RALVIDOR.Contract.Settings.Default.MissedDSReceivePacketAlert)
                {
                    ResetStatus(AllianceType.Blue, StationType.Three);
                }
            }
            else
            {
                _blue3WatchdogCount--;
            }
        }

        /// <summary>
        /// Builds a status for the given station with every link, mode and enable flag false, to
        /// stand in for a station that has gone silent. Fields other than the ids and DSStatus keep
        /// their defaults, so a repeat call yields a status equal to the previous one for
        /// StatusHasChanged.
        /// </summary>
        private void ResetStatus(AllianceType alliance, StationType station)
        {
            DSToRALVIDORStatusInfo info = new DSToRALVIDORStatusInfo();
            info.AllianceId = (int)alliance;
            info.StationId = (int)station;
            info.DSStatus = new DSStatusInfo();
            info.DSStatus.DSLinkActive = false;
            info.DSStatus.Auto = false;
            info.DSStatus.Competition = false;
            info.DSStatus.LinkActive = false;
            info.DSStatus.Enabled = false;
            // Passing received as false keeps SendNewStatus from refilling the watchdog count, so
            // the station stays counted as missing until a real status is accepted.
            SendNewStatus(info, false);
        }



        /// <summary>
        /// Rebuilds all communication for the current match. It pauses both timers, resets every
        /// station's watchdog and missed counters, replaces the status receiver, recreates the six
        /// senders, and restarts the timers. With no current match it only logs. It returns true in
        /// both cases, so callers cannot use the result to tell whether anything was set up.
        /// </summary>
        public bool Initialize()
        {
            if (_model.CurrentMatch != null)
            {
                // Pausing both timers first keeps a refresh or watchdog tick from running against
                // counters and senders that are being replaced.
                _dsRefreshTimer.Enabled = false;
                _watchDogTimer.Enabled = false;
                // Clearing the missed counts and refilling the watchdog counts gives every station
                // the full grace period again. Without this, a station that was flagged in an
                // earlier match would be reported as lost on the first tick.
                _red1MissedPacketCount = 0;
                _red2MissedPacketCount = 0;
                _red3MissedPacketCount = 0;
                _blue1MissedPacketCount = 0;
                _blue2MissedPacketCount = 0;
                _blue3MissedPacketCount = 0;
                _red1WatchdogCount = RALVIDOR.Contract.Settings.Default.InititalDSReceiveWatchdogcount;
                _red2WatchdogCount = RALVIDOR.Contract.Settings.Default.InititalDSReceiveWatchdogcount;
                _red3WatchdogCount = RALVIDOR.Contract.Settings.Default.InititalDSReceiveWatchdogcount;
                _blue1WatchdogCount = RALVIDOR.Contract.Settings.Default.InititalDSReceiveWatchdogcount;
                _blue2WatchdogCount = RALVIDOR.Contract.Settings.Default.InititalDSReceiveWatchdogcount;
                _blue3WatchdogCount = RALVIDOR.Contract.Settings.Default.InititalDSReceiveWatchdogcount;
                
                // The previous receiver is closed and dropped before the new one is created on the
                // same configured port, so the old one stops raising status events into this
                // service.
                if (_dsReceive != null)
                {
                    _dsReceive.Close();
                    _dsReceive = null;
                }
                _dsReceive = new DSReceive(_logger,RALVIDOR.Contract.Settings.Default.DSReceivePort);
                // Incoming packets reach _dsReceive_OnDSStatus through this subscription. The
                // subscription is made before Open so that no packet arrives without a handler.
                _dsReceive.OnDSStatus += new Services.DSReceive.DataArrivalHandler(_dsReceive_OnDSStatus);
                _dsReceive.Open();

                // Each InitializeStation call turns both timers back on when it returns, so the
                // refresh timer can tick before the later senders exist. The refresh handler skips
                // null senders, which covers that gap.
                InitializeStation((int)AllianceType.Red, (int)StationType.One);
                InitializeStation((int)AllianceType.Red, (int)StationType.Two);
                InitializeStation((int)AllianceType.Red, (int)StationType.Three);
                InitializeStation((int)AllianceType.Blue, (int)StationType.One);
                InitializeStation((int)AllianceType.Blue, (int)StationType.Two);
                InitializeStation((int)AllianceType.Blue, (int)StationType.Three);


                // Both timers are enabled again at the end, which also restarts their intervals
                // from this point.
                _dsRefreshTimer.Enabled = true;
                _watchDogTimer.Enabled = true;
            }
            else
            {
                // No counters, receiver or senders are touched in this branch, so any earlier
                // state, including an old receiver, stays as it was.
                _logger.Log("The current match is not inititalized so the DS can not be Inititalized", Category.Debug, Priority.Low);
            }
            return true;
            }

        /// <summary>
        /// Replaces the sender for one station, addressed by the alliance and station enum values
        /// passed as ints. The old sender is closed and disposed first. The new one targets that
        /// station's DSIP from the current match and the shared DSSendPort. Unknown ids only
        /// produce a log entry. The method returns true whatever happens, including when there is
        /// no current match.
        /// </summary>
        public bool InitializeStation(int alliance, int station)
        {
            _logger.Log("InitializeStation() Begin", Category.Debug, Priority.Low);
            // Pausing both timers keeps the refresh handler from sending through a sender that is
            // being closed.
            _dsRefreshTimer.Enabled = false;
            _watchDogTimer.Enabled = false;
            if (_model.CurrentMatch != null)
            {
                if (alliance == (int)AllianceType.Red)
                {
                    switch (station)
                    {
                        case (int)StationType.One:
                            // The old sender is closed and disposed before it is overwritten; once
                            // the field is replaced, nothing else here could release it.
                            if (_redStation1DSSend != null)
                            {
                                _redStation1DSSend.Close();
                                _redStation1DSSend.Dispose();
                            }
                            // The address comes from the match's station data at the moment of
                            // this call. If DSIP changes later, this method has to run again for
                            // the sender to follow.
                            _redStation1DSSend = new DSSend(_logger, _model.CurrentMatch.RedAllianceStation1.DSIP, RALVIDOR.Contract.Settings.Default.DSSendPort);
                            break;
                        case (int)StationType.Two:
                            if (_redStation2DSSend != null)
                            {
                                _redStation2DSSend.Close();
                                _redStation2DSSend.Dispose();
                            }
                            _redStation2DSSend = new DSSend(_logger, _model.CurrentMatch.RedAllianceStation2.DSIP, RALVIDOR.Contract.Settings.Default.DSSendPort);
                            break;
                        case (int)StationType.Three:
                            if (_redStation3DSSend != null)
                            {
                                _redStation3DSSend.Close();
                                _redStation3DSSend.Dispose();
                            }
                            _redStation3DSSend = new DSSend(_logger, _model.CurrentMatch.RedAllianceStation3.DSIP, RALVIDOR.Contract.Settings.Default.DSSendPort);
                            break;
                        // An unknown station number leaves every sender unchanged and is only
                        // logged at debug level.
                        default:
                            _logger.Log(string.Format("InitializeStation() Unknown stationtype: {0}", station), Category.Debug, Priority.Low);
                            break;
                    }
                }
                else if (alliance == (int)AllianceType.Blue)
                {
                    switch (station)
                    {
                        case (int)StationType.One:
                            if (_blueStation1DSSend != null)
                            {
                                _blueStation1DSSend.Close();
                                _blueStation1DSSend.Dispose();
                            }
                            _blueStation1DSSend = new DSSend(_logger, _model.CurrentMatch.BlueAllianceStation1.DSIP, RALVIDOR.Contract.Settings.Default.DSSendPort);
                            break;
                        case (int)StationType.Two:
                            if (_blueStation2DSSend != null)
                            {
                                _blueStation2DSSend.Close();
                                _blueStation2DSSend.Dispose();
                            }
                            _blueStation2DSSend = new DSSend(_logger, _model.CurrentMatch.BlueAllianceStation2.DSIP, RALVIDOR.Contract.Settings.Default.DSSendPort);
                            break;
                        case (int)StationType.Three:
                            if (_blueStation3DSSend != null)
                            {
                                _blueStation3DSSend.Close();
                                _blueStation3DSSend.Dispose();
                            }
                            _blueStation3DSSend = new DSSend(_logger, _model.CurrentMatch.BlueAllianceStation3.DSIP, RALVIDOR.Contract.Settings.Default.DSSendPort);
                            break;
                        default:
                            _logger.Log(string.Format("InitializeStation() Unknown stationtype: {0}", station), Category.Debug, Priority.Low);
                            break;
                    }
                }
                else
                {
                    // An unknown alliance is handled the same way: it is logged and no sender
                    // changes.
                    _logger.Log(string.Format("InitializeStation() Unknown alliancetype: {0}", alliance), Category.Debug, Priority.Low);
                }
            }

            // The timers are re-enabled even when no match was set or the ids were unknown, so a
            // call here can restart timers that were off before.
            _dsRefreshTimer.Enabled = true;
            _watchDogTimer.Enabled = true;
             _logger.Log("InitializeStation() End", Category.Debug, Priority.Low);
            return true;
        }
        /// <summary>
        /// Prepares every station for the autonomous phase and sends the result at once. Each
        /// station gets Competition and LinkActive true, Enabled false, RequestDSId false and
        /// CheckVersionNumber true. Auto is copied from CurrentMatch.Auto and EStopPressed from
        /// that station's IsEStopped. The refresh timer then repeats these requests until the next
        /// phase method or SetEnable/SetEstop changes them. CurrentMatch and all six senders must
        /// exist, since both are used without null checks.
        /// </summary>
        public bool InitializeAuto()
        {
            _dsRefreshTimer.Enabled = false;
            _watchDogTimer.Enabled = false;
            // The Auto flag is read from the match at call time, so the match must already report
            // the intended mode before this method runs.
            _red1DSControlInfo.Auto = _model.CurrentMatch.Auto;
            _red1DSControlInfo.Competition = true;
            _red1DSControlInfo.Enabled = false;
            _red1DSControlInfo.EStopPressed = _model.CurrentMatch.RedAllianceStation1.IsEStopped;
            _red1DSControlInfo.LinkActive = true;
            _red1DSControlInfo.RequestDSId = false;
            _red1DSControlInfo.CheckVersionNumber = true;
            // The request object is reused for the life of the service; only its DSControl is
            // replaced here, and the refresh timer sends the same object again on each tick.
            _red1.DSControl = _red1DSControlInfo;

            _red2DSControlInfo.Auto = _model.CurrentMatch.Auto;
            _red2DSControlInfo.Competition = true;
            _red2DSControlInfo.Enabled = false;
            _red2DSControlInfo.EStopPressed = _model.CurrentMatch.RedAllianceStation2.IsEStopped;
            _red2DSControlInfo.LinkActive = true;
            _red2DSControlInfo.RequestDSId = false;
            _red2DSControlInfo.CheckVersionNumber = true;
            _red2.DSControl = _red2DSControlInfo;

            _red3DSControlInfo.Auto = _model.CurrentMatch.Auto;
            _red3DSControlInfo.Competition = true;
            _red3DSControlInfo.Enabled = false;
            _red3DSControlInfo.EStopPressed = _model.CurrentMatch.RedAllianceStation3.IsEStopped;
            _red3DSControlInfo.LinkActive = true;
            _red3DSControlInfo.RequestDSId = false;
            _red3DSControlInfo.CheckVersionNumber = true;
            _red3.DSControl = _red3DSControlInfo;

            _blue1DSControlInfo.Auto = _model.CurrentMatch.Auto;
            _blue1DSControlInfo.Competition = true;
            _blue1DSControlInfo.Enabled = false;
            _blue1DSControlInfo.EStopPressed = _model.CurrentMatch.BlueAllianceStation1.IsEStopped;
            _blue1DSControlInfo.LinkActive = true;
            _blue1DSControlInfo.RequestDSId = false;
            _blue1DSControlInfo.CheckVersionNumber = true;
            _blue1.DSControl = _blue1DSControlInfo;

            _blue2DSControlInfo.Auto = _model.CurrentMatch.Auto;
            _blue2DSControlInfo.Competition = true;
            _blue2DSControlInfo.Enabled = false;
            _blue2DSControlInfo.EStopPressed = _model.CurrentMatch.BlueAllianceStation2.IsEStopped;
            _blue2DSControlInfo.LinkActive = true;
            _blue2DSControlInfo.RequestDSId = false;
            _blue2DSControlInfo.CheckVersionNumber = true;
            _blue2.DSControl = _blue2DSControlInfo;

            _blue3DSControlInfo.Auto = _model.CurrentMatch.Auto;
            _blue3DSControlInfo.Competition = true;
            _blue3DSControlInfo.Enabled = false;
            _blue3DSControlInfo.EStopPressed = _model.CurrentMatch.BlueAllianceStation3.IsEStopped;
            _blue3DSControlInfo.LinkActive = true;
            _blue3DSControlInfo.RequestDSId = false;
            _blue3DSControlInfo.CheckVersionNumber = true;
            _blue3.DSControl = _blue3DSControlInfo;

            // The packet is sent right away rather than waiting up to 500 ms for the next refresh
            // tick, so stations see the phase change without that delay.
            _redStation1DSSend.SendData(_red1);
            // The control state is mirrored to the publish service only when monitoring is enabled
            // in settings and the model reports MatchPlayReady. The packet to the station is sent
            // in either case.
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _red1.DSControl);
            }
            _redStation2DSSend.SendData(_red2);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _red2.DSControl);
            }
            _redStation3DSSend.SendData(_red3);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _red3.DSControl);
            }
            _blueStation1DSSend.SendData(_blue1);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _blue1.DSControl);
            }
            _blueStation2DSSend.SendData(_blue2);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _blue2.DSControl);
            }
            _blueStation3DSSend.SendData(_blue3);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _blue3.DSControl);
            }
            // Re-enabling restarts both intervals, so the next refresh comes a full 500 ms after
            // this immediate send.
            _dsRefreshTimer.Enabled = true;
            _watchDogTimer.Enabled = true;
            return true;
        }
        /// <summary>
        /// Applies the same field values as InitializeAuto: robots stay disabled, and EStopPressed
        /// comes from the match. The only value that depends on the phase is Auto, which is read
        /// from CurrentMatch.Auto when this method is called. The packets are sent at once and then
        /// repeated by the refresh timer. The same preconditions hold: a current match and all six
        /// senders must exist.
        /// </summary>
        public bool InitializeTeleop()
        {
            _dsRefreshTimer.Enabled = false;
            _watchDogTimer.Enabled = false;
            _red1DSControlInfo.Auto = _model.CurrentMatch.Auto;
            _red1DSControlInfo.Competition = true;
            _red1DSControlInfo.Enabled = false;
            _red1DSControlInfo.EStopPressed = _model.CurrentMatch.RedAllianceStation1.IsEStopped;
            _red1DSControlInfo.LinkActive = true;
            _red1DSControlInfo.RequestDSId = false;
            _red1DSControlInfo.CheckVersionNumber = true;
            _red1.DSControl = _red1DSControlInfo;

            _red2DSControlInfo.Auto = _model.CurrentMatch.Auto;
            _red2DSControlInfo.Competition = true;
            _red2DSControlInfo.Enabled = false;
            _red2DSControlInfo.EStopPressed = _model.CurrentMatch.RedAllianceStation2.IsEStopped;
            _red2DSControlInfo.LinkActive = true;
            _red2DSControlInfo.RequestDSId = false;
            _red2DSControlInfo.CheckVersionNumber = true;
            _red2.DSControl = _red2DSControlInfo;

            _red3DSControlInfo.Auto = _model.CurrentMatch.Auto;
            _red3DSControlInfo.Competition = true;
            _red3DSControlInfo.Enabled = false;
            _red3DSControlInfo.EStopPressed = _model.CurrentMatch.RedAllianceStation3.IsEStopped;
            _red3DSControlInfo.LinkActive = true;
            _red3DSControlInfo.RequestDSId = false;
            _red3DSControlInfo.CheckVersionNumber = true;
            _red3.DSControl = _red3DSControlInfo;

            _blue1DSControlInfo.Auto = _model.CurrentMatch.Auto;
            _blue1DSControlInfo.Competition = true;
            _blue1DSControlInfo.Enabled = false;
            _blue1DSControlInfo.EStopPressed = _model.CurrentMatch.BlueAllianceStation1.IsEStopped;
            _blue1DSControlInfo.LinkActive = true;
            _blue1DSControlInfo.RequestDSId = false;
            _blue1DSControlInfo.CheckVersionNumber = true;
            _blue1.DSControl = _blue1DSControlInfo;

            _blue2DSControlInfo.Auto = _model.CurrentMatch.Auto;
            _blue2DSControlInfo.Competition = true;
            _blue2DSControlInfo.Enabled = false;
            _blue2DSControlInfo.EStopPressed = _model.CurrentMatch.BlueAllianceStation2.IsEStopped;
            _blue2DSControlInfo.LinkActive = true;
            _blue2DSControlInfo.RequestDSId = false;
            _blue2DSControlInfo.CheckVersionNumber = true;
            _blue2.DSControl = _blue2DSControlInfo;

            _blue3DSControlInfo.Auto = _model.CurrentMatch.Auto;
            _blue3DSControlInfo.Competition = true;
            _blue3DSControlInfo.Enabled = false;
            _blue3DSControlInfo.EStopPressed = _model.CurrentMatch.BlueAllianceStation3.IsEStopped;
            _blue3DSControlInfo.LinkActive = true;
            _blue3DSControlInfo.RequestDSId = false;
            _blue3DSControlInfo.CheckVersionNumber = true;
            _blue3.DSControl = _blue3DSControlInfo;

            _redStation1DSSend.SendData(_red1);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _red1.DSControl);
            }
            _redStation2DSSend.SendData(_red2);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _red2.DSControl);
            }
            _redStation3DSSend.SendData(_red3);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _red3.DSControl);
            }
            _blueStation1DSSend.SendData(_blue1);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _blue1.DSControl);
            }
            _blueStation2DSSend.SendData(_blue2);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _blue2.DSControl);
            }
            _blueStation3DSSend.SendData(_blue3);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _blue3.DSControl);
            }
            _dsRefreshTimer.Enabled = true;
            _watchDogTimer.Enabled = true;
            return true;
        }

        /// <summary>
        /// Enables robots for play. Each station is enabled unless it is bypassed, disqualified or
        /// e-stopped. Auto follows CurrentMatch.Auto, and Competition and LinkActive are set. The
        /// packets are sent immediately and the refresh timer then keeps repeating them. For
        /// example, a station that is not bypassed or disqualified but is e-stopped gets Enabled
        /// false and EStopPressed true; a station with all three flags false gets Enabled true and
        /// keeps its earlier EStopPressed value.
        /// </summary>
        public bool MatchStart()
        {
            _dsRefreshTimer.Enabled = false;
            _watchDogTimer.Enabled = false;
            _red1DSControlInfo.Auto = _model.CurrentMatch.Auto;
            _red1DSControlInfo.Competition = true;
            // Any one of the three conditions keeps the robot disabled. Only a station that is
            // clear on all three is enabled.
            if (_model.CurrentMatch.RedAllianceStation1.IsBypassed || _model.CurrentMatch.RedAllianceStation1.IsDisqualified 
                 || _model.CurrentMatch.RedAllianceStation1.IsEStopped)
            {
                _red1DSControlInfo.Enabled = false;
            }
            else
            {
                _red1DSControlInfo.Enabled = true;
            }
            // This branch can only set EStopPressed; it never clears it. A flag that is already
            // true stays true until SetEstop or InitializeAuto/InitializeTeleop writes false.
            if (_model.CurrentMatch.RedAllianceStation1.IsEStopped)
            {
                _red1DSControlInfo.EStopPressed = true;
            }
            _red1DSControlInfo.LinkActive = true;
            _red1DSControlInfo.RequestDSId = false;
            _red1DSControlInfo.CheckVersionNumber = true;
            _red1.DSControl = _red1DSControlInfo;

            _red2DSControlInfo.Auto = _model.CurrentMatch.Auto;
            _red2DSControlInfo.Competition = true;
            if (_model.CurrentMatch.RedAllianceStation2.IsBypassed || _model.CurrentMatch.RedAllianceStation2.IsDisqualified 
                || _model.CurrentMatch.RedAllianceStation2.IsEStopped)
            {
                _red2DSControlInfo.Enabled = false;
            }
            else
            {
                _red2DSControlInfo.Enabled = true;
            }
            if (_model.CurrentMatch.RedAllianceStation2.IsEStopped)
            {
                _red2DSControlInfo.EStopPressed = true;
            }
            _red2DSControlInfo.LinkActive = true;
            _red2DSControlInfo.RequestDSId = false;
            _red2DSControlInfo.CheckVersionNumber = true;
            _red2.DSControl = _red2DSControlInfo;

            _red3DSControlInfo.Auto = _model.CurrentMatch.Auto;
            _red3DSControlInfo.Competition = true;
            if (_model.CurrentMatch.RedAllianceStation3.IsBypassed || _model.CurrentMatch.RedAllianceStation3.IsDisqualified 
                | _model.CurrentMatch.RedAllianceStation3.IsEStopped)
            {
                _red3DSControlInfo.Enabled = false;
            }
            else
            {
                _red3DSControlInfo.Enabled = true;
            }
            if (_model.CurrentMatch.RedAllianceStation3.IsEStopped)
            {
                _red3DSControlInfo.EStopPressed = true;
            }
            _red3DSControlInfo.LinkActive = true;
            _red3DSControlInfo.RequestDSId = false;
            _red3DSControlInfo.CheckVersionNumber = true;
            _red3.DSControl = _red3DSControlInfo;

            _blue1DSControlInfo.Auto = _model.CurrentMatch.Auto;
            _blue1DSControlInfo.Competition = true;
            if (_model.CurrentMatch.BlueAllianceStation1.IsBypassed 
                || _model.CurrentMatch.BlueAllianceStation1.IsDisqualified || _model.CurrentMatch.BlueAllianceStation1.IsEStopped)
            {
                _blue1DSControlInfo.Enabled = false;
            }
            else
            {
                _blue1DSControlInfo.Enabled = true;
            }
            if (_model.CurrentMatch.BlueAllianceStation1.IsEStopped)
            {
                _blue1DSControlInfo.EStopPressed = true;
            }
            _blue1DSControlInfo.LinkActive = true;
            _blue1DSControlInfo.RequestDSId = false;
            _blue1DSControlInfo.CheckVersionNumber = true;
            _blue1.DSControl = _blue1DSControlInfo;

            _blue2DSControlInfo.Auto = _model.CurrentMatch.Auto;
            _blue2DSControlInfo.Competition = true;
            if (_model.CurrentMatch.BlueAllianceStation2.IsBypassed 
                || _model.CurrentMatch.BlueAllianceStation2.IsDisqualified || _model.CurrentMatch.BlueAllianceStation2.IsEStopped)
            {
                _blue2DSControlInfo.Enabled = false;
            }
            else
            {
                _blue2DSControlInfo.Enabled = true;
            }
            if (_model.CurrentMatch.BlueAllianceStation2.IsEStopped)
            {
                _blue2DSControlInfo.EStopPressed = true;
            }
            _blue2DSControlInfo.LinkActive = true;
            _blue2DSControlInfo.RequestDSId = false;
            _blue2DSControlInfo.CheckVersionNumber = true;
            _blue2.DSControl = _blue2DSControlInfo;

            _blue3DSControlInfo.Auto = _model.CurrentMatch.Auto;
            _blue3DSControlInfo.Competition = true;
            if (_model.CurrentMatch.BlueAllianceStation3.IsBypassed 
                || _model.CurrentMatch.BlueAllianceStation3.IsDisqualified || _model.CurrentMatch.BlueAllianceStation3.IsEStopped)
            {
                _blue3DSControlInfo.Enabled = false;
            }
            else
            {
                _blue3DSControlInfo.Enabled = true;
            }
            if (_model.CurrentMatch.BlueAllianceStation3.IsEStopped)
            {
                _blue3DSControlInfo.EStopPressed = true;
            }
            _blue3DSControlInfo.LinkActive = true;
            _blue3DSControlInfo.RequestDSId = false;
            _blue3DSControlInfo.CheckVersionNumber = true;
            _blue3.DSControl = _blue3DSControlInfo;

            // All six stations are sent in a fixed order, red 1 to 3 and then blue 1 to 3, each
            // followed by its optional mirror to the publish service.
            _redStation1DSSend.SendData(_red1);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _red1.DSControl);
            }
            _redStation2DSSend.SendData(_red2);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _red2.DSControl);
            }
            _redStation3DSSend.SendData(_red3);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _red3.DSControl);
            }
            _blueStation1DSSend.SendData(_blue1);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _blue1.DSControl);
            }
            _blueStation2DSSend.SendData(_blue2);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _blue2.DSControl);
            }
            _blueStation3DSSend.SendData(_blue3);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _blue3.DSControl);
            }
            // Once the timers run again, the refresh handler keeps resending the enabled requests
            // every 500 ms.
            _dsRefreshTimer.Enabled = true;
            _watchDogTimer.Enabled = true;
            return true;
        }

        /// <summary>
        /// Disables every robot and sends that at once. Only Enabled is cleared. Auto, Competition,
        /// EStopPressed and the other flags keep the values the last phase method or setter gave
        /// them. The timers are restarted afterwards, so the disabled requests keep being repeated
        /// and the watchdog keeps tracking stations after the match.
        /// </summary>
        public bool MatchStop()
        {
            _watchDogTimer.Enabled = false;
            _dsRefreshTimer.Enabled = false;
            // No match flags are checked here: every station is disabled, including ones that
            // MatchStart left enabled.
            _red1DSControlInfo.Enabled = false;
            _red2DSControlInfo.Enabled = false;
            _red3DSControlInfo.Enabled = false;
            _blue1DSControlInfo.Enabled = false;
            _blue2DSControlInfo.Enabled = false;
            _blue3DSControlInfo.Enabled = false;

            _red1.DSControl = _red1DSControlInfo;
            _red2.DSControl = _red2DSControlInfo;
            _red3.DSControl = _red3DSControlInfo;
            _blue1.DSControl = _blue1DSControlInfo;
            _blue2.DSControl = _blue2DSControlInfo;
            _blue3.DSControl = _blue3DSControlInfo;
            // The immediate send means robots get the disable before the next refresh tick instead
            // of up to 500 ms later.
            _redStation1DSSend.SendData(_red1);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _red1.DSControl);
            }
            _redStation2DSSend.SendData(_red2);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _red2.DSControl);
            }
            _redStation3DSSend.SendData(_red3);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _red3.DSControl);
            }
            _blueStation1DSSend.SendData(_blue1);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _blue1.DSControl);
            }
            _blueStation2DSSend.SendData(_blue2);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _blue2.DSControl);
            }
            _blueStation3DSSend.SendData(_blue3);
            if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring && _model.MatchPlayReady)
            {
                _publishService.DSControl(0, _blue3.DSControl);
            }
            _dsRefreshTimer.Enabled = true;
            _watchDogTimer.Enabled = true;
            
            return true;
        }

        /// <summary>
        /// Exposes the model's current match; reading it returns whatever the model holds,
        /// including null.
        /// </summary>
        public MatchInfo CurrentMatch {
            get
            {
                return _model.CurrentMatch;
            }
            set
            {
                // The handler is removed from the outgoing match first, so the replaced match no
                // longer raises events into this service.
                if (_model.CurrentMatch != null)
                {
                    _model.CurrentMatch.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(currentMatch_PropertyChanged);
                }
                _model.CurrentMatch = value;
                // The new value is dereferenced to attach the handler, so a null value throws here
                // after the model has already been set to null.
                _model.CurrentMatch.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(currentMatch_PropertyChanged);
            }
        }

        /// <summary>
        /// Changes the stored Enabled flag for one station without sending anything. Any alliance
        /// other than Blue falls into the red branch, and an unknown station is ignored. The value
        /// is overwritten by the next phase method: MatchStart recomputes it from the match flags,
        /// and the other three set it to false.
        /// </summary>
        public void SetEnable(AllianceType alliance, StationType station,bool newValue)
        {
            if (alliance == AllianceType.Blue)
            {
                switch (station)
                {
                    case StationType.One:
                        _blue1DSControlInfo.Enabled = newValue;
                        break;
                    case StationType.Two:
                        _blue2DSControlInfo.Enabled = newValue;
                        break;
                    case StationType.Three:
                        _blue3DSControlInfo.Enabled = newValue;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (station)
                {
                    case StationType.One:
                        _red1DSControlInfo.Enabled = newValue;
                        break;
                    case StationType.Two:
                        _red2DSControlInfo.Enabled = newValue;
                        break;
                    case StationType.Three:
                        _red3DSControlInfo.Enabled = newValue;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Changes the stored EStopPressed flag for one station without sending anything. As in
        /// SetEnable, any alliance other than Blue is treated as red, and an unknown station is
        /// ignored. InitializeAuto and InitializeTeleop later overwrite the value from the match,
        /// while MatchStart only ever sets it to true.
        /// </summary>
        public void SetEstop(AllianceType alliance, StationType station,bool newValue)
        {
            if (alliance == AllianceType.Blue)
            {
                switch (station)
                {
                    case StationType.One:
                        _blue1DSControlInfo.EStopPressed = newValue;
                        break;
                    case StationType.Two:
                        _blue2DSControlInfo.EStopPressed = newValue;
                        break;
                    case StationType.Three:
                        _blue3DSControlInfo.EStopPressed = newValue;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (station)
                {
                    case StationType.One:
                        _red1DSControlInfo.EStopPressed = newValue;
                        break;
                    case StationType.Two:
                        _red2DSControlInfo.EStopPressed = newValue;
                        break;
                    case StationType.Three:
                        _red3DSControlInfo.EStopPressed = newValue;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Reports the receiver's count of invalid packets. It gives 0 until Initialize has created
        /// a receiver, so the value can also fall back after Initialize replaces the receiver.
        /// </summary>
        public long InvalidPacketCountReceived
        {
            get {
                if (_dsReceive != null)
                {
                    return _dsReceive.InvalidPacketCount;
                }
                else
                {
                    return 0;
                }
             }
        }
        /// <summary>
        /// Shuts everything down in a fixed order. The receiver is closed and unsubscribed first,
        /// so no more status arrives. Then both timers stop, each sender is closed and disposed,
        /// and the timer handlers are detached. Initialize must have run, because the receiver and
        /// all six senders are used without null checks.
        /// </summary>
        public void Close()
        {
            // Closing the receiver before stopping the timers keeps a late status packet from
            // restarting a station's watchdog while the service is being torn down.
            _dsReceive.Close();
            _dsReceive.OnDSStatus -= new Services.DSReceive.DataArrivalHandler(_dsReceive_OnDSStatus);
            _dsRefreshTimer.Enabled = false;
            _watchDogTimer.Enabled = false;
            _redStation1DSSend.Close();
            _redStation1DSSend.Dispose();
            _redStation2DSSend.Close();
            _redStation2DSSend.Dispose();
            _redStation3DSSend.Close();
            _redStation3DSSend.Dispose();
            _blueStation1DSSend.Close();
            _blueStation1DSSend.Dispose();
            _blueStation2DSSend.Close();
            _blueStation2DSSend.Dispose();
            _blueStation3DSSend.Close();
            _blueStation3DSSend.Dispose();
            // Removing the Elapsed handlers means that even a later Enabled = true on these timers
            // would not run the handlers again.
            _dsRefreshTimer.Elapsed -= new ElapsedEventHandler(_dsRefreshTimer_Elapsed);
            _watchDogTimer.Elapsed -= new ElapsedEventHandler(_watchDogTimer_Elapsed);
        }
        #endregion Public Methods

        #region Event Handlers
        void currentMatch_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Converts one received packet into a DSToRALVIDORStatusInfo and hands it to SendNewStatus
        /// as a real reception. The alliance and station numbers inside the packet decide which
        /// station slot it updates. A packet with numbers that match no slot is dropped in
        /// SendNewStatus.
        /// </summary>
        void _dsReceive_OnDSStatus(object sender, DSStatusResponse response)
        {

            DSToRALVIDORStatusInfo newStatus = new DSToRALVIDORStatusInfo();
            // The error report is wrapped in a new ErrorReportInfo each time. StatusHasChanged
            // compares ErrorReport with the != operator, so how that type defines equality decides
            // whether this field counts as a change.
            newStatus.ErrorReport = new ErrorReportInfo(response.ErrorReport);
            newStatus.TeamId = response.TeamID;
            newStatus.RobotIP = response.RobotIP;
            newStatus.RobotMAC = response.RobotMAC;
            newStatus.AllianceId = response.AllianceType;
            newStatus.StationId = response.StationNumber;
            // The packet's own DSStatus object is reused here, and the fields set below are
            // written onto that same object.
            newStatus.DSStatus = response.DSSStatus;
            // Setting DSLinkActive to true marks the link as up; ResetStatus sets it to false, so
            // this flag flips whenever a station goes silent and then reports again.
            newStatus.DSStatus.DSLinkActive = true;
            newStatus.DSStatus.Competition = response.DSSStatus.Competition;
            newStatus.DSStatus.PCPresent = response.DSSStatus.PCPresent;
            newStatus.DSStatus.EStopPressed = response.DSSStatus.EStopPressed;
            newStatus.Battery = response.Battery;
            newStatus.DSCommVersion = response.DSCommVersion;
            newStatus.DSStatus.AverageRoundTrip = response.AverageRoundTrip;
            // The packet counters are cast to uint for the status record. Neither these counters
            // nor AverageRoundTrip are compared in StatusHasChanged, so changes to them alone do
            // not republish a status.
            newStatus.DSStatus.DroppedPacketCount = (uint)response.DroppedPacketCount;
            newStatus.DSStatus.TotalPacketsSent = (uint)response.TotalPacketSent;
            // Passing received as true makes an accepted status refill this station's watchdog
            // count and zero its missed count.
            SendNewStatus(newStatus,true);
        }

        /// <summary>
        /// Routes a status to its station slot by AllianceId and StationId. Statuses that
        /// StatusHasChanged finds identical to the stored one are ignored completely. A changed
        /// status is stored, published on the event aggregator, and, when monitoring is enabled and
        /// the model reports MatchPlayReady, also sent to the publish service. Ids that match no
        /// slot are dropped without a log entry.
        /// </summary>
        private void SendNewStatus(DSToRALVIDORStatusInfo newStatus,bool received)
        {
            if (newStatus.AllianceId == (int)AllianceType.Red)
            {
                switch (newStatus.StationId)
                {
                    case (int)StationType.One:
                        // The change check also controls the watchdog: an incoming status
                        // identical to the stored one does not refill the count, so the countdown
                        // keeps running even while a station repeats the same status.
                        if (StatusHasChanged(_red1DSToRALVIDORStatusInfo, newStatus))
                        {
                            // Only real receptions reset the counters. The status from ResetStatus
                            // arrives with received false, so the station stays counted as
                            // missing.
                            if (received)
                            {
                                _red1WatchdogCount = RALVIDOR.Contract.Settings.Default.InititalDSReceiveWatchdogcount;
                                _red1MissedPacketCount = 0;
                            }
                            // The stored status becomes the baseline for the next comparison for
                            // this station; the very first status for a slot is always accepted,
                            // because the stored value starts as null.
                            _red1DSToRALVIDORStatusInfo = newStatus;
                            // Subscribers to DSSStatusChanged receive the same object that is
                            // stored, so any change they make to it also changes the baseline for
                            // the next comparison.
                            _eventAggregator.GetEvent<Events.DSSStatusChanged>().Publish(newStatus);
                            // Mirroring to the publish service needs both the settings flag and
                            // MatchPlayReady. The event aggregator publish above happens
                            // regardless.
                            if (RALVIDOR.Contract.Settings.Default.EnableRALVIDORToDSStatusMonitoring && _model.MatchPlayReady)
                            {
                                _publishService.DSToRALVIDORStatus(0, newStatus);
                            }
                        }
                        break;
                    case (int)StationType.Two:
                        if (StatusHasChanged(_red2DSToRALVIDORStatusInfo, newStatus))
                        {
                            if (received)
                            {
                                _red2WatchdogCount = RALVIDOR.Contract.Settings.Default.InititalDSReceiveWatchdogcount;
                                _red2MissedPacketCount = 0;
                            }
                            _red2DSToRALVIDORStatusInfo = newStatus;
                            _eventAggregator.GetEvent<Events.DSSStatusChanged>().Publish(newStatus);
                            if (RALVIDOR.Contract.Settings.Default.EnableRALVIDORToDSStatusMonitoring && _model.MatchPlayReady)
                            {
                                _publishService.DSToRALVIDORStatus(0, newStatus);
                            }
                        }
                        break;
                    case (int)StationType.Three:
                        if (StatusHasChanged(_red3DSToRALVIDORStatusInfo, newStatus))
                        {
                            if (received)
                            {
                                _red3WatchdogCount = RALVIDOR.Contract.Settings.Default.InititalDSReceiveWatchdogcount;
                                _red3MissedPacketCount = 0;
                            }
                            _red3DSToRALVIDORStatusInfo = newStatus;
                            _eventAggregator.GetEvent<Events.DSSStatusChanged>().Publish(newStatus);
                            if (RALVIDOR.Contract.Settings.Default.EnableRALVIDORToDSStatusMonitoring && _model.MatchPlayReady)
                            {
                                _publishService.DSToRALVIDORStatus(0, newStatus);
                            }
                        }
                        break;
                    // An unknown red station falls through here. The blue switch below has no
                    // default, so an unknown blue station is skipped the same way.
                    default:
                        break;
                }
            }
            else if (newStatus.AllianceId == (int)AllianceType.Blue)
            {
                switch (newStatus.StationId)
                {
                    case (int)StationType.One:
                        if (StatusHasChanged(_blue1DSToRALVIDORStatusInfo, newStatus))
                        {
                            if (received)
                            {
                                _blue1WatchdogCount = RALVIDOR.Contract.Settings.Default.InititalDSReceiveWatchdogcount;
                                _blue1MissedPacketCount = 0;
                            }
                            _blue1DSToRALVIDORStatusInfo = newStatus;
                            _eventAggregator.GetEvent<Events.DSSStatusChanged>().Publish(newStatus);
                            if (RALVIDOR.Contract.Settings.Default.EnableRALVIDORToDSStatusMonitoring && _model.MatchPlayReady)
                            {
                                _publishService.DSToRALVIDORStatus(0, newStatus);
                            }
                        }
                        break;
                    case (int)StationType.Two:
                        if (StatusHasChanged(_blue2DSToRALVIDORStatusInfo, newStatus))
                        {
                            if (received)
                            {
                                _blue2WatchdogCount = RALVIDOR.Contract.Settings.Default.InititalDSReceiveWatchdogcount;
                                _blue2MissedPacketCount = 0;
                            }
                            _blue2DSToRALVIDORStatusInfo = newStatus;
                            _eventAggregator.GetEvent<Events.DSSStatusChanged>().Publish(newStatus);
                            if (RALVIDOR.Contract.Settings.Default.EnableRALVIDORToDSStatusMonitoring && _model.MatchPlayReady)
                            {
                                _publishService.DSToRALVIDORStatus(0, newStatus);
                            }
                        }
                        break;
                    case (int)StationType.Three:

                        if (StatusHasChanged(_blue3DSToRALVIDORStatusInfo, newStatus))
                        {
                            if (received)
                            {
                                _blue3WatchdogCount = RALVIDOR.Contract.Settings.Default.InititalDSReceiveWatchdogcount;
                                _blue3MissedPacketCount = 0;
                            }
                            _blue3DSToRALVIDORStatusInfo = newStatus;
                            _eventAggregator.GetEvent<Events.DSSStatusChanged>().Publish(newStatus);
                            if (RALVIDOR.Contract.Settings.Default.EnableRALVIDORToDSStatusMonitoring && _model.MatchPlayReady)
                            {
                                _publishService.DSToRALVIDORStatus(0, newStatus);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Resends every station's current control request every 500 ms, so stations keep getting
        /// packets between phase changes. Stations whose request or sender is null are skipped,
        /// which covers the period during Initialize when only some senders exist.
        /// </summary>
        void _dsRefreshTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The watchdog is paused along with the refresh timer, so no watchdog tick runs
            // against the counters while the six sends are in progress.
            _dsRefreshTimer.Enabled = false;
            _watchDogTimer.Enabled = false;
            if (_red1 != null && _redStation1DSSend != null)
            {
                _redStation1DSSend.SendData(_red1);
                // This mirror to the publish service checks only the settings flag. Unlike the
                // phase methods, it does not also require MatchPlayReady.
                if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring)
                {
                    _publishService.DSControl(0, _red1.DSControl);
                }
            }
            if (_red2 != null && _redStation2DSSend != null)
            {
                _redStation2DSSend.SendData(_red2);
                if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring)
                {
                    _publishService.DSControl(0, _red2.DSControl);
                }
            }
            if (_red3 != null && _redStation3DSSend != null)
            {
                _redStation3DSSend.SendData(_red3);
                if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring)
                {
                    _publishService.DSControl(0, _red3.DSControl);
                }
            }
            if (_blue1 != null && _blueStation1DSSend != null)
            {
                _blueStation1DSSend.SendData(_blue1);
                if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring)
                {
                    _publishService.DSControl(0, _blue1.DSControl);
                }
            }
            if (_blue2 != null && _blueStation2DSSend != null)
            {
                _blueStation2DSSend.SendData(_blue2);
                if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring)
                {
                    _publishService.DSControl(0, _blue2.DSControl);
                }
            }
            if (_blue3 != null && _blueStation3DSSend != null)
            {
                _blueStation3DSSend.SendData(_blue3);
                if (RALVIDOR.Contract.Settings.Default.EnableDSControlMonitoring)
                {
                    _publishService.DSControl(0, _blue3.DSControl);
                }
            }
            // Re-enabling restarts both intervals, so the 500 ms spacing is measured from the end
            // of this handler and not from the previous tick.
            _dsRefreshTimer.Enabled = true;
            _watchDogTimer.Enabled = true;
        }
        #endregion Event Handlers

        #region Private Methods
        /// <summary>
        /// Decides whether a new status differs from the stored one in any field this class treats
        /// as significant: the ids and error fields, the robot address fields, team, DS version,
        /// the DSStatus mode and link flags, and Battery. Round-trip time and the packet counters
        /// are not compared. A null stored status always counts as changed, so the first status for
        /// each station is always published.
        /// </summary>
        private bool StatusHasChanged(DSToRALVIDORStatusInfo currentStatus, DSToRALVIDORStatusInfo newStatus)
        {
            if (currentStatus == null)
            {
                // The first status for a station has nothing stored to compare against, so it is
                // always treated as a change.
                return true;
            }
            else if (currentStatus.AllianceId != newStatus.AllianceId 
                 || currentStatus.DriverStationErrorId != newStatus.DriverStationErrorId 
                 || currentStatus.DSCommVersion != newStatus.DSCommVersion 
                 || currentStatus.ErrorReport != newStatus.ErrorReport 
                 || currentStatus.RobotErrorId != newStatus.RobotErrorId 
                 || currentStatus.RobotIP != newStatus.RobotIP 
                 || currentStatus.RobotMAC != newStatus.RobotMAC 
                 || currentStatus.StationId != newStatus.StationId
                 || currentStatus.TeamId != newStatus.TeamId
                 )
            {
                // Any difference in identity or error fields counts as a change. Reference-type
                // fields such as ErrorReport, RobotIP and RobotMAC use their types' != operators.
                return true;
            }
            // A stored status with no DSStatus is treated as changed. The comparison below reads
            // newStatus.DSStatus without a null check, so every status passed in must carry one;
            // both ResetStatus and _dsReceive_OnDSStatus set it.
            if (currentStatus.DSStatus == null && newStatus != null)
            {
                return true;
            }else if (currentStatus.DSStatus.Auto != newStatus.DSStatus.Auto
                || currentStatus.DSStatus.Competition != newStatus.DSStatus.Competition
                || currentStatus.DSStatus.DSLinkActive != newStatus.DSStatus.DSLinkActive
                || currentStatus.DSStatus.Enabled != newStatus.DSStatus.Enabled
                || currentStatus.DSStatus.EStopPressed != newStatus.DSStatus.EStopPressed
                || currentStatus.DSStatus.LinkActive != newStatus.DSStatus.LinkActive
                || currentStatus.DSStatus.PCPresent != newStatus.DSStatus.PCPresent
                )
            {
                // Only these seven flags in DSStatus count; AverageRoundTrip, DroppedPacketCount
                // and TotalPacketsSent can differ without the status being treated as changed.
                return true;
            }
            // Battery is compared with !=, so any change in its value, however small, republishes
            // the status and, for a received one, refreshes the watchdog.
            if (currentStatus.Battery != newStatus.Battery)
            {
                return true;
            }
            // Reaching this point means every compared field matched, so the caller drops the
            // status and leaves the watchdog counters as they are.
            return false;
        }
        #endregion Private Methods

        #region Local Variables

        /// <summary>
        /// The refresh interval is 500 ms, twice the watchdog interval, so the watchdog ticks about
        /// twice for each round of control packets.
        /// </summary>
        private System.Timers.Timer _dsRefreshTimer = new System.Timers.Timer(500);
        /// <summary>
        /// The shared match model supplies CurrentMatch, each station's address and flags, and
        /// MatchPlayReady, which gates publishing.
        /// </summary>
        private EventManagerPresentationModel _model;
        private IFMSPublishService _publishService;
        private ILoggerFacade _logger;
        /// <summary>
        /// One sender per station, created by InitializeStation and replaced whenever that method
        /// runs again. They stay null until then.
        /// </summary>
        private DSSend _redStation1DSSend;
        private DSSend _redStation2DSSend;
        private DSSend _redStation3DSSend;
        private DSSend _blueStation1DSSend;
        private DSSend _blueStation2DSSend;
        private DSSend _blueStation3DSSend;
        /// <summary>
        /// Ticks remaining before missed ticks start counting for each station. They start at the
        /// configured value, are refilled by each accepted received status, and count down toward
        /// zero in _watchDogTimer_Elapsed.
        /// </summary>
        private int _red1WatchdogCount = RALVIDOR.Contract.Settings.Default.InititalDSReceiveWatchdogcount;
        private int _red2WatchdogCount = RALVIDOR.Contract.Settings.Default.InititalDSReceiveWatchdogcount;
        private int _red3WatchdogCount = RALVIDOR.Contract.Settings.Default.InititalDSReceiveWatchdogcount;
        private int _blue1WatchdogCount = RALVIDOR.Contract.Settings.Default.InititalDSReceiveWatchdogcount;
        private int _blue2WatchdogCount = RALVIDOR.Contract.Settings.Default.InititalDSReceiveWatchdogcount;
        private int _blue3WatchdogCount = RALVIDOR.Contract.Settings.Default.InititalDSReceiveWatchdogcount;

        /// <summary>
        /// Ticks counted after a station's watchdog count reached zero. They are compared with
        /// MissedDSReceivePacketAlert and zeroed only by an accepted received status or by
        /// Initialize.
        /// </summary>
        private int _red1MissedPacketCount = 0;
        private int _red2MissedPacketCount = 0;
        private int _red3MissedPacketCount = 0;
        private int _blue1MissedPacketCount = 0;
        private int _blue2MissedPacketCount = 0;
        private int _blue3MissedPacketCount = 0;

        /// <summary>
        /// The single receiver for status from all stations; each packet names its own alliance and
        /// station. It is null until Initialize and is not cleared by Close.
        /// </summary>
        private DSReceive _dsReceive;


        /// <summary>
        /// The last status published for each station, used as the baseline in StatusHasChanged.
        /// Each one stays null until that station's first status.
        /// </summary>
        private DSToRALVIDORStatusInfo _red1DSToRALVIDORStatusInfo;
        private DSToRALVIDORStatusInfo _red2DSToRALVIDORStatusInfo;
        private DSToRALVIDORStatusInfo _red3DSToRALVIDORStatusInfo;
        private DSToRALVIDORStatusInfo _blue1DSToRALVIDORStatusInfo;
        private DSToRALVIDORStatusInfo _blue2DSToRALVIDORStatusInfo;
        private DSToRALVIDORStatusInfo _blue3DSToRALVIDORStatusInfo;


        /// <summary>
        /// The watchdog runs every 250 ms, so the grace period for each station is the configured
        /// count times a quarter second.
        /// </summary>
        private System.Timers.Timer _watchDogTimer = new System.Timers.Timer(250);
        /// <summary>
        /// One control request per station, created once and reused; the phase methods replace its
        /// DSControl, and the refresh timer sends it again on each tick.
        /// </summary>
        private DSControlRequest _red1 = new DSControlRequest(1, 1);
        private DSControlRequest _red2 = new DSControlRequest(1, 2);

        private DSControlRequest _red3 = new DSControlRequest(1, 3);
        private DSControlRequest _blue1 = new DSControlRequest(2, 1);
        private DSControlRequest _blue2 = new DSControlRequest(2, 2);
        private DSControlRequest _blue3 = new DSControlRequest(2, 3);


        /// <summary>
        /// Working control flags for each station. The phase methods and SetEnable/SetEstop edit
        /// them, and the phase methods assign them to the matching request before sending.
        /// </summary>
        private DSControlInfo _red1DSControlInfo = new DSControlInfo();
        private DSControlInfo _red2DSControlInfo = new DSControlInfo();
        private DSControlInfo _red3DSControlInfo = new DSControlInfo();
        private DSControlInfo _blue1DSControlInfo = new DSControlInfo();
        private DSControlInfo _blue2DSControlInfo = new DSControlInfo();
        private DSControlInfo _blue3DSControlInfo = new DSControlInfo();

        /// <summary>
        /// Carries DSSStatusChanged events to other parts of the application whenever SendNewStatus
        /// accepts a changed status.
        /// </summary>
        private IEventAggregator _eventAggregator;
        #endregion Local Variables
    }
}
