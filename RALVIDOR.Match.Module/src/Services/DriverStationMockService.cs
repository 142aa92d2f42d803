/*
 * Produces driver station status for all six stations of the current match without any network
 * traffic. Initialize starts a 500 ms timer. On each tick, if a match is set, one status object is
 * filled and published six times, red stations 1 to 3 then blue 1 to 3, on the DSSStatusChanged
 * event. It also goes to the publish service when monitoring is turned on and the model reports
 * match play ready. MatchStart and MatchStop only change whether stations report as enabled, and
 * most remaining interface members do nothing and report success or zero.
 */
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Logging;
using System.Timers;
using RALVIDOR.Match.Module.Events;
using RALVIDOR.Contract;
using RALVIDOR.Infrastructure.Models;
using RALVIDOR.Infrastructure.Services;

namespace RALVIDOR.Match.Module.Services
{
    public class DriverStationMockService : IDriverStationService
    {
        #region Member data

        private MatchInfo _currentMatch;

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so each tick reads
        /// CurrentMatch and _matchInProgress from that thread.
        /// </summary>
        private Timer _timer = new Timer();
        private EventManagerPresentationModel _model = null;

        private ILoggerFacade _logger = null;
        private IEventAggregator _eventAggregator = null;
        private IFMSPublishService _publishService = null;
        /// <summary>
        /// Set by MatchStart and cleared by MatchStop; while it is false, every station reports
        /// disabled.
        /// </summary>
        private bool _matchInProgress = false;
        

        #endregion

        #region C'tor

        public DriverStationMockService(ILoggerFacade logger, IEventAggregator eventAggregator, IFMSPublishService publish, EventManagerPresentationModel model)
        {
            _logger = logger;
            _model = model;
            _eventAggregator = eventAggregator;
            _publishService = publish;
        }

        #endregion

        /// <summary>
        /// Each call adds another Elapsed handler, so calling this more than once would publish
        /// every status more than once per tick.
        /// </summary>
        public bool Initialize()
        {
            _logger.Log("Driver Station Mock Service Inititalize Begin", Category.Debug, Priority.Low);

            _timer.Interval = 500;
            _timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
            _timer.Enabled = true;

             _logger.Log("Driver Station Mock Service Inititalize End", Category.Debug, Priority.Low);

            return true;
        }

        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping the timer during the tick and restarting it at the end keeps ticks from
            // overlapping, so the next tick fires 500 ms after this one finishes.
            _timer.Stop();
            
