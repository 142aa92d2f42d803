/*
 * Carries a team record in a data contract: id, descriptive names, location, rookie year,
 * competing flag, network key, key validity, MAC address and card value. Each property uses the
 * Info change pattern: an unchanged value returns silently; otherwise SendPropertyChanging,
 * SaveOriginalValue with the old value, the assignment and PropertyChanged run in that order. No
 * property is derived from another, so each setter raises only its own name. Nothing is validated:
 * the int properties accept any value, including negatives, and the strings accept null.
 */
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class TeamInfo : Info
	{
		private int _teamId;
		private string _teamDetail;
		private string _shortName;
		private string _nickName;
		private string _robotName;
		private string _location;
		private int _rookieYear;
		private string _teamName;
        private bool _competing;
        private string _wpaKey;
        private bool _wpaKeyIsValid;
        private string _macAddress;
        private int _card;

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
				}
			}
		}

		[DataMember]
		public string TeamDetail
		{
			get { return _teamDetail; }
			set
			{
				// String comparison is ordinal and by value, so a change of case alone counts as a
				// change, is saved as an original value and raises events; null to "" does too.
				if (_teamDetail != value)
				{
					SendPropertyChanging();
					SaveOriginalValue("TeamDetail", _teamDetail);
					_teamDetail = value;
					SendPropertyChanged("TeamDetail");
				}
			}
		}

		[DataMember]
		public string ShortName
		{
			get { return _shortName; }
			set
			{
				if (_shortName != value)
				{
					SendPropertyChanging();
					SaveOriginalValue("ShortName", _shortName);
					_shortName = value;
					SendPropertyChanged("ShortName");
				}
			}
		}

		[DataMember]
		public string NickName
		{
			get { return _nickName; }
			set
			{
				if (_nickName != value)
				{
					SendPropertyChanging();
					SaveOriginalValue("NickName", _nickName);
					_nickName = value;
					SendPropertyChanged("NickName");
				}
			}
		}

        [DataMember]
        public string RobotName
        {
            get { return _robotName; }
            set
            {
                if (_robotName != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("RobotName", _robotName);
                    _robotName = value;
                    SendPropertyChanged("RobotName");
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
		public string Location
		{
			get { return _location; }
			set
			{
				if (_location != value)
				{
					SendPropertyChanging();
					SaveOriginalValue("Location", _location);
					_location = value;
					SendPropertyChanged("Location");
				}
			}
		}

		[DataMember]
		public int RookieYear
		{
			get { return _rookieYear; }
			set
			{
				// Accepts any int, and stays 0 until set.
				if (_rookieYear != value)
				{
					SendPropertyChanging();
					SaveOriginalValue("RookieYear", _rookieYear);
					_rookieYear = value;
					SendPropertyChanged("RookieYear");
				}
			}
		}

		[DataMember]
		public string TeamName
		{
			get { return _teamName; }
			set
			{
				if (_teamName != value)
				{
					SendPropertyChanging();
					SaveOriginalValue("TeamName", _teamName);
					_teamName = value;
					SendPropertyChanged("TeamName");
				}
			}
		}

        [DataMember]
        public bool Competing
        {
            get { return _competing; }
            set
            {
                if (_competing != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Competing", _competing);
                    _competing = value;
                    SendPropertyChanged("Competing");
                }
            }
        }

        [DataMember]
        public string WpaKey
        {
            get { return _wpaKey; }
            set
            {
                // Setting the key leaves WpaKeyIsValid untouched. The two are independent here, so
                // a caller changing the key has to update validity itself.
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
        public string MACAddress
        {
            get { return _macAddress; }
            set
            {
                // Stored exactly as given, with no format check or normalisation, so two spellings
                // of one address compare as different.
                if (_macAddress != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("MACAddress", _macAddress);
                    _macAddress = value;
                    SendPropertyChanged("MACAddress");
                }
            }
        }

        /// <summary>
        /// Leaves every field at its default: ints 0, flags false and strings null.
        /// </summary>
        public TeamInfo()
            : base()
        {
        }
    }
}
