/*
 * Holds one alert message as a serializable data contract, optionally tagged with the application
 * and module it came from. It does not derive from Info, so its setters do no change tracking or
 * raise notifications, and every property is a plain wrapper over its field.
 */
using System;
using RALVIDOR.Contract;
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class AlertData
    {
        private string _application;
        private string _module;
        private string _alert;
        /// <summary>
        /// Stamped with local time when an instance is constructed; callers can overwrite it
        /// through TimeStamp.
        /// </summary>
        private DateTime _timeStamp = DateTime.Now;

        public AlertData()
        {
        }

        public AlertData(string application, string module, string alert)
        {
            _application = application;
            _module = module;
            _alert = alert;
        }

        public AlertData(string alert)
        {
            _alert = alert;
        }

        [DataMember]
        public string Application
        {
            get { return _application; }
            set { _application = value; }
        }

        [DataMember]
        public string Module
        {
            get { return _module; }
            set { _module = value; }
        }

        [DataMember]
        public string Alert
        {
            get { return _alert; }
            set { _alert = value; }
        }

        [DataMember]
        public DateTime TimeStamp
        {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }
    }
}
