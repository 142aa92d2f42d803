/*
 * Holds a set of on/off control flags sent as a WCF data contract: emergency stop, enabled,
 * autonomous, version checking, link, competition and an ID request. Each setter skips equal
 * values and otherwise places the field write between SendPropertyChanging and
 * SendPropertyChanged, using the property's name. None of these setters calls SaveOriginalValue,
 * so no earlier values are recorded.
 */
using System.ServiceModel;
using System.Windows;
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    #region Contract
    /// <summary>
    /// Contract Class:  DSControl
    /// </summary>
    [DataContract]
    public class DSControlInfo : Info
    {
        public DSControlInfo()
        {
        }

#region Attributes
        private bool _eStopPressed;
        private bool _enabled;
        private bool _auto;
        /// <summary>
        /// This is the only flag that starts true when the constructor builds the object.
        /// DataContractSerializer does not run field initializers when it creates an instance, so a
        /// deserialized object takes this value from the payload instead.
        /// </summary>
        private bool _checkVersionNumbers = true;
        private bool _linkActive;
        private bool _requestDSId;
        private bool _competition;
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

        /// <summary>
        /// The public name CheckVersionNumber differs from the field name _checkVersionNumbers. The
        /// notification string uses the property name, so listeners keyed on CheckVersionNumber are
        /// told of the change.
        /// </summary>
        [DataMember]
        public bool CheckVersionNumber
        {
            get { return _checkVersionNumbers; }
            set
            {
                if (_checkVersionNumbers != value)
                {
                    SendPropertyChanging();
                    _checkVersionNumbers = value;
                    SendPropertyChanged("CheckVersionNumber");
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

        /// <summary>
        /// Competition and RequestDSId are declared in a different order from their fields. That
        /// has no effect, because data members without an Order setting are serialized in name
        /// order.
        /// </summary>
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

        [DataMember]
        public bool RequestDSId
        {
            get { return _requestDSId; }
            set
            {
                if (_requestDSId != value)
                {
                    SendPropertyChanging();
                    _requestDSId = value;
                    SendPropertyChanged("RequestDSId");
                }
            }
        }
#endregion

#region Methods

#endregion


    }
    #endregion
}
