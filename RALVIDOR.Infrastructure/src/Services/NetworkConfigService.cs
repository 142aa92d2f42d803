/*
 * Configures the field network for a match over telnet, by sending command scripts to a router and
 * a wireless access point; it can also switch the router's external interface between DHCP and
 * static addressing. Initialize copies the addresses, ports and credentials from Settings and must
 * run before any other call, since every session reads those fields. SetMatch gives each of six
 * stations two things, both tied to a VLAN chosen by alliance, station and the SCCEType setting: a
 * router subinterface address derived from the team id, and an access point SSID named after the
 * team id. Each session logs in, sends its script line by line with carriage returns stripped,
 * logs what was sent and received, then closes. The router and the access point use separate
 * connection fields, so the router work can run on a background worker while the access point is
 * configured on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using RALVIDOR.Contract;
using Microsoft.Practices.Composite.Logging;

namespace RALVIDOR.Infrastructure.Services
{
    public class NetworkConfigService : INetworkConfigService
    {
        /// <summary>
        /// Router address, port and credentials; they are set only by Initialize.
        /// </summary>
        string _ip;
        int _port;
        string _password;
        string _userName;
        /// <summary>
        /// Access point address, port and credentials; they are also set only by Initialize.
        /// </summary>
        string _apIp;
        int _apPort;
        string _apPassword;
        string _apUserName;

        /// <summary>
        /// Current VLAN for each station. Fields 1 to 3 serve Blue stations 1 to 3 and fields 4 to
        /// 6 serve Red stations 1 to 3, as read by GetVlanNumber. The starting values equal
        /// SetVlan's default case, and SetVlan overwrites them before each router or access point
        /// script is built.
        /// </summary>
        int _vlan1 = 10;
        int _vlan2 = 20;
        int _vlan3 = 30;
        int _vlan4 = 40;
        int _vlan5 = 50;
        int _vlan6 = 60;

        /// <summary>
        /// Receives every sent and received telnet line at Debug level, and errors at Exception
        /// level.
        /// </summary>
        ILoggerFacade _logger;

        /// <summary>
        /// Router session, replaced by a new connection on each router call. The access point has
        /// its own field so that both sessions can be open at the same time.
        /// </summary>
        TelnetConnection _telnetConnection;
        TelnetConnection _apTelnetConnection;

        int _count = 2;

        /// <summary>
        /// Removes the address from subinterface {0} of GigabitEthernet0/0; SetRouterConfig sends
        /// it for VLANs 10 to 90 before assigning new addresses.
        /// </summary>
        string _routerClearScript = 
            "interface GigabitEthernet0/0.{0}\r\n" +
            "no ip address\r\n";

        string _routerScript =
            "interface GigabitEthernet0/0.{0}\r\n" +
            "ip address {1} 255.255.255.0\r\n";

        /// <summary>
        /// Creates SSID {0} (the team id) on Dot11Radio1, binds it to VLAN {1} and sets open
        /// authentication. BuildAPScript follows it with _apScript2 only when keys are used, and
        /// always with _apScript3.
        /// </summary>
        string _apScript1 =
            "interface Dot11Radio1\r\n" +
            "dot11 ssid {0}\r\n" +
            "vlan {1}\r\n" +
            "authentication open \r\n";

        /// <summary>
        /// Adds WPA key management with the pre-shared ascii key {0}; SetAccessPointConfig masks
        /// these lines and their replies in the log.
        /// </summary>
        string _apScript2 =
            "authentication key-management wpa\r\n" +
            "wpa-psk ascii {0}\r\n";

        /// <summary>
        /// Leaves the SSID sub-mode and attaches SSID {0} to the Dot11Radio1 interface.
        /// </summary>
        string _apScript3 =
            "exit\r\n" +
            "interface Dot11Radio1\r\n" +
            "ssid {0}\r\n";

        /// <summary>
        /// Deletes an existing SSID {0} from Dot11Radio1, so that SSIDs from the previous match do
        /// not remain.
        /// </summary>
        string _apClearScript =
            "interface Dot11Radio1\r\n" +
            "no dot11 ssid {0}\r\n";

        /// <summary>
        /// Switches gig0/1 to a DHCP address and drops the name servers and the static default
        /// route. It then routes default traffic through the DHCP gateway and saves with write mem.
        /// </summary>
        string _routerDHCP = "config t\r\n" +
                             "int gig0/1\r\n" +
                             "no ip address\r\n" +
                             "ip address dhcp\r\n" +
                             "exit\r\n" +
                             "no ip name-server\r\n" +
                             "no ip route 0.0.0.0 0.0.0.0\r\n" +
                             "ip route 0.0.0.0 0.0.0.0 GigabitEthernet0/1 dhcp\r\n" +
                             "end\r\n" +
                             "write mem\r\n";

        /// <summary>
        /// Static form: {0} is the address, {1} the subnet mask, {2} and {3} the name servers and
        /// {4} the default gateway. It removes the DHCP address and the DHCP default route, then
        /// saves.
        /// </summary>
        string _routerNoDHCP = "config t\r\n" +
                             "int gig0/1\r\n" +
                             "no ip address dhcp\r\n" +
                             "ip address {0} {1}\r\n" +
                             "exit\r\n" +
                             "ip name-server {2}\r\n" +
                             "ip name-server {3}\r\n" +
                             "no ip route 0.0.0.0 0.0.0.0 GigabitEthernet0/1 dhcp\r\n" +
                             "ip route 0.0.0.0 0.0.0.0 {4}\r\n" +
                             "end\r\n" +
                             "write mem\r\n";

        public NetworkConfigService()
        {
        }

        /// <summary>
        /// Constructor used when a logger is supplied; Initialize must still be called to load the
        /// connection settings.
        /// </summary>
        public NetworkConfigService(ILoggerFacade logger)
        {
            this._logger = logger;
        }

        /// <summary>
        /// Reads the router and access point login, password, IP and port from Settings. The values
        /// are kept until Initialize runs again, so changed settings take effect only after another
        /// call.
        /// </summary>
        public void Initialize()
        {
            this._userName = Settings.Default.RouterLogin;
            this._password = Settings.Default.RouterPassword;
            this._ip = Settings.Default.RouterIP;
            this._port = Settings.Default.RouterPort;

            this._apUserName = Settings.Default.AccessPointLogin;
            this._apPassword = Settings.Default.AccessPointPassword;
            this._apIp = Settings.Default.AccessPointIP;
            this._apPort = Settings.Default.AccessPointPort;
        }

        /// <summary>
        /// Applies a match's six teams to both devices. With NetworkConfigurationUsesThreads, the
        /// router script runs on a BackgroundWorker while the access point is configured on this
        /// thread. The call then returns once the access point is done, possibly before the router
        /// is. Otherwise the router is configured first and the access point second, both before
        /// the call returns.
        /// </summary>
        public void SetMatch(int redTeam1Id, string redTeam1WpaKey, int redTeam2Id, string redTeam2WpaKey, 
                             int redTeam3Id, string redTeam3WpaKey,
                             int blueTeam1Id, string blueTeam1WpaKey, int blueTeam2Id, string blueTeam2WpaKey, 
                             int blueTeam3Id, string blueTeam3WpaKey)
        {
            if (Settings.Default.NetworkConfigurationUsesThreads)
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(routerWorker_DoWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(routerWorker_RunWorkerCompleted);

                this._count = 2;

                // Packs all twelve arguments for the worker, which reads only the six team ids
                // from it.
                TeamData data = new TeamData()
                {
                    BlueTeam1Id = blueTeam1Id,
                    BlueTeam2Id = blueTeam2Id,
                    BlueTeam3Id = blueTeam3Id,
                    RedTeam1Id = redTeam1Id,
                    RedTeam2Id = redTeam2Id,
                    RedTeam3Id = redTeam3Id,
                    BlueTeam1WpaKey = blueTeam1WpaKey,
                    BlueTeam2WpaKey = blueTeam2WpaKey,
                    BlueTeam3WpaKey = blueTeam3WpaKey,
                    RedTeam1WpaKey = redTeam1WpaKey,
                    RedTeam2WpaKey = redTeam2WpaKey,
                    RedTeam3WpaKey = redTeam3WpaKey
                };
                worker.RunWorkerAsync(data);

                // Runs on the calling thread while the worker may still be talking to the router
                // over its own connection.
                this.SetAccessPointConfig(redTeam1Id, redTeam1WpaKey, redTeam2Id, redTeam2WpaKey, redTeam3Id, redTeam3WpaKey,
                                          blueTeam1Id, blueTeam1WpaKey, blueTeam2Id, blueTeam2WpaKey, blueTeam3Id, blueTeam3WpaKey);
            }
            else
            {
                this.SetRouterConfig(redTeam1Id, redTeam2Id, redTeam3Id, blueTeam1Id, blueTeam2Id, blueTeam3Id);
                this.SetAccessPointConfig(redTeam1Id, redTeam1WpaKey, redTeam2Id, redTeam2WpaKey, redTeam3Id, redTeam3WpaKey,
                                          blueTeam1Id, blueTeam1WpaKey, blueTeam2Id, blueTeam2WpaKey, blueTeam3Id, blueTeam3WpaKey);
            }
        }

        /// <summary>
        /// Logs in, then sends each line of _routerDHCP and reads one response after each.
        /// Splitting on '\n' after the final \r\n leaves an empty last element, so one blank line
        /// is sent after write mem.
        /// </summary>
        public void SetExternalAccessAsDHCP()
        {
            this._telnetConnection = new TelnetConnection(this._ip, this._port);

            this._logger.Log("router send: attempting to log in", Category.Debug, Priority.High);
            string response = this._telnetConnection.Login(this._userName, this._password, 1000);
            this._logger.Log("router rec: " + response, Category.Debug, Priority.High);

            string[] lines = this._routerDHCP.ToString().Split('\n');

            foreach (string line in lines)
            {
                string newLine = line.Replace("\r", "");
                this._logger.Log("router send: " + newLine, Category.Debug, Priority.High);
                this._telnetConnection.WriteLine(newLine);
                response = this._telnetConnection.Read();
                this._logger.Log("router rec: " + response, Category.Debug, Priority.High);
            }

            this._telnetConnection.Close();
        }

        public void SetExternalAccessNoDHCP(string ip, string submask, string firstNameServer, string secondNameServer, string gateway)
        {
            this._telnetConnection = new TelnetConnection(this._ip, this._port);

            this._logger.Log("router send: attempting to log in", Category.Debug, Priority.High);
            string response = this._telnetConnection.Login(this._userName, this._password, 1000);
            this._logger.Log("router rec: " + response, Category.Debug, Priority.High);

            string script = String.Format(this._routerNoDHCP, ip, submask, firstNameServer, secondNameServer, gateway);
            string[] lines = script.ToString().Split('\n');

            foreach (string line in lines)
            {
                string newLine = line.Replace("\r", "");
                this._logger.Log("router send: " + newLine, Category.Debug, Priority.High);
                this._telnetConnection.WriteLine(newLine);

                // After the DHCP address is removed, the code waits 6000 ms before reading, so the
                // read takes in output the router produces while it applies that change.
                if (newLine.Contains("no ip address dhcp"))
                {
                    Thread.Sleep(6000);
                }

                response = this._telnetConnection.Read();
                this._logger.Log("router rec: " + response, Category.Debug, Priority.High);
                
            }

            this._telnetConnection.Close();
        }

        /// <summary>
        /// Reports whether a router session can be opened and logged into. The result is the
        /// connection's IsConnected value after login, or false if any step throws.
        /// </summary>
        public bool TestNetworkSecurity()
        {
            //open port connection ensure that the necessary hardware is available
            bool exists = false;
            try
            {
                this._telnetConnection = new TelnetConnection(this._ip, this._port);

                this._logger.Log("router send: attempting to log in", Category.Debug, Priority.High);
                string response = this._telnetConnection.Login(this._userName, this._password, 1000);
                this._logger.Log("router rec: " + response, Category.Debug, Priority.High);
                exists = this._telnetConnection.IsConnected;
            }
            catch (Exception)
            {
                this._logger.Log("The telnet connection failed so we must not have hardware that supports network security", Category.Info, Priority.High);
            }

            return exists;
        }

        /// <summary>
        /// Runs when the worker finishes. If SetRouterConfig threw on the worker, its
        /// ApplicationException arrives as e.Error and is rethrown here, so in threaded mode router
        /// failures surface from this handler rather than from SetMatch.
        /// </summary>
        private void routerWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                throw e.Error;
            }
        }

        private void routerWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The argument is the TeamData built in SetMatch; only its six team ids are passed on.
            TeamData data = e.Argument as TeamData;
            this.SetRouterConfig(data.RedTeam1Id, data.RedTeam2Id, data.RedTeam3Id,
                                 data.BlueTeam1Id, data.BlueTeam2Id, data.BlueTeam3Id);

            e.Result = true;
        }

        /// <summary>
        /// Opens a router session and clears every subinterface from 10 to 90. It then gives each
        /// station's subinterface the address CalculateIp returns for its team, sending enable,
        /// config t, the script, end, disable and exit in that order. Any failure is logged and
        /// rethrown as ApplicationException, with a separate message for socket errors.
        /// </summary>
        private void SetRouterConfig(int redTeam1Id, int redTeam2Id, int redTeam3Id,
            int blueTeam1Id, int blueTeam2Id, int blueTeam3Id)
        {
            try
            {
                this._telnetConnection = new TelnetConnection(this._ip, this._port);

                this._logger.Log("router send: attempting to log in", Category.Debug, Priority.High);
                string response = this._telnetConnection.Login(this._userName, this._password, 1000);
                this._logger.Log("router rec: " + response, Category.Debug, Priority.High);

                // SetVlan must run before GetVlanNumber so that the subinterfaces follow the
                // current SCCEType.
                this.SetVlan();

                StringBuilder config = new StringBuilder();
                int vlan = this.GetVlanNumber(AllianceType.Red, StationType.Station1);

                // Clearing all nine subinterfaces covers every VLAN any SCCEType can assign, so
                // addresses left by a match under another layout are removed.
                config.Append(String.Format(this._routerClearScript, 10));
                config.Append(String.Format(this._routerClearScript, 20));
                config.Append(String.Format(this._routerClearScript, 30));
                config.Append(String.Format(this._routerClearScript, 40));
                config.Append(String.Format(this._routerClearScript, 50));
                config.Append(String.Format(this._routerClearScript, 60));
                config.Append(String.Format(this._routerClearScript, 70));
                config.Append(String.Format(this._routerClearScript, 80));
                config.Append(String.Format(this._routerClearScript, 90));

                vlan = this.GetVlanNumber(AllianceType.Red, StationType.Station1);
                // Example with the default SCCEType: Red station 1 maps to VLAN 40, so its lines
                // are 'interface GigabitEthernet0/0.40' followed by 'ip address' with
                // CalculateIp(redTeam1Id).
                config.Append(String.Format(this._routerScript, vlan, this.CalculateIp(redTeam1Id)));

                vlan = this.GetVlanNumber(AllianceType.Red, StationType.Station2);
                config.Append(String.Format(this._routerScript, vlan, this.CalculateIp(redTeam2Id)));

                vlan = this.GetVlanNumber(AllianceType.Red, StationType.Station3);
                config.Append(String.Format(this._routerScript, vlan, this.CalculateIp(redTeam3Id)));

                vlan = this.GetVlanNumber(AllianceType.Blue, StationType.Station1);
                config.Append(String.Format(this._routerScript, vlan, this.CalculateIp(blueTeam1Id)));

                vlan = this.GetVlanNumber(AllianceType.Blue, StationType.Station2);
                config.Append(String.Format(this._routerScript, vlan, this.CalculateIp(blueTeam2Id)));

                vlan = this.GetVlanNumber(AllianceType.Blue, StationType.Station3);
                config.Append(String.Format(this._routerScript, vlan, this.CalculateIp(blueTeam3Id)));

                // enable and config t enter privileged and configuration mode before the
                // subinterface lines; end, disable and exit afterwards leave those modes and the
                // session.
                this._logger.Log("router send: enable", Category.Debug, Priority.High);
                this._telnetConnection.WriteLine("enable");
                response = this._telnetConnection.Read();
                this._logger.Log("router rec: " + response, Category.Debug, Priority.High);

                this._logger.Log("router send: config t", Category.Debug, Priority.High);
                this._telnetConnection.WriteLine("config t");
                response = this._telnetConnection.Read();
                this._logger.Log("router rec: " + response, Category.Debug, Priority.High);

                string[] lines = config.ToString().Split('\n');

                // Each script line is sent with its carriage return stripped, and no response is
                // read between these lines.
                foreach (string line in lines)
                {
                    string newLine = line.Replace("\r", "");
                    this._logger.Log("router send: " + newLine, Category.Debug, Priority.High);
                    this._telnetConnection.WriteLine(newLine);
                    this._logger.Log("router rec: " + newLine, Category.Debug, Priority.High);
                }

                this._logger.Log("router send: end", Category.Debug, Priority.High);
                this._telnetConnection.WriteLine("end");
                response = this._telnetConnection.Read();
                this._logger.Log("router rec: " + response, Category.Debug, Priority.High);

                this._logger.Log("router send: disable", Category.Debug, Priority.High);
                this._telnetConnection.Write("disable");
                response = this._telnetConnection.Read();
                this._logger.Log("router rec: " + response, Category.Debug, Priority.High);

                this._logger.Log("router send: exit", Category.Debug, Priority.High);
                this._telnetConnection.WriteLine("exit");
                response = this._telnetConnection.Read();
                this._logger.Log("router rec: " + response, Category.Debug, Priority.High);

                this._telnetConnection.Close();
            }
            catch (SocketException exp)
            {
                this._logger.Log(
                    String.Format("Socket Error sending data to the router: {0}", exp.Message),
                    Category.Exception,
                    Priority.High);

                throw new ApplicationException("Communications Error trying to set the VLANs for the router", exp);
            }
            catch (Exception exp)
            {
                this._logger.Log(
                    String.Format("Unknown Error sending data to the router: {0}", exp.Message),
                    Category.Exception,
                    Priority.High);

                throw new ApplicationException("Unknown Error trying to set the VLANs for the router", exp);
            }
        }

        /// <summary>
        /// Opens an access point session, lists the radio's current SSIDs, removes them, and
        /// creates one SSID per station from BuildAPScript. Errors are logged and rethrown as
        /// ApplicationException, as on the router path.
        /// </summary>
        private void SetAccessPointConfig(int redTeam1Id, string redTeam1WpaKey, int redTeam2Id, string redTeam2WpaKey,
            int redTeam3Id, string redTeam3WpaKey,
            int blueTeam1Id, string blueTeam1WpaKey, int blueTeam2Id, string blueTeam2WpaKey, 
            int blueTeam3Id, string blueTeam3WpaKey)
        {
            try
            {
                this._apTelnetConnection = new TelnetConnection(this._apIp, this._apPort);

                this._logger.Log("ap send: attempting to log in", Category.Debug, Priority.High);
                string response = this._apTelnetConnection.Login(this._apUserName, this._apPassword, 1000);
                this._logger.Log("ap rec: " + response, Category.Debug, Priority.High);

                this._logger.Log("ap send: show dot11 bssid", Category.Debug, Priority.High);
                this._apTelnetConnection.WriteLine("show dot11 bssid");
                response = this._apTelnetConnection.Read();
                this._logger.Log("ap rec: " + response, Category.Debug, Priority.High);
                // Collects existing SSIDs from the 'show dot11 bssid' output. On each line
                // mentioning Dot11Radio1, the ninth space-separated token is kept if it parses as
                // an integer. Splitting on single spaces turns runs of spaces into empty tokens,
                // so the index depends on the exact column layout of the output. Non-numeric SSIDs
                // are never collected, which matches the team-id SSIDs this class creates.
                string[] lines = response.Split('\n');

                List<string> ssids = new List<string>();
                foreach (string line in lines)
                {
                    if (line.Contains("Dot11Radio1"))
                    {
                        string[] parts = line.Split(' ');
                        if (parts.Length > 8)
                        {
                            string part = parts[8].Replace("\r", "");
                            int ssid;
                            if (Int32.TryParse(part, out ssid))
                            {
                                ssids.Add(part);
                            }
                        }
                    }
                }

                // Refreshes the VLAN fields from SCCEType before BuildAPScript reads them. In
                // threaded mode the router worker also calls SetVlan, writing the same values from
                // the same setting.
                this.SetVlan();

                StringBuilder config = this.BuildAPScript(redTeam1Id, redTeam1WpaKey, redTeam2Id, redTeam2WpaKey,
                                                          redTeam3Id, redTeam3WpaKey,
                                                          blueTeam1Id, blueTeam1WpaKey, blueTeam2Id, blueTeam2WpaKey,
                                                          blueTeam3Id, blueTeam3WpaKey,
                                                          ssids);

                this._logger.Log("ap send: config t", Category.Debug, Priority.High);
                this._apTelnetConnection.WriteLine("config t");
                response = this._apTelnetConnection.Read();
                this._logger.Log("ap rec: " + response, Category.Debug, Priority.High);


                string[] lines2 = config.ToString().Split('\n');

                foreach (string line in lines2)
                {
                    string newLine = line.Replace("\r", "");
                    // Lines carrying the pre-shared key, and the device's reply to them, are
                    // replaced by asterisks in the log so that the key is not recorded.
                    bool hideKey = newLine.Contains("wpa-psk");
                    this._logger.Log("ap send: " + (hideKey ? "wpa-psk ascii ********" : newLine), Category.Debug, Priority.High);
                    this._apTelnetConnection.WriteLine(newLine);
                    response = this._apTelnetConnection.Read();
                    this._logger.Log("ap rec: " + (hideKey ? "********" : response), Category.Debug, Priority.High);
                }

                this._logger.Log("ap send: end", Category.Debug, Priority.High);
                // No read follows 'end', so the logged reply is the one from the last script line.
                this._apTelnetConnection.WriteLine("end");
                this._logger.Log("ap rec: " + response, Category.Debug, Priority.High);

                this._apTelnetConnection.Close();
            }
            catch (SocketException exp)
            {
                this._logger.Log(
                    String.Format("Socket Error sending data to the access point: {0}", exp.Message),
                    Category.Exception,
                    Priority.High);

                throw new ApplicationException("Communications Error trying to set the VLANs for the access point", exp);
            }
            catch (Exception exp)
            {
                this._logger.Log(
                    String.Format("Unknown Error sending data to the access point: {0}", exp.Message),
                    Category.Exception,
                    Priority.High);

                throw new ApplicationException("Unknown Error trying to set the VLANs for the access point", exp);
            }
        }

        /// <summary>
        /// Builds the access point script as text without connecting. It adds one clear block per
        /// current SSID, then a create block for each station in the order Red 1 to 3, Blue 1 to 3,
        /// with the key block only when UseWPAKeys is set. Example with the default SCCEType and
        /// team 254 at Red 1: 'dot11 ssid 254', 'vlan 40', 'authentication open', then 'exit',
        /// 'interface Dot11Radio1', 'ssid 254'. VLANs come from the current fields, so SetVlan has
        /// to run first for them to match SCCEType.
        /// </summary>
        public StringBuilder BuildAPScript(int redTeam1Id, string redTeam1WpaKey, int redTeam2Id, string redTeam2WpaKey,
            int redTeam3Id, string redTeam3WpaKey,
            int blueTeam1Id, string blueTeam1WpaKey, int blueTeam2Id, string blueTeam2WpaKey,
            int blueTeam3Id, string blueTeam3WpaKey, List<string> currenctSSIDs)
        {
            StringBuilder config = new StringBuilder();

            foreach (string ssid in currenctSSIDs)
            {
                // Clearing first means that an SSID appearing again in this match is recreated
                // from scratch.
                config.Append(String.Format(this._apClearScript, ssid));
            }

            int vlan = this.GetVlanNumber(AllianceType.Red, StationType.Station1);
            config.Append(String.Format(this._apScript1, redTeam1Id, vlan));
            
            if (Settings.Default.UseWPAKeys)
            {
                config.Append(String.Format(this._apScript2, redTeam1WpaKey));
            }
            
            config.Append(String.Format(this._apScript3, redTeam1Id));

            vlan = this.GetVlanNumber(AllianceType.Red, StationType.Station2);
            config.Append(String.Format(this._apScript1, redTeam2Id, vlan));
            
            if (Settings.Default.UseWPAKeys)
            {
                config.Append(String.Format(this._apScript2, redTeam2WpaKey));
            }
            
            config.Append(String.Format(this._apScript3, redTeam2Id));

            vlan = this.GetVlanNumber(AllianceType.Red, StationType.Station3);
            config.Append(String.Format(this._apScript1, redTeam3Id, vlan));
            
            if (Settings.Default.UseWPAKeys)
            {
                config.Append(String.Format(this._apScript2, redTeam3WpaKey));
            }
            
            config.Append(String.Format(this._apScript3, redTeam3Id));

            vlan = this.GetVlanNumber(AllianceType.Blue, StationType.Station1);
            config.Append(String.Format(this._apScript1, blueTeam1Id, vlan));
            
            if (Settings.Default.UseWPAKeys)
            {
                config.Append(String.Format(this._apScript2, blueTeam1WpaKey));
            }
            
            config.Append(String.Format(this._apScript3, blueTeam1Id));

            vlan = this.GetVlanNumber(AllianceType.Blue, StationType.Station2);
            config.Append(String.Format(this._apScript1, blueTeam2Id, vlan));
            
            if (Settings.Default.UseWPAKeys)
            {
                config.Append(String.Format(this._apScript2, blueTeam2WpaKey));
            }
            
            config.Append(String.Format(this._apScript3, blueTeam2Id));

            vlan = this.GetVlanNumber(AllianceType.Blue, StationType.Station3);
            config.Append(String.Format(this._apScript1, blueTeam3Id, vlan));
            
            if (Settings.Default.UseWPAKeys)
            {
                config.Append(String.Format(this._apScript2, blueTeam3WpaKey));
            }
            
            config.Append(String.Format(this._apScript3, blueTeam3Id));

            return config;
        }

        /// <summary>
        /// Blue stations 1 to 3 map to _vlan1 to _vlan3; any other alliance, Red included, maps to
        /// _vlan4 to _vlan6. A station outside 1 to 3 leaves 10. Example: SCCEType 1 gives Blue
        /// 10/20/30 and Red 70/80/90.
        /// </summary>
        private int GetVlanNumber(AllianceType alliance, StationType station)
        {
            int vlan = 10;
            switch (alliance)
            {
                case AllianceType.Blue :
                    switch (station)
                    {
                        case StationType.Station1 :
                            vlan = this._vlan1;
                            break;
                        case StationType.Station2 :
                            vlan = this._vlan2;
                            break;
                        case StationType.Station3 :
                            vlan = this._vlan3;
                            break;
                    }
                    break;
                default :
                    switch (station)
                    {
                        case StationType.Station1 :
                            vlan = this._vlan4;
                            break;
                        case StationType.Station2 :
                            vlan = this._vlan5;
                            break;
                        case StationType.Station3 :
                            vlan = this._vlan6;
                            break;
                    }
                    break;
            }

            return vlan;
        }

        /// <summary>
        /// The router subinterface address for a team comes entirely from IPHelper.FormatIntoIP,
        /// called with 10, the team id and 4.
        /// </summary>
        public string CalculateIp(int teamId)
        {
            string ipAddress = "";
            ipAddress = IPHelper.FormatIntoIP(10, teamId, 4);

            return ipAddress;
        }

        /// <summary>
        /// Sets the six VLAN fields from SCCEType. Type 1 moves Red to 70/80/90 and type 2 moves
        /// Blue to 70/80/90; any other value gives Blue 10/20/30 and Red 40/50/60.
        /// </summary>
        private void SetVlan()
        {
            switch (Settings.Default.SCCEType)
            {
                case 1 :
                    this._vlan1 = 10;
                    this._vlan2 = 20;
                    this._vlan3 = 30;
                    this._vlan4 = 70;
                    this._vlan5 = 80;
                    this._vlan6 = 90;
                    break;
                case 2 :
                    this._vlan1 = 70;
                    this._vlan2 = 80;
                    this._vlan3 = 90;
                    this._vlan4 = 40;
                    this._vlan5 = 50;
                    this._vlan6 = 60;
                    break;
                default :
                    this._vlan1 = 10;
                    this._vlan2 = 20;
                    this._vlan3 = 30;
                    this._vlan4 = 40;
                    this._vlan5 = 50;
                    this._vlan6 = 60;
                    break;
            }
        }
    }

    /// <summary>
    /// Carries SetMatch's twelve arguments to the BackgroundWorker as one object.
    /// </summary>
    internal class TeamData
    {
        public int RedTeam1Id { get; set; }
        public string RedTeam1WpaKey { get; set; }
        public int RedTeam2Id { get; set; }
        public string RedTeam2WpaKey { get; set; }
        public int RedTeam3Id { get; set; }
        public string RedTeam3WpaKey { get; set; }
        public int BlueTeam1Id { get; set; }
        public string BlueTeam1WpaKey { get; set; }
        public int BlueTeam2Id { get; set; }
        public string BlueTeam2WpaKey { get; set; }
        public int BlueTeam3Id { get; set; }
        public string BlueTeam3WpaKey { get; set; }
    }
}
