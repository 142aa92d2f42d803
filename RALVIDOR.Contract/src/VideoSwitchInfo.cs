/*
 * Describes a video switch setting sent in the VideoSwitchChanged notification: a switch number, a
 * message with an enabled flag, a name and a selection flag. Each setter returns early when the
 * new value equals the current one. Otherwise it calls SendPropertyChanging, passes the old value
 * to SaveOriginalValue under the property name, stores the new value and calls SendPropertyChanged
 * with that same name. The constructors write fields directly and skip those calls.
 */
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class VideoSwitchInfo : Info
    {
        /// <summary>
        /// SWITCH_BACKGROUND2 jumps from 6 to 10, so code must not treat these SwitchNumber values
        /// as contiguous.
        /// </summary>
        public const int SWITCH_VIDEO_ONLY = 1;
        public const int SWITCH_VIDEO_WITH_SCORE = 2;
        public const int SWITCH_MATCH_RESULT = 3;
        public const int SWITCH_BACKGROUND = 4;
        public const int SWITCH_ALLIANCE = 5;
        public const int SWITCH_BRACKET = 6;
        public const int SWITCH_BACKGROUND2 = 10;

        int _switchNumber;

        [DataMember]
        public int SwitchNumber
        {
            get { return _switchNumber; }
            set
            {
                // Setting SwitchNumber from 3 to 3 does nothing, while setting it from 3 to 5
                // saves 3 as the original and sends both notifications.
                if (_switchNumber != value)
                {
                    SendPropertyChanging();
                    // The same literal name goes to SaveOriginalValue and SendPropertyChanged, so
                    // renaming the property means updating both strings.
                    SaveOriginalValue("SwitchNumber", _switchNumber);
                    _switchNumber = value;
                    SendPropertyChanged("SwitchNumber");
                }
            }
        }

        /// <summary>
        /// Unlike _name, which starts null, this starts empty, so setting Message to an empty
        /// string on a new instance counts as unchanged.
        /// </summary>
        string _message="";

        [DataMember]
        public string Message
        {
            get { return _message; }
            set
            {
                if (_message != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Message", _message);
                    _message = value;
                    SendPropertyChanged("Message");
                }
            }
        }


        string _name;
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Name", _name);
                    _name = value;
                    SendPropertyChanged("Name");
                }
            }
        }

        bool _isSelected;
        [DataMember]
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("IsSelected", _isSelected);
                    _isSelected = value;
                    SendPropertyChanged("IsSelected");
                }
            }
        }

        bool _messageEnabled;
        [DataMember]
        public bool MessageEnabled
        {
            get { return _messageEnabled; }
            set
            {
                if (_messageEnabled != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("MessageEnabled", _messageEnabled);
                    _messageEnabled = value;
                    SendPropertyChanged("MessageEnabled");
                }
            }
        }


        public VideoSwitchInfo() { }

        /// <summary>
        /// Writes the field directly, so no original value is saved and no change is announced.
        /// </summary>
        public VideoSwitchInfo(int switchNumber)
        {
            _switchNumber = switchNumber;
        }

        /// <summary>
        /// Passing null for message replaces the empty-string default with null.
        /// </summary>
        public VideoSwitchInfo(int switchNumber, string message)
        {
            _switchNumber = switchNumber;
            _message = message;
        }
    }
}
