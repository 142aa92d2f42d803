/*
 * Sends team numbers and a timer value to the team signs as ASCII text over UDP. The sign address
 * and port come from Settings. Each send opens its own socket and closes it afterwards, and any
 * send error is logged rather than thrown. Each message is one or more frames: the character with
 * code 2, a two-character field id, the decimal value, and the character with code 3. The
 * logger-taking constructor also starts a one-second timer that resends the current match's team
 * numbers once a match has been set.
 */
using System;
using System.Linq;
using System.Text;
using RALVIDOR.Contract;
using RALVIDOR.Infrastructure;
using System.Net;
using System.Net.Sockets;
using Microsoft.Practices.Composite.Logging;
using System.Timers;


namespace RALVIDOR.Match.Module.Services
{
    public class TeamSignService : ITeamSignService
    {
        private ILoggerFacade logger;
        private MatchInfo _match;
        public MatchInfo Match
        {
            get { return _match; }
            set { _match = value; }
        }
        /// <summary>
        /// This stays empty until a constructor reads it from Settings.
        /// </summary>
        private string _teamSignIP = "";
        /// <summary>
        /// Both constructors replace this default with the value from Settings.
        /// </summary>
        private int _teamSignPort = 10001;
        /// <summary>
        /// Only the logger-taking constructor subscribes and enables this timer; the parameterless
        /// constructor does neither.
        /// </summary>
        private System.Timers.Timer _teamRefreshTimer = new Timer(1 * 1000);

   

        public TeamSignService()
        {
            _teamSignIP = Settings.Default.TeamSignIP;
            _teamSignPort = Settings.Default.TeamSignPort;
        }

        public TeamSignService(ILoggerFacade logger)
        {
            this.logger = logger;
            _teamSignIP = Settings.Default.TeamSignIP;
            _teamSignPort = Settings.Default.TeamSignPort;
            _teamRefreshTimer.Elapsed +=new ElapsedEventHandler(_teamRefreshTimer_Elapsed);
            _teamRefreshTimer.Enabled = true;
            logger.Log(String.Format("Team Sign Service Constructor IP: {0} Port: {1}",_teamSignIP,_teamSignPort),Category.Info,Priority.High);
        }

        public void SendNewMatch(MatchInfo match)
        {
            // A null match is ignored, and the previously set match is kept, so the timer keeps
            // resending that earlier match.
            if (match == null)
            {
                return;
            }
            _match = match;
            WriteTeamNumberData();
        }

        public void RefreshTeamNumbers()
        {
            // Until a match has been set, refreshes from the timer send nothing.
            if (_match != null)
            {
                WriteTeamNumberData();
            }

        }
        /// <summary>
        /// Writes the given number of seconds to the timer display of the signs.
        /// </summary>
        /// <param name="seconds">Passed in time on the Timer counter to be displayed</param>
        public void Timer(int seconds)
        {
            WriteTimerData(seconds);
        }
        private void WriteTeamNumberData()
        {
            // A new UDP socket is opened on every send and closed afterwards.
            Socket sourceSocket = null;
            try
            {
                sourceSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                // IPAddress.Parse throws on an address string it cannot parse. The catch below
                // logs that, so callers are never told the send failed.
                IPAddress serverAddr = IPAddress.Parse(_teamSignIP);
                // The three blue frames are sent before the three red ones, all in a single
                // datagram.
                string buffer = ConvertMatchEntityToString(AllianceType.Blue) + ConvertMatchEntityToString(AllianceType.Red);
                byte[] sendBuffer = System.Text.Encoding.ASCII.GetBytes(buffer);
                IPEndPoint endPoint = new IPEndPoint(serverAddr, _teamSignPort);
                sourceSocket.SendTo(sendBuffer, endPoint);

            }
            catch(Exception ex)
            {
                logger.Log("Unable to write Team Number data to the Signs", ex);
            }
            finally
            {
                if (sourceSocket != null)
                {
                    sourceSocket.Close();
                }
            }

        }
        private void WriteTimerData(int seconds)
        {
            Socket sourceSocket = null;
            try
            {
                sourceSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                IPAddress serverAddr = IPAddress.Parse(_teamSignIP);
                // The seconds value is written in decimal with no padding. For example, 45 gives
                // code 2, "0945", code 3, and 5 gives code 2, "095", code 3.
                byte[] sendBuffer = System.Text.Encoding.ASCII.GetBytes(Chr(2) + "09" + seconds + Chr(3));
                IPEndPoint endPoint = new IPEndPoint(serverAddr, _teamSignPort);
                sourceSocket.SendTo(sendBuffer, endPoint);

            }
            catch (Exception ex)
            {
                logger.Log("Unable to write Timer data to the Signs", ex);
            }
            finally
            {
                if (sourceSocket != null)
                {
                    sourceSocket.Close();
                }
            }

        }

        private void _teamRefreshTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.RefreshTeamNumbers();
        }

        /// <summary>
        /// This method takes comes from a Match and figures out
        /// which teams are on which alliance
        /// </summary>
        /// <param name="alliance"></param>
        /// <returns></returns>
        public string ConvertMatchEntityToString(AllianceType alliance)
        {
            // For an alliance other than Red or Blue, the ids stay empty and the team numbers stay
            // 0. The result is three frames that each contain only "0".
            string Result = "";
            int Team1 = 0;
            int Team2 = 0;
            int Team3 = 0;
            string Team1TeamID = "";
            string Team2TeamID = "";
            string Team3TeamID = "";

            switch (alliance)
            {
                case AllianceType.Red:
                    // This reads _match directly, so calling it before a match has been set
                    // throws. The service's own send path checks for a null match first.
                    Team1 = _match.RedAllianceStation1.TeamId;
                    Team2 = _match.RedAllianceStation2.TeamId;
                    Team3 = _match.RedAllianceStation3.TeamId;
                    Team1TeamID = "04";
                    Team2TeamID = "05";
                    Team3TeamID = "06";
                    break;
                case AllianceType.Blue:
                    Team1 = _match.BlueAllianceStation1.TeamId;
                    Team2 = _match.BlueAllianceStation2.TeamId;
                    Team3 = _match.BlueAllianceStation3.TeamId;
                    Team1TeamID = "01";
                    Team2TeamID = "02";
                    Team3TeamID = "03";
                    break;

            }
            // Team numbers are written without padding, so frame length depends on the number of
            // digits. For example, red Station1 team 254 gives code 2, "04254", code 3.
            Result = Chr(2) + Team1TeamID + Team1 + Chr(3);
            Result += Chr(2) + Team2TeamID + Team2 + Chr(3);
            Result += Chr(2) + Team3TeamID + Team3 + Chr(3);
            return Result;
        }

        private char Chr(int i)
        {
            return Convert.ToChar(i);
        }

    }



}
