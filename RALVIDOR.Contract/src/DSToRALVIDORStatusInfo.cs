/*
 * Bundles what a station reports about one team's robot into a single WCF data contract: team,
 * station and alliance ids, robot network addresses, a communication version, error ids, battery
 * level, and two nested objects, a DSStatusInfo and an ErrorReportInfo. Each setter compares,
 * calls SendPropertyChanging, writes and calls SendPropertyChanged, and none saves original
 * values. The nested objects come from field initializers, so a constructed instance starts with
 * both set. A deserialized instance takes them from the payload, because DataContractSerializer
 * skips initializers.
 */
using System.ServiceModel;
using System.Windows;
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    #region Contract
    /// <summary>
    /// Contract Class:  DSToRALVIDORStatus
    /// </summary>
    [DataContract]
    public class DSToRALVIDORStatusInfo : Info
    {
        public DSToRALVIDORStatusInfo()
        {
        }

#region Attributes
        /// <summary>
        /// TeamId, StationId and AllianceId are unchecked ints. Zero is both the default and an
        /// accepted value, so an unset id cannot be told apart from an explicit zero.
        /// </summary>
        private int _teamId;
        private string _robotIP;
        private string _robotMAC;
        private int _stationId;
        private int _allianceId;
        private int _driverStationErrorId;
        private int _robotErrorId;
        private string _dsCommVersion;
        private decimal _battery;
        /// <summary>
        /// Changes made inside this nested object raise that object's own notifications. This class
        /// raises DSStatus only when the whole reference is replaced.
        /// </summary>
        private DSStatusInfo _dsStatus = new DSStatusInfo();
        private ErrorReportInfo _errorReport = new ErrorReportInfo();
#endregion

#region Properties
        [DataMember]
        	public int TeamId
		{
			get { return _teamId; }
			set 
			{
                if (_teamId != value)
                {
                    SendPropertyChanging();
                    _teamId = value;
                    SendPropertyChanged("TeamId");
                }
			}
		}
        [DataMember]
        	public string RobotMAC
		{
			get { return _robotMAC; }
			set 
			{
                // RobotMAC and RobotIP are plain strings with no format check; string != compares
                // text, so assigning the same address again is ignored.
                if (_robotMAC != value)
                {
                    SendPropertyChanging();
                    _robotMAC = value;
                    SendPropertyChanged("RobotMAC");
                }
			}
		}
        [DataMember]
        	public string RobotIP
		{
			get { return _robotIP; }
			set 
			{
                if (_robotIP != value)
                {
                    SendPropertyChanging();
                    _robotIP = value;
                    SendPropertyChanged("RobotIP");
                }
			}
		}
        [DataMember]
        	public int StationId
		{
			get { return _stationId; }
			set 
			{
                if (_stationId != value)
                {
                    SendPropertyChanging();
                    _stationId = value;
                    SendPropertyChanged("StationId");
                }
			}
		}
        [DataMember]
        	public int AllianceId
		{
			get { return _allianceId; }
			set 
			{
                if (_allianceId != value)
                {
                    SendPropertyChanging();
                    _allianceId = value;
                    SendPropertyChanged("AllianceId");
                }
			}
		}
        [DataMember]
        	public int DriverStationErrorId
		{
			get { return _driverStationErrorId; }
			set 
			{
                if (_driverStationErrorId != value)
                {
                    SendPropertyChanging();
                    _driverStationErrorId = value;
                    SendPropertyChanged("DriverStationErrorId");
                }
			}
		}
        [DataMember]
        	public int RobotErrorId
		{
			get { return _robotErrorId; }
			set 
			{
                if (_robotErrorId != value)
                {
                    SendPropertyChanging();
                    _robotErrorId = value;
                    SendPropertyChanged("RobotErrorId");
                }
			}
		}

        [DataMember]
        public DSStatusInfo DSStatus
        {
            get { return _dsStatus; }
            set
            {
                // Assigning the instance already held is a no-op; any other reference, including
                // null, is stored and announced as DSStatus.
                if (_dsStatus != value)
                {
                    SendPropertyChanging();
                    _dsStatus = value;
                    SendPropertyChanged("DSStatus");
                }
            }
        }

        [DataMember]
        	public string DSCommVersion
		{
			get { return _dsCommVersion; }
			set 
			{
                if (_dsCommVersion != value)
                {
                    SendPropertyChanging();
                    _dsCommVersion = value;
                    SendPropertyChanged("DSCommVersion");
                }
			}
		}
        [DataMember]
        public ErrorReportInfo ErrorReport
        {
            get { return _errorReport; }
            set
            {
                if (_errorReport != value)
                {
                    SendPropertyChanging();
                    _errorReport = value;
                    SendPropertyChanged("ErrorReport");
                }
            }
        }
        [DataMember]
        	public decimal Battery
		{
			get { return _battery; }
			set 
			{
                // Battery uses decimal equality, so a reading that differs only in trailing zeros,
                // such as 12.0 after 12.00, raises no notification.
                if (_battery != value)
                {
                    SendPropertyChanging();
                    _battery = value;
                    SendPropertyChanged("Battery");
                }
			}
		}
#endregion
    }
    #endregion
}
