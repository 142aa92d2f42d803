using Autofac;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using RALVIDOR.WindowsServices.Base.DriverStation.Tags;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace RALVIDOR.WindowsServices.Base.DriverStation
{
    /// <summary>
    /// Per-station state for one alliance station slot. Equality and hashing use only Alliance and
    /// Station, so a context stands for the slot rather than the team currently assigned to it.
    /// </summary>
    internal class DriverStationContext : IMatchStationLogData, IEquatable<DriverStationContext>
    {
        /// <summary>
        /// These static lists are shared by every context and are filled once per process by the
        /// static constructor.
        /// </summary>
        public static List<TCPTagChallengeQuestion> ChallengeQuestions = new List<TCPTagChallengeQuestion> { };

        /// <summary>
        /// The key column is the name of the robot and the value column is the correct response
        /// </summary>
        public static List<Dictionary<string, int>> ChallengeResponses = new List<Dictionary<string, int>>();
        private ILifetimeScope lifetimeScope;
        private ILogger logger;
        private DSStationStatus stationStatus;

        public static int InititalDSReceiveWatchdogCount { get; set; }
        public static int MissedDSReceivePacketAlertCount { get; set; }

        public static IInfrastructureHubClient InfrastructureHubClient { get; set; }

        public static IGameSpecificHubClient GameSpecificHubClient { get; set; }

        public static Common.Contract.Interfaces.IFieldMonitorHubClient FieldMonitorHubClient { get; set; }

        /// <summary>
        /// Trackes whether the match is in autonomous or teleop for state tracking
        /// </summary>
        public static bool MatchSegmentIsAuto { get; set; }

        /// <summary>
        /// Tracks whether the Match state for state tracking
        /// </summary>
        public static bool MatchSegmentEnabled { get; set; }

        /// <summary>
        /// Contains the event code that was passed to the service on startup
        /// </summary>
        public static string EventCode { get; set; }

        public static Guid RALVIDOREventId { get; set; }

        /// <summary>
        /// Instance of the DSSend class to send the contorl request
        /// </summary>
        public static DSSend DSSend { get; set; }

        /// <summary>
        /// This random value will be initialized when the Driverstation Context is created
        /// It will be used to echo in the challenge question/response process.
        /// When the randome value sent is not the same as what is returned in the VerifyMyCode message,
        /// the RALVIDOR will request the driver station to shutdown.
        /// </summary>
        public static ushort RandomValue { get; set; }

        /// <summary>
        /// Contructor will populate the challenge question and response dictionaries
        /// </summary>
        static DriverStationContext()
        {
            Dictionary<string, int> response = new Dictionary<string, int> {
                { "Johnny Five", 0 }, //“Short Circuit”
                {"Data", 1 }, //“Star Trek: the Next Generation”
                {"ED-209", 2 }, //“RoboCop”
                {"Bishop", 3 }, //"Aliens"
                {"NXT", 4 }, //“Lego®Mindstorm®”
                {"Optimus Prime", 5 }, //“Transformers”
                {"Roomba", 6 }, //“Roomba”
                {"Rosie", 7 }, //The Jetsons
                {"The Terminator", 8 }, //“The Terminator”
                {"HAL 9000", 9 }, //“2001: A Space Odyssey”
                {"Sojourner", 10 },//NASA’s Pathfinder Mission
                {"R2-D2", 11 },
                {"C-3PO", 12 },
                {"Wall-E", 13 },
                {"Curiosity", 14 }, //NASA’s Mars Science Lab.
                {"Opportunity", 15 }, //NASA’s Mars Exploration Rover
                {"Spirit", 16 }, //NASA’s Mars Exploration Rover
                {"Cylons", 17 }, //“Battlestar” Galactica
                {"Stinky", 18 }, //“Watchmen”
                {"Iron Giant", 19 }, //“The Iron Giant”
                {"RCX", 20 }, //“Lego®Mindstorm”®.
                {"EV3", 21 }, //“Lego®Mindstorm”®.
                {"ASIMO", 22 }
        };
            // Only one response dictionary is added, so ChallengeResponses always holds exactly
            // one entry after type initialization.
            ChallengeResponses.Add(response);

            Random rnd = new Random();
            // Random.Next excludes its upper bound, so the value falls in 1000 to 2000 inclusive,
            // which always fits in a ushort.
            RandomValue = (ushort)rnd.Next(1000, 2001); //1000 - 2000 return exclusive of 2001 so we must add 1

            TCPTagChallengeQuestion tag = (TCPTagChallengeQuestion)TCPTagBase.CreateTCPTagObject(Common.Base.Enums.TCPDSTags.ChallengeQuestion);
            tag.Question = "Coolest robot EVER!!??";
            // The question tag carries the same value as RandomValue so the echoed value can be
            // compared against it.
            tag.RandomValue = RandomValue;

            ChallengeQuestions.Add(tag);
        }

        public DriverStationContext(ILifetimeScope lifetimeScopeParam, ILogger<DriverStationContext> loggerParam)
        {
            this.logger = loggerParam;
            this.lifetimeScope = lifetimeScopeParam;
        }

        public AllianceType Alliance { get; set; }

        public StationType Station { get; set; }

        public int TeamNumber { get; set; }

        public bool IsTestRobot { get; set; }

        public bool Connection { get; set; }

        public bool CanBeEnabled { get; set; }

        public bool IsEStopPressed { get; set; }

        public bool IsBypassed { get; set; }

        public WPAKeyStatusType WPAKeyStatus { get; set; }

        public int MissedPacketCount { get; set; }

        public int WatchDogCount { get; set; }

        public IPAddress IP { get; set; }

        public TcpClient Client { get; set; }

        public int? TcpTaskId { get; set; }

        public FieldNetworkStatusInfo FieldNetworkStatus { get; set; }

        public Queue<RALVIDOR.Common.Contract.RALVIDORLog> RALVIDORLogRecords = new Queue<Common.Contract.RALVIDORLog> { };

        public Queue<RALVIDOR.Contract.DSLog> DSLogRecords = new Queue<DSLog> { };

        public Queue<RALVIDOR.Contract.DSTimeStampedLog> DSTimeStampedLogRecords = new Queue<DSTimeStampedLog>();

        /// <summary>
        /// Holds all of the reported Robot Version records
        /// </summary>
        public Dictionary<TCPDSTags, Common.Contract.RobotVersion> RobotVersionRecords = new Dictionary<Common.Base.Enums.TCPDSTags, Common.Contract.RobotVersion> { };

        /// <summary>
        /// Holds all of the RobotUsage records
        /// </summary>
        public List<string> RobotUsageRecords = new List<string> { };

        /// <summary>
        /// Local track of the station status
        /// </summary>
        public DSStationStatus StationStatus {
            get
            {
                return stationStatus;
            }
            set
            {
                // The old value is logged before assignment, so each trace line shows both sides
                // of the transition.
                logger.LogTrace(string.Format("StationStatus {0} {1} From: {2} to {3}", this.Alliance, this.Station, stationStatus, value));
                stationStatus = value;
            }
        }

        public DSControlRequest ControlRequest { get; set; }

        public DSStatusResponse StatusResponse { get; set; }

        public string CANJagVersion { get; set; }

        public VersionStatus CANJagVersionStatus { get; set; }

        public string CANTalonVersion { get; set; }

        public VersionStatus CANTalonVersionStatus { get; set; }

        public string DSVersion { get; set; }

        public VersionStatus DSVersionStatus { get; set; }

        public string PCMVersion { get; set; }

        public VersionStatus PCMVersionStatus { get; set; }

        public string PDPVersion { get; set; }

        public VersionStatus PDPVersionStatus { get; set; }

        public string RIOVersion { get; set; }

        public VersionStatus RIOVersionStatus { get; set; }

        public string WPILibVersion { get; set; }

        public VersionStatus WPILibVersionStatus { get; set; }

        public string ThirdPartyDeviceVersion { get; set; }
        public VersionStatus ThirdPartyDeviceVersionStatus { get; set; }

        public bool DriverStationIsOfficial { get; set; }

        /// <summary>
        /// Used to initialize all properties to their default values
        /// </summary>
        public void Initialize(int teamNumberParam, bool isTestRobotParam)
        {
            this.TeamNumber = teamNumberParam;
            this.IsTestRobot = isTestRobotParam;

            // The watchdog restarts from the shared initial count, so
            // InititalDSReceiveWatchdogCount must be set before Initialize is called.
            WatchDogCount = InititalDSReceiveWatchdogCount;
            MissedPacketCount = 0;
            IP = null;

            FieldNetworkStatus = null;

            this.StatusResponse = null;

            this.WPAKeyStatus = WPAKeyStatusType.NotTested;

            // This goes through the StationStatus setter, so every reset is traced. The logger
            // must already be set.
            this.StationStatus = DSStationStatus.Unknown;

            this.DriverStationIsOfficial = false;

            logger.LogDebug("Initialize Context {0} {1} {2} {3}", this.TeamNumber, this.Alliance, this.Station, this.StationStatus);

            // Records from the previous team are dropped so log and version data never mix across
            // matches.
            this.RobotVersionRecords.Clear();
            this.RobotUsageRecords.Clear();
            this.RALVIDORLogRecords.Clear();
            this.DSLogRecords.Clear();
            this.DSTimeStampedLogRecords.Clear();
        }

        /// <summary>
        /// Handler for the watchdog timer
        /// While the watchdog count is above zero, count it down and wait.
        /// Once it is zero, count a missed packet; after too many missed packets clear out the status response.
        /// </summary>
        public void WatchdogTimerElapsed()
        {
            // The watchdog first counts down the grace ticks. Only after it reaches zero does each
            // tick count as a missed packet. For example, with an initial count of 3 and an alert
            // count of 2, ticks 1 to 3 count down to 0, tick 4 makes MissedPacketCount 1, and tick
            // 5 makes it 2 and clears StatusResponse.
            if (WatchDogCount != 0) { WatchDogCount--; return; }

            MissedPacketCount++;
            // Because the check is >=, every later tick past the threshold keeps StatusResponse
            // null. If the alert count is zero or less, the first missed packet clears it.
            if (MissedPacketCount >= MissedDSReceivePacketAlertCount)
            {
                if (this.StatusResponse != null)
                {
                    //Too many missed packets so go ahead and clear the status response
                    this.StatusResponse = null;
                }
            }
        }

        /// <summary>
        /// Send the DS SendData
        /// </summary>
        public void SendData()
        {
            //Only create and send the control packet if the driver station is known.
            if (this.IP != null)
            {
                //Update the ControlRequest prior to sending
                if (IsEStopPressed)
                {
                    //If ESTOP is pressed, clear the two requests
                    ControlRequest.NotEStopped = false;
                    // E-stop takes priority over bypass and match state, so Enable is always false
                    // while the stop is pressed.
                    ControlRequest.Enable = false;
                }
                else
                {
                    // When not e-stopped, NotEStopped is always set back to true, so a released
                    // stop is cleared on the next send.
                    ControlRequest.NotEStopped = true;

                    //Are we in bypass?
                    if (!IsBypassed)
                    {
                        //Set Enabled request in Control Packet based upon what the state of the match is
                        if (MatchSegmentEnabled)
                        {
                            // Enable follows the shared match state, so every station that is not
                            // bypassed or stopped gets the same enable value.
                            ControlRequest.Enable = true;
                        }
                        else
                        {
                            ControlRequest.Enable = false;
                        }
                    }
                    else
                    {
                        //If we are in bypass, clear the enable request
                        ControlRequest.Enable = false;
                    }
                }
                // Auto is set from the match segment on every send, even when the station is
                // stopped or bypassed.
                ControlRequest.Auto = MatchSegmentIsAuto;

                // If DSSend is not set, ControlRequest is still updated but nothing is sent.
                // ControlRequest must not be null once IP is set, or the updates above throw.
                if (DSSend != null)
                {
                    DSSend.SendData(this.IP, ControlRequest);
                }
            }
        }

        /// <summary>
        /// This property returns all of the data in the Robot Version records list
        /// </summary>
        public RALVIDOR.Common.Contract.RobotVersion[] RobotVersionData
        {
            get
            {
                // The array is sized from Count before the copy, so its order follows the
                // dictionary's enumeration order, one entry per tag.
                Common.Contract.RobotVersion[] returnItems = new Common.Contract.RobotVersion[RobotVersionRecords.Count];
                this.RobotVersionRecords.Values.CopyTo(returnItems, 0);
                return returnItems;
            }
        }

        /// <summary>
        /// This property returns all of the items in the RobotUsageRecords queue in an string array.
        /// </summary>
        public string[] RobotUsageData
        {
            get
            {
                // ToArray returns a copy, so callers get a snapshot that later additions do not
                // change.
                return this.RobotUsageRecords.ToArray();
            }
        }

        /// <summary>
        /// Returns an array of DSLog items
        /// </summary>
        public DSLog[] DSLogData
        {
            get
            {
                // This is a snapshot copy. Queue order, oldest first, is preserved.
                return DSLogRecords.ToArray();
            }
        }

        /// <summary>
        /// Returns an array of DSTimeStampedLog items
        /// </summary>
        public DSTimeStampedLog[] DSTimeStampedLogData
        {
            get
            {
                return this.DSTimeStampedLogRecords.ToArray();
            }
        }

        public Common.Contract.RALVIDORLog[] RALVIDORLogData
        {
            get
            {
                return this.RALVIDORLogRecords.ToArray();
            }
        }

        public override int GetHashCode()
        {
            // The hash combines the same two fields as Equals, so contexts that are equal always
            // hash alike. Different slots may still collide.
            int hashAlliance = this.Alliance.GetHashCode();
            int hashStation = this.Station.GetHashCode();
            return hashAlliance ^ hashStation;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DriverStationContext);
        }

        public bool Equals(DriverStationContext other)
        {
            if (other is null) return false;
            if (ReferenceEquals(this, other)) return true;

            // TeamNumber and every other field are ignored, so two contexts for the same slot are
            // equal even when they hold different teams.
            return (this.Alliance == other.Alliance) && (this.Station == other.Station);
        }

        public static bool operator == (DriverStationContext left, DriverStationContext right)
        {
            // This covers two nulls and the same instance before Equals is called, so a null left
            // side never throws.
            if (ReferenceEquals(left, right))
                return true;
            if (left is null)
                return false;
            return left.Equals(right);
        }

        public static bool operator != (DriverStationContext left, DriverStationContext right)
        {
            //Validate left
            if (ReferenceEquals(left, right))
                return false;
            // A null left side with a non-null right side is unequal. The case where both are null
            // was handled by the reference check above.
            if (left is null)
                return true;
            return !left.Equals(right);
        }
    }

    internal class DriverStationServiceException : Exception
    {
        public DriverStationServiceException(string messageParam) : base(messageParam)
        {

        }

        public DriverStationServiceException(string messageParam, Exception innerParam) : base(messageParam, innerParam)
        {

        }
    }
}