            if (CurrentMatch != null)
            {
                // One instance serves all six stations. Between publishes only AllianceId,
                // StationId, TeamId and Enabled change, and the other fields keep the values set
                // here. A subscriber that keeps the reference sees it change as later stations are
                // filled.
                var m = new DSToRALVIDORStatusInfo();

                m.AllianceId = (int)AllianceType.Red;
                m.DriverStationErrorId = 0;
                m.DSStatus.Auto = CurrentMatch.Auto;
                m.DSStatus.Competition = true;

                if (_matchInProgress)
                {
                    // A station reports enabled only while a match runs and it is neither bypassed
                    // nor disqualified, so a bypassed station reports false even mid-match.
                    m.DSStatus.Enabled = !CurrentMatch.RedAllianceStation1.IsBypassed && !CurrentMatch.RedAllianceStation1.IsDisqualified;
                }
                else
                {
                    m.DSStatus.Enabled = false;
                }
                
                m.DSStatus.EStopPressed = false;
                m.DSStatus.LinkActive = true;
                m.DSStatus.DSLinkActive = true;
                m.DSStatus.PCPresent = false;
                m.RobotErrorId = 0;
                m.RobotIP = "127.0.0.1";
                m.RobotMAC = "";
                m.StationId = (int)StationType.Station1;
                m.TeamId = CurrentMatch.RedAllianceStation1.TeamId;
                _eventAggregator.GetEvent<DSSStatusChanged>().Publish(m);
                // Forwarding needs both the setting and the model's ready flag, while the event
                // above is published regardless.
                if (Settings.Default.EnableRALVIDORToDSStatusMonitoring && _model.MatchPlayReady)
                    _publishService.DSToRALVIDORStatus(0, m);

                m.AllianceId = (int)AllianceType.Red;
                m.StationId = (int)StationType.Station2;

                if (_matchInProgress)
                {
                    m.DSStatus.Enabled = !CurrentMatch.RedAllianceStation2.IsBypassed && !CurrentMatch.RedAllianceStation2.IsDisqualified;
                }
                else
                {
                    m.DSStatus.Enabled = false;
                }

                m.TeamId = CurrentMatch.RedAllianceStation2.TeamId;
                _eventAggregator.GetEvent<DSSStatusChanged>().Publish(m);
                if (Settings.Default.EnableRALVIDORToDSStatusMonitoring && _model.MatchPlayReady)
                    _publishService.DSToRALVIDORStatus(0, m);

                m.AllianceId = (int)AllianceType.Red;
                m.StationId = (int)StationType.Station3;

                if (_matchInProgress)
                {
                    m.DSStatus.Enabled = !CurrentMatch.RedAllianceStation3.IsBypassed && !CurrentMatch.RedAllianceStation3.IsDisqualified;
                }
                else
                {
                    m.DSStatus.Enabled = false;
                }

                m.TeamId = CurrentMatch.RedAllianceStation3.TeamId;
                _eventAggregator.GetEvent<DSSStatusChanged>().Publish(m);
                if (Settings.Default.EnableRALVIDORToDSStatusMonitoring && _model.MatchPlayReady)
                    _publishService.DSToRALVIDORStatus(0, m);

                // The blue stations repeat the red pattern with the alliance switched.
                m.AllianceId = (int)AllianceType.Blue;
                m.StationId = (int)StationType.Station1;

                if (_matchInProgress)
                {
                    m.DSStatus.Enabled = !CurrentMatch.BlueAllianceStation1.IsBypassed && !CurrentMatch.BlueAllianceStation1.IsDisqualified;
                }
                else
                {
                    m.DSStatus.Enabled = false;
                }
                 
                m.TeamId = CurrentMatch.BlueAllianceStation1.TeamId;
                _eventAggregator.GetEvent<DSSStatusChanged>().Publish(m);
                if (Settings.Default.EnableRALVIDORToDSStatusMonitoring && _model.MatchPlayReady)
                    _publishService.DSToRALVIDORStatus(0, m);

                m.AllianceId = (int)AllianceType.Blue;
                m.StationId = (int)StationType.Station2;

                if (_matchInProgress)
                {
                    m.DSStatus.Enabled = !CurrentMatch.BlueAllianceStation2.IsBypassed && !CurrentMatch.BlueAllianceStation2.IsDisqualified;
                }
                else
                {
                    m.DSStatus.Enabled = false;
                }

                m.TeamId = CurrentMatch.BlueAllianceStation2.TeamId;
                _eventAggregator.GetEvent<DSSStatusChanged>().Publish(m);
                if (Settings.Default.EnableRALVIDORToDSStatusMonitoring && _model.MatchPlayReady)
                    _publishService.DSToRALVIDORStatus(0, m);

                m.AllianceId = (int)AllianceType.Blue;
                m.StationId = (int)StationType.Station3;

                if (_matchInProgress)
                {
                    m.DSStatus.Enabled = !CurrentMatch.BlueAllianceStation3.IsBypassed && !CurrentMatch.BlueAllianceStation3.IsDisqualified;
                }
                else
                {
                    m.DSStatus.Enabled = false;
                }

                m.TeamId = CurrentMatch.BlueAllianceStation3.TeamId;
                _eventAggregator.GetEvent<DSSStatusChanged>().Publish(m);
                if (Settings.Default.EnableRALVIDORToDSStatusMonitoring && _model.MatchPlayReady)
                    _publishService.DSToRALVIDORStatus(0, m);
            }

            // The timer restarts even when no match is set, so ticks continue until a match is
            // assigned.
            _timer.Start();
        }

        public bool MatchStart()
        {
            _logger.Log("Driver Station Mock Service Match Start Begin", Category.Debug, Priority.Low);

            _matchInProgress = true;

            _logger.Log("Driver Station Mock Service Match Start End", Category.Debug, Priority.Low);

            return true;
        }

        public bool MatchStop()
        {
            _logger.Log("Driver Station Mock Service Match Stop Begin", Category.Debug, Priority.Low);

            _matchInProgress = false;

            _logger.Log("Driver Station Mock Service Match Stop End", Category.Debug, Priority.Low);

            return true;
        }

        /// <summary>
        /// Read on the timer thread at every tick; assigning null stops publishing from the next
        /// tick on.
        /// </summary>
        public MatchInfo CurrentMatch
        {
            get { return _currentMatch; }
            set { _currentMatch = value; }
        }

        ///////////////////////////////////////////////////////////////////////////////////
        // IDriverStationService
        ///////////////////////////////////////////////////////////////////////////////////
        public bool InitializeStation(int alliance, int station)
        {
            // Accepts any alliance and station and changes nothing.
            return true;
        }

        public long InvalidPacketCountReceived
        {
            // Always zero, because nothing is received here.
            get { return 0; }
        }

        public void SetEnable(AllianceType alliance, StationType station, bool newValue)
        {
            
        }

        public bool InitializeTeleop()
        {
            return true;
        }

        public bool InitializeAuto()
        {
            return true;
        }

        public void Close()
        {
            
        }

        public void SetEstop(AllianceType alliance, StationType station, bool newValue)
        {
            
        }
    }
}
