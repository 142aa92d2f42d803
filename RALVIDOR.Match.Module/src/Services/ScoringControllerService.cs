/*
 * Coordinates six score controllers, three per alliance, each reached by UDP on its own port.
 * Inititalize starts one watchdog per controller, subscribes SendNewMatch to ScoreControllerReset
 * on the UI thread, and opens the six receivers once. SendNewMatch records the match and, per
 * controller, forgets the last count, restarts the watchdog and sends the team number. Each
 * receiver's data event goes through ProcessMessage, which restarts that controller's watchdog,
 * resends the team number when the controller reports another one, and publishes
 * ScoreControllerCountChanged when the count changes. An expired watchdog is logged and published
 * as NewScoreControllerError.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Net;
using System.Text;

using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Logging;
using Microsoft.Practices.Composite.Wpf.Events;

using RALVIDOR.Contract;

using RALVIDOR.Infrastructure;

using RALVIDOR.Match.Module;
using RALVIDOR.Match.Module.Events;

namespace RALVIDOR.Match.Module.Services
{
    /// <summary>
    /// For each controller three fields go together: a receiver, the last published count and a
    /// watchdog. The six sets sit in parallel fields, so adding or changing a station means editing
    /// each block below in step.
    /// </summary>
    public class ScoringControllerService : IScoringControllerInterface
    {
        ILoggerFacade _logger;
        /// <summary>
        /// Null until the first SendNewMatch; while null, ProcessMessage skips the team number
        /// check but still publishes counts.
        /// </summary>
        MatchInfo _currentMatch;
        /// <summary>
        /// Set at the end of the first Inititalize so later calls do not open the receivers again.
        /// </summary>
        bool _initialized;
        IEventAggregator _eventAggregator;

        ScoreControllerReceive _red1ScoreControllerReceive;
        ScoreControllerReceive _red2ScoreControllerReceive;
        ScoreControllerReceive _red3ScoreControllerReceive;
        ScoreControllerReceive _blue1ScoreControllerReceive;
        ScoreControllerReceive _blue2ScoreControllerReceive;
        ScoreControllerReceive _blue3ScoreControllerReceive;
        /// <summary>
        /// The last count published for each controller; null means the next parsed count is
        /// published even if unchanged. SendNewMatch sets all six back to null.
        /// </summary>
        ScoreControllerCount _red1LastCount;
        ScoreControllerCount _red2LastCount;
        ScoreControllerCount _red3LastCount;
        ScoreControllerCount _blue1LastCount;
        ScoreControllerCount _blue2LastCount;
        ScoreControllerCount _blue3LastCount;
        /// <summary>
        /// Each watchdog runs only after Inititalize starts it; SendNewMatch and every
        /// ControllerScore message from its controller restart it.
        /// </summary>
        private WatchdogTimer _red1TimeOut = new WatchdogTimer(2500); //This will expire if no messages from score controller in 2.5sec
        private WatchdogTimer _red2TimeOut = new WatchdogTimer(2500); //This will expire if no messages from score controller in 2.5sec
        private WatchdogTimer _red3TimeOut = new WatchdogTimer(2500); //This will expire if no messages from score controller in 2.5sec
        private WatchdogTimer _blue1TimeOut = new WatchdogTimer(2500); //This will expire if no messages from score controller in 2.5sec
        private WatchdogTimer _blue2TimeOut = new WatchdogTimer(2500); //This will expire if no messages from score controller in 2.5sec
        private WatchdogTimer _blue3TimeOut = new WatchdogTimer(2500); //This will expire if no messages from score controller in 2.5sec

        #region Port Overrides

        /// <summary>
        /// Read from Settings when the instance is created, before any constructor body runs, so
        /// the receivers built in the constructor use these values.
        /// </summary>
        int _red1Port = Settings.Default.ScoreControllerRed1Port; //Port to send/receive to score controller 1
        int _red2Port = Settings.Default.ScoreControllerRed2Port; //Port to send/receive to score controller 2
        int _red3Port = Settings.Default.ScoreControllerRed3Port; //Port to send/receive to score controller 3
        int _blue1Port = Settings.Default.ScoreControllerBlue1Port; //Port to send/receive to score controller 4
        int _blue2Port = Settings.Default.ScoreControllerBlue2Port; //Port to send/receive to score controller 5
        int _blue3Port = Settings.Default.ScoreControllerBlue3Port; //Port to send/receive to score controller 6

        #endregion

        #region Properties

        /// <summary>
        /// Port to send/receive to score controller
        /// </summary>
        public int RedTeam1Port 
        {
            get { return _red1Port; }
            // Changing a port after construction only changes where SendTeamId sends; that
            // station's receiver already exists with the earlier value.
            set { _red1Port = value; }
        }

        /// <summary>
        /// Port to send/receive to score controller
        /// </summary>
        public int RedTeam2Port
        {
            get { return _red2Port; }
            set { _red2Port = value; }
        }

        /// <summary>
        /// Port to send/receive to score controller
        /// </summary>
        public int RedTeam3Port
        {
            get { return _red3Port; }
            set { _red3Port = value; }
        }

        /// <summary>
        /// Port to send/receive to score controller
        /// </summary>
        public int BlueTeam1Port
        {
            get { return _blue1Port; }
            set { _blue1Port = value; }
        }

        /// <summary>
        /// Port to send/receive to score controller
        /// </summary>
        public int BlueTeam2Port
        {
            get { return _blue2Port; }
            set { _blue2Port = value; }
        }

        /// <summary>
        /// Port to send/receive to score controller
        /// </summary>
        public int BlueTeam3Port
        {
            get { return _blue3Port; }
            set { _blue3Port = value; }
        }

        #endregion

        /// <summary>
        /// Sets up only the port and timer fields: logger, event aggregator and receivers stay
        /// unassigned and no watchdog handler is attached.
        /// </summary>
        public ScoringControllerService()
        {
        }

        /// <summary>
        /// Attaches each watchdog's Elapsed to its station's handler and creates one receiver per
        /// port with its data handler; nothing is opened or started until Inititalize.
        /// </summary>
        public ScoringControllerService(ILoggerFacade logger, IEventAggregator eventAggregator)
        {
            _logger = logger;
            _eventAggregator = eventAggregator;

            _red1TimeOut.Elapsed += new System.Timers.ElapsedEventHandler(_red1TimeOut_Elapsed);
            _red2TimeOut.Elapsed += new System.Timers.ElapsedEventHandler(_red2TimeOut_Elapsed);
            _red3TimeOut.Elapsed += new System.Timers.ElapsedEventHandler(_red3TimeOut_Elapsed);
            _blue1TimeOut.Elapsed += new System.Timers.ElapsedEventHandler(_blue1TimeOut_Elapsed);
            _blue2TimeOut.Elapsed += new System.Timers.ElapsedEventHandler(_blue2TimeOut_Elapsed);
            _blue3TimeOut.Elapsed += new System.Timers.ElapsedEventHandler(_blue3TimeOut_Elapsed);

            // No property can be set before this constructor runs, so these receivers always get
            // the Settings port values.
            _red1ScoreControllerReceive = new ScoreControllerReceive(logger, _red1Port);
            _red2ScoreControllerReceive = new ScoreControllerReceive(logger, _red2Port);
            _red3ScoreControllerReceive = new ScoreControllerReceive(logger, _red3Port);
            _blue1ScoreControllerReceive = new ScoreControllerReceive(logger, _blue1Port);
            _blue2ScoreControllerReceive = new ScoreControllerReceive(logger, _blue2Port);
            _blue3ScoreControllerReceive = new ScoreControllerReceive(logger, _blue3Port);

            _red1ScoreControllerReceive.OnScoreControllerDataReceived += new ScoreControllerReceive.DataArrivalHandler(_red1ScoreControllerReceive_OnScoreControllerDataReceived);
            _red2ScoreControllerReceive.OnScoreControllerDataReceived += new ScoreControllerReceive.DataArrivalHandler(_red2ScoreControllerReceive_OnScoreControllerDataReceived);
            _red3ScoreControllerReceive.OnScoreControllerDataReceived += new ScoreControllerReceive.DataArrivalHandler(_red3ScoreControllerReceive_OnScoreControllerDataReceived);
            _blue1ScoreControllerReceive.OnScoreControllerDataReceived += new ScoreControllerReceive.DataArrivalHandler(_blue1ScoreControllerReceive_OnScoreControllerDataReceived);
            _blue2ScoreControllerReceive.OnScoreControllerDataReceived += new ScoreControllerReceive.DataArrivalHandler(_blue2ScoreControllerReceive_OnScoreControllerDataReceived);
            _blue3ScoreControllerReceive.OnScoreControllerDataReceived += new ScoreControllerReceive.DataArrivalHandler(_blue3ScoreControllerReceive_OnScoreControllerDataReceived);
        }

        /// <summary>
        /// Sends the ASCII text "*T,&lt;teamId&gt;*" to the controller for the alliance and
        /// station; team 1234 becomes the 8-byte datagram *T,1234*. The address comes from Settings
        /// and the port from the matching port field. Returns false only when an exception is
        /// thrown, for example when IPAddress.Parse rejects the configured address. A pair that
        /// matches no case leaves ep null, sends nothing and still returns true. As this is UDP,
        /// true means the datagram was handed to the socket, not that the controller received it.
        /// </summary>
        public bool SendTeamId(AllianceType alliance, StationType station, int teamId)
        {
            bool toReturn = true;
            Socket _socket = null;
            try
            {
                // A new socket is made for every send and closed afterwards.
                _socket = new Socket(AddressFamily.Unspecified, SocketType.Dgram, ProtocolType.Udp);
                IPAddress _sccIp = null;
                string sendString = "*T," + teamId.ToString() + "*";
                IPEndPoint ep = null;

                // Red uses a switch and Blue an if chain, but both map Station1 to 3 onto the
                // matching address setting and port field.
                if (alliance == AllianceType.Red)
                {
                    switch (station)
                    {
                        case StationType.Station1:
                            _sccIp = IPAddress.Parse(Settings.Default.ScoreControllerRed1Ip);
                            ep = new IPEndPoint(_sccIp, _red1Port);
                            break;
                        case StationType.Station2:
                            _sccIp = IPAddress.Parse(Settings.Default.ScoreControllerRed2Ip);
                            ep = new IPEndPoint(_sccIp, _red2Port);
                            break;
                        case StationType.Station3:
                            _sccIp = IPAddress.Parse(Settings.Default.ScoreControllerRed3Ip);
                            ep = new IPEndPoint(_sccIp, _red3Port);
                            break;
                    }
                }
                else if (alliance == AllianceType.Blue)
                {
                    if (station == StationType.Station1)
                    {
                        _sccIp = IPAddress.Parse(Settings.Default.ScoreControllerBlue1Ip);
                        ep = new IPEndPoint(_sccIp, _blue1Port);
                    }
                    else if (station == StationType.Station2)
                    {
                        _sccIp = IPAddress.Parse(Settings.Default.ScoreControllerBlue2Ip);
                        ep = new IPEndPoint(_sccIp, _blue2Port);
                    }
                    else if (station == StationType.Station3)
                    {
                        _sccIp = IPAddress.Parse(Settings.Default.ScoreControllerBlue3Ip);
                        ep = new IPEndPoint(_sccIp, _blue3Port);
                    }
                }
                if (ep != null)
                {
                    _socket.SendTo(Encoding.ASCII.GetBytes(sendString), ep);
                }
            }
            catch (Exception exception)
            {
                toReturn = false;
                _logger.Log("Unable to write Team Number data to the Controllers", exception);

                // The error carries the number from GetControllerNumber, 1 to 6 or 0 for an
                // unmatched pair, so subscribers can tell which controller failed.
                _eventAggregator.GetEvent<NewScoreControllerError>().Publish(new ScoreControllerError(GetControllerNumber(alliance, station), exception));
            }
            finally
            {
                // The socket is closed whether or not the send worked, so no call leaves a socket
                // open.
                if (_socket != null)
                {
                    _socket.Close();
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Starts the six watchdogs and makes the subscription on every call, but opens the
        /// receivers only on the first call, guarded by _initialized.
        /// </summary>
        public void Inititalize()
        {
            _red1TimeOut.Start();
            _red2TimeOut.Start();
            _red3TimeOut.Start();
            _blue1TimeOut.Start();
            _blue2TimeOut.Start();
            _blue3TimeOut.Start();

            // Marshalled to the UI thread, so SendNewMatch and the UDP sends it makes run there.
            SafeSubscription.SafeSubscribe<MatchInfo>(_eventAggregator.GetEvent<ScoreControllerReset>(), SendNewMatch, ThreadOption.UIThread);

            if (!_initialized)
            {
                _red1ScoreControllerReceive.Open();
                _red2ScoreControllerReceive.Open();
                _red3ScoreControllerReceive.Open();
                _blue1ScoreControllerReceive.Open();
                _blue2ScoreControllerReceive.Open();
                _blue3ScoreControllerReceive.Open();
            }

            _initialized = true;
        }

        /// <summary>
        /// Runs for each ScoreControllerReset. For each station it clears the last count so the
        /// next parsed count is published, restarts the watchdog so the new match starts with a
        /// full timeout, then sends the team number. Every station of match is read without a null
        /// check. A failed send for one station does not stop the rest, because SendTeamId reports
        /// failure by its return value.
        /// </summary>
        public void SendNewMatch(MatchInfo match)
        {
            // Stored before the sends so that ProcessMessage checks incoming team numbers against
            // this match.
            _currentMatch = match;

            //Red 1
            _red1LastCount = null;
            _red1TimeOut.Restart();
            SendTeamId(AllianceType.Red, StationType.Station1, match.RedAllianceStation1.TeamId);

            //Red 2
            _red2LastCount = null;
            _red2TimeOut.Restart();
            SendTeamId(AllianceType.Red, StationType.Station2, match.RedAllianceStation2.TeamId);

            //Red 3
            _red3LastCount = null;
            _red3TimeOut.Restart();
            SendTeamId(AllianceType.Red, StationType.Station3, match.RedAllianceStation3.TeamId);

            //Blue 1
            _blue1LastCount = null;
            _blue1TimeOut.Restart();
            SendTeamId(AllianceType.Blue, StationType.Station1, match.BlueAllianceStation1.TeamId);

            //Blue 2
            _blue2LastCount = null;
            _blue2TimeOut.Restart();
            SendTeamId(AllianceType.Blue, StationType.Station2, match.BlueAllianceStation2.TeamId);

            //Blue 3
            _blue3LastCount = null;
            _blue3TimeOut.Restart();
            SendTeamId(AllianceType.Blue, StationType.Station3, match.BlueAllianceStation3.TeamId);
        }

        /// <summary>
        /// Numbers red stations 1 to 3 as controllers 1 to 3 and blue stations 1 to 3 as 4 to 6;
        /// Blue with Station2 gives 5. Any other alliance or station gives 0.
        /// </summary>
        private int GetControllerNumber(AllianceType alliance, StationType station)
        {
            int toReturn = 0;
            if (alliance == AllianceType.Red)
            {
                switch (station)
                {
                    case StationType.Station1:
                        toReturn = 1;
                        break;
                    case StationType.Station2:
                        toReturn = 2;
                        break;
                    case StationType.Station3:
                        toReturn = 3;
                        break;
                }
            }
            else if (alliance == AllianceType.Blue)
            {
                switch (station)
                {
                    case StationType.Station1:
                        toReturn = 4;
                        break;
                    case StationType.Station2:
                        toReturn = 5;
                        break;
                    case StationType.Station3:
                        toReturn = 6;
                        break;
                }
            }
            return toReturn;
        }

        #region Events

        /// <summary>
        /// Handles a score controller receive event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data">The data from the score controller</param>
        private void _red1ScoreControllerReceive_OnScoreControllerDataReceived(object sender, ScoreControllerMessageType messageType, string data)
        {
            // Each handler passes its own last-count field by reference so ProcessMessage can
            // replace it, together with its own watchdog; the sender argument is not used.
            ProcessMessage(messageType, data, GetControllerNumber(AllianceType.Red, StationType.Station1), ref _red1LastCount, _red1TimeOut);
        }

        /// <summary>
        /// Handles a score controller receive event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data">The data from the score controller</param>
        private void _red2ScoreControllerReceive_OnScoreControllerDataReceived(object sender, ScoreControllerMessageType messageType, string data)
        {
            ProcessMessage(messageType, data, GetControllerNumber(AllianceType.Red, StationType.Station2), ref _red2LastCount, _red2TimeOut);
        }

        /// <summary>
        /// Handles a score controller receive event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data">The data from the score controller</param>
        private void _red3ScoreControllerReceive_OnScoreControllerDataReceived(object sender, ScoreControllerMessageType messageType, string data)
        {
            ProcessMessage(messageType, data, GetControllerNumber(AllianceType.Red, StationType.Station3), ref _red3LastCount, _red3TimeOut);
        }

        /// <summary>
        /// Handles a score controller receive event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data">The data from the score controller</param>
        private void _blue1ScoreControllerReceive_OnScoreControllerDataReceived(object sender, ScoreControllerMessageType messageType, string data)
        {
            ProcessMessage(messageType, data, GetControllerNumber(AllianceType.Blue, StationType.Station1), ref _blue1LastCount, _blue1TimeOut);
        }

        /// <summary>
        /// Handles a score controller receive event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data">The data from the score controller</param>
        private void _blue2ScoreControllerReceive_OnScoreControllerDataReceived(object sender, ScoreControllerMessageType messageType, string data)
        {
            ProcessMessage(messageType, data, GetControllerNumber(AllianceType.Blue, StationType.Station2), ref _blue2LastCount, _blue2TimeOut);
        }

        /// <summary>
        /// Handles a score controller receive event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data">The data from the score controller</param>
        private void _blue3ScoreControllerReceive_OnScoreControllerDataReceived(object sender, ScoreControllerMessageType messageType, string data)
        {
            ProcessMessage(messageType, data, GetControllerNumber(AllianceType.Blue, StationType.Station3), ref _blue3LastCount, _blue3TimeOut);
        }

        private void ProcessMessage(ScoreControllerMessageType messageType, string data, int controllerNumber, ref ScoreControllerCount lastCount, WatchdogTimer timer)
        {
            // Only ControllerScore messages are handled; any other type is ignored and does not
            // restart the watchdog.
            switch (messageType)
            {
                case ScoreControllerMessageType.ControllerScore:
                    // Restarted before parsing, so even data that yields no count keeps this
                    // controller from timing out.
                    timer.Restart();

                    // A null result means the data gave no count; the message then has no effect
                    // beyond the watchdog restart.
                    ScoreControllerCount count = ScoreControllerCount.CreateScoreControllerCount(data, controllerNumber);

                    if (count != null)
                    {
                        if (_currentMatch != null)
                        {
                            // Alliance and station come from the parsed count, not from
                            // controllerNumber, so a correction goes to the station the controller
                            // names. Any alliance other than Red takes the Blue branch.
                            if (count.Alliance == AllianceType.Red)
                            {
                                switch (count.Station)
                                {
                                    case StationType.Station1:
                                        // A controller reporting a team other than the current
                                        // match's is sent the expected number again; a red 2
                                        // controller reporting 0 while the match has team 254
                                        // receives *T,254*. This repeats on every message until
                                        // the reported team matches.
                                        if (count.TeamId != _currentMatch.RedAllianceStation1.TeamId)
                                        {
                                            SendTeamId(AllianceType.Red, StationType.Station1, _currentMatch.RedAllianceStation1.TeamId);
                                        }
                                        break;
                                    case StationType.Station2:
                                        if (count.TeamId != _currentMatch.RedAllianceStation2.TeamId)
                                        {
                                            SendTeamId(AllianceType.Red, StationType.Station2, _currentMatch.RedAllianceStation2.TeamId);
                                        }
                                        break;
                                    case StationType.Station3:
                                        if (count.TeamId != _currentMatch.RedAllianceStation3.TeamId)
                                        {
                                            SendTeamId(AllianceType.Red, StationType.Station3, _currentMatch.RedAllianceStation3.TeamId);
                                        }
                                        break;
                                }

                            }
                            else
                            {
                                switch (count.Station)
                                {
                                    case StationType.Station1:
                                        if (count.TeamId != _currentMatch.BlueAllianceStation1.TeamId)
                                        {
                                            SendTeamId(AllianceType.Blue, StationType.Station1, _currentMatch.BlueAllianceStation1.TeamId);
                                        }
                                        break;
                                    case StationType.Station2:
                                        if (count.TeamId != _currentMatch.BlueAllianceStation2.TeamId)
                                        {
                                            SendTeamId(AllianceType.Blue, StationType.Station2, _currentMatch.BlueAllianceStation2.TeamId);
                                        }
                                        break;
                                    case StationType.Station3:
                                        if (count.TeamId != _currentMatch.BlueAllianceStation3.TeamId)
                                        {
                                            SendTeamId(AllianceType.Blue, StationType.Station3, _currentMatch.BlueAllianceStation3.TeamId);
                                        }
                                        break;
                                }
                            }
                           
                        }
                        // The published object is also stored, so later counts are compared
                        // against the same instance that subscribers received.
                        if (lastCount == null || lastCount.ScoreHasChanged(count))
                        {
                            lastCount = count;
                            _eventAggregator.GetEvent<ScoreControllerCountChanged>().Publish(lastCount);
                        }
                    } 
                    break;
            }
        }

        /// <summary>
        /// Occurs when the RED1 watchdog timer expires
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _red1TimeOut_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Runs when no ControllerScore message restarted the red 1 watchdog in time; the
            // warning is logged and a NewScoreControllerError is published for controller 1. The
            // five handlers below do the same for their own stations.
            _logger.Log("Red 1 Score Controller Timed out", Category.Warn, Priority.High);
            _eventAggregator.GetEvent<NewScoreControllerError>().Publish(new ScoreControllerError(GetControllerNumber(AllianceType.Red, StationType.Station1), 1));
        }

        /// <summary>
        /// Occurs when the RED2 watchdog timer expires
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _red2TimeOut_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            _logger.Log("Red 2 Score Controller Timed out", Category.Warn, Priority.High);
            _eventAggregator.GetEvent<NewScoreControllerError>().Publish(new ScoreControllerError(GetControllerNumber(AllianceType.Red, StationType.Station2), 1));
        }

        /// <summary>
        /// Occurs when the RED3 watchdog timer expires
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _red3TimeOut_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            _logger.Log("Red 3 Score Controller Timed out", Category.Warn, Priority.High);
            _eventAggregator.GetEvent<NewScoreControllerError>().Publish(new ScoreControllerError(GetControllerNumber(AllianceType.Red, StationType.Station3), 1));
        }

        /// <summary>
        /// Occurs when the BLUE1 watchdog timer expires
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _blue1TimeOut_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            _logger.Log("Blue 1 Score Controller Timed out", Category.Warn, Priority.High);
            _eventAggregator.GetEvent<NewScoreControllerError>().Publish(new ScoreControllerError(GetControllerNumber(AllianceType.Blue, StationType.Station1), 1));
        }

        /// <summary>
        /// Occurs when the BLUE2 watchdog timer expires
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _blue2TimeOut_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            _logger.Log("Blue 2 Score Controller Timed out", Category.Warn, Priority.High);
            _eventAggregator.GetEvent<NewScoreControllerError>().Publish(new ScoreControllerError(GetControllerNumber(AllianceType.Blue, StationType.Station2), 1));
        }

        /// <summary>
        /// Occurs when the BLUE3 watchdog timer expires
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _blue3TimeOut_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            _logger.Log("Blue 3 Score Controller Timed out", Category.Warn, Priority.High);
            _eventAggregator.GetEvent<NewScoreControllerError>().Publish(new ScoreControllerError(GetControllerNumber(AllianceType.Blue, StationType.Station3), 1));
        }

        #endregion
    }
}
