/*
 * Records one user action as a data contract, which travels in the UserAction notification. It
 * holds application, module and action strings plus a timestamp. The MODULE_ and ACTION_ constants
 * supply ready-made strings for Module and UserAction, but the properties accept any string.
 */
using System;
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class UserActionData
    {

        public const string MODULE_MATCH = "Match";
        public const string MODULE_AUDIENCE = "Audience";
        public const string MODULE_VIDEOSWITCH = "Video Switch";
        public const string MODULE_EVENT_WIZARD = "Event Wizard";
        public const string MODULE_PIT = "Pit";
        public const string MODULE_REPORT = "Report";


        //MODULE_MATCH Action
        public const string ACTION_STOP_MATCH = "Stop Match";
        public const string ACTION_STOP_TELEOP_MATCH = "Stop Teleop Match";
        public const string ACTION_STOP_AUTO_MATCH = "Stop Auto Match";
        public const string ACTION_START_MATCH = "Start Match";
        public const string ACTION_START_AUTO_MATCH = "Start Auto Match";
        public const string ACTION_START_TELEOP_MATCH = "Start Teleop Match";
        public const string ACTION_RESET_MATCH = "Reset Match";
        public const string ACTION_RESET_TELEOP_MATCH = "Reset Teleop Match";
        public const string ACTION_RESET_AUTO_MATCH = "Reset Auto Match";
        public const string ACTION_RESTORE_MATCH_DEFAULTS = "Restore Match Defaults";

        /// <summary>
        /// Set to local time when the object is built, not when it is sent; Timestamp is a
        /// DataMember, so a received copy carries the serialized value.
        /// </summary>
        DateTime _timestamp = DateTime.Now;

        private string _application;

        [DataMember]
        public string Application
        {
            get { return _application; }
            set { _application = value; }
        }


        private string _module;

        [DataMember]
        public string Module
        {
            get { return _module; }
            set { _module = value; }
        }


        private string _userAction;

        [DataMember]
        public string UserAction
        {
            get { return _userAction; }
            set { _userAction = value; }
        }

        /// <summary>
        /// Leaves all three strings null, so only the timestamp has a value.
        /// </summary>
        public UserActionData() { }

        public UserActionData(string application, string module, string userAction)
        {
            _application = application;
            _module = module;
            _userAction = userAction;
        }

        /// <summary>
        /// Leaves Application and Module null, so a record built this way has only the action text
        /// and the construction time.
        /// </summary>
        public UserActionData(string userAction)
        {
            _userAction = userAction;
        }

        [DataMember]
        public DateTime Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }
    }
}
