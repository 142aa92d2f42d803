/*
 * Data contract pairing an int Id with a text Description, each raising change notifications
 * through Info only when its value actually changes.
 */
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class DayTypeInfo : Info
    {
        private int _id;
        private string _description;

        [DataMember()]
        public int Id
        {
            get
            {
                return _id;
            }
            // These setters make no SaveOriginalValue call; only the changing and changed
            // notifications surround the assignment.
            set
            {
                if (_id != value)
                {
                    SendPropertyChanging();
                    _id = value;
                    SendPropertyChanged("Id");
                }
            }
        }

        [DataMember()]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                // Strings compare by value here, so assigning an equal string, or null when the
                // field is already null, skips both notifications.
                if (_description != value)
                {
                    SendPropertyChanging();
                    _description = value;
                    SendPropertyChanged("Description");
                }
            }
        }

    }
}
