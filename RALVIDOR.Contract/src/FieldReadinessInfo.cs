/*
 * Tracks field readiness checks as six tri-state integer statuses plus one boolean PLC scoring
 * flag, each serialized through a DataMember property. Each integer status has a read-only
 * companion bool that is true only for the passed state and is not serialized itself. The integer
 * setter raises a change notification for both the status and its companion, so bound views
 * refresh the derived value. Setters call the inherited SendPropertyChanging before updating the
 * field and SendPropertyChanged after it, and they do not call SaveOriginalValue.
 */
using System.Runtime.Serialization;


namespace RALVIDOR.Contract
{
    //NOTE: DataContracts were created on 10/21/09

    [DataContract]
    public class FieldReadinessInfo : Info
    {
        /// <summary>
        /// The setters do not check the range, so any int can be stored. Any value other than 2,
        /// including out-of-range numbers, makes the companion Passed property false.
        /// </summary>
        private int _internetConnectivity = 0; //0=unknown(red),1=question(yellow),2=passed(green)
        private int _ftpConnectivity = 0; //0=unknown(red),1=question(yellow),2=passed(green)
        private int _audienceScreenConnectivity = 0; //0=unknown(red),1=question(yellow),2=passed(green)
        private int _pitScreenConnectivity = 0; //0=unknown(red),1=question(yellow),2=passed(green)
        private int _engServerConnectivity = 0; //0=unknown(red),1=question(yellow),2=passed(green)
        private int _networkSecurity = 0; //0=unknown(red),1=question(yellow),2=passed(green)
        private bool _plcScoring = false; //false==not ok(cleared),true==ok(ready)

        [DataMember]
        public int InternetConnectivity
        {
            get { return _internetConnectivity; }
            set
            {
                // When the value is unchanged the guard skips everything, so neither notification
                // fires. Both names are raised because InternetConnectivityPassed has no setter of
                // its own and is only recomputed when read.
                if (_internetConnectivity != value)
                {
                    SendPropertyChanging();
                    _internetConnectivity = value;
                    SendPropertyChanged("InternetConnectivity");
                    SendPropertyChanged("InternetConnectivityPassed"); //computed property refresh
                }
            }
        }

        /// <summary>
        /// Example: a stored 1 returns false and a stored 2 returns true. No property exposes the
        /// in-between state, which callers read from InternetConnectivity.
        /// </summary>
        public bool InternetConnectivityPassed
        {
            get { return (_internetConnectivity == 2); }
        }

        [DataMember]
        public int NetworkSecurity
        {
            get { return _networkSecurity; }
            set
            {
                if (_networkSecurity != value)
                {
                    SendPropertyChanging();
                    _networkSecurity = value;
                    SendPropertyChanged("NetworkSecurity");
                    SendPropertyChanged("NetworkSecurityPassed"); //computed property refresh
                }
            }
        }

        public bool NetworkSecurityPassed
        {
            get { return (_networkSecurity == 2); }
        }
        
        /// <summary>
        /// PLCScoring is stored directly as a bool, so it has no companion Passed property and
        /// raises only its own name.
        /// </summary>
        [DataMember]
        public bool PLCScoring
        {
            get { return _plcScoring; }
            set
            {
                if (_plcScoring != value)
                {
                    SendPropertyChanging();
                    _plcScoring = value;
                    SendPropertyChanged("PLCScoring");
                }
            }
        }

        [DataMember]
        public int FtpConnectivity
        {
            get { return _ftpConnectivity; }
            set
            {
                if (_ftpConnectivity != value)
                {
                    SendPropertyChanging();
                    _ftpConnectivity = value;
                    SendPropertyChanged("FtpConnectivity");
                    // The name raised here must match the property FTPConnectivityPassed, whose
                    // capitalization differs from FtpConnectivity. A mismatch would leave bindings
                    // to the derived value stale.
                    SendPropertyChanged("FTPConnectivityPassed"); //computed property refresh
                }
            }
        }

        public bool FTPConnectivityPassed
        {
            get { return (_ftpConnectivity == 2); }
        }

        [DataMember]
        public int AudienceScreenConnectivity
        {
            get { return _audienceScreenConnectivity; }
            set
            {
                if (_audienceScreenConnectivity != value)
                {
                    SendPropertyChanging();
                    _audienceScreenConnectivity = value;
                    SendPropertyChanged("AudienceScreenConnectivity");
                    SendPropertyChanged("AudienceScreenConnectivityPassed"); //computed property refresh
                }
            }
        }

        public bool AudienceScreenConnectivityPassed
        {
            get { return (_audienceScreenConnectivity == 2); }
        }

        [DataMember]
        public int PitScreenConnectivity
        {
            get { return _pitScreenConnectivity; }
            set
            {
                if (_pitScreenConnectivity != value)
                {
                    SendPropertyChanging();
                    _pitScreenConnectivity = value;
                    SendPropertyChanged("PitScreenConnectivity");
                    SendPropertyChanged("PitScreenConnectivityPassed"); //computed property refresh
                }
            }
        }

        public bool PitScreenConnectivityPassed
        {
            get { return (_pitScreenConnectivity == 2); }
        }

        [DataMember]
        public int EngServerConnectivity
        {
            get { return _engServerConnectivity; }
            set
            {
                if (_engServerConnectivity != value)
                {
                    SendPropertyChanging();
                    _engServerConnectivity = value;
                    SendPropertyChanged("EngServerConnectivity");
                    SendPropertyChanged("EngServerConnectivityPassed"); //computed property refresh
                }
            }
        }

        /// <summary>
        /// Like the other Passed properties, this one lacks DataMember, so a serialized copy
        /// carries only EngServerConnectivity and the flag is derived again on read.
        /// </summary>
        public bool EngServerConnectivityPassed
        {
            get { return (_engServerConnectivity == 2); }
        }
    }
}
