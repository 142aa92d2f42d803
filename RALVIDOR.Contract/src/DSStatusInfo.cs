/*
 * Reports the state of a station link as a WCF data contract. It carries the same flags as the
 * control contract, plus PC presence, a second link flag and traffic figures. Every setter
 * compares against the stored field. Only when the value changes does it call
 * SendPropertyChanging, write the field, and call SendPropertyChanged with the property name. No
 * call here records earlier values.
 */
using System.ServiceModel;
using System.Windows;
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    #region Contract
    /// <summary>
    /// Contract Class:  DSStatus
    /// </summary>
    [DataContract]
    public class DSStatusInfo : Info
    {
        public DSStatusInfo()
        {
        }

        #region Attributes

        private bool _eStopPressed;
        private bool _enabled;
        private bool _auto;
        private bool _pcPresent;
        private bool _linkActive;
        private bool _competition;
        private bool _dsLinkActive;
        /// <summary>
        /// The packet counters are unsigned and cannot hold negative values. Nothing here relates
        /// them to each other, so DroppedPacketCount is never checked against TotalPacketsSent.
        /// </summary>
        private uint _droppedPacketCount;
        private uint _totalPacketsSent;
        private decimal _averageRoundTrip;

        #endregion
        #region Properties
        [DataMember]
        	public bool EStopPressed
		{
			get { return _eStopPressed; }
			set 
			{
                if (_eStopPressed != value)
                {
                    SendPropertyChanging();
                    _eStopPressed = value;
                    SendPropertyChanged("EStopPressed");
                }
			}
		}
        [DataMember]
        	public bool Enabled
		{
			get { return _enabled; }
			set 
			{
                if (_enabled != value)
                {
                    SendPropertyChanging();
                    _enabled = value;
                    SendPropertyChanged("Enabled");
                }
			}
		}
        [DataMember]
        	public bool Auto
		{
			get { return _auto; }
			set 
			{
                if (_auto != value)
                {
                    SendPropertyChanging();
                    _auto = value;
                    SendPropertyChanged("Auto");
                }
			}
		}
        [DataMember]
        	public bool PCPresent
		{
			get { return _pcPresent; }
			set 
			{
                if (_pcPresent != value)
                {
                    SendPropertyChanging();
                    _pcPresent = value;
                    SendPropertyChanged("PCPresent");
                }
			}
		}

        [DataMember]
        	public bool LinkActive
		{
			get { return _linkActive; }
			set 
			{
                if (_linkActive != value)
                {
                    SendPropertyChanging();
                    _linkActive = value;
                    SendPropertyChanged("LinkActive");
                }
			}
		}
        [DataMember]
       public bool Competition
       {
           get { return _competition; }
           set
           {
               if (_competition != value)
               {
                   SendPropertyChanging();
                   _competition = value;
                   SendPropertyChanged("Competition");
               }
           }
       }
        /// <summary>
        /// DSLinkActive is a separate flag from LinkActive. Each setter raises only its own
        /// property name, so changing one does not notify listeners of the other.
        /// </summary>
        [DataMember]
        	public bool DSLinkActive
		{
			get { return _dsLinkActive; }
			set 
			{
                if (_dsLinkActive != value)
                {
                    SendPropertyChanging();
                    _dsLinkActive = value;
                    SendPropertyChanged("DSLinkActive");
                }
			}
		}
        /// <summary>
        /// Counters are replaced as a whole; the setter does not add to the previous count, so an
        /// increment has to read the value, add to it and write it back.
        /// </summary>
        [DataMember]
        	public uint DroppedPacketCount
		{
			get { return _droppedPacketCount; }
			set 
			{
                if (_droppedPacketCount != value)
                {
                    SendPropertyChanging();
                    _droppedPacketCount = value;
                    SendPropertyChanged("DroppedPacketCount");
                }
			}
		}
        [DataMember]
        	public uint TotalPacketsSent
		{
			get { return _totalPacketsSent; }
			set 
			{
                if (_totalPacketsSent != value)
                {
                    SendPropertyChanging();
                    _totalPacketsSent = value;
                    SendPropertyChanged("TotalPacketsSent");
                }
			}
		}
        [DataMember]
        	public decimal AverageRoundTrip
		{
			get { return _averageRoundTrip; }
			set 
			{
                // Decimal equality ignores trailing zeros, so setting 12.50 when 12.5 is stored is
                // skipped and the stored value keeps its old scale.
                if (_averageRoundTrip != value)
                {
                    SendPropertyChanging();
                    _averageRoundTrip = value;
                    SendPropertyChanged("AverageRoundTrip");
                }
			}
		}
#endregion
    }
    #endregion
}
