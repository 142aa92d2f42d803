/*
 * Holds one alliance station's state for a match: the assigned team, per-station flags and scores,
 * and the live status its driver station reports. It also computes readiness and mismatch warnings
 * from that state. Each stored property uses the Info setter pattern described at MatchId. Derived
 * properties have no fields and are recomputed on every read, so setters and two event handlers
 * raise extra PropertyChanged names for them. The constructors subscribe those handlers to the
 * status holder and to its DSStatus, so reported changes reach observers as TeamReady, IP, MAC,
 * team-id and comm-version notifications. GetStationInfo looks up a station and falls back to a
 * blank instance.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class StationInfo : Info
    {
        private string _matchId;
        private int _allianceTypeId;
        private int _stationNumber;
        private int _teamId;
        private bool _isSurrogate;
        private string _wpaKey;
        private bool _isDisqualified;
        private bool _wpaKeyIsValid;
        private bool _isBypassed;
        private bool _isEStopped;
        private bool _isEnabled;
        private bool _isScoreControllerEnabled;
        private decimal _coopertitionScore;
        private decimal _seedingScore;
        private int _card;
        /// <summary>
        /// Backs RobotMAC. RobotMAC has no DataMember attribute, so unlike the other stored values
        /// it is not part of the serialized contract.
        /// </summary>
        private string _robotMAC;

        //safe initial state
        private DSToRALVIDORStatusInfo _dsToRALVIDORStatusInfo = new DSToRALVIDORStatusInfo();

        /// <summary>
        /// Leaves alliance and station number at 0. It attaches the status handlers to the holder
        /// built by the field initializer, and the derived properties rely on those handlers for
        /// their change notifications.
        /// </summary>
        public StationInfo()
        {
            _dsToRALVIDORStatusInfo.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_dsToRALVIDORStatusInfo_PropertyChanged);
            // DSStatus is a separate object with its own PropertyChanged event, so it needs its
            // own subscription to turn LinkActive and Enabled changes into TeamReady and IsEnabled
            // notifications.
            _dsToRALVIDORStatusInfo.DSStatus.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(TeamStatus_PropertyChanged);
        }

        public StationInfo(AllianceType alliance, StationType station)
        {
            _dsToRALVIDORStatusInfo.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_dsToRALVIDORStatusInfo_PropertyChanged);
            _dsToRALVIDORStatusInfo.DSStatus.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(TeamStatus_PropertyChanged);

            // Enum values are stored as their integer ids, which are what the serialized
            // AllianceTypeId and StationNumber carry. Assignment goes through the setters, so
            // change events fire during construction for any value other than 0.
            AllianceTypeId = (int)alliance;
            StationNumber = (int)station;
        }

        [DataMember]
        public string MatchId
        {

            get { return _matchId; }
            set
            {
                // Pattern shared by the stored properties: an equal value returns with no events.
                // Otherwise SendPropertyChanging runs before the field changes, the old value goes
                // to SaveOriginalValue under the property's name, and PropertyChanged follows the
                // assignment. String comparison is by value and case-sensitive, so null to ""
                // counts as a change.
                if (_matchId != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("MatchId", _matchId);
                    _matchId = value;
                    SendPropertyChanged("MatchId");
                }
            }
        }

        [DataMember]
        public int AllianceTypeId
        {
            get { return _allianceTypeId; }
            set
            {
                if (_allianceTypeId != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("AllianceTypeId", _allianceTypeId);
                    _allianceTypeId = value;
                    SendPropertyChanged("AllianceTypeId");

                }
            }
        }

        public string Alliance
        {
            get
            {
                // Any id that matches neither Red nor Blue falls back to "Red", so an unknown
                // alliance id reads as Red.
                string alliance = "Red";
                switch (_allianceTypeId)
                {
                    case (int)AllianceType.Red:
                        alliance = "Red";
                        break;
                    case (int)AllianceType.Blue:
                        alliance = "Blue";
                        break;
                }

                return alliance;
            }
        }

        [DataMember]
        public int StationNumber
        {
            get { return _stationNumber; }
            set
            {
                if (_stationNumber != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("StationNumber", _stationNumber);
                    _stationNumber = value;
                    SendPropertyChanged("StationNumber");
                }
            }
        }

        [DataMember]
        public int TeamId
        {
            get { return _teamId; }
            set
            {
                if (_teamId != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("TeamId", _teamId);
                    _teamId = value;
                    SendPropertyChanged("TeamId");
                    // RobotIP and DSIP are computed from TeamId, and IsTeamIdWarning,
                    // IsRobotIPWarning and TeamReady compare against it. None of them has a setter
                    // that would announce itself, so each is announced here.
                    SendPropertyChanged("IsTeamIdWarning");
                    SendPropertyChanged("IsRobotIPWarning");
                    SendPropertyChanged("TeamReady");
                    SendPropertyChanged("RobotIP");
                    SendPropertyChanged("DSIP");
                }
            }
        }

        [DataMember]
        public bool IsScoreControllerEnabled
        {
            get { return _isScoreControllerEnabled; }
            set
            {
                if (_isScoreControllerEnabled != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("IsScoreControllerEnabled", _isScoreControllerEnabled);
                    _isScoreControllerEnabled = value;
                    SendPropertyChanged("IsScoreControllerEnabled");
                }
            }
        }

        [DataMember]
        public bool IsSurrogate
        {
            get { return _isSurrogate; }
            set
            {
                if (_isSurrogate != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("IsSurrogate", _isSurrogate);
                    _isSurrogate = value;
                    SendPropertyChanged("IsSurrogate");
                }
            }
        }

        [DataMember]
        public string WpaKey
        {
            get { return _wpaKey; }
            set
            {
                if (_wpaKey != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("WpaKey", _wpaKey);
                    _wpaKey = value;
                    SendPropertyChanged("WpaKey");
                }
            }
        }

        [DataMember]
        public bool WpaKeyIsValid
        {
            get { return _wpaKeyIsValid; }
            set
            {
                if (_wpaKeyIsValid != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("WpaKeyIsValid", _wpaKeyIsValid);
                    _wpaKeyIsValid = value;
                    SendPropertyChanged("WpaKeyIsValid");
                }
            }
        }

        [DataMember]
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("IsEnabled", _isEnabled);
                    _isEnabled = value;
                    SendPropertyChanged("IsEnabled");
                } 
            }
        }

        [DataMember]
        public bool IsDisqualified
        {
            get { return _isDisqualified; }
            set
            {
                if (_isDisqualified != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("IsDisqualified", _isDisqualified);
                    _isDisqualified = value;
                    SendPropertyChanged("IsDisqualified");
                }
            }
        }

        [DataMember]
        public bool IsBypassed
        {
            get { return _isBypassed; }
            set
            {
                if (_isBypassed != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("IsBypassed", _isBypassed);
                    _isBypassed = value;
                    SendPropertyChanged("IsBypassed");
                    // TeamReady returns true for any bypassed station, so its value can change
                    // with this flag.
                    SendPropertyChanged("TeamReady");
                }
            }
        }

        [DataMember]
        public DSStatusInfo Status
        {
            get
            {
                return _dsToRALVIDORStatusInfo.DSStatus;
            }
            set
            {
                // Guards against a null status holder that a DSToRALVIDORStatus assignment could leave
                // behind.
                if (_dsToRALVIDORStatusInfo == null) 
                    return;

                // Replaces DSStatus inside the shared holder, so Status and
                // DSToRALVIDORStatus.DSStatus read the same object afterwards.
                if (_dsToRALVIDORStatusInfo.DSStatus != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Status", _dsToRALVIDORStatusInfo.DSStatus);
                    _dsToRALVIDORStatusInfo.DSStatus = value;
                    SendPropertyChanged("Status");
                }
            }
        }

        [DataMember]
        public DSToRALVIDORStatusInfo DSToRALVIDORStatus
        {
            get
            {
                return _dsToRALVIDORStatusInfo;
            }
            set
            {
                if (_dsToRALVIDORStatusInfo != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("DSToRALVIDORStatus", _dsToRALVIDORStatusInfo);
                    _dsToRALVIDORStatusInfo = value;
                    SendPropertyChanged("DSToRALVIDORStatus");
                    // A new holder can change the reported comm version, robot IP and team id all
                    // at once, so each warning computed from them is announced.
                    SendPropertyChanged("IsCommVersionWarning");
                    SendPropertyChanged("IsRobotIPWarning");
                    SendPropertyChanged("IsTeamIdWarning");
                }
            }
        }

        [DataMember]
        public decimal CoopertitionScore
        {
            get { return _coopertitionScore; }
            set
            {
                if (_coopertitionScore != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("CoopertitionScore", _coopertitionScore);
                    _coopertitionScore = value;
                    SendPropertyChanged("CoopertitionScore");
                }
            }
        }

        [DataMember]
        public decimal SeedingScore
        {
            get { return _seedingScore; }
            set
            {
                if (_seedingScore != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("SeedingScore", _seedingScore);
                    _seedingScore = value;
                    SendPropertyChanged("SeedingScore");
                }
            }
        }

        [DataMember]
        public int Card
        {
            get { return _card; }
            set
            {
                if (_card != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Card", _card);
                    _card = value;
                    SendPropertyChanged("Card");
                }
            }
        }

        [DataMember]
        public bool IsEStopped
        {
            get { return _isEStopped; }
            set
            {
                if (_isEStopped != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("IsEStopped", _isEStopped);
                    _isEStopped = value;
                    //always disable team when estopped
                    IsEnabled = false;
                    // IsEnabled's own change events have already fired before IsEStopped is
                    // announced. Clearing the stop also goes through the line above, so it leaves
                    // the team disabled rather than re-enabling it. TeamReady is false while
                    // stopped unless the station is bypassed.
                    SendPropertyChanged("IsEStopped");
                    SendPropertyChanged("TeamReady");
                }
            }
        }

        /// <summary>
        /// Warns when the driver station has reported no comm version, or one that does not Equal
        /// the DSCommVersion setting. A station that has reported nothing yet therefore always
        /// warns, whether or not it is bypassed.
        /// </summary>
        public bool IsCommVersionWarning
        {
            get
            {
                if (_dsToRALVIDORStatusInfo.DSCommVersion == null)
                    return true;

                if (_dsToRALVIDORStatusInfo.DSCommVersion.Equals(Properties.Settings.Default.DSCommVersion))
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Compares the robot IP reported by the driver station with the one computed from this
        /// station's TeamId, and a missing report counts as a mismatch. With SimulatedDSIP set, the
        /// expected value is that setting.
        /// </summary>
        public bool IsRobotIPWarning
        {
            get
            {
                if (DSToRALVIDORStatus.RobotIP == null)
                    return true;

                if (DSToRALVIDORStatus.RobotIP.Equals(this.RobotIP))
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Unlike the other warnings, a missing value here means no warning, because with no
        /// RobotMAC stored there is nothing to check. Otherwise any difference from the reported
        /// MAC warns, including a missing report, since Equals(null) is false.
        /// </summary>
        public bool IsRobotMACWarning
        {
            get
            {
                if (RobotMAC == null)
                    return false;

                if (RobotMAC.Equals(DSToRALVIDORStatus.RobotMAC))
                    return false;

                return true;
            }
        }

        /// <summary>
        /// A null holder gives no warning. Otherwise it warns whenever the reported team id differs
        /// from TeamId; for example, a report of 0 against an assigned 1234 warns.
        /// </summary>
        public bool IsTeamIdWarning
        {
            get
            {
                if (DSToRALVIDORStatus == null)
                    return false;
                
                if (DSToRALVIDORStatus.TeamId == TeamId)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Computed on each read from TeamId. TeamId's setter and the holder's TeamId change both
        /// announce it.
        /// </summary>
        public string DSIP
        {
            get
            {
                return FormatDSIP(TeamId);
            }
        }

        public string RobotIP
        {
            get
            {
                return FormatRobotIP(TeamId);
            }
        }

        public string RobotMAC
        {
            get
            {
                return _robotMAC;
            }
            set
            {
                if (_robotMAC != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("RobotMAC", _robotMAC);
                    _robotMAC = value;
                    SendPropertyChanged("RobotMAC");
                }
            }
        }

        /// <summary>
        /// Exposes the expected comm version setting, the same value that IsCommVersionWarning
        /// compares against.
        /// </summary>
        public string CommVersion
        {
            get
            {
                return Properties.Settings.Default.DSCommVersion;
            }
        }

        /// <summary>
        /// The checks run in order, so a bypass wins over an emergency stop and a bypassed station
        /// is ready even while stopped. Otherwise the link must be active and the driver station
        /// must report the assigned team. Example: TeamId 1234 with an active link and a reported
        /// 1234 gives true; a reported 0 gives false.
        /// </summary>
        public bool TeamReady
        {
            get
            {
                //skip the linkactive check on empty stations
                if (_isBypassed)
                    return true;

                if (_isEStopped)
                    return false;

                if (_dsToRALVIDORStatusInfo.DSStatus.LinkActive && TeamId == DSToRALVIDORStatus.TeamId) 
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Never returns null. A null or empty collection, or no station matching both alliance id
        /// and station number, yields a new blank StationInfo that is not added to the collection.
        /// SingleOrDefault throws InvalidOperationException if two stations match.
        /// </summary>
        public static StationInfo GetStationInfo(ObservableCollection<StationInfo> stations, int allianceTypeId, int stationNumber)
        {
            StationInfo station = new StationInfo();

            if(stations == null || stations.Count == 0)
                return station;

            var results = from s in stations
                          where s.AllianceTypeId == allianceTypeId && s.StationNumber == stationNumber
                          select s;

            station = results.SingleOrDefault();

            //hack for when we don't have all four stations, return a new 
            if (station == null)
                station = new StationInfo();

            return station;
        }

        /// <summary>
        /// A non-empty SimulatedDSIP setting overrides the address built from the team id. An empty
        /// setting falls through to IPHelper.FormatIntoIP.
        /// </summary>
        private string FormatDSIP(int teamId)
        {
            if (Properties.Settings.Default.SimulatedDSIP.Length > 0)
                return Properties.Settings.Default.SimulatedDSIP;

            return IPHelper.FormatIntoIP(10, teamId, 5);
        }

        /// <summary>
        /// Reads the same SimulatedDSIP setting as FormatDSIP, so with it set, the DS and robot
        /// addresses come out equal. Otherwise it passes 2 where FormatDSIP passes 5.
        /// </summary>
        private string FormatRobotIP(int teamId)
        {
            if (Properties.Settings.Default.SimulatedDSIP.Length > 0)
                return Properties.Settings.Default.SimulatedDSIP;

            return IPHelper.FormatIntoIP(10, teamId, 2);
        }

        /// <summary>
        /// Translates DSStatus changes into this object's property names. LinkActive feeds
        /// TeamReady, and Enabled is announced as IsEnabled, which still returns the station's own
        /// stored flag.
        /// </summary>
        void TeamStatus_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName.Equals("LinkActive"))
                SendPropertyChanged("TeamReady");
            if (e.PropertyName.Equals("Enabled"))
                SendPropertyChanged("IsEnabled");
        }

        /// <summary>
        /// Maps holder changes to the derived properties that read them. A reported team id
        /// refreshes the team-id warning, readiness and both IP strings, while RobotIP, RobotMAC
        /// and DSCommVersion each refresh their matching warning.
        /// </summary>
        void _dsToRALVIDORStatusInfo_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("TeamId"))
            {
                SendPropertyChanged("IsTeamIdWarning");
                SendPropertyChanged("TeamReady");
                SendPropertyChanged("RobotIP");
                SendPropertyChanged("DSIP");
            }
            if (e.PropertyName.Equals("RobotIP"))
            {
                SendPropertyChanged("IsRobotIPWarning");
            }

            if (e.PropertyName.Equals("RobotMAC"))
                SendPropertyChanged("IsRobotMACWarning");

            if (e.PropertyName.Equals("DSCommVersion"))
                SendPropertyChanged("IsCommVersionWarning");
        }
    }
}
